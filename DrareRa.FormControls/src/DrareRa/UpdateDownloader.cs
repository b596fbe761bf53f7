/*
 * Downloads a queue of update files one after another with a single WebClient while showing
 * per-file progress, then launches updater.exe from the current working directory. The caller must
 * pass the queue to SetFiles before the form loads, because the Load handler calls
 * StartDownloadUpdate, which starts the first entry. Each completion event starts the next entry,
 * using fileNumber as the shared cursor. The outcome is reported through DialogResult: OK once the
 * updater starts, Cancel on cancellation, and No on an error, an empty queue or a failed launch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using DrareRa.Logging;

namespace DrareRa
{
    public class UpdateDownloader : Form
    {
        /// <summary>
        /// A single client is reused for every file, so downloads never overlap. It is disposed on
        /// error, on cancellation or after the last file.
        /// </summary>
        private WebClient webClient;
        /// <summary>
        /// Each key is the source URL and each value is the local file path. Download order follows
        /// the dictionary's enumeration order through ElementAt.
        /// </summary>
        private Dictionary<string, string> downloadQueue;
        /// <summary>
        /// Holds the index of the next entry to start and is incremented just after each download
        /// begins.
        /// </summary>
        private int fileNumber;

        private IContainer components;
        private Button btn_cancel;
        private ProgressBar dwnld_progress;
        private Label lbl_bytesDownloaded;
        private Label lbl_progressDetail;
        private Panel panel1;

        /// <summary>
        /// Constructs the updater form.
        /// </summary>
        public UpdateDownloader()
        {
            InitializeComponent();
            webClient = new WebClient();
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloadProgressChanged);
            webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadFileCompleted);

            btn_cancel.Text = DrareRa.Languages.MessageBoxes.MsgBx_Option_Cancel;
            this.Text = DrareRa.Languages.InstallerUpdater.Update_Downloading;
        }

        /// <summary>
        /// Sets the dictionary of files to be downloaded.
        /// </summary>
        /// <param name="files">The dictionary of files to be downloaded.</param>
        public void SetFiles(Dictionary<string, string> files)
        {
            // Only the reference is stored, so changes the caller makes to the dictionary before
            // Load are seen here.
            downloadQueue = files;
        }

        /// <summary>
        /// Starts downloading the queued update files.
        /// </summary>
        public bool StartDownloadUpdate()
        {
            try
            {
                // With three entries, index 0 starts here and fileNumber becomes 1. Later
                // completions start entries 1 and 2. The third completion sees Count 3 equal to
                // fileNumber 3 and runs the updater.
                fileNumber = 0;
                if (downloadQueue.Count > fileNumber)
                {
                    webClient.DownloadFileAsync(new Uri(downloadQueue.ElementAt(fileNumber).Key), downloadQueue.ElementAt(fileNumber).Value);
                    fileNumber++;
                }
                else
                {
                    // An empty queue returns false, so the Load handler sets DialogResult to No.
                    Logger.WriteLog(Logger.LogLevel.Error, "No files to download in update");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions such as a null queue or a malformed URL are logged here and turned
                // into a false return.
                Logger.WriteLog(Logger.LogLevel.Error, "Could not download DrareRa update\n" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// The event funciton that triggers when a single update file is downloaded.
        /// </summary>
        private void downloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Errors are checked before cancellation, so a failed download reports No even if
            // cancel was also requested.
            if (e.Error != null)
            {
                if (webClient != null)
                    webClient.Dispose();

                lbl_progressDetail.Text = DrareRa.Languages.LangStrings.Word_Error + " : " + e.Error.Message;
                this.DialogResult = DialogResult.No;
                return;
            }
            if (e.Cancelled)
            {
                if (webClient != null)
                    webClient.Dispose();

                lbl_progressDetail.Text = DrareRa.Languages.MessageBoxes.MsgBx_Cancelled;
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            // Chains the next download from inside this handler.
            if (downloadQueue.Count > fileNumber)
            {
                webClient.DownloadFileAsync(new Uri(downloadQueue.ElementAt(fileNumber).Key), downloadQueue.ElementAt(fileNumber).Value);
                fileNumber++;
            }
            else
            {
                if (webClient != null)
                    webClient.Dispose();

                try
                {
                    // The path is built from the working directory, not the executable's folder.
                    Process.Start(Directory.GetCurrentDirectory() + "/updater.exe");

                    this.DialogResult = DialogResult.OK;
                }
                catch (Win32Exception ex)
                {
                    Logger.WriteLog(Logger.LogLevel.Error, "Could not start updater\n" + ex.Message);
                    this.DialogResult = DialogResult.No;
                }
            }
        }

        /// <summary>
        /// Event function that triggers when the download percentage is incremented.
        /// </summary>
        private void downloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage is per file, so the bar restarts for each queued file.
            dwnld_progress.Value = e.ProgressPercentage;
            lbl_bytesDownloaded.Text = e.BytesReceived + "B / " + e.TotalBytesToReceive + "B";
        }

        /// <summary>
        /// Event function that triggers when the cancel button is clicked.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Cancelling makes the completion handler fire with Cancelled set, and that handler
            // disposes the client.
            if (webClient != null && webClient.IsBusy)
                webClient.CancelAsync();

            Close();
        }

        /// <summary>
        /// Event function triggered when the form loads.
        /// </summary>
        private void UpdateDownloader_Load(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so a failed start ends the dialog
            // immediately.
            if (!StartDownloadUpdate())
                this.DialogResult = DialogResult.No;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// btn_cancel is also the form's CancelButton, so pressing Esc runs the same cancel path.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_cancel = new Button();
            this.dwnld_progress = new ProgressBar();
            this.lbl_bytesDownloaded = new Label();
            this.lbl_progressDetail = new Label();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new Point(226, 115);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // dwnld_progress
            // 
            this.dwnld_progress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dwnld_progress.Location = new Point(12, 54);
            this.dwnld_progress.Name = "dwnld_progress";
            this.dwnld_progress.Size = new Size(289, 23);
            this.dwnld_progress.TabIndex = 2;
            // 
            // lbl_bytesDownloaded
            // 
            this.lbl_bytesDownloaded.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbl_bytesDownloaded.Location = new Point(12, 80);
            this.lbl_bytesDownloaded.Name = "lbl_bytesDownloaded";
            this.lbl_bytesDownloaded.Size = new Size(289, 16);
            this.lbl_bytesDownloaded.TabIndex = 3;
            this.lbl_bytesDownloaded.Text = "0B / 0B";
            this.lbl_bytesDownloaded.TextAlign = ContentAlignment.TopRight;
            // 
            // lbl_progressDetail
            // 
            this.lbl_progressDetail.AutoSize = true;
            this.lbl_progressDetail.Location = new Point(12, 21);
            this.lbl_progressDetail.Name = "lbl_progressDetail";
            this.lbl_progressDetail.Size = new Size(114, 13);
            this.lbl_progressDetail.TabIndex = 4;
            this.lbl_progressDetail.Text = "Downloading update...";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_progressDetail);
            this.panel1.Controls.Add(this.lbl_bytesDownloaded);
            this.panel1.Controls.Add(this.dwnld_progress);
            this.panel1.Controls.Add(this.btn_cancel);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(313, 150);
            this.panel1.TabIndex = 9;
            // 
            // UpdateDownloader
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new Size(313, 150);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateDownloader";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Downloading Update";
            this.Load += new EventHandler(this.UpdateDownloader_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
