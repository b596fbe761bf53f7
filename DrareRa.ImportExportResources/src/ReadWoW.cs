using DrareRa.DataStructures.Database.Songs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;

namespace DrareRa.ImportExportResources
{
    public class ReadWoW : ISongImportFormat
    {
        public string Name => "Words of Worship";

        static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/wordsOfWorship.png"));

        public BitmapSource Icon => image;

        public string Filter => "Words of Worship Songs|*.wsg;*.wow-song";

        public bool MultipleFiles => true;

        #region ISongImportFormat members

        public bool Completed { get; private set; }

        public float Progress { get; private set; }

        public bool Initialised { get; private set; }

        #endregion

        string filename;
        string outputDirectory;

        public ReadWoW()
        {
            Initialised = false;
        }

        public bool Initialise(string filename, string outputDirectory)
        {
            Completed = false;
            Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;

            return Initialised;
        }

        public List<string> GetDefaultFiles()
        {
            return new List<string>();
        }

        /// <summary>
        /// Indexed by the block type byte read after each block's lines: 0 gives a verse, 1 a
        /// chorus and 2 a bridge.
        /// </summary>
        static SongVerseTypes[] BlockTypes = new SongVerseTypes[] {
            /* Unknown */ SongVerseTypes.Verse,
            /* Chorus */ SongVerseTypes.Chorus,
            /* Bridge */ SongVerseTypes.Bridge
        };

        public Song ReadSong()
        {
            Song song = new Song();

            song.CreatedIn += " " + Name + " Importer";
            song.Titles.Clear();
            song.Copyright = "";

            FileInfo fi = new FileInfo(filename);

            // The title is the file name without its extension, so "Amazing Grace.wsg" gives
            // "Amazing Grace".
            song.Titles.Add(new Song.Title(fi.Name.Remove(fi.Name.Length - fi.Extension.Length)));

            // READ

            byte[] fileBytes = File.ReadAllBytes(filename);
            // Header
            if (Encoding.UTF8.GetString(fileBytes, 0, 19) != "WoW File\nSong Words")
            {
                // Files without this exact 19-byte header give null rather than a song, and end
                // the file so the caller stops reading.
                Completed = true;
                return null;
            }

            // Blocks
            int noOfBlocks = fileBytes[56];

            // Block Header
            if (Encoding.UTF8.GetString(fileBytes, 66, 16) != "CSongDoc::CBlock")
            {
                Completed = true;
                return null;
            }

            // The block count is the single byte at offset 56, and block data starts right after
            // the 16-byte marker at offset 66, at 82.
            int readPosition = 82;

            List<Verse> words = new List<Verse>();
            for (int blockP = 0; blockP < noOfBlocks; blockP++)
            {
                List<string> blockStrings = new List<string>();

                // The line count is the first byte of a 4-byte field. Each line is a one-byte
                // length, that many UTF-8 bytes and one trailing skipped byte, and empty lines are
                // dropped.
                int verses = fileBytes[readPosition];
                readPosition += 4;
                while (verses > 0)
                {
                    int len = fileBytes[readPosition++];
                    string contents = Encoding.UTF8.GetString(fileBytes, readPosition, len);
                    readPosition += len;
                    readPosition++;

                    if (contents != "")
                        blockStrings.Add(contents);

                    verses--;
                }
                // The type byte is followed by three skipped bytes. Two more bytes separate a
                // block from the next one, but not after the last block.
                int blockId = Encoding.UTF8.GetString(fileBytes, readPosition, 1)[0];
                readPosition += 4;
                if (blockP + 1 < noOfBlocks)
                    readPosition += 2;

                words.Add(new Verse(BlockTypes[blockId]));
                words.Last().Lines = string.Join("<br/>", blockStrings);
            }
            song.Words = words;

            int authors = fileBytes[readPosition++];
            if (authors > 0)
            {
                song.Authors.Add(new Song.Author(Encoding.UTF8.GetString(fileBytes, readPosition, authors), SongAuthorType.Music));
                readPosition += authors;
            }

            int copyright = fileBytes[readPosition++];
            if (copyright > 0)
            {
                song.Copyright = Encoding.UTF8.GetString(fileBytes, readPosition, copyright);
            }

            song.RenumberVerses();

            Completed = true;
            return song;
        }

    }
}
