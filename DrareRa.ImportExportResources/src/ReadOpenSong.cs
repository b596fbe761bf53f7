/*
 * Reads an OpenSong XML file into a single Song. Initialise stores the file name and output
 * directory, and ReadSong then opens that file and walks it with a forward-only XmlTextReader.
 * Each element whose lower-cased name is recognised is mapped onto a Song field, and any other
 * element is passed over. The lyrics element is split into Verse objects, with chord lines merged
 * into the lyric line below them by mergeChords. Theme names are translated by mapToCcliThemes,
 * and Completed is set once the reader has reached the end of the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Xml;
using DrareRa.DataStructures.Database.Songs;
using NLog;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// Implements an OpenSong XML Importer.
    /// </summary>
    public class ReadOpenSong : ISongImportFormat
    {
        /// <summary>
        /// Shared by every instance; ReadSong uses it to log a warning when a hymn number entry
        /// raises a FormatException.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by Initialise; ReadSong opens this path anew on each call rather than keeping a
        /// reader open between calls.
        /// </summary>
        private string filename;
        private string outputDirectory;

        /// <summary>
        /// Initialises a new instance of the ReadOpenSong class.
        /// </summary>
        public ReadOpenSong()
        {
            // Stays false until Initialise runs.
            this.Initialised = false;
        }

        /// <summary>
        /// The name of the import format.
        /// </summary>
        public string Name
        {
            get
            {
                return "OpenSong";
            }
        }

        /// <summary>
        /// Gets the icon that Drarera should show for this format.
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                return image;
            }
        }

        /// <summary>
        /// Loaded once from the assembly's resources through a WPF pack URI and returned by Icon
        /// for every instance.
        /// </summary>
        private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/openSong.png"));

        /// <summary>
        /// Gets the filter list for XML Files.
        /// </summary>
        public string Filter
        {
            get
            {
                // Pairs of description and pattern separated by '|'; the "*." pattern matches
                // files that have no extension.
                return "XML Files (*.xml)|*.xml|Files Without Extension|*.|All Files (*.*)|*.*";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this format has multiple songs per file.
        /// </summary>
        public bool MultipleFiles
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the file is completely read.
        /// </summary>
        public bool Completed { get; private set; }

        /// <summary>
        /// Gets the progress of processing a multiple song file.
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the file has been initialised.
        /// </summary>
        public bool Initialised { get; private set; }

        /// <summary>
        /// Gets a list of files that can be imported with no user input.
        /// </summary>
        /// <returns>List file strings.</returns>
        public List<string> GetDefaultFiles()
        {
            // No files are offered for import without user input.
            return new List<string>();
        }

        /// <summary>
        /// Initialises the file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="outputDirectory">The output directory.</param>
        /// <returns>A flag indicating initialisation was successful.</returns>
        public bool Initialise(string filename, string outputDirectory)
        {
            // Resets Completed so that a reused instance reports the new file as unread until
            // ReadSong finishes it.
            this.Completed = false;
            this.Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;
            // Initialise does no checks of its own, so this always returns true.
            return this.Initialised;
        }

        /// <summary>
        /// Reads in a song from an XML document.
        /// </summary>
        /// <returns>A song as a BSong.</returns>
        public Song ReadSong()
        {
            // A new Song is built on every call, so values from an earlier import never carry
            // over.
            Song s = new Song();
            s.CreatedIn += " " + this.Name + " Importer";
            // After this clear, the Titles list holds only the title and aka entries read below,
            // in document order.
            s.Titles.Clear();
            s.Copyright = string.Empty;

            XmlTextReader xmlReader = new XmlTextReader(this.filename);
            // With no resolver, external DTDs or entities referenced by the file are not fetched.
            xmlReader.XmlResolver = null;

            bool readNext = true;
            // When readNext is false the || short-circuits, so Read() is skipped and the node the
            // reader already sits on is examined. The loop ends once Read() returns false at the
            // end of the file.
            while (!readNext || xmlReader.Read())
            {
                readNext = true;
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // The position is recorded before the switch so that the code after it can
                    // tell whether a case consumed the element.
                    int lineNumber = xmlReader.LineNumber;
                    int linePosition = xmlReader.LinePosition;
                    switch (xmlReader.Name.ToLower())
                    {
                        case "title":
                            // Each part between semicolons becomes its own title, without
                            // trimming, and empty parts are dropped. For example, "A;;B" gives the
                            // titles "A" and "B".
                            string[] titles = xmlReader.ReadElementContentAsString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < titles.Length; i++)
                            {
                                s.Titles.Add(new Song.Title(titles[i]));
                            }

                            break;
                        // Alternative titles go into the same Titles list, after any titles
                        // already added.
                        case "aka":
                            string[] alternativeTitles = xmlReader.ReadElementContentAsString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < alternativeTitles.Length; i++)
                            {
                                s.Titles.Add(new Song.Title(alternativeTitles[i]));
                            }

                            break;
                        // " and " needs spaces on both sides, so a name that merely contains "and"
                        // is not split. "A & B, C and D" yields "A", "B", "C" and "D" after the
                        // trim.
                        case "author":
                            // Authors could be separated by commas, ands and more...
                            string[] author = xmlReader.ReadElementContentAsString().Split(new string[] { "&", " and ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < author.Length; i++)
                            {
                                s.Authors.Add(new Song.Author(author[i].Trim(), SongAuthorType.General));
                            }

                            break;
                        case "copyright":
                            s.Copyright = xmlReader.ReadElementContentAsString();
                            break;
                        case "ccli":
                            s.CcliNo = xmlReader.ReadElementContentAsString();
                            break;
                        case "hymn_number":
                            try
                            {
                                string hymnNumber = xmlReader.ReadElementContentAsString();
                                // An empty hymn_number adds no songbook; any other value becomes
                                // an entry whose songbook name is empty.
                                if (hymnNumber != string.Empty)
                                {
                                    s.Songbooks.Add(new Song.Songbook(string.Empty, hymnNumber));
                                }
                            }
                            catch (FormatException e)
                            {
                                logger.Warn(e, "Songbook entry is not a number");
                            }
                        
                            break;
                        case "theme":
                        case "alttheme":
                            // Both theme and alttheme feed the same list. Each semicolon-separated
                            // name is trimmed and may expand to one or two themes.
                            string[] themes = xmlReader.ReadElementContentAsString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                            for (int i = 0; i < themes.Length; i++)
                            {
                                string theme = themes[i];
                                s.Themes.AddRange(mapToCcliThemes(theme.Trim()));
                            }

                            break;
                        case "lyrics":
                            List<Verse> verses = new List<Verse>();
                            // Both Windows and Unix line breaks are split. None keeps blank lines
                            // because a blank line must clear a pending chord line.
                            string[] lyrics = xmlReader.ReadElementContentAsString().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                            // Holds the verses of the current header, more than one when numbered
                            // lines such as "1..." and "2..." give parallel verses under one
                            // header.
                            List<Verse> currentVerses = new List<Verse>();
                            List<string> currentLines = new List<string>();
                            string chordLine = string.Empty;

                            foreach (string l in lyrics)
                            {
                                if (l.StartsWith("["))
                                {
                                    // Save previous verse
                                    if (currentVerses.Count > 0)
                                    {
                                        // The verses are added before the last one gets its Lines.
                                        // This works because Verse is a class: the list holds the
                                        // same objects, so the assignment below also changes the
                                        // stored verse.
                                        verses.AddRange(currentVerses);
                                        // Only the last verse takes currentLines, because lines
                                        // for earlier parallel verses were already written into
                                        // their Lines.
                                        currentVerses.Last().Lines = string.Join("<br/>", currentLines);
                                    }

                                    // Start new verse
                                    currentVerses = new List<Verse>();
                                    // This takes the text between '[' and the first ']', for
                                    // example "[V1]" gives "v1".
                                    string vHeader = l.Substring(1, l.IndexOf(']') - 1).ToLower();
                                    // The presentation order below goes through the same
                                    // lower-casing and 't' to 'e' replacement, so that headers and
                                    // order entries are parsed from matching text.
                                    vHeader = vHeader.Replace('t', 'e');
                                    VerseDescriptor vDiscriptor = SongParser.Singleton.ParseVerseHeader(vHeader);
                                    currentVerses.Add(new Verse(vDiscriptor));
                                    currentLines = new List<string>();
                                    chordLine = string.Empty;
                                }
                                else if (l.StartsWith("."))
                                {
                                    // The chord line is stored without its leading dot and waits
                                    // for the next lyric line. A blank line or another chord line
                                    // replaces it.
                                    chordLine = l.Trim().TrimStart(new char[] { '.' });
                                }
                                else if (l.Trim() == string.Empty)
                                {
                                    // Empty Lines do nothing
                                    chordLine = string.Empty;
                                }
                                else if (l.StartsWith(" "))
                                {
                                    // A lyric line with no header before it starts a default
                                    // verse, so it is not lost.
                                    if (currentVerses.Count == 0)
                                    {
                                        currentVerses = new List<Verse> { new Verse(SongVerseTypes.Verse, null, "a", string.Empty) };
                                        currentLines = new List<string>();
                                        chordLine = string.Empty;
                                    }

                                    // Single verse
                                    string currentLine = l.Trim();
                                    // Chords are merged only when a chord line came directly
                                    // before this line, not counting blank lines, which clear it.
                                    if (chordLine != string.Empty)
                                    {
                                        currentLine = mergeChords(chordLine, currentLine);
                                    }

                                    currentLines.Add(currentLine);
                                    // A chord line applies to one lyric line only.
                                    chordLine = string.Empty;
                                }
                                else if (Char.IsNumber(l[0]))
                                {
                                    if (currentVerses.Count == 0)
                                    {
                                        // As with space-led lines, a numbered line before any
                                        // header creates a default verse to hold it.
                                        currentVerses = new List<Verse> { new Verse(SongVerseTypes.Verse, null, "a", string.Empty) };
                                        currentLines = new List<string>();
                                        chordLine = string.Empty;
                                    }

                                    // Duplicate verse with multiple numbers
                                    int numberCount = int.Parse(l[0].ToString());
                                    // As soon as any numbered line appears, the first verse gets
                                    // number 1.
                                    currentVerses[0].Number = 1;
                                    // More verses are added until there are as many as the digit
                                    // says. The current last verse is flushed first, and later
                                    // lines for it are appended directly. For example, lines "1x",
                                    // "2y" and "1z" give verse 1 the lines x and z, and verse 2
                                    // the line y.
                                    while (currentVerses.Count < numberCount)
                                    {
                                        currentVerses.Last().Lines = string.Join("<br/>", currentLines);
                                        currentVerses.Add(new Verse(currentVerses[0].Descriptor));
                                        currentVerses.Last().Number = currentVerses.Count;
                                        currentLines = new List<string>();
                                    }

                                    // The trim and Substring(1) remove the leading digit but keep
                                    // anything after it, so "1 Amazing" becomes " Amazing".
                                    string currentLine = l.Trim().Substring(1);
                                    if (chordLine != string.Empty)
                                    {
                                        currentLine = mergeChords(chordLine, currentLine);
                                    }

                                    // Lines of the last verse are gathered in currentLines; lines
                                    // of earlier verses are added to their own text.
                                    if (numberCount > 0 && numberCount < currentVerses.Count)
                                    {
                                        Verse target = currentVerses[numberCount - 1];
                                        // The first line is stored alone, and later lines are
                                        // joined with "<br/>".
                                        target.Lines = string.IsNullOrEmpty(target.Lines) ? currentLine : target.Lines + "<br/>" + currentLine;
                                    }
                                    else
                                    {
                                        // The highest-numbered verse so far collects its lines
                                        // here, and they are joined when the verse is flushed.
                                        // Lines starting with any other character are ignored.
                                        currentLines.Add(currentLine);
                                    }
                                }
                            }

                            // Save last verse
                            if (currentVerses.Count > 0)
                            {
                                currentVerses.Last().Lines = string.Join("<br/>", currentLines);
                            }

                            verses.AddRange(currentVerses);
                            // Words is set only when a lyrics element exists. It may be empty if
                            // no lyric lines matched.
                            s.Words = verses;
                            break;
                        case "key":
                            s.Key = xmlReader.ReadElementContentAsString();
                            break;
                        case "key_line":
                            s.Keywords = xmlReader.ReadElementContentAsString();
                            break;
                        case "tempo":
                            // The raw element text is passed to Song.Tempo unparsed.
                            s.TempoData = new Song.Tempo(xmlReader.ReadElementContentAsString());
                            break;
                        case "capo":
                            s.Transposition = xmlReader.ReadElementContentAsString();
                            break;
                        case "user1":
                        case "user2":
                        case "user3":
                            // The three user fields all go into Comments, in the order they
                            // appear.
                            s.Comments.Add(xmlReader.ReadElementContentAsString());
                            break;
                        case "presentation":
                            // For example, "V1 C V2" becomes the list "v1", "c", "v2", after the
                            // same 't' to 'e' replacement applied to verse headers.
                            List<string> presentOrder = xmlReader.ReadElementContentAsString().ToLower().Replace('t', 'e').Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            List<VerseDescriptor> verseDescriptors = SongParser.Singleton.ParseVerseHeaders(presentOrder);
                            s.DefaultVerseOrder = new NamedVerseOrder(verseDescriptors, true);
                            break;
                    }

                    // Reading element content leaves the reader on the following node, which
                    // must then be handled without another Read().
                    readNext = xmlReader.LineNumber == lineNumber && xmlReader.LinePosition == linePosition;
                }
            }

            xmlReader.Close();
            // This is set only after the whole file has been read, at the end of each ReadSong
            // call.
            this.Completed = true;
            return s;
        }

        /// <summary>
        /// Maps one OpenSong theme name to one or more themes by exact, case-sensitive match. Some
        /// names split into two themes, such as "Fruit: Faith/Hope" giving Faith and Hope, and any
        /// name not listed is kept unchanged as one theme.
        /// </summary>
        private static IEnumerable<Song.Theme> mapToCcliThemes(string name)
        {
            List<Song.Theme> mapped = new List<Song.Theme>();
            if (name == "Christ: Attributes")
            {
                mapped.Add(new Song.Theme("Christ"));
            }
            else if (name == "Christ: Birth")
            {
                mapped.Add(new Song.Theme("Seasonal / Christmas"));
            }
            else if (name == "Christ: Death/Atonement")
            {
                mapped.Add(new Song.Theme("Atonement"));
            }
            else if (name == "Christ: Power/Majesty")
            {
                // Christ's power and majesty map to the same two themes as "God: Power/Majesty".
                mapped.Add(new Song.Theme("God's Attributes / Power"));
                mapped.Add(new Song.Theme("God's Attributes / Majesty"));
            }
            else if (name == "Christ: Love/Mercy")
            {
                mapped.Add(new Song.Theme("Love"));
                mapped.Add(new Song.Theme("Mercy"));
            }
            else if (name == "Christ: Resurrection")
            {
                mapped.Add(new Song.Theme("Resurrection"));
            }
            else if (name == "Christ: Second Coming")
            {
                mapped.Add(new Song.Theme("Second Coming"));
            }
            else if (name == "Christ: Victory")
            {
                mapped.Add(new Song.Theme("Victory"));
            }
            else if (name == "Church: Commitment/Obedience")
            {
                mapped.Add(new Song.Theme("Commitment"));
                mapped.Add(new Song.Theme("Obedience"));
            }
            else if (name == "Church: Country")
            {
                mapped.Add(new Song.Theme("Country"));
            }
            else if (name == "Church: Eternal Life/Heaven")
            {
                mapped.Add(new Song.Theme("Eternal Life"));
                mapped.Add(new Song.Theme("Heaven"));
            }
            else if (name == "Church: Evangelism")
            {
                mapped.Add(new Song.Theme("Evangelism"));
            }
            else if (name == "Church: Family/Fellowship")
            {
                mapped.Add(new Song.Theme("Family"));
                mapped.Add(new Song.Theme("Fellowship"));
            }
            else if (name == "Church: Fellowship w/ God")
            {
                // This maps to a single Fellowship theme, which "Church: Family/Fellowship" also
                // produces.
                mapped.Add(new Song.Theme("Fellowship"));
            }
            else if (name == "Church: Purity/Holiness")
            {
                mapped.Add(new Song.Theme("Cleansing"));
                mapped.Add(new Song.Theme("Holiness"));
            }
            else if (name == "Church: Repentance/Salvation")
            {
                mapped.Add(new Song.Theme("Repentance"));
                mapped.Add(new Song.Theme("Salvation"));
            }
            else if (name == "Church: Renewal")
            {
                mapped.Add(new Song.Theme("Renewal"));
            }
            else if (name == "Church: Service/Ministry")
            {
                mapped.Add(new Song.Theme("Service"));
            }
            else if (name == "Church: Spiritual Hunger")
            {
                mapped.Add(new Song.Theme("Spiritual Hunger"));
            }
            else if (name == "Fruit: Faith/Hope")
            {
                mapped.Add(new Song.Theme("Faith"));
                mapped.Add(new Song.Theme("Hope"));
            }
            else if (name == "Fruit: Love")
            {
                mapped.Add(new Song.Theme("Love"));
            }
            else if (name == "Fruit: Joy")
            {
                mapped.Add(new Song.Theme("Joy"));
            }
            else if (name == "Fruit: Peace/Comfort")
            {
                // Only the first half of this name becomes a theme; Comfort is not added.
                mapped.Add(new Song.Theme("Peace"));
            }
            else if (name == "Fruit: Patience/Kindness")
            {
                mapped.Add(new Song.Theme("Patience"));
                mapped.Add(new Song.Theme("Kindness"));
            }
            else if (name == "Fruit: Humility/Meekness")
            {
                // Only Humility is added for this name.
                mapped.Add(new Song.Theme("Humility"));
            }
            else if (name == "God: Attributes")
            {
                mapped.Add(new Song.Theme("God's Attributes"));
            }
            else if (name == "God: Creator/Creation")
            {
                mapped.Add(new Song.Theme("Creator"));
                mapped.Add(new Song.Theme("Creation"));
            }
            else if (name == "God: Father")
            {
                mapped.Add(new Song.Theme("God's Attributes / Father"));
            }
            else if (name == "God: Guidance/Care")
            {
                mapped.Add(new Song.Theme("Guidance"));
                mapped.Add(new Song.Theme("Care"));
            }
            else if (name == "God: Holy Spirit")
            {
                mapped.Add(new Song.Theme("Holy Spirit"));
            }
            else if (name == "God: Holiness")
            {
                mapped.Add(new Song.Theme("Holiness"));
            }
            else if (name == "God: Love/Mercy")
            {
                mapped.Add(new Song.Theme("God's Attributes / Love"));
                mapped.Add(new Song.Theme("God's Attributes / Mercy"));
            }
            else if (name == "God: Power/Majesty")
            {
                mapped.Add(new Song.Theme("God's Attributes / Power"));
                mapped.Add(new Song.Theme("God's Attributes / Majesty"));
            }
            else if (name == "God: Promises")
            {
                mapped.Add(new Song.Theme("Promise"));
            }
            else if (name == "God: Victory")
            {
                mapped.Add(new Song.Theme("Victory"));
            }
            else if (name == "God: Word")
            {
                mapped.Add(new Song.Theme("God's Word"));
            }
            else if (name == "Worship: Assurance/Trust")
            {
                mapped.Add(new Song.Theme("Assurance"));
                mapped.Add(new Song.Theme("Trust"));
            }
            else if (name == "Worship: Call/Opening")
            {
                mapped.Add(new Song.Theme("Call"));
                mapped.Add(new Song.Theme("Opening"));
            }
            else if (name == "Worship: Celebration")
            {
                mapped.Add(new Song.Theme("Celebration"));
            }
            else if (name == "Worship: Declaration")
            {
                mapped.Add(new Song.Theme("Declaration"));
            }
            else if (name == "Worship: Intimacy")
            {
                mapped.Add(new Song.Theme("Intimacy"));
            }
            else if (name == "Worship: Invitation")
            {
                mapped.Add(new Song.Theme("Invitation"));
            }
            else if (name == "Worship: Praise/Adoration")
            {
                mapped.Add(new Song.Theme("Praise"));
                mapped.Add(new Song.Theme("Adoration"));
            }
            else if (name == "Worship: Prayer/Devotion")
            {
                mapped.Add(new Song.Theme("Prayer"));
                mapped.Add(new Song.Theme("Devotion"));
            }
            else if (name == "Worship: Provision/Deliverance")
            {
                mapped.Add(new Song.Theme("Provision"));
                mapped.Add(new Song.Theme("Deliverance"));
            }
            else if (name == "Worship: Thankfulness")
            {
                mapped.Add(new Song.Theme("Thankfulness"));
            }
            else
            {
                // Unknown names keep their trimmed text, so custom themes pass through as they
                // are.
                mapped.Add(new Song.Theme(name));
            }

            return mapped;
        }

        /// <summary>
        /// Inserts each chord from chordline into line as a &lt;chord name="..."/&gt; tag, at the
        /// column where that chord starts.
        /// </summary>
        private static string mergeChords(string chordline, string line)
        {
            // Go through the chordline and insert each chord into the correct line location.
            string mergedLine = line;
            // The chord being collected, built from right to left by putting each character in
            // front.
            string currentChord = string.Empty;

            // Work from right to left to avoid affecting positions in the line
            for (int c = chordline.Length - 1; c > -1; c--)
            {
                // For chordline "G   D" and line "Amazing grace", 'D' is collected at index 4. The
                // space at index 3 then inserts it at index 4, giving "Amaz<chord name="D"/>ing
                // grace".
                if (chordline[c] != ' ')
                {
                    currentChord = chordline[c] + currentChord;
                }
                else
                {
                    if (currentChord != string.Empty)
                    {
                        // A chord that starts beyond the end of the lyric line is appended at the
                        // end.
                        if (c + 1 > mergedLine.Length)
                        {
                            mergedLine = mergedLine.Insert(mergedLine.Length, string.Format("<chord name=\"{0}\"/>", currentChord));
                        }
                        else
                        {
                            mergedLine = mergedLine.Insert(c + 1, string.Format("<chord name=\"{0}\"/>", currentChord));
                        }
                    }

                    // This resets after every space, so runs of spaces between chords add nothing.
                    currentChord = string.Empty;
                }
            }

            // Anything remaining goes at the very beginning
            if (currentChord != string.Empty)
            {
                // A chord starting in column 0 has no space before it, so it is still pending when
                // the loop ends. In the example above, G lands in front of "Amaz".
                mergedLine = mergedLine.Insert(0, string.Format("<chord name=\"{0}\"/>", currentChord));
            }

            // Underscores just before a chord tag are dropped, so "a__<chord" becomes "a<chord".
            mergedLine = Regex.Replace(mergedLine, "[_]+<chord", "<chord");
            // A run of spaces before a chord tag collapses to a single space.
            mergedLine = Regex.Replace(mergedLine, "[ ]+<chord", " <chord");
            return mergedLine;
        }
    }
}
