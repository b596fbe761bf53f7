/*
 * Exercises the song, Bible and slide-set databases, settings serialisation, style merging and
 * token formatting against real files. Each test class makes its own folder, named with a new
 * GUID, in its constructor and deletes it with all its contents in Dispose. Because xUnit builds a
 * fresh instance for every test, every test starts with an empty folder. The database tests keep
 * one order: point the database at the folder with UpdateDatabaseLocation, save to
 * FullDatabasePath, call RefreshDatabase, then look the item up by its file name. The Bible tests
 * write small XML documents by hand and read them back.
 */
using System.Xml.Serialization;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using Xunit;

namespace DrareRa.Tests
{
    // Inside the namespace, so it wins over the program's own DrareRa.FW2.
    using FW2 = DrareRa.DataStructures.FW2;

    // ApplicationSettings, the text styles and FW2.ApplicationSettings hold WPF types
    // (TextAlignment, Colors, Thickness) that Mono cannot load, so the settings tests go through
    // the parts below them that do not.
    public class DataStructuresTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps repeated or parallel runs from sharing a folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "ds-" + Guid.NewGuid());

        public DataStructuresTests() => Directory.CreateDirectory(folder);

        /// <summary>
        /// The recursive delete also removes subfolders that the tests create, such as Slides.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void BackgroundSettingsSavedToXmlLoadBackAsTheirOwnKinds_ApplicationSettingsNeedsWpf()
        {
            // There is one element of each derived kind, so the round trip shows whether every
            // element comes back as its own concrete type and not as the base BackgroundSettings.
            BackgroundSettings[] backgrounds =
            {
                new ImageBackgroundSettings { ImagePath = "...\\Media\\a.jpg", FillType = ImageFillType.Center },
                new StreamBackgroundSettings { StreamPath = "rtsp://camera" },
                new GradientBackgroundSettings { Colour1 = Colour.FromRgb(1, 2, 3) }
            };
            string path = Path.Combine(folder, "settings.xml");
            // The serializer is built for the base array type, so it can write and read the
            // derived elements only if it knows them as known types of BackgroundSettings.
            var serializer = new XmlSerializer(typeof(BackgroundSettings[]));
            using (var writer = new StreamWriter(path))
                serializer.Serialize(writer, backgrounds);

            BackgroundSettings[] loaded;
            using (var reader = File.OpenRead(path))
                loaded = (BackgroundSettings[])serializer.Deserialize(reader);

            // Take compares the first two elements pairwise and in order with their own Equals.
            Assert.Equal(backgrounds.Take(2), loaded.Take(2));
            // Colour.Equals also compares WPF colours, so the gradient is checked by hand.
            Assert.Equal(2, Assert.IsType<GradientBackgroundSettings>(loaded[2]).Colour1.G);
        }

        [Fact]
        public void SongSavedInTheDatabaseIsFoundAgainInItsVerseOrder()
        {
            var database = new SongDatabase();
            // The database is pointed at the temp folder before anything is saved, so Save and the
            // refresh both work inside that folder.
            database.UpdateDatabaseLocation(folder);
            var song = new Song();
            song.Titles[0] = new Song.Title("Amazing Grace");
            // Blank lines separate the blocks, and each block starts with a header line. The
            // expected text below shows the headers are not kept in the verse lines.
            song.Words = SongParser.Singleton.ParseSong("Verse 1\nAmazing grace\n\nChorus\nHow sweet the sound\n\nVerse 2\nTwas grace");
            // The short headers v1, c, v2, c set the order. Because the chorus appears twice, the
            // ordered verses are expected to repeat "How sweet the sound" at positions two and
            // four.
            song.DefaultVerseOrder = new NamedVerseOrder(SongParser.Singleton.ParseVerseHeaders(new[] { "v1", "c", "v2", "c" }), true);

            database.Save(song, database.FullDatabasePath);
            // The refresh sits between the save and the lookup, so the lookup runs on the database
            // as refreshed from the folder.
            database.RefreshDatabase();

            Song found = database[song.Filename];
            // The assertion is made on song, not on found. Save is therefore expected to set
            // Filename on the object passed in, from the first title plus .xml.
            Assert.Equal("Amazing Grace.xml", song.Filename);
            Assert.Equal("Amazing Grace", found.Name);
            // Trim removes the line breaks around each verse's Lines before the four verses are
            // compared.
            Assert.Equal(new[] { "Amazing grace", "How sweet the sound", "Twas grace", "How sweet the sound" },
                SongParser.Singleton.GetOrderedVerses(found).Select(verse => verse.Lines.Trim()));
        }

        [Fact]
        public void EmptyTitleRowIsSavedWithoutLosingTheLyrics()
        {
            var database = new SongDatabase();
            database.UpdateDatabaseLocation(folder);
            var song = new Song();
            song.Titles[0] = new Song.Title("Amazing Grace");
            // The edit window's empty "Add title" row.
            song.Titles.Add(new Song.Title());
            song.Words = SongParser.Singleton.ParseSong("Verse 1\nAmazing grace");

            database.Save(song, database.FullDatabasePath);
            database.RefreshDatabase();

            Song found = database[song.Filename];
            // Both titles must come back, the empty one included and in their original order. The
            // empty row must also not stop the single verse from loading.
            Assert.Equal(new[] { "Amazing Grace", "" }, found.Titles.Select(title => title.Content));
            Assert.Equal("Amazing grace", SongParser.Singleton.GetOrderedVerses(found).Single().Lines.Trim());
        }

        // The importers' adding and messages, as Song/BibleImporterWindowViewModel do them on
        // DrareRaApp.Model's databases (a WPF Application, which Mono cannot load).
        [Fact]
        public void ImportedSongsOfOneTitleAreAddedUnderTheirFileNamesAndReported_ImporterNeedsWpfApp()
        {
            var database = new SongDatabase();
            database.UpdateDatabaseLocation(folder);
            var messages = new List<string>();
            // The same title is saved twice. The expected keys show that the second file gets "
            // (2)" before the extension instead of replacing the first.
            for (int i = 0; i < 2; i++)
            {
                var song = new Song();
                song.Titles[0] = new Song.Title("Amazing Grace");

                database.Save(song, database.FullDatabasePath);
                // AddItem must return true both times, so the second file name does not clash with
                // the first.
                Assert.True(database.AddItem(song.Filename, song));
                // The message is formatted from the item the database now holds under that file
                // name, with "songs.usr" as the source file.
                messages.Add(string.Format(DrareRa.Languages.ImportWizard.Import_AddedSong, "songs.usr", database[song.Filename].Titles[0].Content));
            }
            database.RefreshDatabase();

            // Sorting the keys keeps the check independent of the dictionary's order.
            Assert.Equal(new[] { "Amazing Grace (2).xml", "Amazing Grace.xml" }, database.Items.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "songs.usr: Added Amazing Grace", "songs.usr: Added Amazing Grace" }, messages);
        }

        [Fact]
        public void ImportedBibleIsReportedByFileShortNameAndName_ImporterNeedsWpfApp()
        {
            var database = new BibleDatabase();
            database.UpdateDatabaseLocation(folder);
            string file = Path.Combine(folder, "test.xml");
            // The smallest document the import needs: a title to use as the name, and one book,
            // chapter and verse.
            File.WriteAllText(file, "<XMLBIBLE><INFORMATION><title>Test Bible</title></INFORMATION>" +
                "<BIBLEBOOK bnumber=\"43\" bname=\"John\"><CHAPTER cnumber=\"3\"><VERS vnumber=\"16\">sixteen</VERS></CHAPTER></BIBLEBOOK></XMLBIBLE>");

            Assert.True(database.ImportBible(file));
            // The test takes the last item as the one just imported.
            Bible bible = database.Items.Last().Value;

            // The expected text puts the short name TB, the initials of "Test Bible", in brackets
            // before the full name.
            Assert.Equal("test.xml: Added [TB] Test Bible", string.Format(DrareRa.Languages.ImportWizard.Import_AddedBible, Path.GetFileName(file), bible.ShortName, bible.Name));
        }

        [Fact]
        public void ReferenceIsResolvedToTheVersesOfALoadedBible()
        {
            File.WriteAllText(Path.Combine(folder, "test.xml"),
                "<XMLBIBLE><INFORMATION><title>Test Bible</title></INFORMATION>" +
                "<BIBLEBOOK bnumber=\"43\" bname=\"John\"><CHAPTER cnumber=\"3\">" +
                "<VERS vnumber=\"15\">fifteen</VERS><VERS vnumber=\"16\">sixteen</VERS><VERS vnumber=\"17\">seventeen</VERS>" +
                "<VERS vnumber=\"18\">eighteen</VERS><VERS vnumber=\"19\">nineteen</VERS></CHAPTER></BIBLEBOOK></XMLBIBLE>");

            // The folder, with a trailing separator, and the file name are passed separately.
            Bible bible = Bible.Read(folder + Path.DirectorySeparatorChar, "test.xml");
            // "John 3:16-18" includes both ends, so it selects verses 16, 17 and 18 out of the
            // five in the chapter.
            var passage = new BiblePassage(bible, BibleReference.Parse("John 3:16-18"));

            Assert.Equal(new[] { "sixteen", "seventeen", "eighteen" }, passage.Verses.Select(verse => verse.Text));
            // Without a verse the whole chapter is taken.
            Assert.Equal(5, new BiblePassage(bible, BibleReference.Parse("John 3")).Verses.Count);
        }

        [Fact]
        public void SlideSetIsRenamedAndDeleted_SetXmlNeedsWpfSoTheSetIsAddedByHand()
        {
            var database = new SlideSetDatabase();
            database.UpdateDatabaseLocation(folder);
            // The set's folder is created by hand under Slides. Rename and delete are expected to
            // move it and remove it on disk.
            string setFolder = Path.Combine(folder, "Slides", "Sunday");
            Directory.CreateDirectory(setFolder);
            Assert.True(database.AddItem("Sunday", new SlideSet(setFolder)));

            // Renaming changes the key, the set's Name and the folder, which moves from
            // Slides/Sunday to Slides/Easter.
            Assert.True(database.RenameItem("Sunday", "Easter"));
            Assert.Equal("Easter", database["Easter"].Name);
            Assert.False(Directory.Exists(setFolder));
            Assert.True(Directory.Exists(Path.Combine(folder, "Slides", "Easter")));

            // Deleting removes both the entry and its folder.
            Assert.True(database.DeleteItem("Easter"));
            Assert.False(database.ItemExists("Easter"));
            Assert.False(Directory.Exists(Path.Combine(folder, "Slides", "Easter")));
        }

        [Fact]
        public void FW2AlertStyleIsReadAndConverted_FullFW2SettingsNeedWpf()
        {
            // BlueBuletin is the value as written in the FW2 enum. ToFW3 is expected to turn it
            // into the current BlueBulletin.
            const string xml = "<AlertStyle><AlertType>Banner</AlertType><AlertColour>BlueBuletin</AlertColour>" +
                               "<Size>5</Size><CapitalLetters>true</CapitalLetters></AlertStyle>";
            var fw2 = (FW2.AlertStyle)new XmlSerializer(typeof(FW2.AlertStyle)).Deserialize(new StringReader(xml));

            AlertStyle style = fw2.ToFW3();

            Assert.Equal(AlertTypes.Banner, style.AlertType);
            Assert.Equal(AlertColours.BlueBulletin, style.AlertColour);
            Assert.Equal(5, style.Size);
            Assert.True(style.CapitalLetters);
        }

        [Fact]
        public void StyleMergeKeepsBaseValuesWhereTheItemStyleHasNone()
        {
            var preferences = new MediaStyle { FillType = ImageFillType.Center, Rotation = 90, Margins = new MarginsPercentage(3) };
            // The item style lays over the preferences. FillType is set on the item, so it wins;
            // Margins is null, so the base value 3 is kept.
            var item = new MediaStyle { FillType = ImageFillType.CropToFill, Margins = null };

            MediaStyle merged = StyleAggregator.Aggregate(preferences, item);

            Assert.Equal(ImageFillType.CropToFill, merged.FillType);
            Assert.Equal(new MarginsPercentage(3), merged.Margins);
            // The base must be left unchanged: preferences still holds Center after the merge.
            Assert.Equal(ImageFillType.Center, preferences.FillType);
            // Passing an ImageStyle as the item while merging as MediaStyle is expected to throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => StyleAggregator.Aggregate<MediaStyle>(preferences, new ImageStyle()));
        }

        [Fact]
        public void TokensFillOptionalPartsAndDropEmptyOnes()
        {
            var song = new Song { Copyright = "1779" };
            song.Titles[0] = new Song.Title("Amazing Grace");

            string text = TokenManager.FormatForSong("\"[song-name]\"[, Words by song-authors-words][ © song-copyright][ settings-licence]", song);

            Assert.Equal("\"Amazing Grace\" © 1779[ settings-licence]", text);
            // FormatCustom fills the remaining part from the dictionary, so a text can be
            // formatted in two stages.
            Assert.Equal("\"Amazing Grace\" © 1779 CCLI 1", TokenManager.FormatCustom(text, new Dictionary<string, string> { { "settings-licence", "CCLI 1" } }));
        }
    }

    /// <summary>
    /// Reading and writing of songs and Bible passages: cases each of which failed before its mend.
    /// </summary>
    public class SongAndBibleReadingTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "ds-read-" + Guid.NewGuid());

        public SongAndBibleReadingTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void LegacyPassageOverTwoChaptersTakesTheVersesOfBoth()
        {
            File.WriteAllText(Path.Combine(folder, "test.xml"),
                "<XMLBIBLE><INFORMATION><title>Test Bible</title></INFORMATION><BIBLEBOOK bnumber=\"43\" bname=\"John\">" +
                "<CHAPTER cnumber=\"3\"><VERS vnumber=\"1\">3:1</VERS><VERS vnumber=\"2\">3:2</VERS><VERS vnumber=\"3\">3:3</VERS></CHAPTER>" +
                "<CHAPTER cnumber=\"4\"><VERS vnumber=\"1\">4:1</VERS><VERS vnumber=\"2\">4:2</VERS><VERS vnumber=\"3\">4:3</VERS></CHAPTER></BIBLEBOOK></XMLBIBLE>");
            Bible bible = Bible.Read(folder + Path.DirectorySeparatorChar, "test.xml");

            // The legacy string joins the book and the start with a hyphen and runs from chapter 3
            // verse 2 to chapter 4 verse 2. It must therefore take the tail of one chapter and the
            // head of the next.
            Bible.Book passage = new Bible.LegacyBiblePassage(bible, "John-3:2-4:2").GetPassage();

            // Flattening chapters and then verses keeps reading order: 3:2, 3:3, 4:1, 4:2.
            Assert.Equal(new[] { "3:2", "3:3", "4:1", "4:2" }, passage.Chapters.Values.SelectMany(chapter => chapter.Verses.Values).Select(verse => verse.Text));
        }

        [Fact]
        public void ReferencesPrintBookNamesThatParseBack()
        {
            // The member _1_Samuel is expected to print as "1 Samuel".
            Assert.Equal("1 Samuel 3:4-10", new BibleReference(BookName._1_Samuel, 3, 4, endVerse: 10).ToString());

            // A book name of several words must parse back to the same member and print the same
            // text again.
            BibleReference reference = BibleReference.Parse("Song of Solomon 2:1-3");

            Assert.Equal(BookName.Song_of_Solomon, reference.Book);
            Assert.Equal(2, reference.Chapter);
            Assert.Equal(3, reference.EndVerse);
            Assert.Equal("Song of Solomon 2:1-3", reference.ToString());
        }

        [Fact]
        public void AmpersandInLyricsSurvivesSavingAndLoading()
        {
            var database = new SongDatabase();
            database.UpdateDatabaseLocation(folder);
            var song = new Song();
            song.Titles[0] = new Song.Title("Amazing Grace");
            song.Words = SongParser.Singleton.ParseSong("Verse 1\nYou & me");

            database.Save(song, database.FullDatabasePath);
            database.RefreshDatabase();

            // The ampersand is special in XML, so it must come back from the saved file as a plain
            // character.
            Assert.Equal("You & me", database[song.Filename].Words.Single().Lines.Trim());
        }

        [Fact]
        public void LaterPartsOfASecondUnnumberedChorusAreWritten()
        {
            var song = new Song();
            song.Words = new List<Verse>
            {
                new Verse(SongVerseTypes.Chorus, null, "a", "One"), new Verse(SongVerseTypes.Chorus, null, "b", "Two"),
                new Verse(SongVerseTypes.Chorus, null, "a", "Three"), new Verse(SongVerseTypes.Chorus, null, "b", "Four"),
            };

            // Each "a" part of an unnumbered chorus starts a new Chorus header, and its "b" part
            // follows after a blank line, with no header of its own.
            Assert.Equal(string.Join(Environment.NewLine, "Chorus", "One", "", "Two", "", "Chorus", "Three", "", "Four"), SongParser.Singleton.UnparseSong(song));
        }

        [Fact]
        public void RenumberingGivesLaterPartsTheNumberOfTheirVerse()
        {
            var song = new Song();
            song.Words = new List<Verse>
            {
                new Verse(SongVerseTypes.Verse, null, "a", "One"), new Verse(SongVerseTypes.Verse, null, "b", "One more"),
                new Verse(SongVerseTypes.Chorus, null, "a", "Refrain"), new Verse(SongVerseTypes.Verse, null, "a", "Two"),
            };

            // Verses are numbered per type in order of their first parts. Both verse parts become
            // V1, the chorus becomes C1 and the later verse V2. The default order lists each verse
            // once.
            song.RenumberVerses();

            Assert.Equal(new[] { "V1a", "V1b", "C1a", "V2a" }, song.Words.Select(verse => verse.Name));
            Assert.Equal(new[] { "V1", "C1", "V2" }, song.DefaultVerseOrder.Order.Select(descriptor => descriptor.ToString()));
        }
    }

    // Service item comparison and style copies.
    public class DataStructuresComparisonTests
    {
        [Fact]
        public void NullServiceItemIsNullAndEqualItemsCompareEqual()
        {
            ServiceItem none = null;
            var item = new ServiceItem(ServiceItemTypes.Song, new ServiceItemTitle("Amazing Grace"), "Amazing Grace.xml");
            var same = new ServiceItem(ServiceItemTypes.Song, new ServiceItemTitle("Amazing Grace"), "Amazing Grace.xml");

            // These comparisons go through ServiceItem's static type with a null operand, which
            // must not throw.
            Assert.True(none == null);
            Assert.False(none != null);
            Assert.True(item != null);
            // The cast picks Equals(object). Equal items must also give the same hash so they can
            // serve as dictionary keys.
            Assert.True(item.Equals((object)same));
            Assert.Equal(item.GetHashCode(), same.GetHashCode());
        }

        [Fact]
        public void ClonedVideoStyleKeepsItsRotation()
        {
            var style = new VideoStyle { FillType = ImageFillType.Center, Rotation = 90 };

            // Clone returns object, hence the cast. The copy must keep Rotation and compare equal
            // to the original.
            var clone = (VideoStyle)style.Clone();

            Assert.Equal(90, clone.Rotation);
            Assert.Equal(style, clone);
        }
    }
}
