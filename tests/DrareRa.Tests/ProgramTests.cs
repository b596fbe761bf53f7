using System.ComponentModel;
using System.Threading;
using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ProActivation;
using Xunit;

namespace DrareRa.Tests
{
    // DrareRaApp is a WPF Application, which Mono cannot load. The service list (its Version is
    // DrareRaApp.CurrentVersion), its save, open and export, the items that read DrareRaApp.Model
    // and the song and bible scoring (DrareRaApp.Model's databases) therefore cannot run here;
    // these tests go through the parts below them.
    public class ProgramTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid());

        public ProgramTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void InvalidLicenceGivesBlankLicenceAndNoPro()
        {
            var manager = new ActivationManager();
            // Plain text, and a block of the RSA key's size that the public key does not open.
            foreach (string blob in new[] { "not a licence", Convert.ToBase64String(new byte[256]) })
            {
                LicenceData licence = manager.DecodeLicence(blob);

                Assert.Equal("", licence.MachineID);
                Assert.Equal("", licence.ActivationKey);
                Assert.False(licence.ProVersion);
                Assert.Empty(licence.Plugins);
                Assert.False(ActivationManager.CalculateIsProUser(licence, DateTime.UtcNow));
            }
        }

        [Fact]
        public void OnlyListsSavedBy3xAreReadAsTheCurrentFormat_OpeningNeedsWpf()
        {
            // The FW2 reader's styles hold WPF types too, so only the check that picks the
            // reader runs here.
            var isFw3 = typeof(DrareRa.ServiceList.ServiceList).GetMethod("fileIsFW3ServiceList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string file = Path.Combine(folder, "list.fws");
            bool check(string versions)
            {
                File.WriteAllText(file, "<ServiceList><ServiceItems />" + versions + "</ServiceList>");
                return (bool)isFw3.Invoke(null, new object[] { file });
            }

            Assert.True(check("<Version>3.1.0</Version>"));
            Assert.False(check("<Version>2.6.1</Version>"));
            Assert.False(check(""));
        }

        [Fact]
        public void ReopeningAListSavedByThisVersionKeepsVideoBrightnessAndContrast()
        {
            // The list's Version as DrareRaApp.CurrentVersion gives it (DrareRaApp itself needs WPF).
            var version = typeof(DrareRa.ServiceList.ServiceList).Assembly.GetName().Version;
            var list = (DrareRa.ServiceList.ServiceList)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DrareRa.ServiceList.ServiceList));
            var video = (DrareRa.ServiceList.VideoServiceItem)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DrareRa.ServiceList.VideoServiceItem));
            video.Brightness = 0.25f;
            video.Contrast = 0.5f;
            list.Version = $"{version.Major}.{version.Minor}.{version.Build}";
            list.ServiceItems = new System.Collections.ObjectModel.ObservableCollection<DrareRa.ServiceList.ServiceItem> { video };

            typeof(DrareRa.ServiceList.ServiceList).GetMethod("validateVideoBrightnessContrastRanges", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, null);

            Assert.Equal(0.25f, video.Brightness);
            Assert.Equal(0.5f, video.Contrast);
        }

        [Fact]
        public void SearchGetsCleanedKeywordsAndDeliversItsResults_ScoringNeedsWpfApp()
        {
            var searcher = new RecordingSearcher();
            SearchResultsArgs<ISearchResult> delivered = null;
            using var done = new ManualResetEventSlim();
            searcher.SearchCompleted += (_, e) => { delivered = e; done.Set(); };

            searcher.StartSearch("God is Love!", new SongSearchSettings());

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("god is love", searcher.Text);
            // Keywords under three letters only match as whole words.
            Assert.Equal(new[] { "god", @"\sis\s", "love" }, searcher.Keywords);
            Assert.Equal(@"(god|\sis\s|love)", searcher.KeywordsRegex);
            Assert.Equal(new[] { 3 }, delivered.Results.Select(r => r.Score));
        }

        [Fact]
        public void NewVideoItemIsAFileByTheNameTheEditorSets_ItsChecksNeedWpfApp()
        {
            // The existence check and the display read File, the name the editor sets for a
            // chosen file (Network for an address).
            Assert.Equal(DrareRa.Managers.MediaTypes.File, new DrareRa.ServiceList.VideoServiceItem("clip", "a.mp4").MediaType);
        }

        [Fact]
        public void PowerPointDiagnosticsOpenAOneSlidePresentation()
        {
            using var pptx = System.IO.Compression.ZipFile.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "test.pptx"));
            string presentation = new StreamReader(pptx.GetEntry("ppt/presentation.xml").Open()).ReadToEnd();

            Assert.Single(System.Text.RegularExpressions.Regex.Matches(presentation, "<p:sldId "));
            Assert.NotNull(pptx.GetEntry("ppt/slides/slide1.xml"));
        }

        private class RecordingSearcher : GenericSearcher
        {
            public string Text, KeywordsRegex;
            public string[] Keywords;

            public override List<ISearchResult> SearchWorker(BackgroundWorker worker, string text, string[] textKeywordsList, string textKeywordsRegex, ISearchSettings settings)
            {
                (Text, Keywords, KeywordsRegex) = (text, textKeywordsList, textKeywordsRegex);
                return new List<ISearchResult> { new SongSearchResult(new List<StringMatch>(), new List<StringMatch>(), "song") { Score = textKeywordsList.Length } };
            }
        }
    }

    // A service list held open by another reader, and the default button of a notification.
    public class ServiceListReadingAndNotificationButtonTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "program-lists-" + Guid.NewGuid());

        public ServiceListReadingAndNotificationButtonTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void AListThatAnotherProgramHasOpenForReadingIsStillRead()
        {
            var isFw3 = typeof(DrareRa.ServiceList.ServiceList).GetMethod("fileIsFW3ServiceList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string file = Path.Combine(folder, "list.fws");
            File.WriteAllText(file, "<ServiceList><ServiceItems /><Version>3.1.0</Version></ServiceList>");

            // Another program reads the list and lets others read it, but not write it.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.True((bool)isFw3.Invoke(null, new object[] { file }));
            }
        }

        [Fact]
        public void TheOkButtonOfANotificationGivesACommandThatRunsNothing()
        {
            NotificationButtonDescriptor ok = new Notification("Saved").Buttons.Single();

            Assert.Null(ok.Action);
            ok.CallbackAsCommand.Execute(null);
        }
    }
}
