/*
 * Tests the manager helpers: a thumbnail cache kept in an SQLite file, image detection by
 * extension, parsing a slide presentation's page source, the interpolation and clamping used by
 * sliders and time fields, and video display arguments. Each test instance makes a fresh temporary
 * folder in its constructor and deletes it in Dispose. The file helper writes a small real file
 * there, because some checks require the file to exist.
 */
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Images;
using DrareRa.Managers.Utilities;
using DrareRa.Managers.Videos;
using Xunit;

namespace DrareRa.Tests
{
    public class ManagersTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "managers-" + Guid.NewGuid());

        public ManagersTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Writes a one-character file with the given name into the test folder and returns its
        /// full path.
        /// </summary>
        private string file(string name)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, "x");
            return path;
        }

        [Fact]
        public void ThumbnailCacheStoresAndFindsAThumbnailInItsSqliteFile()
        {
            string database = Path.Combine(folder, ThumbnailCacheSQLite.DATABASE_FILENAME);
            // The thumbnail is stored under its Path.
            new ThumbnailCacheSQLite(database).UpdateThumbnail(new ThumbnailCacheItem { Path = "C:\\a.jpg", Data = new byte[] { 1, 2, 3 } });

            // A new connection reads it back from the file.
            var cache = new ThumbnailCacheSQLite(database);
            Assert.Equal(new byte[] { 1, 2, 3 }, cache.GetThumbnail("C:\\a.jpg").Data);
            // A path that was never stored gives null rather than throwing.
            Assert.Null(cache.GetThumbnail("C:\\b.jpg"));
        }

        [Fact]
        public void IsImageMatchesPartOfAnExtensionUnlessStrict()
        {
            string jpg = file("photo.JPG");
            string tif = file("scan.tif");

            // Strict matching needs the whole extension and ignores case, as photo.JPG shows.
            Assert.True(ImageHelper.IsImage(jpg, strict: true));
            // ".tif" is part of "*.tiff" in the filter list.
            Assert.True(ImageHelper.IsImage(tif));
            Assert.False(ImageHelper.IsImage(tif, strict: true));
            Assert.False(ImageHelper.IsImage(file("notes.txt")));
            // Both a text file and a file with no extension are rejected.
            Assert.False(ImageHelper.IsImage(file("noextension")));
            // A missing file counts only when existence is ignored.
            Assert.False(ImageHelper.IsImage(Path.Combine(folder, "missing.png")));
            // With the third argument set to true, a path that does not exist is accepted.
            Assert.True(ImageHelper.IsImage(Path.Combine(folder, "missing.png"), false, true));
        }

        [Fact]
        public void GoogleSlidesSourceGivesTitleAndStepsPerSlide()
        {
            var manager = new GoogleSlidesManager();
            // For s1, element 7 is empty, which gives 1 step. For s2, element 7's first list is
            // [1,2], which gives 1 + 2 = 3 steps.
            string source = "x = {title: 'My Talk', docData: [\"d\", [[\"s1\",0,0,0,0,0,0,[]], [\"s2\",0,0,0,0,0,0,[[1,2]]]]], other: 1}";

            Assert.Equal("My Talk", manager.ExtractTitleFromSource(source));
            string data = manager.ExtractPresentationDataFromSource(source);
            // The data ends at the first comma outside the brackets.
            Assert.Equal("[\"d\", [[\"s1\",0,0,0,0,0,0,[]], [\"s2\",0,0,0,0,0,0,[[1,2]]]]]", data);
            // One step per slide plus one per animation in the first list of element 7.
            Assert.Equal(new[] { new KeyValuePair<string, int>("s1", 1), new KeyValuePair<string, int>("s2", 3) },
                manager.ExtractSlideDataFromPresentationData(data));
            // A source with no presentation data gives an empty string, not null.
            Assert.Equal("", manager.ExtractPresentationDataFromSource("no data here"));
            // The two modes compare equal.
            Assert.Equal(GoogleSlidesMode.Full, GoogleSlidesMode.Advanced);
        }

        [Fact]
        public void ColourSlidersMapOntoTheFilterRangeAndBack()
        {
            // Contrast runs from its default 1.0 to 2.0: 0.5 gives 1.5, -0.5 gives 0.5.
            Assert.Equal(1.5f, MathsUtilities.Lerp(1.0f, 2.0f, 0.5f));
            // Lerp does not clamp its factor, so -0.5 goes below the start value.
            Assert.Equal(0.5f, MathsUtilities.Lerp(1.0f, 2.0f, -0.5f));
            // 0.25 lies halfway between 0 and 0.5, which gives 0.5.
            Assert.Equal(0.5f, MathsUtilities.InverseLerp(0f, 0.5f, 0.25f));
        }

        [Fact]
        public void TimeFieldsClampTypedTextAndStepWithinRange()
        {
            // Text above the range clamps to the top value, and text that is not a number gives
            // the minimum.
            Assert.Equal(23, MathsUtilities.Clamp("99", 0, 23));
            Assert.Equal(0, MathsUtilities.Clamp("ab", 0, 23));
            // Stepping up from the maximum stays at 59, and stepping down from 5 gives 4.
            Assert.Equal(59, MathsUtilities.IncrementDecrementNumber("59", 0, 59, true));
            Assert.Equal(4, MathsUtilities.IncrementDecrementNumber("5", 0, 59, false));
        }

        [Fact]
        public void VideoDisplayArgsCloneIsEqualWithTheSameHash()
        {
            var args = new VideoDisplayArgs("a.mp4") { Loop = true, StartTime = TimeSpan.FromSeconds(2), Saturation = 0.3f };
            var clone = args.Clone();

            Assert.Equal(args, clone);
            Assert.Equal(args.GetHashCode(), clone.GetHashCode());
            // Changing only Volume must make the two unequal, so Equals takes Volume into account.
            clone.Volume = 0;
            Assert.NotEqual(args, clone);
        }
    }
}
