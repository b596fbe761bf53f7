/*
 * Downloads a queue of files one after another with a single WebClient and reports progress and
 * outcome through bound properties. SetFiles must supply the queue, keyed by source URL with the
 * destination path as value, before StartDownloadUpdate begins the first transfer. Each
 * DownloadFileCompleted event then starts the next entry until none remain, with fileNumber
 * holding the index of the next entry to start. Each way the queue ends (error, cancellation, or
 * the last file finishing) sets the result properties, disposes the client and calls
 * OnRequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NLog;
using static DrareRa.Languages.LangStrings;
using static DrareRa.Languages.InstallerUpdater;
using static DrareRa.Languages.MessageBoxes;

namespace DrareRa.ViewModel
{
    public class DownloaderWindowViewModel : BaseViewModel
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private WebClient webClient;

        #region DataBinding

        string message;
        /// <summary>
        /// Entries are reached by position through ElementAt, so downloads follow the dictionary's
        /// enumeration order.
        /// </summary>
        private Dictionary<string, string> downloadQueue;
        private int fileNumber;

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                if (message == value) return;
                message = value;
                OnPropertyChanged();
            }
        }

        double progress;
        public double Progress
        {
            get
            {
                return progress;
            }
            set
            {
                if (progress == value) return;
                progress = value;
                OnPropertyChanged();
            }
        }

        long progressBytes;
        public long ProgressBytes
        {
            get
            {
                return progressBytes;
            }
            set
            {
                if (progressBytes == value) return;
                progressBytes = value;
                OnPropertyChanged();
            }
        }

        long totalBytes;
        public long TotalBytes
        {
            get
            {
                return totalBytes;
            }
            set
            {
                if (totalBytes == value) return;
                totalBytes = value;
                OnPropertyChanged();
            }
        }

        bool success;
        public bool Success
        {
            get
            {
                return success;
            }
            set
            {
                if (success == value) return;
                success = value;
                OnPropertyChanged();
            }
        }

        bool cancelled;
        public bool Cancelled
        {
            get
            {
                return cancelled;
            }
            set
            {
                if (cancelled == value) return;
                cancelled = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public DownloaderWindowViewModel()
        {
            Success = false;
            Cancelled = false;
            DisplayName = Update_Downloading;
            Message = "Downloading...";
            webClient = new WebClient();
            // The handlers are attached once here, and the same client serves every file in the
            // queue.
            webClient.DownloadProgressChanged += downloadProgressChanged;
            webClient.DownloadFileCompleted += downloadFileCompleted;
        }

        public void SetFiles(Dictionary<string, string> files)
        {
            downloadQueue = files;
        }

        public bool StartDownloadUpdate()
        {
            try
            {
                fileNumber = 0;

                // An empty queue logs and returns false without starting anything. A queue never
                // set by SetFiles throws here, and the catch turns that into false as well.
                if (downloadQueue.Count > fileNumber)
                {
                    // Only the first download starts here; the rest are chained from
                    // downloadFileCompleted. Returning true means a transfer was started, not that
                    // it finished.
                    webClient.DownloadFileAsync(new Uri(downloadQueue.ElementAt(fileNumber).Key), downloadQueue.ElementAt(fileNumber).Value);
                    fileNumber++;
                }
                else
                {
                    logger.Info("No files to download");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Could not download files");
                return false;
            }
        }

        private void downloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // An error is checked before cancellation, and either one ends the whole queue, so
            // later entries are never downloaded.
            if (e.Error != null)
            {
                if (webClient != null) webClient.Dispose();
                Message = Word_Error + " : " + e.Error.Message;
                Success = false;

                OnRequestClose();
                return;
            }

            if (e.Cancelled)
            {
                if (webClient != null) webClient.Dispose();
                Message = MsgBx_Cancelled;
                Cancelled = true;
                OnRequestClose();
                return;
            }

            // Example: with three entries, StartDownloadUpdate starts index 0 and sets fileNumber
            // to 1. The next two completions start indexes 1 and 2, and the third completion finds
            // 3 not below Count and finishes with Success true.
            if (downloadQueue.Count > fileNumber)
            {
                webClient.DownloadFileAsync(new Uri(downloadQueue.ElementAt(fileNumber).Key), downloadQueue.ElementAt(fileNumber).Value);
                fileNumber++;
            }
            else
            {
                if (webClient != null) webClient.Dispose();
                Success = true;

                OnRequestClose();
            }

        }

        private void downloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // These values cover the current file only, so Progress restarts from 0 for each
            // entry. TotalBytesToReceive is -1 when the server sends no length.
            Progress = e.ProgressPercentage;
            ProgressBytes = e.BytesReceived;
            TotalBytes = e.TotalBytesToReceive;
        }

        private ICommand? cancelCommandCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommandCommand ?? (cancelCommandCommand = new RelayCommand(() =>
                    {
                        // CancelAsync is called only while a transfer is running; the completion
                        // handler then sees e.Cancelled and sets Cancelled. Close is requested
                        // here straight away, without waiting for that event.
                        if (webClient != null && webClient.IsBusy)
                            webClient.CancelAsync();

                        OnRequestClose();
                    }));
            }
        }
    }
}
