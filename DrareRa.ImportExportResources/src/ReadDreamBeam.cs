/*
 * Turns one DreamBeam XML song file into a Song. Initialise only records the file name and resets
 * the flags. ReadSong then opens the file with an XmlTextReader and makes a single forward pass,
 * switching on each element's lowercased name to fill titles, verses, authors, the songbook entry
 * and notes, and to refuse old versions. Verses collect in a local list that is given to the song
 * and renumbered once the pass ends, after which Completed is set. ReadSong does not check
 * Initialised, and each call reads the whole file again and builds a fresh Song.
 */
using DrareRa.DataStructures.Database.Songs;

using NLog;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml;

namespace DrareRa.ImportExportResources;
/// <summary>
/// Reads one song from a DreamBeam XML file, in one pass over the elements.
/// </summary>
public class ReadDreamBeam : ISongImportFormat
{
    /// <summary>
    /// Static, so one logger serves every instance; it is used only when a songbook number element
    /// fails to parse.
    /// </summary>
    static private Logger logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Loaded once for the class from the assembly's resources and handed out by Icon to every
    /// instance.
    /// </summary>
    private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/dreamBeam.png"));

    public string Name => "DreamBeam";

    public BitmapSource Icon => image;

    public string Filter => "Xml files (*.xml)|*.xml";

    public bool MultipleFiles => true;

    /// <summary>
    /// False after Initialise and true only once ReadSong finishes its pass; a thrown exception
    /// leaves it false.
    /// </summary>
    public bool Completed { get; private set; }

    public float Progress { get; private set; }

    public bool Initialised { get; private set; }

    /// <summary>
    /// Set by Initialise and read by ReadSong; nothing is opened until ReadSong runs.
    /// </summary>
    private string filename;

    private string outputDirectory;


    public ReadDreamBeam()
    {
        Initialised = false;
    }

    /// <summary>
    /// No default locations are searched, so the caller must supply the files.
    /// </summary>
    public List<string> GetDefaultFiles()
    {
        return new List<string>();
    }

    /// <summary>
    /// Always returns true; a missing or unreadable file only shows up when ReadSong opens it.
    /// </summary>
    public bool Initialise(string filename, string outputDirectory)
    {
        // Reset so each new file starts uncompleted, even when the same instance has already read
        // a file.
        Completed = false;
        Initialised = true;
        this.filename = filename;
        this.outputDirectory = outputDirectory;

        return Initialised;
    }

    public Song ReadSong()
    {
        Song song = new Song();
        // Cleared so the song holds only the titles read from the file, in file order.
        song.Titles.Clear();
        // Marks the song as made by this importer by adding to the CreatedIn value the new Song
        // starts with.
        song.CreatedIn = song.CreatedIn + " " + Name + " Importer";
        song.Copyright = "";

        // The reader works from the file path directly, and every ReadSong call starts again at
        // the top of the file.
        XmlTextReader reader = new XmlTextReader(filename);
        List<Verse> words = new List<Verse>();

        // Read walks every node in document order; only element nodes are handled, while text,
        // comments and end tags fall through.
        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                // Lowercasing lets "Title", "TITLE" and "title" all reach the same case.
                switch (reader.Name.ToLower())
                {
                    #region normal metadata
                    case "title":
                        // The empty-string separator has no effect; RemoveEmptyEntries drops gaps
                        // between ";" titles, so "A;;B" gives two titles.
                        string[] titles = reader.ReadElementContentAsString().Split(new[] { ";", "" }, StringSplitOptions.RemoveEmptyEntries);
                        // Titles are added without trimming, so "Amazing; Grace" gives "Amazing"
                        // and " Grace".
                        for (int i = 0; i < titles.Length; i++)
                        {
                            song.Titles.Add(new Song.Title(titles[i]));
                        }

                        break;

                    case "lyricsitem":
                        // Missing or unknown type attributes leave the verse as a plain Verse.
                        Verse latestVerse = new Verse(SongVerseTypes.Verse, null, "a", ""); //single dummy
                        // Each attribute of the element is visited once, and unknown attribute
                        // names are ignored.
                        while (reader.MoveToNextAttribute())
                        {
                            switch (reader.Name.ToLower())
                            {
                                case "type":
                                    // Several spellings map to one type. For example, type="Pre
                                    // Chorus" lowercases to "pre chorus" and gives PreChorus, and
                                    // "end" and "ending" both give Ending.
                                    switch (reader.Value.ToLower())
                                    {
                                        case "verse":
                                            latestVerse.Type = SongVerseTypes.Verse;
                                            break;

                                        case "chorus":
                                            latestVerse.Type = SongVerseTypes.Chorus;
                                            break;

                                        case "bridge":
                                            latestVerse.Type = SongVerseTypes.Bridge;
                                            break;

                                        case "ending":
                                            latestVerse.Type = SongVerseTypes.Ending;
                                            break;

                                        case "end":
                                            latestVerse.Type = SongVerseTypes.Ending;
                                            break;

                                        case "pre":
                                            latestVerse.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "pre-chorus":
                                            latestVerse.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "pre chorus":
                                            latestVerse.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "prechorus":
                                            latestVerse.Type = SongVerseTypes.PreChorus;
                                            break;
                                    }
                                    break;

                                case "number":
                                    // A non-numeric number attribute throws FormatException, which
                                    // is not caught here and ends the read.
                                    latestVerse.Number = int.Parse(reader.Value);
                                    break;
                            }
                        }
                        // Moves from the element onto its text node so the lyrics can be read as
                        // content.
                        reader.Read();
                        // Line breaks are stored as "<br/>" with the carriage returns removed
                        // first, so "\r\n" gives one break, not two.
                        latestVerse.Lines = reader.ReadContentAsString().Replace("\r", "").Replace("\n", "<br/>");
                        // Verses are kept in the order their LyricsItem elements appear in the
                        // file.
                        words.Add(latestVerse);
                        break;

                    case "author":
                        // The whole author text goes to the song as one string; splitting it into
                        // names is left to SetMultipleAuthors.
                        song.SetMultipleAuthors(reader.ReadElementContentAsString());
                        break;

                    // Sequence items are parsed but never stored, so the verse order in the file
                    // is not kept.
                    case "lyricssequenceitem":
                        Verse latestVerseSequence = new Verse(SongVerseTypes.Verse, null, "a", "");
                        while (reader.MoveToNextAttribute())
                        {
                            switch (reader.Name.ToLower())
                            {
                                case "type":
                                    switch (reader.Value.ToLower())
                                    {
                                        case "verse":
                                            latestVerseSequence.Type = SongVerseTypes.Verse;
                                            break;

                                        case "chorus":
                                            latestVerseSequence.Type = SongVerseTypes.Chorus;
                                            break;

                                        case "bridge":
                                            latestVerseSequence.Type = SongVerseTypes.Bridge;
                                            break;

                                        case "ending":
                                            latestVerseSequence.Type = SongVerseTypes.Ending;
                                            break;

                                        case "end":
                                            latestVerseSequence.Type = SongVerseTypes.Ending;
                                            break;

                                        case "pre":
                                            latestVerseSequence.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "pre-chorus":
                                            latestVerseSequence.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "pre chorus":
                                            latestVerseSequence.Type = SongVerseTypes.PreChorus;
                                            break;

                                        case "prechorus":
                                            latestVerseSequence.Type = SongVerseTypes.PreChorus;
                                            break;
                                    }
                                    break;

                                case "number":
                                    // As with lyrics items, a non-numeric number attribute throws
                                    // here.
                                    latestVerseSequence.Number = int.Parse(reader.Value);
                                    break;
                            }
                        }


                        break;

                    case "collection":
                        // Collection and number can come in either order, so whichever comes first
                        // makes the single songbook entry and the other fills in its own half.
                        if (song.Songbooks.Count == 0)
                        {
                            song.Songbooks.Add(default);
                        }
                        // The entry from an earlier number element is kept, and a second
                        // collection element replaces the name.
                        song.Songbooks[0] = new Song.Songbook(reader.ReadElementContentAsString(), song.Songbooks[0].Entry);
                        break;

                    case "number":
                        // Only FormatException is caught, so other read errors still stop the
                        // import.
                        try
                        {
                            if (song.Songbooks.Count == 0)
                            {
                                song.Songbooks.Add(default);
                            }
                            string entry = reader.ReadElementContentAsString();
                            // An empty number keeps any entry already set.
                            if (entry != "")
                            {
                                // A later non-empty number element replaces the entry set by an
                                // earlier one.
                                song.Songbooks[0] = new Song.Songbook(song.Songbooks[0].Name, entry);
                            }
                        }
                        catch (FormatException ex)
                        {
                            //May be empty, or may be in format H3
                            logger.Warn(ex, "Songbook entry is not a number");
                        }

                        break;

                    case "notes":
                        // Each notes element adds its own comment, so repeated elements give
                        // several comments.
                        song.Comments.Add(reader.ReadElementContentAsString());
                        break;
                    #endregion normal metadata
                    #region settings
                    //settings
                    case "version":
                        // Files below version 0.5 are refused; the reader is then left open
                        // because Close is never reached.
                        if (reader.ReadElementContentAsFloat() < 0.5)
                        {
                            //Too old. Don't bother loading
                            throw new FormatException("DreamBeam song version is too old");
                        }
                        break;
                        #endregion settings
                }

            }
        }

        // The file is closed only after a full pass with no exception.
        reader.Close();

        // With no LyricsItem elements the song gets an empty word list.
        song.Words = words;
        song.RenumberVerses();
        // Only reached after the full pass, so Completed means the whole file was read.
        Completed = true;
        return song;
    }
}
