/*
 * Builds small sample files for each song import format in a fresh temporary folder, runs them
 * through the matching reader, and checks the Song objects that come out. The readAll helper
 * drives every reader the same way: Initialise, then ReadSong until Completed, keeping non-null
 * songs and collecting FileFormatException messages. Tests marked ReaderFact are skipped where
 * WPF's PresentationCore cannot be loaded. The Paradox table test uses a plain Fact, so it still
 * runs there. writeParadoxSongs lays out a Paradox table byte by byte, and both that test and the
 * EasyWorship 2009 test read it.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ImportExportResources;
using Microsoft.Data.Sqlite;
using System.Text;
using Xunit;

namespace DrareRa.Tests
{
    /// <summary>
    /// A test of a reader class: each reader holds its WPF icon, so it cannot load without WPF's
    /// PresentationCore, which Mono lacks. Skipped there; the Paradox table below them runs.
    /// </summary>
    public sealed class ReaderFactAttribute : FactAttribute
    {
        /// <summary>
        /// Type.GetType returns null here instead of throwing when the assembly cannot be resolved,
        /// so setting Skip is enough to turn every reader test into a skipped test rather than a
        /// failure.
        /// </summary>
        public ReaderFactAttribute()
        {
            // The full assembly-qualified name is needed, because a short name would only be
            // looked up in the already loaded assemblies.
            if (Type.GetType("System.Windows.Media.Imaging.BitmapSource, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
                Skip = "The song readers need WPF's PresentationCore, which Mono does not have";
        }
    }

    /// <summary>
    /// Each song import format reads a small sample made here into a Song. The importer window's own
    /// loop (SongImporterWindowViewModel, in DrareRa) is not tested here.
    /// </summary>
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance gives every test its own folder, so files such as Songs.DB
        /// or song.xml written by different tests never collide.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid());

        // WPF registers the pack: scheme of the importers' icons; under Mono the tests do it.
        static ImportTests()
        {
            // Registering a scheme twice throws, so the check keeps this safe on runtimes where
            // WPF has already registered pack; the -1 passes no default port.
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty folder.
        /// </summary>
        public ImportTests() => Directory.CreateDirectory(folder);

        /// <summary>
        /// The recursive delete also removes the side files that some tests write next to the main
        /// file, such as SongWords.db and Songs.MB.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        private string write(string name, string text, Encoding encoding = null)
        {
            string path = Path.Combine(folder, name);
            // The default is UTF-8 without a byte order mark, so a reader that checks the first
            // characters of the file sees the text itself.
            File.WriteAllText(path, text, encoding ?? new UTF8Encoding(false));
            return path;
        }

        /// <summary>
        /// Byte overload for the binary formats (Paradox, SongShow Plus, Words of Worship), whose
        /// layouts are built by hand below.
        /// </summary>
        private string write(string name, byte[] bytes)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// The importer window's loop: read until Completed, skip null songs, count format errors.
        /// </summary>
        private List<Song> readAll(ISongImportFormat importer, string file, List<string> errors = null)
        {
            var songs = new List<Song>();
            // A reader that refuses the file at Initialise fails the test here rather than looping
            // on a reader that was never set up.
            Assert.True(importer.Initialise(file, folder));
            for (int guard = 0; !importer.Completed; guard++)
            {
                // Twenty passes are far more than any sample here needs, so a reader whose
                // Completed never turns true fails the test instead of hanging it.
                Assert.True(guard < 20, "the reader never completes");
                try
                {
                    Song song = importer.ReadSong();
                    if (song != null)
                        songs.Add(song);
                }
                catch (FileFormatException e)
                {
                    // Without an errors list the message is dropped and reading goes on, the same
                    // way a bad song does not stop the import of the rest.
                    errors?.Add(e.Message);
                }
            }
            return songs;
        }

        /// <summary>
        /// NameNoPart gives verse names such as V1 or C, joined with spaces, so one string holds
        /// the whole verse list.
        /// </summary>
        private static string names(Song song) => string.Join(" ", song.Words.Select(v => v.NameNoPart));

        /// <summary>
        /// Each verse's text is trimmed and its line breaks become "/", and verses are joined with
        /// "|"; for example, two lines then one line give "Amazing grace/How sweet|My chains".
        /// </summary>
        private static string lyrics(Song song) => string.Join("|", song.Words.Select(v => v.ToString().Trim().Replace(Environment.NewLine, "/")));

        /// <summary>
        /// Each author is shown as Content:Type, so an assertion checks both the name split and the
        /// author role the reader picked.
        /// </summary>
        private static string authors(Song song) => string.Join(", ", song.Authors.Select(a => a.Content + ":" + a.Type));

        [ReaderFact]
        public void OpenLyricsReadsTheSongAndKeepsAVerseWithABadName()
        {
            string file = write("song.xml", @"<song xmlns=""http://openlyrics.info/namespace/2009/song"" version=""0.8"">
  <properties><titles><title>Amazing Grace</title></titles>
    <authors><author type=""words"">John Newton</author><author>Chris Tomlin</author></authors>
    <copyright>Public Domain</copyright><ccliNo>4768151</ccliNo></properties>
  <lyrics><verse name=""v1""><lines>Amazing grace<br/>How sweet</lines></verse><verse name=""c 1""><lines>My chains</lines></verse></lyrics>
</song>");
            // Single also asserts that exactly one song came out of the file.
            Song song = readAll(new ReadOpenLyrics(), file).Single();

            Assert.Equal("Amazing Grace", song.Name);
            // The author with type="words" becomes Words, and the author without a type attribute
            // falls back to General.
            Assert.Equal("John Newton:Words, Chris Tomlin:General", authors(song));
            Assert.Equal("4768151", song.CcliNo);
            // "c 1" is not a verse name, so that verse keeps its lines under a plain header.
            Assert.Equal("V1 V", names(song));
            Assert.Equal("Amazing grace/How sweet|My chains", lyrics(song));
        }

        [ReaderFact]
        public void CcliReadsUsrAndTextExportsOneAfterTheOther()
        {
            // In the .usr sample, "/t" separates the sections listed in Fields and the texts in
            // Words, and "/n" separates lines within one section.
            string usr = write("song.usr", "[S A4768151]Title=Amazing Grace\r\nAuthor=Newton, John | Tomlin, Chris\r\nCopyright=Public Domain\r\n" +
                "Themes=Grace | Love\r\nFields=Vers 1/tChorus/tMisc/tVers 2\r\nWords=Amazing grace/nHow sweet/tMy chains are gone/t(PRE-CHORUS)/nWe stand/t\r\n");
            string txt = write("song.txt", "Blessed Assurance\r\n\r\nVerse 1\r\nBlessed assurance\r\n\r\nChorus\r\nThis is my story\r\n\r\n" +
                "Fanny Crosby, Phoebe Knapp\r\nCCLI Song # 22324\r\nPublic Domain\r\nFor use solely with the SongSelect Terms of Use.\r\nCCLI License # 1\r\n");

            // One reader takes both files, as the importer window does.
            var importer = new ReadCCLIFile();
            // The same reader instance reads both files in turn, so any state left from the .usr
            // file must not leak into the text export.
            Song first = readAll(importer, usr).Single();
            Song second = readAll(importer, txt).Single();

            Assert.Equal("Amazing Grace", first.Name);
            Assert.Equal("4768151", first.CcliNo);
            // Each "Last, First" author separated by " | " is turned round to "First Last".
            Assert.Equal("John Newton:General, Chris Tomlin:General", authors(first));
            Assert.Equal(new[] { "Grace", "Love" }, first.Themes.Select(t => t.Content));
            // "Misc" is typed by its "(PRE-CHORUS)" line; the empty fourth section is left out.
            Assert.Equal("V1 C1 P1", names(first));
            Assert.Equal("Amazing grace/How sweet|My chains are gone|We stand", lyrics(first));

            Assert.Equal("Blessed Assurance", second.Name);
            Assert.Equal("Fanny Crosby:General, Phoebe Knapp:General", authors(second));
            // Trim allows for spaces the reader may leave around the number taken from the "CCLI
            // Song #" line.
            Assert.Equal("22324", second.CcliNo.Trim());
            Assert.Equal("Public Domain", second.Copyright);
            // Here the sections are named by their heading lines: "Verse 1" gives V1 and "Chorus"
            // gives a plain C.
            Assert.Equal("V1 C", names(second));
            Assert.Equal("Blessed assurance|This is my story", lyrics(second));
        }

        [ReaderFact]
        public void DreamBeamReadsTheSongAndRefusesOldVersions()
        {
            string file = write("song.xml", @"<?xml version=""1.0""?>
<DreamSong>
  <Version>0.8</Version>
  <Title>Amazing Grace;Grace</Title>
  <Author>John Newton &amp; Chris Tomlin</Author>
  <Collection>Hymns</Collection>
  <Number></Number>
  <SongLyrics>
    <LyricsItem Type=""Verse"" Number=""1"">Amazing grace
How sweet</LyricsItem>
    <LyricsItem Type=""Chorus"" Number=""1"">My chains</LyricsItem>
    <LyricsItem Type=""Ending"">Amen</LyricsItem>
  </SongLyrics>
</DreamSong>");
            Song song = readAll(new ReadDreamBeam(), file).Single();

            // The semicolon in Title splits it into a main title and an alternative title.
            Assert.Equal(new[] { "Amazing Grace", "Grace" }, song.Titles.Select(t => t.Content));
            // The " & " in Author separates two authors, and each of them gets the General type.
            Assert.Equal("John Newton:General, Chris Tomlin:General", authors(song));
            // The empty number leaves the songbook as the collection gave it.
            Assert.Equal("Hymns", song.PrimarySongbookName);
            // A LyricsItem without a Number attribute, here the Ending, still comes out as E1.
            Assert.Equal("V1 C1 E1", names(song));
            Assert.Equal("Amazing grace/How sweet|My chains|Amen", lyrics(song));

            // Version 0.4 marks a file older than the reader accepts; the exception shows up at
            // ReadSong, not at Initialise, so the return value of Initialise is not checked.
            string old = write("old.xml", "<DreamSong>\n<Version>0.4</Version>\n</DreamSong>");
            var reader = new ReadDreamBeam();
            reader.Initialise(old, folder);
            Assert.Throws<FormatException>(() => reader.ReadSong());
        }

        [ReaderFact]
        public void EasyWorship6ReadsSongsJoinedWithTheirRtfWords()
        {
            // The words live in their own database, SongWords.db, in the same folder as Songs.db,
            // and are tied to songs through song_id.
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "SongWords.db")))
            {
                connection.Open();
                // The first RTF body holds "Verse 1" and "Chorus" heading paragraphs with a blank
                // paragraph between them, and the reader must turn them into verses; the second is
                // bare RTF text with no heading.
                new SqliteCommand(@"CREATE TABLE Word (song_id INTEGER, words TEXT);
                    INSERT INTO Word VALUES (1, '{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Verse 1\par Amazing grace\par How sweet\par\par Chorus\par My chains\par}');
                    INSERT INTO Word VALUES (2, '{\rtf1\ansi Line}');", connection).ExecuteNonQuery();
            }
            string file = Path.Combine(folder, "Songs.db");
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                // Song 1 fills every column, while song 2 has NULL administrator and
                // reference_number, which tests that missing values are left empty.
                new SqliteCommand(@"CREATE TABLE song (title TEXT, author TEXT, copyright TEXT, administrator TEXT, reference_number TEXT);
                    INSERT INTO song VALUES ('Amazing Grace', 'John Newton', 'Public Domain', 'Admin', '4768151');
                    INSERT INTO song VALUES ('Second', 'Someone', 'Mine', NULL, NULL);", connection).ExecuteNonQuery();
            }
            // Clearing the pools closes the connections that Microsoft.Data.Sqlite keeps pooled
            // after Dispose, so the files are not held open when the reader opens them or when
            // Dispose deletes the folder.
            SqliteConnection.ClearAllPools();

            List<Song> songs = readAll(new ReadEasyWorship6(), file);

            Assert.Equal(2, songs.Count);
            Song song = songs[0];
            // Rows come back in insertion order, so songs[0] is the fully filled row.
            Assert.Equal("Amazing Grace", song.Name);
            Assert.Equal("John Newton:General", authors(song));
            // The administrator column becomes the song's Publisher, and reference_number becomes
            // the CCLI number.
            Assert.Equal("Admin", song.Publisher);
            Assert.Equal("4768151", song.CcliNo);
            Assert.Equal("V1 C1", names(song));
            Assert.Equal("Amazing grace/How sweet|My chains", lyrics(song));
            // A NULL administrator and reference number are left out; the row's words are still read.
            Assert.Equal("Second", songs[1].Name);
            Assert.Equal("Mine", songs[1].Copyright);
            Assert.Equal("Line", lyrics(songs[1]));
        }

        /// <summary>
        /// A Paradox 7 table (Songs.DB) of two one-record blocks, with its memo file (Songs.MB):
        /// the first Words in a sub-allocated block, the second in a block of its own.
        /// </summary>
        private string writeParadoxSongs(params (string title, string author, double number, string words)[] songs)
        {
            // Six fields: four alpha fields (type 0x01) padded to their sizes, an 8-byte number
            // (type 0x06), and an 11-byte memo field (type 0x0C). The record size is
            // 40+40+20+20+8+11 = 139 bytes.
            var fields = new (string name, byte type, byte size)[]
            {
                ("Title", 0x01, 40), ("Author", 0x01, 40), ("Copyright", 0x01, 20), ("Administrator", 0x01, 20),
                ("Song Number", 0x06, 8), ("Words", 0x0C, 11),
            };
            int recordSize = fields.Sum(f => f.size);
            // The 0x800-byte header is followed by one 0x400-byte data block per song, with one
            // record in each block.
            byte[] db = new byte[0x800 + songs.Length * 0x400];
            void u16(byte[] b, int at, int v) => BitConverter.GetBytes((ushort)v).CopyTo(b, at);
            // Header values follow: the record size at 0, the header size (0x800) at 2, the record
            // count at 6, and the field count at 0x21, with the other set bytes at fixed offsets.
            u16(db, 0x00, recordSize);
            u16(db, 0x02, 0x800);
            db[0x05] = 1;
            BitConverter.GetBytes(songs.Length).CopyTo(db, 0x06);
            u16(db, 0x0E, 1);
            u16(db, 0x21, fields.Length);
            db[0x39] = 0x0C;
            u16(db, 0x6A, 1252);
            int pos = 0x78;
            // From 0x78 each field gets a type byte and a size byte; six fields end at 0x84.
            foreach (var f in fields) { db[pos++] = f.type; db[pos++] = f.size; }
            // This skips the bytes between the field list and the names: 4 + 4*6 + 261 = 289, so
            // names start at 0x84 + 289 = 0x1A5.
            pos += 4 + 4 * fields.Length + 261;
            // Names are ASCII and end with a zero byte; the array is zero-filled, so stepping one
            // past each name leaves that zero in place.
            foreach (var f in fields) { Encoding.ASCII.GetBytes(f.name).CopyTo(db, pos); pos += f.name.Length + 1; }

            // The memo file uses 0x1000-byte blocks; block 0 stays zeroed and song i's memo goes
            // in block i+1, for example 0x1000 for the first song and 0x2000 for the second.
            byte[] mb = new byte[0x1000 * (songs.Length + 1)];
            for (int i = 0; i < songs.Length; i++)
            {
                int block = 0x800 + i * 0x400;
                // The first two bytes of each data block link to the next block number (block 1
                // links to 2), and the last block links to 0, which ends the chain.
                u16(db, block, i + 1 < songs.Length ? i + 2 : 0);
                // The record starts six bytes into the block, after the link word and the other
                // block header bytes that stay zero.
                pos = block + 6;
                string[] alpha = { songs[i].title, songs[i].author, "Public Domain", "Admin" };
                for (int f = 0; f < alpha.Length; f++)
                {
                    Encoding.ASCII.GetBytes(alpha[f]).CopyTo(db, pos);
                    // Each alpha value takes the full width of its field, and the unused part
                    // stays zero.
                    pos += fields[f].size;
                }
                byte[] number = BitConverter.GetBytes(songs[i].number);
                // The double's bytes are reversed to big-endian order and the top bit is set,
                // which is the form of a stored positive number that the test expects to read back
                // as 4768151.0 and 22.0.
                Array.Reverse(number);
                number[0] |= 0x80;
                number.CopyTo(db, pos);
                pos += 8;

                byte[] words = Encoding.ASCII.GetBytes(songs[i].words);
                int mbBlock = 0x1000 * (i + 1);
                // The first byte of the memo field holds the first character of the words; the
                // bytes after it hold the memo's location and its length.
                db[pos] = words[0];
                if (i == 0)
                {
                    // First song: a sub-allocated memo block whose words start at offset 0x150 in
                    // that block, with the bytes at +0 and +12 set as that block kind needs.
                    mb[mbBlock] = 3;
                    mb[mbBlock + 12] = 0x15;
                    words.CopyTo(mb, mbBlock + 0x150);
                    // The location written for a sub-allocated memo is the plain block offset,
                    // 0x1000, whose low byte is zero.
                    BitConverter.GetBytes(mbBlock).CopyTo(db, pos + 1);
                }
                else
                {
                    mb[mbBlock] = 2;
                    // Second song: a block of its own, with the words starting right after a
                    // 9-byte block header.
                    words.CopyTo(mb, mbBlock + 9);
                    // For a block of its own, 0xFF is put in the low byte of the offset, giving
                    // 0x20FF for the second song; that marks the other kind of memo block.
                    BitConverter.GetBytes(mbBlock | 0xFF).CopyTo(db, pos + 1);
                }
                // The memo length goes in the last four bytes of the 11-byte field, after the one
                // character byte and the four location bytes.
                BitConverter.GetBytes(words.Length).CopyTo(db, pos + 5);
            }
            write("Songs.MB", mb);
            // Songs.MB is written first and Songs.DB is returned, so the table is opened by folder
            // and base name with its memo file already in place.
            return write("Songs.DB", db);
        }

        [Fact]
        public void ParadoxTableReadsRecordsAndMemosFromBothKindsOfMemoBlock()
        {
            string file = writeParadoxSongs(("Amazing Grace", "John Newton", 4768151, "Sub-allocated words"), ("Second", "Someone", 22, "Own block words"));

            // The table is opened by folder and name "Songs" rather than by path; the memo file is
            // found next to it.
            var table = new ParadoxReader.ParadoxTable(Path.GetDirectoryName(file), "Songs");
            var records = table.Enumerate().ToList();

            Assert.Equal(new[] { "Title", "Author", "Copyright", "Administrator", "Song Number", "Words" }, table.FieldNames);
            Assert.Equal(2, table.RecordCount);
            // The number field comes back as a double, so 4768151.0 is compared rather than an
            // int.
            Assert.Equal(new object[] { "Amazing Grace", "John Newton", "Public Domain", "Admin", 4768151.0, "Sub-allocated words" }, records[0].DataValues);
            Assert.Equal("Own block words", records[1].DataValues[5]);
            Assert.Equal(22.0, records[1].DataValues[4]);
        }

        [ReaderFact]
        public void EasyWorship2009ReadsEveryRecordOfTheParadoxTable()
        {
            string file = writeParadoxSongs(
                ("Amazing Grace", "John Newton", 4768151, @"{\rtf1\ansi Verse 1\par Amazing grace\par How sweet\par\par Chorus\par My chains\par}"),
                ("Second", "Someone", 22, "Plain words"));

            // The same table built by writeParadoxSongs now goes through the EasyWorship 2009
            // reader, which maps its columns onto song fields.
            List<Song> songs = readAll(new ReadEasyWorship(), file);

            Assert.Equal(2, songs.Count);
            Assert.Equal("Amazing Grace", songs[0].Name);
            Assert.Equal("John Newton:General", authors(songs[0]));
            Assert.Equal("Public Domain", songs[0].Copyright);
            Assert.Equal("Admin", songs[0].Publisher);
            // The Song Number double 4768151.0 is written as "4768151", with no decimal part.
            Assert.Equal("4768151", songs[0].CcliNo);
            Assert.Equal("V1 C1", names(songs[0]));
            Assert.Equal("Amazing grace/How sweet|My chains", lyrics(songs[0]));
            // Words that are not RTF are kept as they are.
            Assert.Equal("Second", songs[1].Name);
            Assert.Equal("22", songs[1].CcliNo);
            // Words that are not RTF become a single verse holding the text as it is.
            Assert.Equal("Plain words", lyrics(songs[1]));
        }

        [ReaderFact]
        public void MediaShoutReadsOnlySongCues()
        {
            // Only cues with CueType 5 are songs; the CueType 3 cue is skipped. Point types 0, 1,
            // 6 and 4 are expected to give the verse kinds V, C, E and P.
            string file = write("show.ssc", @"<Project><Cues>
<Cue><CueType>5</CueType><SongTitle>Amazing Grace</SongTitle><Author>John Newton, Chris Tomlin</Author><Copyright>Public Domain</Copyright><CCLI>4768151</CCLI>
  <Content><Point><Number>1</Number><Type>0</Type><Text>Amazing grace
How sweet</Text></Point><Point><Type>1</Type><Text>My chains</Text></Point><Point><Type>6</Type><Text>Amen</Text></Point></Content></Cue>
<Cue><CueType>3</CueType><SongTitle>A video</SongTitle></Cue>
<Cue><CueType>5</CueType><SongTitle>Second</SongTitle><Content><Point><Type>4</Type><Text>Before</Text></Point></Content></Cue>
</Cues></Project>");
            // Two songs come back from three cues, so the skipped cue must not yield a null song
            // or an error.
            List<Song> songs = readAll(new ReadMediaShout(), file);

            Assert.Equal(new[] { "Amazing Grace", "Second" }, songs.Select(s => s.Name));
            Assert.Equal("John Newton:General, Chris Tomlin:General", authors(songs[0]));
            Assert.Equal("4768151", songs[0].CcliNo);
            // The Point without a Number still gets number 1, as the Chorus and Ending do.
            Assert.Equal("V1 C1 E1", names(songs[0]));
            Assert.Equal("Amazing grace/How sweet|My chains|Amen", lyrics(songs[0]));
            Assert.Equal("P1", names(songs[1]));
        }

        [ReaderFact]
        public void MissionPraiseReadsItsRtfAndRefusesOtherFiles()
        {
            string file = write("123.rtf", "{\\rtf1\\ansi\\fs24\\tx400\\tx800\\tx1200\\tx1600\\tx2000\n" +
                "{\\fs28 123\\~\\~\\~Amazing Grace }\n\\par\\par\n" +
                "1\tAmazing grace\\par\n\tHow sweet the sound\n\\par\n{\\i\n\t\tMy chains are gone\\par\n\t\tI've been set free\\i0\n}\n\\par\n" +
                "2\t'Twas grace\n\\par\n\t\tMy chains . . .\n\\par\n" +
                "{\\fs18 John Newton}\n\\par\n{\\fs18 tr. Jane Doe}\n\\par\n{\\fs18 \xA9 Public Domain}\n\\par\n" +
                "\n{\\par\n\\fs18\nFrom { \\b Mission Praise \\b0 }" +
                "\n\\par\nwww.missionpraise.com\n}\n\\par\n\\par\n{\n\\fs18\nFor church or school use, please report usage under your CCLI licence if applicable, \n" +
                "or request permission from the copyright holder\n}\n}\n", Encoding.Default);
            Song song = readAll(new ReadMissionPraise(), file).Single();

            Assert.Equal("Amazing Grace", song.Name);
            Assert.Equal("Mission Praise", song.PrimarySongbookName);
            // The entry "123" appears in both the file name and the heading; the test does not
            // show which one the reader takes.
            Assert.Equal("123", song.PrimarySongbookEntry);
            // The "tr." prefix marks Jane Doe as the translator, and the plain author line gets
            // General.
            Assert.Equal("John Newton:General, Jane Doe:Translation", authors(song));
            Assert.Equal("Public Domain", song.Copyright);
            // The repeated chorus line ("My chains . . .") adds no verse.
            Assert.Equal("V1 C V2", names(song));
            Assert.Equal("Amazing grace/How sweet the sound|My chains are gone/I've been set free|'Twas grace", lyrics(song));
            // The sung order keeps the chorus and its repeat.
            Assert.Equal("V1 C V2 C", string.Join(" ", song.DefaultVerseOrder.Order));

            var errors = new List<string>();
            // A file with RTF that is not a Mission Praise file makes ReadSong throw
            // FileFormatException; readAll collects it, so no song comes out and exactly one error
            // is recorded.
            Assert.Empty(readAll(new ReadMissionPraise(), write("other.rtf", "{\\rtf1 Hello}"), errors));
            Assert.Single(errors);
        }

        [ReaderFact]
        public void OpenSongReadsTheSongAndMergesChords()
        {
            // The file has no extension, which is how OpenSong stores songs; the line starting
            // with "." is a chord line placed over the lyric line below it.
            string file = write("Amazing Grace", @"<song>
  <title>Amazing Grace</title>
  <aka>Grace</aka>
  <author>John Newton and Chris Tomlin</author>
  <copyright>Public Domain</copyright>
  <hymn_number></hymn_number>
  <theme>Christ: Love/Mercy</theme>
  <lyrics>[V1]
.G       C
 Amazing grace
 How sweet
[C]
 My chains are gone</lyrics>
  <presentation>V1 C V1</presentation>
</song>");
            // The reader has to merge the chord line into the lyric line below it by column, which
            // gives the inline chord tags checked below.
            Song song = readAll(new ReadOpenSong(), file).Single();

            Assert.Equal(new[] { "Amazing Grace", "Grace" }, song.Titles.Select(t => t.Content));
            Assert.Equal("John Newton:General, Chris Tomlin:General", authors(song));
            // The theme "Christ: Love/Mercy" loses the part before the colon and is split on "/".
            Assert.Equal(new[] { "Love", "Mercy" }, song.Themes.Select(t => t.Content));
            // An empty hymn number adds no songbook.
            Assert.Empty(song.Songbooks);
            Assert.Equal("V1 C", names(song));
            Assert.Equal("<chord name=\"G\"/>Amazing <chord name=\"C\"/>grace<br/>How sweet", song.Words[0].Lines);
            Assert.Equal("My chains are gone", song.Words[1].Lines);
            // The presentation "V1 C V1" repeats V1, so the order has three entries while the song
            // has only two verses.
            Assert.Equal(3, song.DefaultVerseOrder.Order.Count());
        }

        [ReaderFact]
        public void SongProReadsEverySongAndSkipsABrokenOne()
        {
            // Each song runs from #T to #E; the third song has no #E, and its text ends mid-song.
            string file = write("songs.txt", "#T\nAmazing Grace\n#A\nJohn Newton\n#1\n{\\rtf1\\ansi Amazing grace\\par\nHow sweet}\n#C\n{\\rtf1\\ansi My chains are gone\\par}\n" +
                "#R\nPublic Domain\n#M\nHymnal (123)\n#E\n#T\nSecond\n#2\nLine two\n#E\n#T\nBroken\n#1\nno end");
            var errors = new List<string>();
            // The broken song is reported through FileFormatException, and readAll carries on to
            // the end.
            List<Song> songs = readAll(new ReadSongPro(), file, errors);

            Assert.Equal(new[] { "Amazing Grace", "Second" }, songs.Select(s => s.Name));
            Assert.Equal("John Newton:General", authors(songs[0]));
            Assert.Equal("Public Domain", songs[0].Copyright);
            // The "#M" value "Hymnal (123)" is split into the songbook name and the entry number
            // in brackets.
            Assert.Equal("Hymnal", songs[0].PrimarySongbookName);
            Assert.Equal("123", songs[0].PrimarySongbookEntry);
            Assert.Equal("V1 C", names(songs[0]));
            Assert.Equal("Amazing grace/How sweet|My chains are gone", lyrics(songs[0]));
            // The "#2" tag alone gives V2, without a chorus.
            Assert.Equal("V2", names(songs[1]));
            // The third song runs off the end of the file: it is reported, not returned.
            Assert.Contains("Broken", Assert.Single(errors));
        }

        [ReaderFact]
        public void SongShowPlusReadsItsRecordsAndSkipsUnknownOnes()
        {
            var bytes = new List<byte>();
            // Each record is a 4-byte id, a 4-byte length and then the value; the reader uses the
            // length to skip ids it does not know, such as 99.
            void record(int id, params byte[] value)
            {
                bytes.AddRange(BitConverter.GetBytes(id));
                bytes.AddRange(BitConverter.GetBytes(value.Length));
                bytes.AddRange(value);
            }
            // A text value is the byte 1, a one-byte length, and then ASCII, so these strings must
            // stay under 256 characters.
            byte[] text(string s) => new byte[] { 1, (byte)s.Length }.Concat(Encoding.ASCII.GetBytes(s)).ToArray();
            // A lyric value starts with 0, the verse number and 0x0C, then holds a 4-byte length
            // and the text.
            byte[] lyric(byte number, string s) => new byte[] { 0, number, 0x0C }.Concat(BitConverter.GetBytes(s.Length)).Concat(Encoding.ASCII.GetBytes(s)).ToArray();
            record(1, text("Amazing Grace"));
            record(2, text("Newton, John / Tomlin, Chris"));
            record(3, text("Public Domain"));
            record(5, text("4768151"));
            record(99, text("unknown"));
            record(12, lyric(1, "Amazing grace\r\nHow sweet"));
            record(20, lyric(1, "My chains"));
            // Record 37 carries its own label, a length byte of 10 then "Pre-Chorus", followed by
            // the text; this gives the plain P verse.
            record(37, new byte[] { 0, 10 }.Concat(Encoding.ASCII.GetBytes("Pre-Chorus")).Concat(text("We stand")).ToArray());
            record(35, text("Hymns"));
            // Record 36 holds raw bytes, here 2 and 42, and "42" is expected as the songbook
            // entry.
            record(36, 2, 42);
            // A zero id after the last record ends the file.
            bytes.AddRange(BitConverter.GetBytes(0));
            Song song = readAll(new ReadSongShowPlus(), write("song.sbsong", bytes.ToArray())).Single();

            Assert.Equal("Amazing Grace", song.Name);
            // This format gives the authors from record 2 the Music type, and each "Last, First"
            // is turned round to "First Last".
            Assert.Equal("John Newton:Music, Chris Tomlin:Music", authors(song));
            Assert.Equal("4768151", song.CcliNo);
            Assert.Equal("Hymns", song.PrimarySongbookName);
            Assert.Equal("42", song.PrimarySongbookEntry);
            Assert.Equal("V1 C1 P", names(song));
            Assert.Equal("Amazing grace/How sweet|My chains|We stand", lyrics(song));
        }

        [ReaderFact]
        public void WordsOfWorshipReadsBlocksAndEndsOnABadHeader()
        {
            // The signature text is padded with zeros to offset 56, then one byte with value 2 is
            // written, and the data is padded again to offset 66, where the block marker starts.
            var bytes = new List<byte>(Encoding.UTF8.GetBytes("WoW File\nSong Words"));
            bytes.AddRange(new byte[56 - bytes.Count]);
            bytes.Add(2);
            bytes.AddRange(new byte[66 - bytes.Count]);
            bytes.AddRange(Encoding.UTF8.GetBytes("CSongDoc::CBlock"));
            void block(int type, bool last, params string[] lines)
            {
                // A block is a 4-byte line count, then each line as a length byte, its text and a
                // zero, then a 4-byte block type (0 for verse, 1 for chorus).
                bytes.AddRange(new byte[] { (byte)lines.Length, 0, 0, 0 });
                foreach (string line in lines)
                    bytes.AddRange(new[] { (byte)line.Length }.Concat(Encoding.UTF8.GetBytes(line)).Concat(new byte[] { 0 }));
                bytes.AddRange(new byte[] { (byte)type, 0, 0, 0 });
                // Two extra bytes follow every block but the last; they tell the reader that
                // another block comes next.
                if (!last)
                    bytes.AddRange(new byte[2]);
            }
            block(0, false, "Amazing grace", "", "How sweet");
            block(1, true, "My chains");
            bytes.AddRange(new[] { (byte)11 }.Concat(Encoding.UTF8.GetBytes("John Newton")));
            bytes.AddRange(new[] { (byte)13 }.Concat(Encoding.UTF8.GetBytes("Public Domain")));
            // The song's name is taken from the file name, since no title is stored in these
            // bytes.
            Song song = readAll(new ReadWoW(), write("Amazing Grace.wsg", bytes.ToArray())).Single();

            Assert.Equal("Amazing Grace", song.Name);
            Assert.Equal("John Newton:Music", authors(song));
            Assert.Equal("Public Domain", song.Copyright);
            // The empty line is left out.
            Assert.Equal("V1 C1", names(song));
            Assert.Equal("Amazing grace/How sweet|My chains", lyrics(song));

            // A file with another header gives no song and ends, instead of being read for ever.
            Assert.Empty(readAll(new ReadWoW(), write("other.wsg", "This is not a Words of Worship file")));
        }
    }
}
