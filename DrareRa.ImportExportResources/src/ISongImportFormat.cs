using DrareRa.DataStructures.Database.Songs;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources
{
    /// <summary>
    /// A song import format: Initialise a file, then call ReadSong until Completed.
    /// </summary>
    public interface ISongImportFormat
    {
        string Name { get; }

        BitmapSource Icon { get; }

        string Filter { get; }

        bool MultipleFiles { get; }

        float Progress { get; }

        bool Completed { get; }

        bool Initialised { get; }

        List<string> GetDefaultFiles();

        bool Initialise(string filename, string outputDirectory);

        /// <summary>
        /// Reads the next song; may return null for an entry that gives no song.
        /// </summary>
        Song ReadSong();
    }
}
