using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// A class containing methods necessary to read text from an OpenLyrics file
    /// </summary>
    public class ReadOpenLyrics : ISongImportFormat
    {
        /// <summary>
        /// Gets the name of this import/export method
        /// </summary>
        public string Name { get { return "OpenLyrics (DrareRa)"; } }

        /// <summary>
        /// Image representing the XML format
        /// </summary>
        private static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/openLyrics.png"));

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
        public string Filter { get { return "Xml files (*.xml)|*.xml"; } }

        /// <summary>
        /// Gets a value indicating whether this import/export method supports importing multiple files at once
        /// </summary>
        public bool MultipleFiles { get { return false; } }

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
        /// Initializes a new instance of the <see cref="ReadOpenLyrics"/> class.
        /// </summary>
        public ReadOpenLyrics()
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
            // Each file holds one song, so Completed is reset here for the next ReadSong.
            Completed = false;
            Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;

            // Nothing is opened here, so a bad path only shows up when ReadSong runs.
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
            // Completed is set before parsing, so the reader counts as finished even if Read
            // throws.
            Completed = true;
            // All parsing is left to the song database reader, which reads the file passed to
            // Initialise.
            return new SongDatabase().Read(filename);
        }
    }
}
