/*
 * Downloads a LibVLC zip that matches the process bitness into the temp folder with a WebClient,
 * showing progress as it goes. It then replaces the application's Lib\VLC\x64 or Lib\VLC\x86
 * folder with the zip's contents and reports the outcome through DialogResult. Loading the form
 * starts the download via InstallVLC. The completion handler disposes the client and either
 * records an error or cancel result, or calls unzipAndExecute. The constructor must set the shared
 * filename before Load runs, because the download path and the extraction path are both built from
 * it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using Ionic.Zip;
using System.Threading;
using DrareRa.Resources;
using DrareRa.Logging;

namespace DrareRa.Video
{
    /// <summary>
    /// Uses a WebClient to download a fresh copy of VLC
    /// </summary>
    public class UpdateVLC : Form 
    {
        /// <summary>
        /// The zip name follows the process bitness; a 64-bit process asks for
        /// "LibVLC2.0.8x64.zip".
        /// </summary>
        public UpdateVLC()
        {
            InitializeComponent();
            btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
            Text = Videos.VLC_Downloading;
            //The zip is already version specifc
            filename = "LibVLC2.0.8" + (Environment.Is64BitProcess ? "x64" : "x86") + ".zip";
        }

        /// <summary>
        /// Starts the downloading, barfs if anything goes wrong
        /// </summary>
        public bool InstallVLC()
        {
           try
            {
                webClient = new WebClient();
                lbl_progressDetail.Text = Videos.VLC_Downloading + "...";

                webClient.DownloadProgressChanged += downloadProgressChanged;
                webClient.DownloadFileCompleted += downloadFileCompleted;

                // DownloadFileAsync returns at once, so true only means the transfer started.
                // Exceptions thrown while starting land in the catch, but failures during the
                // transfer arrive later as e.Error in downloadFileCompleted.
                webClient.DownloadFileAsync(new Uri("https://www.media-downloads.example/files/"+ filename, UriKind.Absolute), Path.GetTempPath() + "\\" + filename);
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteLog(Logger.LogLevel.DebugDetailed, "Could not download VLC\n" + e.Message);
                return false;
            }
        }
        /// <summary>
        /// Finished event handler. 
        /// On successful downloads, it closes the form and continues the install
        /// On cancelled downloads and error downloads, it displays an error and stops the install
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            //Disposes of the webclient
            if (webClient != null)
            {
                // Disposed before the branch so the client is released on every outcome; the field
                // still holds the disposed instance afterwards.
                webClient.Dispose();
            }
            //Download was not succesful
            if (e.Error != null)
            {
                lbl_progressDetail.Text = LangStrings.Word_Error + @" : " + e.Error.Message;
                // No marks a failed download, which keeps it distinct from a user cancel (Cancel)
                // and a success (Yes).
                DialogResult = DialogResult.No;
            }
               
            else if (e.Cancelled)
            {
                lbl_progressDetail.Text = MessageBoxes.MsgBx_Cancelled;
                DialogResult = DialogResult.Cancel;
            }
            //Download was succesful
            else
            {
                unzipAndExecute();
            }
        }
        /// <summary>
        /// EventHandler for when the download progress has changed. Changes the progress bar of the downloading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs 0 to 100, matching the progress bar's default range. For
            // example, 5120 of 10240 bytes shows "5120B / 10240B".
            dwnld_progress.Value = e.ProgressPercentage;
            lbl_bytesDownloaded.Text = e.BytesReceived + @"B / " + e.TotalBytesToReceive + @"B";
        }
        /// <summary>
        /// Calls the extractor 
        /// </summary>
        private void unzipAndExecute()
        {
            try
            {
                lbl_progressDetail.Text = Videos.DirectX_Installing + "..";
                
                // Must match the destination path InstallVLC passed to DownloadFileAsync, or
                // ZipFile.Read will not find the download.
                var tempFile = (Path.GetTempPath()) + "\\" + filename;
                var fl = new FileInfo(tempFile);
                
                // The target folder uses the same bitness test as the zip name, so the extracted
                // libraries match the running process.
                var localPath = Application.StartupPath + @"\Lib\VLC\" + (Environment.Is64BitProcess ? "x64" : "x86");

                if (Directory.Exists(localPath))
                {
                    // A recursive delete first means no files from an earlier install survive next
                    // to the new ones.
                    Directory.Delete(localPath, true);
                }

                Directory.CreateDirectory(localPath);

                using (var zip = ZipFile.Read(tempFile))
                {
                    foreach (var entry in zip)
                    {
                        entry.Extract(localPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                
                // The temp zip is removed only after extraction succeeds; if extraction throws,
                // the catch leaves it in the temp folder.
                fl.Delete();
                Thread.Sleep(100);
                lbl_progressDetail.Text = Videos.VLC_Completed;

                btn_cancel.Text = MessageBoxes.MsgBx_Option_Close;

                // Yes is the only success result; callers can tell it apart from No (failure) and
                // Cancel.
                DialogResult = DialogResult.Yes;
               
            }
            catch (Exception ex)
            {
                DrareRa.Logging.Logger.WriteLog(Logger.LogLevel.Error, "Error installing VLC\n" + ex.Message);
                //Extraction failed
                lbl_progressDetail.Text = DrareRa.Resources.LangStrings.Word_Error + " : " + ex.Message;
                DialogResult = DialogResult.No;
            }
            
        }
        #region Private Member Fields
        /// <summary>
        /// Set once in the constructor and read by InstallVLC and unzipAndExecute to build the same
        /// temp path.
        /// </summary>
        private string filename;
        /// <summary>
        /// Created on each InstallVLC call and disposed in downloadFileCompleted.
        /// </summary>
        private WebClient webClient;
        #endregion

        #region Form Control Garbage

        /// <summary>
        /// CancelAsync makes downloadFileCompleted run with Cancelled set, but the form is closed
        /// here straight away. The designer also gives this button DialogResult Cancel.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            if (webClient != null)
            {
                if (webClient.IsBusy)
                {
                    webClient.CancelAsync();
                }
            }
            Close();
        }
        private void UpdateVLC_Load(object sender, EventArgs e)
        {

            // false means the download could not even be started, so the result is No, the same as
            // a failed download.
            if (!InstallVLC())
            {
                DialogResult = DialogResult.No;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_cancel = new System.Windows.Forms.Button();
            this.dwnld_progress = new System.Windows.Forms.ProgressBar();
            this.lbl_bytesDownloaded = new System.Windows.Forms.Label();
            this.lbl_progressDetail = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(226, 115);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // dwnld_progress
            // 
            this.dwnld_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dwnld_progress.Location = new System.Drawing.Point(12, 54);
            this.dwnld_progress.Name = "dwnld_progress";
            this.dwnld_progress.Size = new System.Drawing.Size(289, 23);
            this.dwnld_progress.TabIndex = 2;
            // 
            // lbl_bytesDownloaded
            // 
            this.lbl_bytesDownloaded.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_bytesDownloaded.Location = new System.Drawing.Point(12, 80);
            this.lbl_bytesDownloaded.Name = "lbl_bytesDownloaded";
            this.lbl_bytesDownloaded.Size = new System.Drawing.Size(289, 16);
            this.lbl_bytesDownloaded.TabIndex = 3;
            this.lbl_bytesDownloaded.Text = "0B / 0B";
            this.lbl_bytesDownloaded.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_progressDetail
            // 
            this.lbl_progressDetail.AutoSize = true;
            this.lbl_progressDetail.Location = new System.Drawing.Point(12, 21);
            this.lbl_progressDetail.Name = "lbl_progressDetail";
            this.lbl_progressDetail.Size = new System.Drawing.Size(114, 13);
            this.lbl_progressDetail.TabIndex = 4;
            this.lbl_progressDetail.Text = "Downloading update...";
            // 
            // UpdateVLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(313, 150);
            this.Controls.Add(this.lbl_progressDetail);
            this.Controls.Add(this.lbl_bytesDownloaded);
            this.Controls.Add(this.dwnld_progress);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateVLC";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update VLC";
            this.Load += new System.EventHandler(this.UpdateVLC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components;
        private Button btn_cancel;
        private ProgressBar dwnld_progress;
        private Label lbl_bytesDownloaded;
        private Label lbl_progressDetail;

        

        #endregion
        #endregion
    }
}
