/*
 * Models one song, with its titles, authors, other metadata and lyrics, and moves it to and from
 * an XML lyrics file. Lyrics nest three deep: each Verse holds LineGroup parts, and each part
 * holds Line entries that are either lyric text or comments, whose content stays as XML markup
 * with inline chord tags so Save can write it back raw. Read clears the song and walks the file
 * once with a forward-only reader, filling a field per element and parsing verse bodies by the
 * file's version attribute, 0.7 or 0.8. Save writes the same fields in the 0.8 layout and leaves
 * out empty ones, while helpers turn verse orders, themes and author lists into strings and back.
 * AllLyrics caches chord-free lyric text, which only clearSong and Save clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using zalbelor.SmartCapitalisation;
using System.Text.RegularExpressions;
using System.Security.Permissions;
using DrareRa.Resources;
using DrareRa.DataStructures;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Every list field is created by clearSong, which both the constructor and Read run first, so
    /// after either of them no list is null and the text properties start as empty strings. The
    /// lyrics live in the words list, and the other fields mirror the file's properties section.
    /// </summary>
    public class Song
    {
        /// <summary>
        /// Save writes a type attribute only for Words, Music and Translation, as lowercase text
        /// chosen in its own switch rather than through these attribute strings; Read maps those
        /// texts back and falls back to General for any other value or for none.
        /// </summary>
        public enum AuthorType {
            [StringValueAttribute("General","AuthorType_General")] General,
            [StringValueAttribute("Words", "AuthorType_Words")] Words,
            [StringValueAttribute("Music", "AuthorType_Music")] Music,
            [StringValueAttribute("Translation", "AuthorType_Translation")] Translation
        };

        /// <summary>
        /// Verse.NameNoPart takes the lowercased first letter of the member name, giving v, c, p, b
        /// and e, which are exactly the short prefixes the Verse.Name setter accepts, so a written
        /// name reads back to the same type.
        /// </summary>
        public enum VerseTypes { 
            [StringValueAttribute("Verse","VerseTypes_Verse")] Verse, 
            [StringValueAttribute("Chorus","VerseTypes_Chorus")] Chorus,
            [StringValueAttribute("PreChorus","VerseTypes_PreChorus")] PreChorus, 
            [StringValueAttribute("Bridge","VerseTypes_Bridge")] Bridge, 
            [StringValueAttribute("Ending","VerseTypes_Ending")] Ending };
        /// <summary>
        /// Verse.ToString leaves Comment entries out of lyric text and joins Line entries with line
        /// breaks; Save writes comments inside comment elements.
        /// </summary>
        public enum LineType { Comment, Line };
        
        /// <summary>
        /// Content is the tempo text and Type is the optional type attribute; Save writes the
        /// element only when Content is not empty.
        /// </summary>
        public struct Tempo
        {
            public string Type;
            public string Content;

            /// <summary>
            /// Type starts as an empty string, so Save leaves the type attribute out unless Read or
            /// a caller fills it.
            /// </summary>
            public Tempo(string content)
            {
                this.Content = content;
                this.Type = "";
            }
        }

        /// <summary>
        /// Adds a language and an original flag to the base title. Read fills both from attributes,
        /// and Save writes lang only when it is non-empty and original only when it is true.
        /// </summary>
        public class Title : ServiceItemTitle
        {
            public string Lang;
            public bool Original;

            public Title(string content)
                : base(content)
            {
                Lang = "";
                Original = false;
            }

            public Title()
            {
                Lang = "";
                Original = false;
            }
        }

        /// <summary>
        /// One author entry. Type defaults to General when the file gives no type attribute, and
        /// Lang is written only when it is non-empty.
        /// </summary>
        public struct Author
        {
            public string Content;
            public AuthorType Type;
            public string Lang;

            public Author(string content, AuthorType type)
            {
                this.Content = content;
                Type = type;
                Lang = "";
            }
        }
        /// <summary>
        /// An Entry of 0 means no entry number: Save omits the entry attribute for 0, and Read
        /// leaves it at 0 when the attribute is missing or empty. PrimarySongbookEntry reports the
        /// first book's entry.
        /// </summary>
        public struct Songbook
        {
            public string Name;
            public int Entry;

            public Songbook(string name)
            {
                this.Name = name;
                this.Entry = 0;
            }

            public Songbook(string name, int entry)
            {
                this.Name = name;
                this.Entry = entry;
            }
        }
        /// <summary>
        /// Read keeps theme text as the file writes it, while ReadThemes lowercases each theme it
        /// splits out of a string.
        /// </summary>
        public struct Theme
        {
            public string Content;
            public string Lang;

            public Theme(string content)
            {
                this.Content = content;
                Lang = "";
            }
        }

        /// <summary>
        /// One verse, chorus or other section, identified by Type, Number and PartNum, which the
        /// string Name combines, as in "c2b" for chorus 2 part b. Lines holds its line groups in
        /// file order.
        /// </summary>
        public class Verse
        {
            public string Lang;

            public VerseTypes Type { get; set; }
            public int Number { get; set; }
            /// <summary>
            /// Reading and writing Name are not exact inverses: the setter recognises long and
            /// short prefixes and ignores text it cannot parse, while the getter always builds the
            /// short form.
            /// </summary>
            public string Name
            {
                get
                {
                    // Example: Type Chorus, Number 2 and PartNum 2 give "c2" plus 'b', so "c2b";
                    // with Number 0 and PartNum 0 the name is just "c".
                    string tmpvalue = NameNoPart;
                    if (PartNum > 0)
                    {
                        tmpvalue += PartChar;
                    }
                    return tmpvalue;
                }
                set
                {
                    string name = value;
                    // The prefixes are tried in this order and matching is case-sensitive, so "V1"
                    // matches none of them. Each alternation tries the long word first, so
                    // "chorus2" loses "chorus" rather than just "c". The rep entry at the same
                    // index picks the type.
                    string[] match = { "^(verse|v)", "^(chorus|c)", "^(pre|p)", "^(bridge|b)", "^(end|e)" };
                    string[] rep = { "v", "c", "p", "b", "e" };
                    // This pattern can match zero characters, so a number is taken only from
                    // digits right after the removed prefix. In "va1" the match at the start is
                    // empty, so Number is left unchanged.
                    Regex regNumbers = new Regex(@"\d*");
                    Regex regChars = new Regex(@"[a-zA-Z]");
                    // Stays false when no prefix matches. Read then gives the verse a fallback
                    // number, and Type, Number and PartNum keep whatever values they held before.
                    this.NameMatched = false;

                    for (int i = 0; i < match.Length; i++)
                        {
                            Regex reg = new Regex(match[i].ToLower());
                            if (reg.IsMatch(name))
                            {
                                Match m = reg.Match(name), mNum, mChar;
                                // Removes only the first occurrence of the prefix. For "v1a",
                                // removing "v" leaves "1a", so Number becomes 1 and PartChar 'a'
                                // sets PartNum to 1.
                                name = reg.Replace(name, "", 1);
                                mNum = regNumbers.Match(name);
                                mChar = regChars.Match(name);
                                switch (rep[i])
                                {
                                    case "v":
                                        Type = VerseTypes.Verse;
                                        break;
                                    case "c":
                                        Type = VerseTypes.Chorus;
                                        break;
                                    case "p":
                                        Type = VerseTypes.PreChorus;
                                        break;
                                    case "b":
                                        Type = VerseTypes.Bridge;
                                        break;
                                    case "e":
                                        Type = VerseTypes.Ending;
                                        break;
                                }
                                // A name with no digits after the prefix, such as "chorus", leaves
                                // Number as it was, which is 0 for a verse built from a name.
                                if (mNum.Value.Length > 0)
                                {
                                    Number = int.Parse(mNum.Value);
                                }
                                // Only the first letter in the remainder counts. When there is
                                // none, PartNum is reset to 0 so the name carries no part suffix.
                                if (mChar.Value.Length > 0)
                                {
                                    PartChar = mChar.Value[0];
                                }
                                else
                                {
                                    PartNum = 0;
                                }
                                // The break ends the loop at the first matching prefix, so later
                                // patterns are never tried.
                                this.NameMatched = true;
                                break;
                            }
                        }
                }
            }
            /// <summary>
            /// The lowercased first letter of the type name, plus the number when it is above 0:
            /// Verse 3 gives "v3" and PreChorus 0 gives "p".
            /// </summary>
            public string NameNoPart {
                get{
                    string tmpVal = Type.ToString().Substring(0,1).ToLower();
                    if (Number>0) {
                        tmpVal += Number;
                    }
                    return tmpVal;
                }
            }

            /// <summary>
            /// Returns an empty string for 0, so callers can show an unnumbered section without a
            /// "0".
            /// </summary>
            public string NumberString
            {
                get
                {
                    if (Number > 0)
                    {
                        return Number.ToString();
                    }
                    else return "";
                }
            }

            /// <summary>
            /// 0 means the verse is not split into parts; 1 stands for part 'a', 2 for 'b' and so
            /// on.
            /// </summary>
            public int PartNum { get; set; }
            public bool NameMatched { get; set; }
            /// <summary>
            /// The character form of PartNum: a PartNum of 3 reads as 'c', and 0 or less reads as
            /// the null character.
            /// </summary>
            public char PartChar
            {
                get
                {
                    if (PartNum > 0)
                        return (char)('a' + PartNum - 1);
                    else return (char)'\0';
                }
                set
                {
                    // Counts from 'a' as 1, so 'b' stores 2. A character below 'a', such as an
                    // uppercase letter, gives 0 or less, which the getter and Name treat as no
                    // part.
                    PartNum = (value - 'a') + 1;
                }
            }
            /// <summary>
            /// Only lyric lines, with chord tags removed and comments left out, joined by CR LF.
            /// </summary>
            public string Lyrics {
                get
                {
                    return this.ToString(true);
                }
            }
            /// <summary>
            /// Each LineGroup stands for one lines element and may carry a part. Read appends one
            /// group for each lines element, and SetLyrics appends one for each bracketed marker.
            /// </summary>
            public List<LineGroup> Lines;

            /// <summary>
            /// Builds an empty verse. Lines must exist here because SetLyrics and Read add groups
            /// to it without checking.
            /// </summary>
            public Verse(VerseTypes verseTypes, int number = 0, int partNum = 0)
            {
                PartNum = partNum;
                Number = number;
                Type = verseTypes;
                Number = number;
                Lang = "";
                this.Lines = new List<LineGroup>();
            }

            /// <summary>
            /// Runs the main constructor first, so the verse starts as type Verse with an empty
            /// Lines list, then parses the name, which can change the type, number and part.
            /// </summary>
            public Verse(string name) : this(VerseTypes.Verse)
            {
                Name = name;
            }

            /// <summary>
            /// Walks every group and keeps only Line entries; when removeChords is set, each line
            /// passes through Line.ToString, which drops chord tags.
            /// </summary>
            public string ToString(bool removeChords)
            {
                string output = "";
                foreach (LineGroup lineGroup in this.Lines)
                {
                    foreach (Line line in lineGroup.Lines)
                    {
                        if (line.Type == LineType.Line)
                            output += line.ToString(removeChords) + "\r\n";
                    }
                }
                // Each kept line ends with CR LF, so the last two characters are that final break.
                // A verse with no lyric lines returns the empty string.
                if (output.Length > 1)
                    return output.Remove(output.Length - 2);
                else
                    return output;
            }

            /// <summary>
            /// Replaces all groups of this verse from plain text lines. A line that both starts
            /// with "[" and ends with "]" begins a new group whose Part is the text between the
            /// brackets, and the lines after it go into that group.
            /// </summary>
            public void SetLyrics(string[] lines)
            {
                Lines.Clear();
                LineGroup lineGroup = new LineGroup("");
                for (int j = 0; j < lines.Length; j++)
                {
                    if (lines[j].StartsWith("[") && lines[j].EndsWith("]"))
                    {
                        // The group collected so far is added even when it is empty, so text that
                        // opens with "[2]" yields an empty first group with no part, followed by a
                        // group with Part "2".
                        Lines.Add(lineGroup);
                        lineGroup = new LineGroup("");
                        lineGroup.Part = lines[j].Substring(1, lines[j].Length - 2);
                    }
                    else
                    {
                        Line line;
                        // Content holds escaped XML, the form Read gives it, so the text is
                        // escaped here. Entities shown from such content are decoded first, so
                        // they are not escaped twice.
                        string text = System.Net.WebUtility.HtmlDecode(lines[j]).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                        // Tested on the escaped text, which works because escaping leaves "//"
                        // untouched. The marker and any spaces after it are removed, so "//
                        // softly" becomes the comment "softly".
                        if (text.StartsWith("//"))
                        {
                            line = new Line(text.Substring(2).TrimStart(' '), LineType.Comment);
                        }
                        else
                        {
                            line = new Line(text, LineType.Line);
                        }
                        lineGroup.Lines.Add(line);
                    }
                }
                // The last group is always added, so an empty array leaves the verse with one
                // empty group.
                Lines.Add(lineGroup);
            }
        }
        /// <summary>
        /// A struct holding a reference: every copy shares the same Lines list, so adding lines
        /// through a copy from a foreach or a list element still changes the verse, but setting
        /// Part on a copy does not.
        /// </summary>
        public struct LineGroup
        {
            public List<Line> Lines;
            public string Part;

            /// <summary>
            /// The argument is not used. This constructor exists to create the Lines list, which a
            /// default LineGroup leaves null.
            /// </summary>
            public LineGroup(string blah)
            {
                this.Lines = new List<Line>();
                this.Part = "";
            }
        }
        /// <summary>
        /// Content holds XML markup, not plain text: escaped characters and inline chord elements
        /// stay as they appear in the file, and Save writes them raw.
        /// </summary>
        public struct Line
        {
            public string Content;
            public LineType Type;

            public Line(string content, LineType type)
            {
                Content = content;
                Type = type;
            }
            public string ToString(bool removeChords)
            {
                if (removeChords)
                {
                    // The lazy pattern removes each self-closing chord element up to its first
                    // "/>", so "<chord name="G"/>Amazing grace" becomes "Amazing grace".
                    return System.Text.RegularExpressions.Regex.Replace(Content, "<chord.+?/>", "");
                }
                else
                {
                    return Content;
                }
            }
        }



        #region Song Information

        /// <summary>
        /// These hold the song element's createdIn and modifiedIn attributes. Save overwrites
        /// modifiedIn with Helper.AssemblyString each time, and createdIn has no setter, so only
        /// Read and clearSong change it.
        /// </summary>
        private string createdIn,modifiedIn;
        List<Author> authors;
        string copyright;
        string ccliNo;
        string variant;
        string publisher;
        string released;
        string key;
        Tempo tempoData;
        List<Theme> themes;
        List<Songbook> songbooks;
        string transposition;
        string version;
        string keywords;
        List<string> comments;
        string filename;
        List<string> verseOrder;
        List<Verse> words;
        /// <summary>
        /// dateModified is written as the modifiedDate attribute and refreshed on each Save.
        /// lastChecked is set to the current time by clearSong and is otherwise left to callers.
        /// </summary>
        DateTime dateModified, lastChecked;
        List<Title> titles;
        /// <summary>
        /// Null means the text has not been built yet; AllLyrics fills it on first use.
        /// </summary>
        string allLyricsCache;


        public string CreatedIn
        {
            get { return createdIn; }
        }

        public string ModifiedIn
        {
            get { return modifiedIn; }
            set { modifiedIn = value; }
        }

        public List<Author> Authors
        {
            get { return authors; }
            set { authors = value; }
        }

        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        public string CcliNo
        {
            get { return ccliNo; }
            set { ccliNo = value; }
        }

        public string Variant
        {
            get { return variant; }
            set { variant = value; }
        }

        public string Publisher
        {
            get { return publisher; }
            set { publisher = value; }
        }

        public string Released
        {
            get { return released; }
            set { released = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public Tempo TempoData
        {
            get { return tempoData; }
            set { tempoData = value; }
        }

        public List<Theme> Themes
        {
            get { return themes; }
            set { themes = value; }
        }

        public List<Songbook> Songbooks
        {
            get { return songbooks; }
            set { songbooks = value; }
        }

        /// <summary>
        /// The first songbook counts as the primary one. With no songbooks, the name is "" and the
        /// entry is 0.
        /// </summary>
        public string PrimarySongbookName
        {
            get 
            {
                if (songbooks.Count > 0)
                {
                    return songbooks[0].Name;
                }
                else { return ""; }
            }
        }

        public int PrimarySongbookEntry
        {
            get
            {
                if (songbooks.Count > 0)
                {
                    return songbooks[0].Entry;
                }
                else { return 0; }
            }
        }

        public string Transposition
        {
            get { return transposition; }
            set { transposition = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        public List<string> Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        public string Filename
        {
            get { return filename; }
        }

        public List<string> VerseOrder
        {
            get { return verseOrder; }
            set { verseOrder = value; }
        }

        public DateTime DateModified
        {
            get { return dateModified; }
            set
            {
                dateModified = value;
            }
        }

        public DateTime LastChecked
        {
            get { return lastChecked; }
            set { lastChecked = value; }
        }

        public List<Title> Titles
        {
            get { return titles; }
            set { titles = value; }
        }

        /// <summary>
        /// Joins every title's text with the separator and removes the separator left after the
        /// last title, so titles "A" and "B" with ", " give "A, B".
        /// </summary>
        public string TitlesAsString(string separator)
        {
            string output = "";
            foreach (Title title in titles)
            {
                output += title.Content + separator;
            }
            output = output.Remove(output.Length - separator.Length);
            return output;
        }

        /// <summary>
        /// The first title. The constructor adds an empty title so a new song has one, and after
        /// Read this is the first title element in the file.
        /// </summary>
        public string Name
        {
            get
            {
                return titles[0].Content;
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// clearSong leaves titles empty, so the empty title added here keeps Name and ToString
        /// working on a new song.
        /// </summary>
        public Song()
        {
            clearSong();
            titles.Add(new Title(""));
        }
        // Clears the song so that we can create a new song.
        private void clearSong()
        {
            // Resets every field except filename to its starting value. Read calls this first, so
            // nothing from an earlier file carries into the next one.
            lastChecked = DateTime.Now;
            titles = new List<Title>();
            authors = new List<Author>();
            dateModified = DateTime.Now;
            // Both program attributes start as Helper.AssemblyString, and Read replaces them with
            // the file's values when the song element has them.
            createdIn = Helper.AssemblyString;
            modifiedIn = Helper.AssemblyString;
            copyright = "";
            ccliNo = "";
            variant = "";
            publisher = "";
            released = "";
            verseOrder = new List<string>();
            words = new List<Verse>();
            themes = new List<Theme>();
            songbooks = new List<Songbook>();
            key = "";
            transposition = "";
            // A default Tempo has null fields. Content is set to "" below because Save compares it
            // with "" before writing a tempo element.
            tempoData = new Tempo();
            tempoData.Content = "";
            version = "";
            keywords = "";
            comments = new List<string>();
            // Clearing the cache makes AllLyrics rebuild from the newly read verses.
            allLyricsCache = null;
        }
        #endregion
        #region Properties

                /// <summary>
        /// Retreives all of the lyrics in this song, separated by line breaks, but not verse breaks.
        /// </summary>
        public string AllLyrics
        {
            get
            {
                // Built once and then reused. SetWords, SetLyrics and edits to verse lists do not
                // clear it; only clearSong and Save do.
                if (allLyricsCache == null)
                {
                    string fullLyrics = "";

                    foreach (Verse verse in words)
                    {
                        // Each verse adds its chord-free lyric lines plus one CR LF, so verses are
                        // joined by a single line break with no blank line between them, and the
                        // text ends with a break before StripIllegalChars runs.
                        fullLyrics += verse.ToString(true) + "\r\n";
                    }
                        allLyricsCache = Helper.StripIllegalChars(fullLyrics);
                        return allLyricsCache;
                }
                return allLyricsCache;
            }
        }
        #endregion
        #region Read/Save/Convert

        /// <summary>
        /// Loads a song file into this object and returns true only when a song element was seen.
        /// The reader visits each node once, and each case that handles a container element reads
        /// forward to that container's end tag itself, so the outer loop resumes after it. A parse
        /// error, such as a bad date, boolean or entry number, throws out of this method after the
        /// reader is closed.
        /// </summary>
        public bool Read(string directory, string filename)
        {
            clearSong();
            // Fallback numbers for verses whose names do not parse, handed out as 10, 11, 12 and
            // so on in file order.
            int verseNumberSorter = 10;
            this.filename = filename;
            bool recognized = false;
            // The directory string is joined to the file name as it is, so it must end with a path
            // separator; Save, by contrast, inserts a backslash itself.
            XmlTextReader reader = new XmlTextReader(directory + filename);
            // With no resolver set, external entities and DTDs that the file references are not
            // fetched.
            reader.XmlResolver = null;
            // A file whose song element has no version attribute is parsed with the 0.8 rules.
            string openLyricsVer = "0.8";
            try
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    // Only start tags, including self-closing ones, are dispatched; text,
                    // whitespace and end tags reached by the outer loop are skipped.
                    if (nType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            // Reads the root's attributes. The version attribute chosen here
                            // decides how every later lines element is parsed, which works because
                            // the song element comes before the verses, as the root does.
                            case "song":
                                while (reader.MoveToNextAttribute())
                                {
                                    switch (reader.Name)
                                    {
                                        case "createdIn":
                                            this.createdIn = reader.Value; break;
                                        case "modifiedIn":
                                            this.modifiedIn = reader.Value; break;
                                        case "modifiedDate":
                                            // Read back with DateTime.Parse, so a modifiedDate
                                            // that Save wrote in "yyyy-MM-ddTHH:mm:ssK" form reads
                                            // back correctly; a value it cannot parse throws.
                                            this.dateModified =DateTime.Parse( reader.Value); break;
                                        case "version":
                                            openLyricsVer = reader.Value; break;
                                    }
                                }
                                recognized = true;
                                break;
                            case "titles":
                                // A self-closing container has no children and no end tag, so
                                // there is nothing to loop over.
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }


                                // Keeps reading until the titles end tag. Each title start tag met
                                // along the way becomes one Title, and anything else is passed
                                // over.
                                while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "titles")
                                {
                                    reader.Read();
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "title")
                                    {
                                        Title tmpTitle = new Title("");

                                        while (reader.MoveToNextAttribute())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "lang":
                                                    tmpTitle.Lang = reader.Value;
                                                    break;
                                                case "original":
                                                    // Boolean.Parse accepts "true" or "false" in any
                                                    // letter case, which matches the "True" that Save
                                                    // writes; any other text throws.
                                                    tmpTitle.Original =Boolean.Parse( reader.Value);
                                                    break;
                                            }
                                        }
                                        // Moves from the last attribute to the next node. For
                                        // "<title>Amazing Grace</title>" that is the text node, so
                                        // Content becomes "Amazing Grace".
                                        reader.Read();
                                        if (!reader.IsEmptyElement)
                                        {
                                            while (reader.NodeType != System.Xml.XmlNodeType.Text && reader.NodeType != System.Xml.XmlNodeType.EndElement && reader.Name == "title")
                                            {
                                                reader.Read();
                                            }
                                        }
                                        // Content is the Value of the node the reader stopped on,
                                        // which is the title's text when the title has any.
                                        tmpTitle.Content = reader.Value;
                                        titles.Add(tmpTitle);
                                    }
                                }
                                break;
                            case "authors":
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }

                                while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "authors")
                                {
                                    reader.Read();
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "author")
                                    {
                                        // General is the default, so an author with no type
                                        // attribute, or with an unknown type, counts as General.
                                        Author tmpAuthor = new Author("", AuthorType.General);
                                        while (reader.MoveToNextAttribute())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "lang":
                                                    tmpAuthor.Lang = reader.Value;
                                                    break;
                                                case "type":
                                                    switch (reader.Value)
                                                    {
                                                        case "words":
                                                            tmpAuthor.Type = AuthorType.Words;
                                                            break;
                                                        case "music":
                                                            tmpAuthor.Type = AuthorType.Music;
                                                            break;
                                                        case "translation":
                                                            tmpAuthor.Type = AuthorType.Translation;
                                                            break;
                                                        default:
                                                            tmpAuthor.Type = AuthorType.General;
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }
                                        // Uses the same text lookup as titles: the first Read
                                        // after the attributes normally lands on the author's
                                        // text.
                                        reader.Read();
                                        while (reader.NodeType != System.Xml.XmlNodeType.Text && reader.NodeType != System.Xml.XmlNodeType.EndElement && reader.Name == "author")
                                        {
                                            reader.Read();
                                        }
                                        tmpAuthor.Content = reader.Value;
                                        authors.Add(tmpAuthor);
                                    }
                                }
                                break;
                            case "comments":
                               if (reader.IsEmptyElement)
                                {
                                    break;
                                }
                               while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "comments")
                               {
                                   reader.Read();
                                   if (reader.NodeType == XmlNodeType.Element && reader.Name == "comment")
                                   {
                                       // Each comment's text is read whole. The reader ends on the
                                       // comment's end tag, and the next Read continues the scan
                                       // inside comments.
                                       comments.Add(ReadElementText(reader));
                                   }
                               }
                               break;
                            // For simple text properties, ReadElementText leaves the reader on the
                            // element's end tag, so the outer loop's next Read moves past it.
                            case "copyright":
                                this.copyright =  ReadElementText(reader);
                                break;
                            case "ccliNo":
                                this.ccliNo = ReadElementText(reader);
                                break;
                            case "key":
                                this.key =  ReadElementText(reader);
                                break;
                            case "transposition":
                                this.transposition = ReadElementText(reader);
                                break;
                            case "tempo":
                                // Starts from an empty tempo so that only this element's type and
                                // text are kept.
                                tempoData = new Tempo("");
                                while (reader.MoveToNextAttribute())
                                {
                                    switch (reader.Name)
                                    {
                                        case "type":
                                            tempoData.Type = reader.Value;
                                            break;
                                    }
                                }
                                // Takes the element's text as the tempo.
                                reader.MoveToElement();
                                tempoData.Content = ReadElementText(reader);
                                break;
                            case "variant":
                                this.variant = ReadElementText(reader);
                                break;
                            case "publisher":
                                this.publisher = ReadElementText(reader);
                                break;
                            // Both releaseDate and released fill the same field; Save writes
                            // releaseDate.
                            case "releaseDate":
                                this.released = ReadElementText(reader);
                                break;
                            case "released":
                                this.released = ReadElementText(reader);
                                break;
                            case "verseOrder":
                                ReadVerseOrder(ReadElementText(reader));
                                break;
                            // Both customVersion and version fill version, and Save writes
                            // version. The song element's version attribute is a separate value,
                            // handled in the song case.
                            case "customVersion":
                                this.version = ReadElementText(reader);
                                break;
                            case "version":
                                this.version = ReadElementText(reader);
                                break;
                            case "keywords":
                                this.keywords = ReadElementText(reader);
                                break;
                            // A songbook carries all its data in attributes, so no text is read.
                            case "songbooks":
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }

                                while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "songbooks")
                                {
                                    reader.Read();
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "songbook")
                                    {
                                        // A default Songbook: Name stays null when the name
                                        // attribute is missing, and Entry stays 0.
                                        Songbook songbook = new Songbook();
                                        while (reader.MoveToNextAttribute())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "entry":
                                                    // An empty entry attribute keeps Entry at 0; a
                                                    // non-numeric one throws from int.Parse.
                                                    if (reader.Value != "")
                                                        songbook.Entry = int.Parse(reader.Value);
                                                    break;
                                                case "name":
                                                    songbook.Name = reader.Value;
                                                    break;
                                            }
                                        }
                                        songbooks.Add(songbook);
                                    }
                                }
                                break;
                            case "themes":
                                if (reader.IsEmptyElement)
                                {
                                    break;
                                }

                                while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "themes")
                                {
                                    reader.Read();
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "theme")
                                    {
                                        Theme tmpTheme = new Theme("");
                                        while (reader.MoveToNextAttribute())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "lang":
                                                    tmpTheme.Lang = reader.Value;
                                                    break;
                                            }
                                        }
                                        // Moves from the attributes back to the theme element, so
                                        // the loop below starts at the start tag and stops at the
                                        // first text node or end tag.
                                        reader.MoveToElement();
                                        while (reader.NodeType != System.Xml.XmlNodeType.Text && reader.NodeType != System.Xml.XmlNodeType.EndElement && reader.Name == "theme")
                                        {
                                            reader.Read();
                                        }
                                        tmpTheme.Content = reader.Value;
                                        themes.Add(tmpTheme);
                                    }
                                }
                                break;
                            // Builds one Verse from the name and lang attributes, then fills it
                            // with one LineGroup for each lines element until the verse end tag.
                            case "verse":
                                string verseName = "";
                                string verseLang = "";
                                while (reader.MoveToNextAttribute())
                                {
                                    switch (reader.Name)
                                    {
                                     case "name":
                                            verseName = reader.Value;
                                            break;
                                        case "lang":
                                            verseLang = reader.Value;
                                            break;
                                    }
                                }
                                
                                // Parsing the name sets Type, Number and PartNum. A name such as
                                // "intro" matches no prefix, so the verse stays type Verse with
                                // Number 0 until the next line.
                                Verse verse = new Verse(verseName);
                                verse.Lang = verseLang;
                                // Trace: the first two unparsed names become Verse 10 and Verse
                                // 11, which Save then writes as "v10" and "v11".
                                if (!verse.NameMatched) { verse.Number = verseNumberSorter++; }
                                
                                // A self-closing verse has no end tag to look for, so it is added
                                // with no line groups.
                                if(!reader.IsEmptyElement)
                                while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "verse")
                                {
                                    reader.Read();
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "lines")
                                    {
                                        LineGroup lineGroup = new LineGroup("");
                                        while (reader.MoveToNextAttribute())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "part":
                                                    lineGroup.Part = reader.Value;
                                                    break;
                                            }
                                        }
                                        // Each version has its own lines layout; a lines element
                                        // under any other version is added as a group with no
                                        // lines.
                                        switch (openLyricsVer)
                                        {
                                            case "0.7":
                                                // In 0.7, each lyric line is its own line element,
                                                // and comments are separate comment elements inside
                                                // lines.
                                                if (!reader.IsEmptyElement)
                                                {
                                                    while (reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != "lines")
                                                    {
                                                        reader.Read();
                                                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "line")
                                                        {
                                                            // ReadInnerXml returns the line's content as markup,
                                                            // chord elements included, and leaves the reader on
                                                            // the node after the line element.
                                                            string line = reader.ReadInnerXml();
                                                            // Drops the song namespace declaration, and the
                                                            // space after it, from elements in the returned
                                                            // markup, so the stored content holds bare tags.
                                                            Regex xmlns = new Regex("xmlns=\"http://openlyrics.info/namespace/2009/song\" ");
                                                           while(xmlns.IsMatch(line))
                                                            {
                                                                line = xmlns.Replace(line, "");
                                                            }
                                                            lineGroup.Lines.Add(new Line(line, LineType.Line));
                                                        }
                                                        // Checked against the node after a line, since
                                                        // ReadInnerXml has already moved the reader, so a
                                                        // comment that directly follows a line is caught
                                                        // here.
                                                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "comment")
                                                        {
                                                            string items = reader.ReadInnerXml();
                                                            lineGroup.Lines.Add(new Line(items, LineType.Comment));
                                                        }
                                                    }
                                                }
                                                break;
                                            case "0.8":
                                                // In 0.8, the lines element holds text, chords and
                                                // comments, with br elements between lines, so its
                                                // whole inner markup is taken at once.
                                                string innerXml = reader.ReadInnerXml();
                                                // Removes each namespace declaration together with
                                                // the whitespace in front of it, turning "<chord
                                                // name="G" xmlns="…" />" into "<chord name="G" />".
                                                Regex namespaceEdit =
                                                    new Regex(
                                                    "([\\s]*?)xmlns=\"http://openlyrics.info/namespace/2009/song\"([\\s]*?)");
                                                while (namespaceEdit.IsMatch(innerXml))
                                                {
                                                    innerXml = namespaceEdit.Replace(innerXml, "");
                                                }
                                                // Normalises the file's indentation. Trace: "\n
                                                // Amazing grace<br/>\n      how sweet\n    " loses
                                                // its leading newline, the six spaces before the
                                                // first line are measured, and every "\n" plus six
                                                // spaces is removed, giving "Amazing grace<br/>how
                                                // sweet\n    ", which the two TrimEnd calls reduce
                                                // to "Amazing grace<br/>how sweet".
                                                innerXml = innerXml.Replace("\r", "");
                                                string indentedXml = innerXml.TrimStart('\n');
                                                innerXml = indentedXml.TrimStart(' ');
                                                // difference is the indentation of the first line.
                                                // When it is 0, toRemove is just "\n", and every
                                                // remaining newline is dropped.
                                                int difference = indentedXml.Length - innerXml.Length;
                                                string toRemove = '\n' + indentedXml.Substring(0, difference);
                                          
                                                innerXml = innerXml.Replace(toRemove, "");
                                                innerXml = innerXml.TrimEnd(' ');
                                                innerXml = innerXml.TrimEnd('\n');

                                                // Both spellings of the break element split lines.
                                                // Empty pieces, such as those from two breaks in a
                                                // row, are dropped and do not become blank lines.
                                                string[] lines = innerXml.Split(new string[] { "<br/>", "<br />" }, StringSplitOptions.RemoveEmptyEntries);
                                                foreach (string s in lines)
                                                {
                                                   string candidate=s;
                                                    // A plain, case-sensitive substring test; a lyric
                                                    // that merely contains the word passes through the
                                                    // regex below unchanged.
                                                    if (candidate.Contains("comment"))
                                                    {
                                               
                                                        
                                                        // Trace: "<comment>play softly</comment>Amazing
                                                        // grace" matches once. The comment tags are stripped
                                                        // so "play softly" becomes a Comment entry, and
                                                        // removing the match leaves "Amazing grace" for the
                                                        // Line below.
                                                        Regex comments =
                                                            new Regex("<comment(.*)>(.+?)</comment(.*)>");
                                                        MatchCollection matches = comments.Matches(s);
                                                        foreach (Match match in matches)
                                                        {
                                                            // Groups[0] is the whole match, so only bare
                                                            // "<comment>" and "</comment>" tags are stripped
                                                            // from it.
                                                            string res= match.Groups[0].Value;
                                                            res = res.Replace("<comment>", "");
                                                            res = res.Replace("</comment>", "");
                                                            lineGroup.Lines.Add(new Line(res, LineType.Comment));
                                                        }
                                                        // Removes every matched comment from the piece, so
                                                        // the lyric line keeps only its own text.
                                                        while (comments.IsMatch(candidate))
                                                        {
                                                            candidate = comments.Replace(candidate, "");
                                                        }
                                                        
                                                    }
                                                    // Added for every piece, after its comments, so a
                                                    // piece that held only a comment still yields an
                                                    // empty Line.
                                                    lineGroup.Lines.Add(new Line(candidate, LineType.Line));
                                               }
                                                break;
                                        }

                                        verse.Lines.Add(lineGroup);
                                    }
                                }
                                // Added even when it has no groups, so the number of verses
                                // matches the number of verse elements.
                                words.Add(verse);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Closing the reader in finally releases the file even when a parse step throws.
                reader.Close();
            }
            // False means the file parsed but had no song element; the fields still hold whatever
            // the other elements supplied.
            return recognized;
        }

        /// <summary>
        /// Reads the text of the element the reader is on and leaves the reader on its end tag,
        /// or on the element itself when it is empty, so the next Read reaches the next sibling.
        /// </summary>
        private static string ReadElementText(XmlReader reader)
        {
            using (XmlReader subtree = reader.ReadSubtree())
            {
                // A new subtree reader starts before its first node, and this Read puts it on the
                // element itself. ReadElementContentAsString then returns the element's text and
                // throws if the element has child elements.
                subtree.Read();
                return subtree.ReadElementContentAsString();
            }
        }

        /// <summary>
        /// Writes the song to the directory plus a backslash plus filename in the 0.8 layout and
        /// returns true, or returns false on an XML, file-not-found or directory-not-found error.
        /// filename, modifiedIn and dateModified are updated before writing starts, so they change
        /// even when the write fails.
        /// </summary>
        public bool Save(string directory, string filename)
        {
            XmlWriterSettings settings;
            try
            {
                //check to see if the directory exists
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Cleared so that AllLyrics is rebuilt on next use from the verses as they are
                // now.
                allLyricsCache = null;
                // We can save the song
                this.filename = filename;
                settings = new XmlWriterSettings();
                settings.Indent = true;
                modifiedIn = Helper.AssemblyString;
                dateModified = DateTime.Now;
                // XmlWriter.Create makes a new file or replaces an existing one, and the using
                // block closes it even on error.
                using (XmlWriter writer = XmlWriter.Create(directory + "\\" + filename, settings))
                {
                    writer.WriteStartDocument();

                    writer.WriteStartElement("song", "http://openlyrics.info/namespace/2009/song");
                    // The version is always 0.8, so Read takes the 0.8 path for any file written
                    // here.
                    writer.WriteAttributeString("version", "0.8");
                    writer.WriteAttributeString("createdIn", createdIn);
                    writer.WriteAttributeString("modifiedIn", modifiedIn);
                    // For a local time, K adds the offset, such as "+02:00", so the date reads
                    // back as the same moment.
                    writer.WriteAttributeString("modifiedDate", dateModified.ToString("yyyy-MM-ddTHH:mm:ssK"));

                    writer.WriteStartElement("properties");

                    writer.WriteStartElement("titles");
                    foreach (Title title in titles)
                    {
                        writer.WriteStartElement("title");
                        // original is written only when it is true, as "True"; Read treats a
                        // missing attribute as false.
                        if (title.Original)
                        {
                            writer.WriteAttributeString("original", title.Original.ToString());
                        }
                        if (title.Lang != "")
                        {
                            writer.WriteAttributeString("lang", title.Lang);
                        }
                        writer.WriteString(title.Content);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    // Optional sections are written only when they have content, so an unset field
                    // leaves no empty element behind.
                    if (authors.Count > 0)
                    {
                        writer.WriteStartElement("authors");
                        foreach (Author author in authors)
                        {
                            writer.WriteStartElement("author");
                            // General is the Author default on read, so it needs no attribute; the
                            // other types get their lowercase name.
                            if (author.Type != AuthorType.General)
                            {
                                string attrString = "";
                                switch (author.Type)
                                {
                                    case AuthorType.Music:
                                        attrString = "music";
                                        break;
                                    case AuthorType.Translation:
                                        attrString = "translation";
                                        break;
                                    case AuthorType.Words:
                                        attrString = "words";
                                        break;
                                }
                                writer.WriteAttributeString("type", attrString);
                            }
                            if (author.Lang != "")
                            {
                                writer.WriteAttributeString("lang", author.Lang);
                            }
                            writer.WriteString(author.Content);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    if (copyright != "")
                    {
                        writer.WriteElementString("copyright", copyright);
                    }
                    if (ccliNo != "")
                    {
                        writer.WriteElementString("ccliNo", ccliNo);
                    }
                    if (released != "")
                    {
                        writer.WriteElementString("releaseDate", released);
                    }
                    if (transposition != "")
                    {
                        writer.WriteElementString("transposition", transposition);
                    }
                    // The tempo element is written only when it has text, and its type attribute
                    // is added when Type is non-empty.
                    if (tempoData.Content != "")
                    {
                        writer.WriteStartElement("tempo");
                        if (tempoData.Type != "")
                        {
                            writer.WriteAttributeString("type", tempoData.Type);
                        }
                        writer.WriteString(tempoData.Content);
                        writer.WriteEndElement();
                    }
                    if (key != "")
                    {
                        writer.WriteElementString("key", key);
                    }
                    if (variant != "")
                    {
                        writer.WriteElementString("variant", variant);
                    }
                    if (publisher != "")
                    {
                        writer.WriteElementString("publisher", publisher);
                    }
                    if (version != "")
                    {
                        writer.WriteElementString("version", version);
                    }
                    if (keywords != "")
                    {
                        writer.WriteElementString("keywords", keywords);
                    }
                    // WriteVerseOrder joins the order with spaces and leaves one trailing space,
                    // which ConvertVerseOrder drops on reading.
                    if (verseOrder.Count > 0)
                    {
                        writer.WriteElementString("verseOrder", WriteVerseOrder());
                    }
                    if (songbooks.Count > 0)
                    {
                        writer.WriteStartElement("songbooks");
                        foreach (Songbook songbook in songbooks)
                        {
                            writer.WriteStartElement("songbook");
                            // An empty name and a zero entry are left out, matching the defaults
                            // Read uses when they are missing.
                            if (songbook.Name != "")
                            {
                                writer.WriteAttributeString("name", songbook.Name);
                            }
                            if (songbook.Entry != 0)
                            {
                                writer.WriteAttributeString("entry", songbook.Entry.ToString());
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    if (themes.Count > 0)
                    {
                        writer.WriteStartElement("themes");
                        foreach (Theme theme in themes)
                        {
                            writer.WriteStartElement("theme");
                            if (theme.Lang != "")
                            {
                                writer.WriteAttributeString("lang", theme.Lang);
                            }
                            writer.WriteString(theme.Content);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    if (comments.Count > 0)
                    {
                        writer.WriteStartElement("comments");
                        foreach (string comment in comments)
                        {
                            writer.WriteElementString("comment", comment);
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteStartElement("lyrics");
                    // With no verses, a single empty verse "v1" is written instead, so the lyrics
                    // element always holds at least one verse.
                    if (words.Count > 0)
                    {
                        foreach (Verse verse in words)
                        {
                            writer.WriteStartElement("verse");
                            // The Name getter writes the short form, so a verse read as "chorus"
                            // is saved as "c".
                            writer.WriteAttributeString("name", verse.Name);
                           if (verse.Lang != "")
                            {
                                writer.WriteAttributeString("lang", verse.Lang);
                            }
                            foreach (LineGroup lineGroup in verse.Lines)
                            {
                                writer.WriteStartElement("lines");
                                if (lineGroup.Part != "")
                                {
                                    writer.WriteAttributeString("part", lineGroup.Part);
                                }
                                // num counts every entry, comments included, to tell when the
                                // group's last entry has been reached.
                                int num = 0;
                                foreach (Line line in lineGroup.Lines)
                                {
                                    num++;
                                    switch (line.Type)
                                    {
                                        case (LineType.Comment):
                                            writer.WriteStartElement("comment");
                                            // Content is written raw, not escaped, because it
                                            // already holds markup: escaped characters and chord
                                            // tags as Read or SetLyrics stored them.
                                            writer.WriteRaw(line.Content);
                                            writer.WriteEndElement();
                                            break;
                                        case (LineType.Line):
                                            writer.WriteRaw(line.Content);
                                            // Trace: Line "A" and Line "B" give "A<br/>B". If the
                                            // group ends with a comment, the last Line is still
                                            // followed by a break, because num has not yet reached
                                            // the count.
                                            if (num != lineGroup.Lines.Count){ writer.WriteRaw("<br/>"); }
                                            break;
                                    }
                                }
                                // An empty group gets placeholder text so the lines element is not
                                // empty; Read takes it back as a lyric line.
                                if (lineGroup.Lines.Count == 0)
                                {
                                    writer.WriteRaw("Blank Verse");
                                }
                                writer.WriteEndElement();
                            }
                            // A verse with no groups gets a whole placeholder lines element,
                            // written as raw markup.
                            if (verse.Lines.Count == 0)
                            {
                                writer.WriteRaw("<lines>Blank Verse</lines>");
                            }
                            writer.WriteEndElement();
                        }
                    }
                    else
                    {
                        writer.WriteStartElement("verse");
                        writer.WriteAttributeString("name", "v1");
                        writer.WriteRaw("<lines>Blank Verse</lines>");
                        writer.WriteEndElement();
                    }
                    // Closes lyrics, then the song root, then the document.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return true;
            }
           
            catch (XmlException)
            {
                // Only these three exception types become false; any other, such as access denied,
                // reaches the caller.
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the whole verse order list rather than merging into it.
        /// </summary>
        public void ReadVerseOrder(string verseOrderString)
        {
            verseOrder = ConvertVerseOrder(verseOrderString);
        }

        public static List<string> ConvertVerseOrder(string verseOrderString)
        {
            // VerseOrder is stored in a string that we need to split
            string[] verses = verseOrderString.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            List<string> verseOrder = new List<string>();
            for (int j = 0; j < verses.Length; j++)
            {
                verseOrder.Add(verses[j].ToLower());
            }
            return verseOrder;
        }

        /// <summary>
        /// Returns verseOrder as a string instead of a list of strings.
        /// </summary>
        /// <returns>A string containing the verse order info.</returns>
        public string WriteVerseOrder()
        {
            return VerseOrderToString(verseOrder);
        }
        /// <summary>
        /// Each entry is followed by one space, so ["v1", "c"] gives "v1 c "; an empty list gives
        /// "".
        /// </summary>
        public static string VerseOrderToString(List<string> verseOrder)
        {
            if (verseOrder.Count > 0)
            {
                string output = "";
                foreach (string verse in verseOrder)
                {
                    output += verse + " ";
                }
                return output;
            }
            else return "";
        }

        /// <summary>
        /// Replaces all themes. Both ", " and "," split, so "Love, Grace" and "Love,Grace" both
        /// give the themes "love" and "grace", each with an empty Lang.
        /// </summary>
        public void ReadThemes(string themesString)
        {
            // themes is stored in a string that we need to split
            string[] themesTemp = themesString.Split(new string[] { ", ", "," }, StringSplitOptions.RemoveEmptyEntries);
            List<Theme> tempThemes = new List<Theme>();
            for (int j = 0; j < themesTemp.Length; j++)
            {
                tempThemes.Add(new Theme(themesTemp[j].ToLower()));
            }
            themes = tempThemes;
        }

        /// <summary>
        /// Returns themes as a string instead of a list of strings.
        /// </summary>
        /// <returns>A string containing the themes separated by a ", "</returns>
        public string WriteThemes()
        {
            // Each theme is followed by ", ", so the result ends with a separator, which
            // ReadThemes drops as an empty piece.
            if (themes.Count > 0)
            {
                string output = "";
                foreach (Theme theme in themes)
                {
                    output += theme.Content + ", ";
                }
                return output;
            }
            else return "";
        }

        /// <summary>
        /// Returns the first title's text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion
        #region Utility
        /// <summary>
        /// Returns the song's own list, not a copy, so changes made to it change the song.
        /// </summary>
        public List<Verse> GetAllVerses()
        {
            return words;
        }
        /// <summary>
        /// Stores the given list itself. AllLyrics is not cleared here, so any cached text stays
        /// until clearSong or Save runs.
        /// </summary>
        public void SetWords(List<Verse> words)
        {
            this.words = words;
        }

        /// <summary>
        /// With allTypes set, the type argument is ignored and every author is listed. Names are
        /// joined with commas, with LangStrings.Word_and before the last one: one author gives "A",
        /// two give "A and B", three give "A, B and C", and none give "".
        /// </summary>
        public string AuthorsAsString(AuthorType type, bool allTypes = false)
        {
            List<Author> authors;
            if (!allTypes)
            {
                authors = GetAuthorsByType(type);
            }
            else
            {
                authors = this.Authors;
            }
            string authorString = "";
            if (authors.Count > 0)
            {

                authorString = authors[0].Content;
            }
            if (authors.Count > 1)
            {
                // Covers only the middle authors, indexes 1 to Count - 2; the last author is added
                // after the loop with the conjunction.
                for (int i = 1; i < authors.Count - 1; i++)
                {
                    authorString += ", " + authors[i].Content;
                }
                authorString += " " + LangStrings.Word_and + " " + authors[authors.Count - 1].Content;
            }

            return authorString;
        }

        public string AllAuthorsAsString
        {
            get
            {
                return AuthorsAsString(AuthorType.General, true);
            }
        }
        /// <summary>
        /// Returns a new list, in the song's order, holding only authors of exactly that type.
        /// </summary>
        public List<Author> GetAuthorsByType(AuthorType type)
        {
            List<Author> authors = new List<Author>();
            foreach (Author author in Authors)
            {
                if (author.Type == type)
                {
                    authors.Add(author);
                }
            }
            return authors;
        }

        /// <summary>
        /// Lists only General-typed authors; AllAuthorsAsString lists every author.
        /// </summary>
        public string AuthorsGeneral
        {
            get
            {
                return AuthorsAsString(AuthorType.General);
            }
        }

        public string AuthorsWords
        {
            get
            {
                return AuthorsAsString(AuthorType.Words);
            }
        }

        public string AuthorsMusic
        {
            get
            {
                return AuthorsAsString(AuthorType.Music); ;
            }
        }

        public string AuthorsTranslation
        {
            get
            {
                return AuthorsAsString(AuthorType.Translation);
            }
        }

        /// <summary>
        /// The highest Number among Verse-type sections, or 0 if there are none; choruses and other
        /// types are ignored. Verses given fallback numbers by Read count too, so unparsed names
        /// push this to 10 or more.
        /// </summary>
        public int MaxVerseNumber
        {
            get
            {
                int max = 0;
                foreach (Verse verse in words)
                {
                    if (verse.Type == VerseTypes.Verse && verse.Number > max)
                    {
                        max = verse.Number;
                    }
                }
                return max;
            }
        }
        #endregion
    }
}
