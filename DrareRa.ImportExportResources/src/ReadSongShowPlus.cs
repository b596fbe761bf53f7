using DrareRa.DataStructures.Database.Songs;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Xml;

namespace DrareRa.ImportExportResources
{
    public class ReadSongShowPlus : ISongImportFormat
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /*
        01 = Title
        02 = Author (comma followed by space seperates parts of name inverted, "/ ")
        03 = Copyright
        05 = CCLI No
        12 = Verse
         */

        #region IDs

        const int TITLE = 1;
        const int AUTHOR = 2;
        const int COPYRIGHT = 3;
        const int CCLI_NO = 5;
        const int VERSE = 12;
        /// <summary>
        /// IDs from here on are not in the list above. CHORUS also seeds otherCount, so custom
        /// verse numbers start at 21.
        /// </summary>
        const int CHORUS = 20;
        const int BRIDGE = 24;
        const int TOPIC = 29; // Theme
        const int COMMENTS = 30;
        const int VERSE_ORDER = 31; // en-u, en-a, => V1 C1 V1 B V2 C2
        const int SONG_BOOK = 35; // E.g. BB
        const int SONG_NUMBER = 36;
        const int CUSTOM_VERSE = 37;
        
        #endregion

        #region ISongImportFormat Properties
        public string Name => "SongShow Plus";

        /// <summary>
        /// Loaded once from the assembly's Images resource through a WPF pack URI and shared by
        /// every instance.
        /// </summary>
        static readonly BitmapSource image = new BitmapImage(new Uri("pack://application:,,,/DrareRa.ImportExportResources;component/Images/songShowPlus.jpg"));

        public BitmapSource Icon => image;

        public string Filter => "SongShow Plus Songs|*.sbsong";

        public bool MultipleFiles => false;

        #endregion

        #region ISongImportFormat members

        public bool Completed { get; private set; }

        public float Progress { get; private set; }

        public bool Initialised { get; private set; }

        #endregion

        string filename;
        string outputDirectory;

        /// <summary>
        /// Maps each unrecognised custom verse name to the number it was given. otherCount holds
        /// the last number handed out.
        /// </summary>
        Dictionary<string, int> otherList = new Dictionary<string, int>();
        int otherCount = 20;

        public ReadSongShowPlus()
        {
            Initialised = false;
        }

        /// <summary>
        /// Resetting otherList and setting otherCount to CHORUS means the first unrecognised custom
        /// verse name in this file becomes v21.
        /// </summary>
        public bool Initialise(string filename, string outputDirectory)
        {
            Completed = false;
            Initialised = true;
            this.filename = filename;
            this.outputDirectory = outputDirectory;

            otherList = new Dictionary<string, int>();
            otherCount = CHORUS;

            return Initialised;
        }

        public List<string> GetDefaultFiles()
        {
            return new List<string>();
        }

        public Song ReadSong()
        {
            Song song = new Song();

            song.CreatedIn += " " + Name + " Importer";
            song.Titles.Clear();
            song.Copyright = "";

            List<Verse> words = new List<Verse>();

            byte[] fileBytes = File.ReadAllBytes(filename);
            int listPosition;
            // Each record is a 4-byte ID (BitConverter's machine byte order), a 4-byte body
            // length, then the body. An ID of 0 ends the loop even if bytes remain.
            for (int readPosition = 0; readPosition < fileBytes.Length; readPosition = listPosition)
            {
                int newId = BitConverter.ToInt32(fileBytes, readPosition);
                readPosition += 4;

                if (newId == 0)
                    break;

                listPosition = BitConverter.ToInt32(fileBytes, readPosition);
                readPosition += 4;

                // The body length counts from just after the length field, and the loop jumps to
                // listPosition whatever the code below consumed. Example: a record at offset 0
                // with length 10 leaves readPosition at 8, so the next record starts at 18.
                listPosition += readPosition;

                int verseNumber = 0;
                string customName = "";
                switch (newId)
                {
                    case VERSE:
                    case CHORUS:
                    case BRIDGE:
                        // Verse, chorus and bridge bodies begin with a skipped byte and then a
                        // one-byte verse number, so numbers range from 0 to 255.
                        readPosition++;
                        verseNumber = fileBytes[readPosition]; readPosition++;
                        break;
                    case CUSTOM_VERSE:
                        // Custom verses carry their own name after a skipped byte, as a one-byte
                        // length followed by the text.
                        readPosition++;
                        int customNameLength = fileBytes[readPosition]; readPosition++;
                        customName = Read_String(fileBytes, readPosition, customNameLength);
                        readPosition += customNameLength;
                        break;
                }
                // A type byte decides how the payload length is stored: types 0x0C and 0x14 use a
                // 4-byte length, type 2 means one byte, type 9 means no payload, and any other
                // type has a one-byte length.
                int type = fileBytes[readPosition];
                readPosition++;

                int length = 0;
                if (type == 0x0C ||
                    type == 0x14)
                {
                    length = BitConverter.ToInt32(fileBytes, readPosition); readPosition += 4;
                }
                else if (type == 2)
                {
                    length = 1;
                }
                else if (type == 9)
                {
                    length = 0;
                }
                else
                {
                    length = fileBytes[readPosition]; readPosition++;
                }

                switch (newId)
                {
                    case TITLE:
                        song.Titles.Add(new Song.Title(Read_String(fileBytes, readPosition, length)));
                        break;
                    case AUTHOR:
                        // Authors are separated by " / ", and a name with a comma is turned round.
                        // So "Smith, John / Doe, Jane" gives the music authors "John Smith" and
                        // "Jane Doe".
                        string[] parts = Read_String(fileBytes, readPosition, length).Split(new string[] { " / " }, StringSplitOptions.None);
                        foreach (string authorName in parts)
                        {
                            string author = authorName;
                            // Inverted comma
                            if (authorName.IndexOf(',') != -1)
                            {
                                string[] _parts = authorName.Split(new string[] { "," }, StringSplitOptions.None);
                                author = _parts[1].Trim() + ' ' + _parts[0].Trim();
                            }
                            song.Authors.Add(new Song.Author(author, SongAuthorType.Music));
                        }
                        break;
                    case COPYRIGHT:
                        song.Copyright = Read_String(fileBytes, readPosition, length);
                        break;
                    case CCLI_NO:
                        song.CcliNo = Read_String(fileBytes, readPosition, length);
                        break;
                    case VERSE:
                        words.Add(new Verse(SongVerseTypes.Verse, verseNumber));
                        // Carriage returns are dropped and line feeds become <br/>, so "a\r\nb"
                        // becomes "a<br/>b".
                        words.Last().Lines = Read_String(fileBytes, readPosition, length).Replace("\r", "").Replace("\n", "<br/>");
                        break;
                    case CHORUS:
                        words.Add(new Verse(SongVerseTypes.Chorus, verseNumber));
                        words.Last().Lines = Read_String(fileBytes, readPosition, length).Replace("\r", "").Replace("\n", "<br/>");
                        break;
                    case BRIDGE:
                        words.Add(new Verse(SongVerseTypes.Bridge, verseNumber));
                        words.Last().Lines = Read_String(fileBytes, readPosition, length).Replace("\r", "").Replace("\n", "<br/>");
                        break;
                    case TOPIC:
                        song.Themes.Add(new Song.Theme(Read_String(fileBytes, readPosition, length)));
                        break;
                    case COMMENTS:
                        song.Comments.Add(Read_String(fileBytes, readPosition, length));
                        break;
                    case SONG_BOOK:
                        // The book name and the number share the first songbook entry. It is
                        // created on demand, so either record can come first, and each record
                        // replaces the entry while keeping the other field.
                        if (song.Songbooks.Count == 0)
                        {
                            song.Songbooks.Add(new Song.Songbook());
                        }
                        song.Songbooks[0] = new Song.Songbook(Read_String(fileBytes, readPosition, length), song.Songbooks[0].Entry);
                        break;
                    case SONG_NUMBER:
                        if (song.Songbooks.Count == 0)
                        {
                            song.Songbooks.Add(new Song.Songbook());
                        }
                        // Only the first payload byte is read, so the number is 0 to 255 and is
                        // stored as text: byte 42 gives "42".
                        song.Songbooks[0] = new Song.Songbook(song.Songbooks[0].Name, fileBytes[readPosition].ToString());
                        break;
                    case CUSTOM_VERSE:
                        // The file's own verse name becomes a tag such as "c2". That tag goes to
                        // SongParser.Singleton's ParseSong and then to ParseVerseHeader, whose
                        // result builds the Verse.
                        string newagName = to_openlyric_verse_tag(customName, false);

                        SongParser.Singleton.ParseSong(newagName);
                        words.Add(new Verse(SongParser.Singleton.ParseVerseHeader(newagName)));
                        string[] l = Read_String(fileBytes, readPosition, length).Replace("\r", "").Split(new char[] { '\n' });
                        words.Last().Lines = string.Join("<br/>", l);
                        break;
                }
            }

            song.Words = words;

            Completed = true;
            return song;
        }

        /// <summary>
        /// Maps a name such as "Chorus 2" to a tag. The regex takes the leading non-digits, trimmed
        /// and lowercased, as the type and the following digits as the number, giving "c2"; a bare
        /// "Bridge" gives "b". Other types become "v" plus a number stored in otherList under the
        /// full name, so the first one after Initialise is "v21" and repeats reuse it. With
        /// ignoreUnique set, a name not yet stored gives null.
        /// </summary>
        private string to_openlyric_verse_tag(string verse_name, bool ignoreUnique = false)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(verse_name, @"(\D+)(\d*)" );
            string verseType;
            string verseNumber;
            if (m.Groups.Count > 1)
            {
                verseType = m.Groups[1].Value.Trim();
                verseNumber = m.Groups[2].Value;
            }
            else
            {
                verseType = verse_name;
                verseNumber = "0";
            }

            verseType = verseType.ToLower();

            string openlyricsName;
            if (verseType == "verse")
            {
                openlyricsName = "v";
            }
            else if (verseType == "chorus")
            {
                openlyricsName = "c";
            }
            else if (verseType == "bridge")
            {
                openlyricsName = "b";
            }
            else if (verseType == "pre-chorus")
            {
                openlyricsName = "p";
            }
            else if (verseType == "ending")
            {
                openlyricsName = "e";
            }
            else
            {
                if (!otherList.ContainsKey(verse_name))
                {
                    if (ignoreUnique)
                        return null;

                    otherCount++;
                    otherList.Add(verse_name, otherCount);
                }

                openlyricsName = "v";
                verseNumber = otherList[verse_name].ToString();
            }

            return openlyricsName + verseNumber;
        }

        /// <summary>
        /// Decodes the bytes as ASCII, where bytes above 0x7F become '?', then drops characters not
        /// allowed in XML, such as most control characters. The result can be shorter than length.
        /// </summary>
        static string Read_String(byte[] fileBytes, int readPosition, int length)
        {
            return new string(Encoding.ASCII.GetString(fileBytes, readPosition, length).Where(System.Xml.XmlConvert.IsXmlChar).ToArray());
        }
    }
}
