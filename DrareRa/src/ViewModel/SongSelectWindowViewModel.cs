/*
 * Hosts an embedded browser that starts at a fixed site address and imports songs downloaded
 * through it. Setting Browser attaches a download handler that saves each accepted download,
 * without a dialog, into a per-day folder under the settings path. A FileSystemWatcher on that
 * folder reads any .usr or .txt file that changes with ReadCCLIFile, saves it to the song database
 * and adds it to the service list. The DownloadStarted, DownloadSuccessful and DownloadFailed
 * flags report progress to the view, and all three are reset whenever PageUrl changes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ImportExportResources;
using DrareRa.ServiceList;
using DrareRa.DataStructures.Settings;
using System.Text.RegularExpressions;
using DrareRa.Libraries.CefSharpHelpers;
using DrareRa.Core;
using NLog;

namespace DrareRa.ViewModel
{
    public class SongSelectWindowViewModel : BaseViewModel
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Start page; UrlIsASong decides from the current address whether DownloadCommand may run.
        /// </summary>
        private string pageUrl = "https://songselect.ccli.com/";

        public string PageUrl
        {
            get => pageUrl;
            set
            {
                if (pageUrl == value)
                    return;

                pageUrl = value;
                OnPropertyChanged(nameof(PageUrl));
            }
        }

        private bool downloadStarted = false;
        public bool DownloadStarted
        {
            get => downloadStarted;
            private set
            {
                if (downloadStarted == value)
                    return;

                downloadStarted = value;
                OnPropertyChanged(nameof(DownloadStarted));
            }
        }

        private bool downloadSuccessful = false;
        public bool DownloadSuccessful
        {
            get => downloadSuccessful;
            private set
            {
                if (downloadSuccessful == value)
                    return;

                downloadSuccessful = value;
                OnPropertyChanged(nameof(DownloadSuccessful));
            }
        }

        private bool downloadFailed = false;
        public bool DownloadFailed
        {
            get => downloadFailed;
            private set
            {
                if (downloadFailed == value)
                    return;

                downloadFailed = value;
                OnPropertyChanged(nameof(DownloadFailed));
            }
        }

        /// <summary>
        /// Its events arrive on a thread-pool thread, so the database work in Watcher_Changed goes
        /// through the UI dispatcher.
        /// </summary>
        FileSystemWatcher watcher = new FileSystemWatcher();
        public SongSelectWindowViewModel()
        {
            PropertyChanged += SongSelectWindowViewModel_PropertyChanged;
            // The folder name embeds the current short date with slashes turned into dashes, since
            // a slash cannot appear in a folder name; this gives one folder per day.
            downloadPath = Model.SettingsPath + "SongSelectImport" + DateTime.Now.ToShortDateString().Replace('/', '-') + "\\";
            // CreateDirectory does nothing if the folder already exists, and the watcher needs an
            // existing path.
            Directory.CreateDirectory(downloadPath);

            watcher.Path = downloadPath;
            watcher.Created += Watcher_Created;
            watcher.Changed += Watcher_Changed;
            watcher.EnableRaisingEvents = true;
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            logger.Debug("File changed {filePath}", e.FullPath);
            // Only .usr and .txt names are imported; any other file is ignored and left in place.
            if (!e.Name.EndsWith(".usr") && !e.Name.EndsWith(".txt"))
                return;
            // A single write can raise several change events, so after one success further events
            // are ignored until a PageUrl change clears the flag.
            if(DownloadSuccessful)
                return;
                
            DownloadStarted = false;
            try
            {
                ReadCCLIFile readOL = new ReadCCLIFile();
                readOL.Initialise(e.FullPath, downloadPath);

                Song openLyricsSong = readOL.ReadSong();
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    Model.SongDatabase.Save(openLyricsSong, Model.SongDatabase.FullDatabasePath);
                    // When AddItem returns false the song is not put on the service list and the
                    // download is shown as failed.
                    if (Model.SongDatabase.AddItem(openLyricsSong.Filename, openLyricsSong))
                    {
                        DownloadSuccessful = true;
                        // The service item takes the first title stored in the database and is
                        // keyed by the song's file name.
                        DrareRaApp.Model.AddItemToServiceList(new SongServiceItem(Model.SongDatabase[openLyricsSong.Filename].Titles.First().Content, openLyricsSong.Filename));
                    }
                    else
                    {
                        DownloadFailed = true;
                    }
                });

                // Returning here still runs the finally block, so the downloaded file is also
                // deleted after a successful import.
                return;
            }
            catch (FileFormatException exc)
            {
                logger.Warn("Could not import SongSelect song {songName}", e.Name, exc);
                DownloadFailed = true;
            }
            catch (IOException exc)
            {
                // An IOException is only logged and leaves the flags unchanged; the finally block
                // still tries to delete the file.
                logger.Warn("Could not read SongSelect song {songName}", e.Name, exc);
            }
            finally
            {
                try
                {
                    File.Delete(e.FullPath);
                }
                catch (IOException exc)
                {
                    logger.Warn("Could not delete SongSelect file {songName}", e.Name, exc);
                }
            }
        }

        private void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            logger.Trace("File {filename} created", e.FullPath);
        }

        private void SongSelectWindowViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PageUrl):
                    // Navigating anywhere clears all three status flags and re-queries
                    // DownloadCommand, whose CanExecute depends on PageUrl.
                    DownloadSuccessful = false;
                    DownloadFailed = false;
                    DownloadStarted = false;
                    DownloadCommand.NotifyCanExecuteChanged();
                    break;
            }
        }

        private RelayCommand downloadCommand;
        private IWebBrowser browser;
        private string downloadPath;

        public RelayCommand DownloadCommand
        {
            get => downloadCommand
                ?? (downloadCommand = new RelayCommand(
                    async () =>
                    {
                        DownloadStarted = true;
                        DownloadCommand.NotifyCanExecuteChanged();
                        // The returned page source is not used here.
                        await browser.GetSourceAsync();
                        return;
                    },
                    () => !DownloadStarted && PageUrl != null && UrlIsASong(PageUrl)));
        }

        public static string GetSongNumberFromSource(string source)
        {
            // Captures the digits between /Songs/ and the next slash after a <form tag on the same
            // line, e.g. <form action="/Songs/123/x"> yields "123"; returns an empty string when
            // nothing matches.
            Regex rex = new Regex("<form.*\\/Songs\\/(?<songNumber>[0-9]+)\\/");
            var results = rex.Match(source);
            if(results.Success)
            {
                return results.Groups["songNumber"].Value;
            }
            return "";
        }

        public static string GetVerificationTokenFromSource(String source)
        {
            // Captures the value attribute of an input whose name is __RequestVerificationToken;
            // the greedy capture runs to the last quote on the line that is followed by optional
            // spaces and the end of the tag, and an empty string is returned when nothing matches.
            Regex rex = new Regex("<input *name=\"__RequestVerificationToken\".*value=\"(?<verificationToken>.*)\" *\\/?>");
            var results = rex.Match(source);
            if(results.Success)
            {
                return results.Groups["verificationToken"].Value;
            }
            return "";
        }

        public static bool UrlIsASong(string url)
        {
            // Matches, case-insensitively, an http or https address on the start page's host whose
            // path begins with /Songs/ and a number; anything may follow, e.g. a trailing /lyrics
            // still matches, while the site root does not.
            Regex rex = new Regex(@"^https?://songselect\.ccli\.com/Songs/([0-9]+)", RegexOptions.IgnoreCase);
            return rex.IsMatch(url);
        }

        public IWebBrowser Browser
        {
            get => browser;
            set
            {
                // A handler is attached only to a different non-null browser, so setting the same
                // instance again does not stack handlers.
                if(value != null && value != browser)
                {
                    DownloadHandler downloadHandler = new DownloadHandler();
                    downloadHandler.BeforeDownloadFired += downloadHandler_BeforeDownloaded;
                    value.DownloadHandler = downloadHandler;
                }
                SetProperty(ref browser, value);
            }
        }

        private void downloadHandler_BeforeDownloaded(object sender, BeforeDownloadFiredEventArgs e)
        {
            // A suggested name ending in .htm counts as a failed download and is cancelled.
            if(e.DownloadItem.SuggestedFileName.EndsWith(".htm"))
            { 
                DownloadFailed = true;
                DownloadStarted = false;
                e.DownloadItem.IsCancelled = true;
                return;
            }
            string downloadFolder = Path.GetFullPath(downloadPath);
            string fullDownloadPath = Path.GetFullPath(Path.Combine(downloadFolder, Path.GetFileName(e.DownloadItem.SuggestedFileName)));
            // The suggested name is cut to its file-name part, combined with the folder and
            // normalised; the download is cancelled unless the result lies inside the folder and
            // is longer than it, e.g. an empty name resolves to the folder itself and is rejected.
            if (!fullDownloadPath.StartsWith(downloadFolder, StringComparison.OrdinalIgnoreCase) || fullDownloadPath.Length <= downloadFolder.Length)
            {
                DownloadFailed = true;
                DownloadStarted = false;
                e.DownloadItem.IsCancelled = true;
                return;
            }

            DownloadStarted = true;
            DownloadFailed = false;

            // Saving to this fixed path without a dialog puts the file where the watcher will see
            // it.
            e.FullDownloadPath = fullDownloadPath;
            e.ShowDialog = false;
        }
    }
}
