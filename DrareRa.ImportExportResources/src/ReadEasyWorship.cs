/*
 * Reads songs one at a time from an EasyWorship 2009 Paradox song table. Initialise opens the
 * "Songs" table in the chosen file's folder and finds column positions by name. Each ReadSong call
 * then takes the next row, fills the metadata, turns the RTF lyrics into plain text and splits
 * them into verses. IsVerseHeading is shared with the EasyWorship 6 reader, which repeats the same
 * lyric splitting.
 */
using DrareRa.DataStructures.Database.Songs;

using NLog;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media.Imaging;

using static DrareRa.ImportExportResources.ParadoxReader;

namespace DrareRa.ImportExportResources;

public class ReadEasyWorship : ISongImportFormat
{
    private static Logger logger = LogManager.GetCurrentClassLogger();
    private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/easyworship.png"));

    public string Name => "EasyWorship 2009";

    public BitmapSource Icon => image;

    public string Filter => "EasyWorship song database (Songs.db)|Songs.db";

    public bool MultipleFiles => true;

    public float Progress { get; private set; }

    private string outputDirectory;

    //Songs.db
    private ParadoxTable songTable;

    /// <summary>
    /// Index of the last row read. Initialise sets -1 so the first ReadSong reads row 0.
    /// </summary>
    private int currentRowIndex;


    private int titleIndex;
    private int authorIndex;
    private int copyrightIndex;
    private int administratorIndex;
    private int wordsIndex;
    private int songNumberIndex;
    private RichTextBox rtfBox;

    private bool completed = false;
    public bool Completed => completed;

    private bool initialised = false;
    public bool Initialised => initialised;

    public List<string> GetDefaultFiles()
    {
        List<string> defaults = new List<string>();
        if (File.Exists("C:\\Users\\Public\\Documents\\Softouch\\EasyWorship\\Default\\Databases\\Data\\Songs.DB"))
        {
            defaults.Add("C:\\Users\\Public\\Documents\\Softouch\\EasyWorship\\Default\\Databases\\Data\\Songs.DB");
        }

        return defaults;
    }

    public bool Initialise(string filename, string outputDirectory)
    {
        this.outputDirectory = outputDirectory;

        string directory = Path.GetDirectoryName(filename);

        // Only the folder of the chosen file is used; the table is opened by the name "Songs"
        // whatever file was picked.
        songTable = new ParadoxTable(directory, "Songs");
        // One RichTextBox is made per Initialise and reused by stripRtf for every song.
        rtfBox = new RichTextBox();

        //Get column index for each field
        var fieldNamesList = songTable.FieldNames.ToList();
        // Columns are found by name, and IndexOf gives -1 when a name is absent.
        titleIndex = fieldNamesList.IndexOf("Title");
        authorIndex = fieldNamesList.IndexOf("Author");
        copyrightIndex = fieldNamesList.IndexOf("Copyright");
        administratorIndex = fieldNamesList.IndexOf("Administrator");
        songNumberIndex = fieldNamesList.IndexOf("Song Number");
        wordsIndex = fieldNamesList.IndexOf("Words");


        currentRowIndex = -1;
        completed = false;
        initialised = true;
        return true;
    }

    public Song ReadSong()
    {
        currentRowIndex++;

        ParadoxRecord record = songTable.Enumerate().ElementAt(currentRowIndex);
        Song song = new Song();
        song.ClearSong();
        song.CreatedIn = song.CreatedIn + " " + Name + " Importer";

        #region metadata

        song.Titles.Add(new Song.Title(record.DataValues[titleIndex].ToString()));
        song.Authors.Add(new Song.Author(record.DataValues[authorIndex].ToString()));
        song.Copyright = record.DataValues[copyrightIndex].ToString();
        song.Publisher = record.DataValues[administratorIndex].ToString();
        song.CcliNo = record.DataValues[songNumberIndex].ToString();
        song.Comments.Add("Imported from EasyWorship 2009");

        #endregion metadata

        #region Song lyrics

        string rtfSongText = record.DataValues[wordsIndex].ToString();


        rtfSongText = stripRtf(rtfSongText);

        // Blocks are separated by two line breaks of one kind, such as "\r\n\r\n". ExplicitCapture
        // keeps the unnamed groups from being inserted into the result array.
        var verses = Regex.Split(rtfSongText, $"(\r\n){{2}}|(\n){{2}}|(\r){{2}}", RegexOptions.ExplicitCapture);


        List<Verse> verseList = new();


        //Line by line
        foreach (string vers in verses)
        {
            var lines = Regex.Split(vers, $"(\r\n)|(\n)|(\r)", RegexOptions.ExplicitCapture);

            // Only the first line of a block is tested. It is dropped from the lyrics when it
            // contains one of the keywords and IsVerseHeading also accepts it.
            var header = lines[0];
            //If verse has descriptor in the verse
            if (Regex.Match(header, "(verse|pre-chorus|chorus|bridge|end|ending|tag|intro|introduction|bridge)( [0-9])*", RegexOptions.IgnoreCase).Success && IsVerseHeading(header))
            {
                //Then pass the rest of the lines
                List<string> lines2 = new(lines);
                lines2.RemoveAt(0);
                lines = lines2.ToArray();
            }

            // Parsed even when the line stayed in the lyrics. An invalid result, such as an intro
            // heading the parser rejects, gives the generic Verse.
            var descriptor = SongParser.Singleton.ParseVerseHeader(header.Trim());

            Verse latestVerse;
            if (descriptor.IsValid)
            {
                latestVerse = new Verse(descriptor);
            }
            else
            {
                latestVerse = new Verse(SongVerseTypes.Verse, null, "a", ""); //single dummy
            }

            latestVerse.SetLyrics(lines);
            verseList.Add(latestVerse);
        }

        song.Words = verseList;

        song.RenumberVerses();
        #endregion Song lyrics
        // For example, the third of ten rows gives 3 / 10 = 0.3. On the last row Progress reaches
        // 1 and Completed is set.
        Progress = ((float)(currentRowIndex + 1)) / (float)songTable.RecordCount;

        //Completed once has reached the end of the table
        if (currentRowIndex + 1 == songTable.RecordCount)
        {
            completed = true;
        }
        return song;
    }

    private string stripRtf(string rtf)
    {
        //Use windows forms rich text box to parse the text
        try
        {
            // Setting Rtf makes the control parse the markup, and Text then holds the plain text.
            // Invalid RTF throws ArgumentException, and the raw string is returned so the song is
            // still imported.
            rtfBox.Rtf = rtf;
            return rtfBox.Text;
        }
        catch (ArgumentException ex)
        {
            logger.Warn(ex, "Exception stripping RTF");

            return rtf;
        }
    }

    /// <summary>
    /// True when the first line of a block is a verse heading that the song parser reads, or an
    /// intro heading, which the parser does not read but which is no lyric either. The
    /// EasyWorship 6 reader uses it too.
    /// </summary>
    internal static bool IsVerseHeading(string header) =>
        SongParser.Singleton.ParseVerseHeader(header.Trim()).IsValid || Regex.IsMatch(header.Trim(), "^(intro|introduction)( [0-9])*$", RegexOptions.IgnoreCase);
}
