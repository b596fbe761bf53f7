/*
 * Turns a CCLI SongSelect export into one Song per file. Initialise stores the path, resets the
 * scan position and reads every line into memory. ReadSong then picks the plain-text layout or the
 * USR key=value layout by file extension, and sets Completed after that one song. The USR path
 * first walks every line for keys. It then pairs each field label with the lyric block at the same
 * index, both split on the literal "/t". Last, it splits the authors and the themes.
 */
using DrareRa.DataStructures.Database.Songs;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources;

public class ReadCCLIFile : ISongImportFormat
{
    /// <summary>
    /// Loaded once for the type from a WPF pack URI and shared by every instance.
    /// </summary>
    private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/songSelect.png"));

    public const string CCLI_SONG_PREFIX = "CCLI Song #";

    /// <summary>
    /// Scan position in lines for the USR path. Initialise sets it to 0 and readUsrSong leaves it
    /// at lines.Length, so a second ReadSong on the same file finds no keys.
    /// </summary>
    private int linenum;
    private string filename;

    private string outputDirectory;

    public string Name => "CCLI SongSelect";

    public BitmapSource Icon => image;

    public string Filter => "CCLI SongSelect (*.txt, *.usr)|*.txt;*.usr";

    public bool MultipleFiles => true;

    public float Progress { get; private set; }

    public bool Completed { get; set; }

    public bool Initialised { get; private set; }

    private string[] lines;

    public ReadCCLIFile()
    {
        Initialised = false;
    }

    public List<string> GetDefaultFiles()
    {
        return new List<string>();
    }

    public bool Initialise(string filename, string outputDirectory)
    {
        // The window reuses one reader for every file, so each file starts uncompleted.
        Completed = false;
        Initialised = true;
        this.filename = filename;
        linenum = 0;
        this.outputDirectory = outputDirectory;

        lines = File.ReadAllLines(filename);

        return Initialised;
    }

    public Song ReadSong()
    {
        if (!Initialised)
        {
            throw new InvalidOperationException("A file has not been initialised");
        }

        // Any extension other than ".usr", in any letter case, is read as a text export, so
        // ".USR" goes down the USR path.
        if (!string.Equals(Path.GetExtension(filename), ".usr", StringComparison.OrdinalIgnoreCase))
        {
            return readTxtSong(lines);
        }
        return readUsrSong();
    }

    public Song readTxtSong(string[] lines)
    {
        //TXT contains:
        // 0 - title
        // 1 empty
        // 2 & 3 - Words
        // 4 empty
        // 5 - Author(s)
        // 6 - CCLI No
        // 7 - copyright
        string title = lines[0];
        string[] txtfields = lines.Skip(lines.Length - 5).ToArray();
        string author = txtfields[0];
        // Only the prefix text is removed, so "CCLI Song #1234" becomes "1234".
        string ccli = txtfields[1].Replace(CCLI_SONG_PREFIX, "");
        string copyright = txtfields[2];

        var parseResult = new SongParser().ParseSongAndGetOrder(string.Join(Environment.NewLine, lines.Skip(2).Take(lines.Length - 8)));

        Completed = true;

        // Authors are split on commas and trimmed. Unlike the USR path, no surname-first
        // reordering is done.
        Song song = new Song
        {
            Words = parseResult.Verses.ToList(),
            Titles = new List<Song.Title> { new Song.Title(title) },
            Authors = author.Split(',').Select(name => new Song.Author(name.Trim())).ToList(),
            CcliNo = ccli,
            Copyright = copyright
        };
        return song;
    }

    private Song readUsrSong()
    {
        //1) Start looking for key lines starting wit hWords, Titles, etc,

        //2) Store values in a new Song

        //3) when in word lines, split them up into verses
        // A verse is defined by a new line starting with either:
        /* Ver 1
         * Ver 2
         * Ver 3
         * Ch 1
         * Ch 2
         * Ch 3
         * Br 1
         * Br 2
         * Br 3
         * without a leading [ or ( (to check if is a type name)
         */

        Song song = new Song();
        // Appends " CCLI SongSelect Importer" to whatever CreatedIn the new Song starts with.
        song.CreatedIn = song.CreatedIn + " " + Name + " Importer";
        List<Verse> words = new List<Verse>();

        // Emptied so only values from the file remain; each Title= line adds one more title.
        song.Titles.Clear();
        song.Copyright = "";

        string author = "";
        string theme = "";
        string FieldList = "";
        string Words = "";


        //parse fields
        while (linenum < lines.Length)
        {
            string line = lines[linenum];
            // The tag carries the CCLI number, and the text after the first ']' is then checked
            // for keys like any other line. For example, "[S A123]Title=X" gives number 123 and
            // title X. The tag must contain a ']'.
            if (line.StartsWith("[S "))
            {
                var splitted = line.Split(new[] { ']' }, 2);
                line = splitted[1];
                song.CcliNo = splitted[0].StartsWith("[S A") ? splitted[0].Substring(4).Trim() : splitted[0].Substring(3).Trim();
            }

            if (line.StartsWith("Title="))
            {
                song.Titles.Add(new Song.Title(line.Substring(6).Trim()));
            }
            else if (line.StartsWith("Author="))
            {
                author = line.Substring(7).Trim();
            }
            else if (line.StartsWith("Copyright="))
            {
                song.Copyright = line.Substring(10).Trim();
            }
            else if (line.StartsWith("Themes="))
            {
                // " | " becomes the literal "/t" (slash and t, not a tab), so themes split the
                // same way as Fields and Words.
                theme = line.Substring(7).Trim().Replace(" | ", "/t");
            }
            else if (line.StartsWith("Keys="))
            {
                song.Key = line.Substring(5).Trim();
            }
            else if (line.StartsWith("Fields="))
            {
                FieldList = line.Substring(7).Trim();
            }
            else if (line.StartsWith("Words="))
            {
                Words = line.Substring(6).Trim();
            }

            linenum++;
        }


        //parse lyrics
        bool preChorus = false;
        // The label at index i is paired with the lyric block at index i, so Words needs at least
        // as many parts as Fields.
        var FieldListSplit = FieldList.Split(new[] { "/t" }, StringSplitOptions.None);
        var wordsListSplit = Words.Split(new[] { "/t" }, StringSplitOptions.None);

        for (int i = 0; i < FieldListSplit.Length; i++)
        {
            Verse verse = new Verse(SongVerseTypes.Verse, null, "a", "");

            //---------------Determine type------------------

            if (FieldListSplit[i].StartsWith("Ver"))
            {
                verse.Type = SongVerseTypes.Verse;
            }
            else if (FieldListSplit[i].StartsWith("Ch"))
            {
                verse.Type = SongVerseTypes.Chorus;
            }
            else if (FieldListSplit[i].StartsWith("Br"))
            {
                verse.Type = SongVerseTypes.Bridge;
            }
            else
            {
                verse.Type = SongVerseTypes.Verse;
                // A label that is not Ver, Ch or Br starts as a Verse and sends the block to the
                // first-line check below.
                preChorus = true;
            }

            string s = wordsListSplit[i];
            s = s.Replace("\r", "").Replace("/n", "\n"); //normalise line splitters
            s = s.Replace(" | ", "\n"); //Convert the four space seperated instances to new lines


            //For non-labeled verses
            string[] parts = s.Split(new[] { '\n' }, 2);

            // Here a first line in parentheses names the type: "(PRE-CHORUS" gives PreChorus,
            // "(BRIDGE" gives Bridge and any other "(" gives Ending. That line is dropped, so the
            // block then needs a second line. Otherwise the block stays a Verse with all its
            // lines.
            if (preChorus)
            {

                //---------------Determine type------------------
                if (parts[0].StartsWith("(PRE-CHORUS"))
                {
                    verse.Type = SongVerseTypes.PreChorus;
                    s = parts[1];
                }
                else if (parts[0].StartsWith("(BRIDGE"))
                {
                    verse.Type = SongVerseTypes.Bridge;
                    s = parts[1];
                }
                else if (parts[0].StartsWith("("))
                {
                    verse.Type = SongVerseTypes.Ending;
                    s = parts[1];
                }
            }

            // Blocks with no text left are not added, so an empty Words entry does not become a
            // verse.
            if (s != "")
            {
                verse.Lyrics = s;
                words.Add(verse);
            }
            preChorus = false;
        }


        //Split up authors
        string[] authorBySemiColon = author.Split('/');
        // Splits on '/' first, and on '|' only when that gives a single name.
        if (authorBySemiColon.Length < 2)
        {
            authorBySemiColon = author.Split('|');
        }
        foreach (string auth in authorBySemiColon)
        {
            //Split name into first+last
            string formattedAuthor = auth;
            var split = auth.Split(',');
            if (split.Length > 1)
            {
                // "Surname, Given" becomes "Given Surname", using only the first two comma parts.
                // An empty Author= value still adds one author with an empty name.
                formattedAuthor = split[1].Trim() + " " + split[0].Trim();
            }

            song.Authors.Add(new Song.Author(formattedAuthor.Trim()));

        }

        //Split up themes
        string[] themeBySlash = theme.Split(new[] { "/t" }, StringSplitOptions.None);
        // An empty or absent Themes= value still adds one empty theme.
        foreach (string thm in themeBySlash)
        {
            song.Themes.Add(new Song.Theme(thm.Trim()));
        }


        song.Words = words;
        song.RenumberVerses();

        Completed = true;
        return song;
    }
}
