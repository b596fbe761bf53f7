using DrareRa.DataStructures.Database.Songs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// A class containing methods necessary to read text from a Mission Praise (.rtf) file
    /// </summary>
    public class ReadMissionPraise : ISongImportFormat
    {
        /// <summary>
        /// Gets the name of this import/export method
        /// </summary>
        public string Name { get; } = "Mission Praise";

        /// <summary>
        /// Image representing an online file format
        /// </summary>
        private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/missionPraise.png"));

        /// <summary>
        /// Image containing the icon for this import/export method
        /// </summary>
        public BitmapSource Icon
        {
            get { return image; }
        }

        /// <summary>
        /// Gets the string used to show the types of source files supported by this input method
        /// </summary>
        public string Filter { get; } = "Rich Text Files (*.rtf)|*.rtf";

        /// <summary>
        /// Gets a value indicating whether this import/export method supports importing multiple files at once
        /// </summary>
        public bool MultipleFiles { get; } = true;

        /// <summary>
        /// Gets a value indicating whether this reader has finished its work
        /// </summary>
        public bool Completed { get; private set; }

        /// <summary>
        /// Stores a value indicating whether this reader has been initialised
        /// </summary>
        public bool Initialised { get; private set; }

        /// <summary>
        /// Gets the progress made by this reader instance
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadMissionPraise"/> class.
        /// </summary>
        public ReadMissionPraise()
        {
            Initialised = false;
        }

        /// <summary>
        /// Gets a list of file paths of file(s) that will be examined by this import/export method
        /// if the user chooses to use the default file location.
        /// </summary>
        /// <returns>A list of file paths</returns>
        public List<string> GetDefaultFiles()
        {
            return new List<string>();
        }

        /// <summary>
        /// The filename used for output. Stored here as a convenience.
        /// </summary>
        private string filename;

        /// <summary>
        /// The directory used for output. Stored here as a convenience.
        /// </summary>
        private string outputDirectory;

        /// <summary>
        /// Sets the file to read from when there are multiple songs contained in one file
        /// </summary>
        /// <param name="filename">The filename containing the text to convert to a song</param>
        /// <returns><c>true</c> if setting the file was successful, <c>false</c> otherwise</returns>
        public bool Initialise(string filename, string outputDirectory)
        {
            // Each file holds one song, so Completed is reset here and set again after a single
            // ReadSong.
            Completed = false;
            Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;

            return Initialised;
        }

        /// <summary>
        /// Reads the song from the file and returns the song contained in the file.
        /// When there are multiple songs, this method returns the list of messages in
        /// each call of the method.
        /// </summary>
        /// <returns>The song imported from the file</returns>
        public Song ReadSong()
        {
            /**********************************
             * There are several structured elements that we can extract from a Mission Praise file fairly reliably.
    
             ***** NOTES *****
             * The RTF spec doesn't allow special characters above 127, and many RTF files are saved with non-UTF-8 text encoding.
             * The file seems to be written without taking this into account, so it is interpreted as a non-UTF-8 (possibly Windows-1252) file.
             * To properly interpret the file, we have to take this into account.
            **********************************/

            Song song = new Song();
            song.CreatedIn += " " + Name + " Importer";
            song.Titles.Clear();
            song.Copyright = "";
            List<Verse> words = new List<Verse>();
            List<string> verseOrder = new List<string>();
            string inputText = File.ReadAllText(filename, Encoding.Default);

            // we need to double-check the beginning and end of the file to ensure it really is a Mission Praise file
            if (!inputText.EndsWith("\n\\par\nwww.missionpraise.com\n}\n\\par\n\\par\n{\n\\fs18\nFor church or school use, please report usage under your CCLI licence if applicable, \nor request permission from the copyright holder\n}\n}\n") ||
                !inputText.StartsWith("{\\rtf1\\ansi\\fs24\\tx400\\tx800\\tx1200\\tx1600\\tx2000\n"))
            {
                // Completed is set before throwing so the caller stops asking this reader for more
                // songs.
                Completed = true;
                throw new FileFormatException("File is not a valid Mission Praise file");
            }

            // Now we can remove them
            inputText = inputText.Replace("\n\\par\nwww.missionpraise.com\n}\n\\par\n\\par\n{\n\\fs18\nFor church or school use, please report usage under your CCLI licence if applicable, \nor request permission from the copyright holder\n}\n}\n", "").Replace("{\\rtf1\\ansi\\fs24\\tx400\\tx800\\tx1200\\tx1600\\tx2000\n", "");

            // Next comes the songbook and number, if available
            Match songbookMatch = Regex.Match(inputText, "\\n\\{\\\\par\\n\\\\fs18\\nFrom \\{ \\\\b (.+) \\\\b0 \\}$");
            // When there is no match, Groups[0] is empty, so nothing is removed and the songbook
            // name below is empty.
            inputText = inputText.Remove(inputText.Length - songbookMatch.Groups[0].Value.Length);

            // Now we should have two segments in the input text
            string[] texts = inputText.Split(new string[] { "\n\\par\\par\n" }, 2, StringSplitOptions.RemoveEmptyEntries);

            // Get the info from texts[0]
            texts[0] = texts[0].Remove(texts[0].Length - 2).Remove(0, 7);
            // Seven leading and two trailing characters were cut above. The remainder must hold
            // the number and the title separated by this marker, or reading index 1 throws.
            string[] macroSeparated = texts[0].Split(new string[] { "\\~\\~\\~" }, StringSplitOptions.None);
            //macroSeparated[0] is the song number
            song.Titles.Add(new Song.Title(macroSeparated[1]));
            // The songbook entry pairs the "From" name with the song number taken from the header.
            song.Songbooks.Add(new Song.Songbook(songbookMatch.Groups[1].Value, macroSeparated[0]));

            // Get the rest of the data from texts[1]
            inputText = texts[1];
            // Each part after the first is one credit block. Part zero is the lyrics.
            string[] authorInfo = inputText.Split(new string[] { "{\\fs18 " }, StringSplitOptions.None);
            for (int i = 1; i < authorInfo.Length; i++)
            {
                authorInfo[i] = authorInfo[i].Remove(authorInfo[i].Length - 7);
                if (authorInfo[i].StartsWith("\xA9"))
                    song.Copyright = authorInfo[i].Substring(2);
                else if (authorInfo[i].StartsWith("tr."))
                    song.Authors.Add(new Song.Author(authorInfo[i].Substring(4), SongAuthorType.Translation));
                else
                    song.Authors.Add(new Song.Author(authorInfo[i], SongAuthorType.General));
            }

            // Separate the verses
            inputText = authorInfo[0];
            // Paragraph breaks and italic group markers both split blocks, so an italic chorus
            // becomes its own entry.
            string[] verses = inputText.Split(new string[] { "\n\\par\n", "\n{\\i\n", "{\\i\n", "\\i0\n}" }, StringSplitOptions.RemoveEmptyEntries);
            // Blocks without a printed number are numbered from one past the block count. For
            // example, 5 blocks give 6, 7 and so on.
            int chorusVerse = verses.Length + 1;
            foreach (string verseText in verses)
            {
                Verse verse = new Verse(SongVerseTypes.Verse, null, "a", "");
                string[] lines = verseText.Split(new string[] { "\n", "\\par" }, StringSplitOptions.RemoveEmptyEntries);
                // Text before the first tab is the printed verse number. For example, "2\tLine"
                // gives verse 2 with the line "Line".
                if (lines[0].IndexOf('\t') > 0)
                {
                    verse.Type = SongVerseTypes.Verse;
                    verse.Number = int.Parse(lines[0].Remove(lines[0].IndexOf('\t')));
                    lines[0] = lines[0].Substring(lines[0].IndexOf('\t') + 1);
                }
                else if (lines[0].StartsWith("\t\t"))
                {
                    verse.Type = SongVerseTypes.Chorus;
                    // A single chorus line ending in " . . ." asks for the chorus again. Only its
                    // name goes into the order, and no new verse is stored.
                    if (lines.Length == 1 && lines[0].EndsWith(" . . ."))
                    {
                        // Continue chorus
                        verseOrder.Add(verse.Name);
                        continue;
                    }
                }
                else
                {
                    // This branch handles a block that starts with a single tab.
                    verse.Number = chorusVerse++;
                }
                // Indent tabs are trimmed from both ends of each line, and the lines are joined
                // with <br/> breaks.
                verse.Lines = string.Join("<br/>", lines.Select(a => a.Trim('\t')));
                words.Add(verse);
                verseOrder.Add(verse.Name);
            }

            song.Words = words;
            song.DefaultVerseOrder = new NamedVerseOrder(verseOrder.Select(name => new VerseDescriptor(name)), true);
            // One file gives one song, so the reader finishes after this call.
            Completed = true;

            return song;
        }
    }
}
