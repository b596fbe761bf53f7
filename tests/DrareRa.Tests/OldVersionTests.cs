/*
 * Checks older parts of the program that still use Windows Forms: the resource classes, the
 * feedback form's list of log files, and slide export from the presentation importer. The log test
 * writes into a Logs folder under the working directory and expects the form to list that file.
 */
using System.Windows.Forms;
using DrareRa.Logging;
using DrareRa.PowerPoint;
using Xunit;

namespace DrareRa.Tests
{
    public class OldVersionTests
    {
        [Fact]
        public void EarlierVersionResourceClassesFindTheirEmbeddedResources()
        {
            Assert.Equal("Send screenshot of the program", global::DrareRa.Resources.AboutBox.ReportLog_IncludeScreenshot);
            Assert.NotNull(global::DrareRa.Resources.Images.SplashScreen);
        }

        [Fact]
        public void FeedbackFormListsNoLogFirstThenTheLogFiles()
        {
            Directory.CreateDirectory("Logs");
            File.WriteAllText(Path.Combine("Logs", "feedback-test.log"), "INFO test");
            using (var form = new SendLog())
            {
                var logs = (ComboBox)form.Controls.Find("cmboBx_logFiles", true)[0];
                // The first entry has an empty key, the choice of sending no log.
                Assert.Equal("", logs.Items.Cast<KeyValuePair<string, string>>().First().Key);
                // The log's file name without its extension is expected as the entry's value.
                Assert.Contains(logs.Items.Cast<KeyValuePair<string, string>>(), l => l.Value == "feedback-test");
            }
        }

        [Fact]
        public void SlideExportFailsWhenNoPresentationIsLoaded()
        {
            // Export with no presentation loaded returns false instead of throwing.
            using (var import = new ImportPowerpoint())
                Assert.False(import.Export(Path.GetTempPath()));
        }
    }
}
