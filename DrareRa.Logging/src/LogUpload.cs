/*
 * Sends one log report to a web endpoint and shows its progress in a small modal dialog. The
 * constructor stores the report inputs and hooks the completion handler to a single WebClient. The
 * Load event then starts the upload through SendLog. uploadCompleted reads the JSON reply, updates
 * the label, marks the log as reported and swaps Cancel for Ok. The dialog result reaches the
 * caller either directly, on failure or cancellation, or through the Ok button, which returns the
 * value stored in the shared result field.
 */
using System;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using DrareRa.Languages;
using System.Drawing.Imaging;
using System.Drawing;

namespace DrareRa.Logging
{
    public partial class LogUpload : Form
    {
        /// <summary>
        /// Created once per dialog and disposed in uploadCompleted, so each dialog makes at most
        /// one upload.
        /// </summary>
        private WebClient webClient;
        private string filename;
        private string language;
        private string message;
        private string replyAddress;
        private bool includeScreenshot;

        /// <summary>
        /// Holds the outcome chosen in uploadCompleted until Ok hands it to the caller;
        /// Logger.ReportFile treats only Yes as success.
        /// </summary>
        private DialogResult result;

        public LogUpload(string filename, string language, string message, string replyAddress, bool includeScreenshot)
        {
            InitializeComponent();
            webClient = new WebClient();
            webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler(uploadCompleted);
            btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
            this.filename = filename;
            this.language = language;
            this.message = message;
            this.replyAddress = replyAddress;
            this.includeScreenshot = includeScreenshot;
        }

        private bool SendLog()
        {
            try
            {
                Version appVer = Assembly.GetEntryAssembly().GetName().Version;
                // The activation key comes from the current user's registry, with an empty string
                // as the fallback value.
                string PID = (string)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\", "ActivationKey", "");
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("activationKey", PID);
                nvc.Add("version", appVer.ToString());
                nvc.Add("language", language);
                nvc.Add("reply-address", replyAddress);
                nvc.Add("message", message);
                
                // An empty filename is the "None" entry from SendLog, so only the metadata and
                // message are posted; a screenshot is only ever sent together with a log.
                if (filename != "")
                {
                    nvc.Add("errorLog", File.ReadAllText(filename));

                    //Send screenshot if required
                    if (includeScreenshot && File.Exists(".\\Logs\\error_screenshot.jpg"))
                    {
                        // The image is disposed before the delete below, because Image.FromFile
                        // keeps the file locked while the image is alive.
                        using (var image = Image.FromFile(".\\Logs\\error_screenshot.jpg")){
                            
                            nvc.Add("errorScreenshot", ImageToBase64(image, ImageFormat.Jpeg));

                        }
                        File.Delete(".\\Logs\\error_screenshot.jpg");
                    }
                }

                // Returning true only means the request was started; success or failure arrives
                // later in uploadCompleted.
                webClient.UploadValuesAsync(new Uri("https://www.errorreports.example/reportErrors.php"), nvc);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building the request is logged, and the false return makes the
                // Load handler close the dialog with No.
                Logger.WriteLog(Logger.LogLevel.Warning, "Could not report error\n" + ex.Message);
            }
            return false;
        }

        private void uploadCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // Starts at Yes and is lowered to No on a transport error or a server rejection.
            result = System.Windows.Forms.DialogResult.Yes;

            if (e.Error != null)
            {
                if (webClient != null) { webClient.Dispose(); }
                this.lbl_progressDetail.Text = MessageBoxes.MsgBx_ReportErrorFailed + " : " + e.Error.Message;
                result = System.Windows.Forms.DialogResult.No;
            }
            else if (e.Cancelled)
            {
                if (webClient != null) { webClient.Dispose(); }
                this.lbl_progressDetail.Text = MessageBoxes.MsgBx_Cancelled;
                // A cancellation closes the dialog at once instead of waiting for Ok.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else
            {
                try
                {
                    byte[] response = e.Result;
                    // The bytes are decoded with the client's encoding and then re-encoded as
                    // UTF-8 for the JSON serializer.
                    string responseText = webClient.Encoding.GetString(response);
                    if (webClient != null) { webClient.Dispose(); }
                    

                    //Convert json message back to object
                    var responseStream = new MemoryStream(Encoding.UTF8.GetBytes(responseText));
                    DataContractJsonSerializer serialiser = new DataContractJsonSerializer(typeof(LogReportResults));
                    LogReportResults Response = (LogReportResults)serialiser.ReadObject(responseStream);
                    responseStream.Close();

                    if (Response.ReportErrorSuccess)
                    {
                        this.lbl_progressDetail.Text = MessageBoxes.MsgBx_ReportErrorComplete;

                        //Mark Log so it is clear it has been reported
                        if (filename != "")
                        {
                            using (StreamWriter log = File.AppendText(filename))
                            {
                                // The "Reported" line followed by a blank line forms its own block
                                // when Logger.CheckForErrors splits on blank lines, so that check,
                                // reading newest blocks first, stops there and finds no errors.
                                log.WriteLine("Reported - " + DateTime.Now.ToString("u"));
                                log.WriteLine("");
                            }
                        }

                    }
                    else
                    {
                        this.lbl_progressDetail.Text = MessageBoxes.MsgBx_ReportErrorFailed;
                        Logger.WriteLog(Logger.LogLevel.Info, "Could not report error, server rejected it" + Response.Error);
                        result = System.Windows.Forms.DialogResult.No;
                    }
                }
                catch (Exception)
                {
                    this.lbl_progressDetail.Text = MessageBoxes.MsgBx_ReportErrorFailed;
                }
            }

            // Ok sits at the same location as Cancel, so toggling visibility replaces one button
            // with the other.
            btn_cancel.Visible = false;
            btn_ok.Visible = true;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // While the upload runs, Cancel only requests cancellation; the dialog closes later in
            // the Cancelled branch of uploadCompleted.
            if (webClient != null && webClient.IsBusy)
            {
                webClient.CancelAsync();
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void UpdateDownloader_Load(object sender, EventArgs e)
        {
            // The upload starts as soon as the dialog loads, and the dialog closes with No if the
            // request could not be built.
            if (!SendLog()) {
                DialogResult = System.Windows.Forms.DialogResult.No;
            }

        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            DialogResult = result;
        }

        /// <summary>
        /// Base64 output is about 4/3 the size of the encoded bytes; for example, a 30,000-byte
        /// JPEG becomes 40,000 characters.
        /// </summary>
        public string ImageToBase64(Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, format);
                byte[] imageBytes = ms.ToArray();

                // Convert byte[] to Base64 String
                return Convert.ToBase64String(imageBytes);
            }
        }

        /// <summary>
        /// The reply must be a JSON object whose keys match these member names.
        /// </summary>
        [DataContract]
        public struct LogReportResults
        {
            [DataMember]
            public bool ReportErrorSuccess;
            [DataMember]
            public string Error;
        }

    }
}
