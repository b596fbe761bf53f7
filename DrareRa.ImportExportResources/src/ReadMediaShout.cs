using DrareRa.DataStructures.Database.Songs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// A class containing methods necessary to read text from a MediaShout project (.ssc) file
    /// </summary>
    public class ReadMediaShout : ISongImportFormat
    {
        /// <summary>
        /// Gets the name of this import/export method
        /// </summary>
        public string Name { get; } = "MediaShout";

        /// <summary>
        /// Image representing the SSC format
        /// </summary>
        private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/mediashout.png"));

        /// <summary>
        /// Image containing the icon for this import/export method
        /// </summary>
        public BitmapSource Icon
        {
            get { return image; }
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
        /// Gets the string used to show the types of source files supported by this input method
        /// </summary>
        public string Filter
        {
            get
            {
                return "MediaShout Export (*.ssc)|*.ssc";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this import/export method supports importing multiple files at once
        /// </summary>
        public bool MultipleFiles
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this reader has finished its work
        /// </summary>
        public bool Completed
        {
            get
            {
                // Every cue kept by Initialise has been returned once the index reaches the list
                // size. Before Initialise the list is empty, so a new reader already reports
                // itself completed.
                return currentSongIndex >= songs.Count;
            }
        }

        /// <summary>
        /// Stores a value indicating whether this reader has been initialised
        /// </summary>
        public bool Initialised { get; private set; }

        /// <summary>
        /// Gets the progress made by this reader instance
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadMediaShout"/> class.
        /// </summary>
        public ReadMediaShout()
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
        /// Stores a list of songs that still need to be converted
        /// </summary>
        private List<XElement> songs = new List<XElement>();

        /// <summary>
        /// Stores the index of the song to load next
        /// </summary>
        private int currentSongIndex;

        /// <summary>
        /// Sets the file to read from when there are multiple songs contained in one file
        /// </summary>
        /// <param name="filename">The filename containing the text to convert to a song</param>
        /// <returns><c>true</c> if setting the file was successful, <c>false</c> otherwise</returns>
        public bool Initialise(string filename, string outputDirectory)
        {
            Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;

            currentSongIndex = 0;

            // Initialised is already true here, so if the load throws on a missing or malformed
            // file, the reader still reports itself initialised.
            var xml = XDocument.Load(filename);

            // A fresh list and a zeroed index let a second Initialise call start over on the new
            // file.
            songs = new List<XElement>();
            // normal MediaShout song
            foreach (XElement element in xml.Descendants("Cue"))
            {
                // Get the cue type
                if (element.Element("CueType").Value == "5")
                {
                    songs.Add(element);
                }
            }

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
            Song song = new Song();
            song.Titles.Clear();
            // The importer name is appended after a space to whatever CreatedIn already holds.
            song.CreatedIn += " " + Name + " Importer";
            song.Copyright = "";

            List<Verse> words = new List<Verse>();
            // Call this only while Completed is false, or the index runs past the end of the list.
            XElement currentSong = songs[currentSongIndex];
            try
            {
                foreach (XElement subTag in currentSong.Elements())
                {
                    switch (subTag.Name.LocalName)
                    {
                        case "SongTitle":
                            song.Titles.Add(new Song.Title(subTag.Value));
                            break;
                        case "Author":
                            song.SetMultipleAuthors(subTag.Value);
                            break;
                        case "Copyright":
                            song.Copyright = subTag.Value;
                            break;
                        case "CCLI":
                            song.CcliNo = subTag.Value;
                            break;
                        case "Info":
                            song.Comments.Add(subTag.Value);
                            break;
                        case "Content":
                            foreach (XElement point in subTag.Elements())
                            {
                                // A point with no Number or Type element keeps these constructor
                                // values.
                                Verse verse = new Verse(SongVerseTypes.Verse, null, "a", "");
                                foreach (XElement data in point.Elements())
                                {
                                    switch (data.Name.LocalName)
                                    {
                                        case "Number":
                                            // A non-numeric Number makes int.Parse throw, but the
                                            // finally block still advances the index, so the next
                                            // call moves on to the following cue.
                                            verse.Number = int.Parse(data.Value);
                                            break;
                                        case "Type":
                                            // Codes 0, 3 and 5 all map to Verse. Codes outside 0
                                            // to 6 leave the type as Verse.
                                            switch (int.Parse(data.Value))
                                            {
                                                case 0: verse.Type = SongVerseTypes.Verse; break;
                                                case 1: verse.Type = SongVerseTypes.Chorus; break;
                                                case 2: verse.Type = SongVerseTypes.Bridge; break;
                                                case 3: verse.Type = SongVerseTypes.Verse; break;
                                                case 4: verse.Type = SongVerseTypes.PreChorus; break;
                                                case 5: verse.Type = SongVerseTypes.Verse; break;
                                                case 6: verse.Type = SongVerseTypes.Ending; break;
                                            }
                                            break;
                                        case "Text":
                                            // CRLF is listed before its parts so it counts as one
                                            // break. Empty entries are dropped, so blank lines
                                            // inside a point are lost.
                                            verse.SetLyrics(data.Value.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                words.Add(verse);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Verses keep the order of the points in the file.
                song.Words = words;

                // Renumber verses
                song.RenumberVerses();

                return song;
            }
            finally
            {
                // This runs whether the read succeeds or throws, so a failing cue is never retried
                // and Completed can still be reached.
                currentSongIndex++;
            }
        }
    }
}
