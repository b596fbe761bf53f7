using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using DrareRa.DataStructures.Database.Songs;
using NLog;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// Implements a SongPro Text Importer.
    /// </summary>
    public class ReadSongPro : ISongImportFormat
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// A WinForms RichTextBox is used only to turn RTF into plain text. It must be created on a
        /// thread that can host WinForms controls.
        /// </summary>
        private RichTextBox rtfBox;
        private int linenum;

        private string filename;
        private string outputDirectory;
        private string[] lines;

        /// <summary>
        /// Initialises a new instance of the ReadSongPro class.
        /// </summary>
        public ReadSongPro()
        {
            this.Initialised = false;
        }

        /// <summary>
        /// The name of the import format.
        /// </summary>
        public string Name
        {
            get
            {
                return "SongPro";
            }
        }

        /// <summary>
        /// Gets the icon that this format should show.
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                return image;
            }
        }

        private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/songPro.png"));

        /// <summary>
        /// Gets the filter list for text Files.
        /// </summary>
        public string Filter
        {
            get
            {
                return "Text Files (*.txt)|*.txt";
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
        /// Gets the progress of processing a multiple song file.
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the file is completely read.
        /// </summary>
        public bool Completed
        {
            get
            {
                // Throws if Initialise has not run, because lines is still null.
                return this.linenum >= this.lines.Length;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the file has been initialised.
        /// </summary>
        public bool Initialised { get; private set; }

        /// <summary>
        /// Initialises the file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="outputDirectory">The output directory.</param>
        /// <returns>A flag indicating initialisation was successful.</returns>
        public bool Initialise(string filename, string outputDirectory)
        {
            this.Initialised = true;
            this.filename = filename;
            linenum = 0;
            this.outputDirectory = outputDirectory;

            // Save lines for easy processing
            lines = File.ReadAllLines(filename);
            rtfBox = new RichTextBox();
            return this.Initialised;
        }

        /// <summary>
        /// Gets a list of files that can be imported with no user input.
        /// </summary>
        /// <returns>List file strings.</returns>
        public List<string> GetDefaultFiles()
        {
            return new List<string>();
        }

        /// <summary>
        /// Reads in a song from ASCII document.
        /// </summary>
        /// <returns>A song as a BSong.</returns>
        public Song ReadSong()
        {
            if (!this.Initialised)
            {
                throw new InvalidOperationException("A file has not been initialised");
            }
           
            Song s = new Song();
            s.CreatedIn += " " + this.Name + " Importer";
            List<Verse> verses = new List<Verse>();
            s.Titles.Clear();
            s.Copyright = string.Empty;

            if (this.Completed)
            {
                return s;
            }

            try
            {
                // Each tag line is followed by its value on the next line. Cases step linenum
                // forward themselves, and the loop then adds one more.
                for (; this.linenum < this.lines.Length; this.linenum++)
                {
                    string line = lines[this.linenum];

                    switch (line)
                    {
                        case "#A":// Author
                            this.linenum++;
                            s.Authors.Add(new Song.Author(this.stripRtf(this.lines[this.linenum]), SongAuthorType.General));
                            continue;

                        case "#B": // Bridge
                        case "#C": // Chorus
                        case "#D": // Doxology
                        case "#1": 
                        case "#2":
                        case "#3":
                        case "#4":
                        case "#5":
                        case "#6":
                        case "#7":
                            Verse v;
                            switch (this.lines[this.linenum])
                            {
                                case "#B":
                                    v = new Verse(SongVerseTypes.Bridge, null, "a", string.Empty);
                                    break;
                                case "#C": 
                                    v = new Verse(SongVerseTypes.Chorus, null, "a", string.Empty);
                                    break;
                                case "#D":
                                    v = new Verse(SongVerseTypes.Ending, null, "a", string.Empty);
                                    break;
                                case "#2":
                                    v = new Verse(SongVerseTypes.Verse, 2, "a", string.Empty);
                                    break;
                                case "#3":
                                    v = new Verse(SongVerseTypes.Verse, 3, "a", string.Empty);
                                    break;
                                case "#4":
                                    v = new Verse(SongVerseTypes.Verse, 4, "a", string.Empty);
                                    break;
                                case "#5":
                                    v = new Verse(SongVerseTypes.Verse, 5, "a", string.Empty);
                                    break;
                                case "#6":
                                    v = new Verse(SongVerseTypes.Verse, 6, "a", string.Empty);
                                    break;
                                case "#7":
                                    v = new Verse(SongVerseTypes.Verse, 7, "a", string.Empty);
                                    break;
                                default: // #1
                                    v = new Verse(SongVerseTypes.Verse, 1, "a", string.Empty);
                                    break;
                            }

                            this.linenum++;
                            string stanza = string.Empty;
                            // Reads up to the next "#" line. If the file ends without one, the
                            // index runs out of range and the catch below skips to the next "#E".
                            while (!this.lines[this.linenum].StartsWith("#"))
                            {
                                stanza += this.lines[this.linenum] + "\n";
                                this.linenum++;
                            }

                            // The loop's increment lands back on the "#" line that ended this
                            // stanza, so that tag is still handled.
                            this.linenum -= 1; // Go back one line so the number isn't skipped
                            stanza = this.stripRtf(stanza);
                            // The RTF is stripped from the whole stanza in one go, then newlines
                            // become the <br/> verse-line separator.
                            v.Lines = stanza.Replace("\r", string.Empty).Replace("\n", "<br/>");

                            // Add the verse to the list
                            verses.Add(v);
                            break;
                        case "#G":// Genre or Themes
                            this.linenum++;

                            while (!this.lines[this.linenum].StartsWith("#"))
                            {
                                s.Themes.Add(new Song.Theme(this.lines[this.linenum]));
                                this.linenum++;
                            }

                            this.linenum -= 1;
                            continue;
                        case "#M": // Song # (in a hymn book)
                            this.linenum++;

                            // Songbook should be defined just before the number
                            MatchCollection songbooknumber = Regex.Matches(this.lines[this.linenum], @"\d+");
                            if (songbooknumber.Count > 0)
                            {
                                string number = songbooknumber[songbooknumber.Count - 1].Value;
                                // Example: "Hymnal (123)" gives songbook "Hymnal" and number
                                // "123". IndexOf finds the first place that text appears, so "12
                                // Songs 12" gives an empty songbook name.
                                string songbook = this.lines[this.linenum].Substring(0, this.lines[this.linenum].IndexOf(songbooknumber[songbooknumber.Count - 1].Value)).TrimEnd(new char[] { '(', '{', '[', '-', ' ' }).Trim();
                                s.Songbooks.Add(new Song.Songbook(songbook, number));
                            }

                            continue;
                        case "#N": // Note
                            this.linenum++;
                            s.Comments.Add(this.lines[this.linenum]);
                            continue;
                        case "#R": // Copyright Info
                            this.linenum++;
                            s.Copyright = this.lines[this.linenum];
                            continue;
                        case "#T":// Title
                            this.linenum++;
                            s.Titles.Add(new Song.Title(this.lines[this.linenum]));
                            continue;
                        case "#K": // Song Key
                            this.linenum++;
                            s.Key = this.lines[this.linenum];
                            continue;
                        case "#E": // End of Stanza and of song. Save the verses and clean up
                            s.Words = verses;

                            // Skip the last line and return the song
                            this.linenum++;
                            return s;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn(e, "Error reading SongPro song");

                // Skip to end of song if an error occurred.
                while (this.linenum < this.lines.Length && this.lines[this.linenum] != "#E")
                {
                    this.linenum++;
                }

                // Skip the last line
                this.linenum++;

                // A FileFormatException Gives the exception and the song with an error.
                if (s.Titles.Count > 0)
                {
                    throw new FileFormatException("'" + s.Titles[0].Content + "' in '" + this.filename + "'", e);
                }

                throw new FileFormatException("'" + this.filename + "'", e);
            }

            // Reached only when the file ends without "#E". The verses read so far are not put on
            // the song.
            return s;
        }

        /// <summary>
        /// Returns plain text stripped from rtf.
        /// </summary>
        /// <param name="rtf">The rtf text.</param>
        /// <returns>The stripped text.</returns>
        private string stripRtf(string rtf)
        {
            try
            {
                this.rtfBox.Rtf = rtf;
                return this.rtfBox.Text;
            }
            catch (ArgumentException e)
            {
                logger.Warn(e, "Exception stripping RTF");
                // If the text is not valid RTF, it is returned unchanged.
                return rtf;
            }
        }
    }
}
