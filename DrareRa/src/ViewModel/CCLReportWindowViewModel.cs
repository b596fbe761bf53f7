/*
 * Runs the song-usage report for the current service list inside an embedded Chromium browser. The
 * constructor merges the service's song items into SongList and starts a worker thread. The
 * worker, through State, loads the reporting portal, detects login and then fills in and submits
 * each song's counts by running script in the page. Login and manual song matching are separate
 * Page modes driven by commands and by the browser's load-end handler. Pages are loaded by waiting
 * on loadUrl, which Browser_LoadEnd sets once the main frame finishes. State changes made on the
 * worker or browser threads refresh command availability through the UI dispatcher.
 */
using CefSharp;
using CefSharp.Wpf;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ServiceList;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;

namespace DrareRa.ViewModel
{
    public class CCLReportWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Which view is shown. The worker only does work while this is Songs, so switching to
        /// Login or Search pauses reporting.
        /// </summary>
        public CCLReportPage Page
        {
            get { return page; }
            set
            {
                if (page != value)
                {
                    page = value;
                    OnPropertyChanged(nameof(Page));
                    // The setter is also called from the browser load-end handler, so the command
                    // refresh is marshalled to the UI dispatcher rather than raised on the calling
                    // thread.
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        BackCommand.NotifyCanExecuteChanged();
                        StartCommand.NotifyCanExecuteChanged();
                    });
                }
            }
        }
        private CCLReportPage page;

        public List<CCLReportSongVM> SongList
        {
            get { return songList; }
            set
            {
                if (songList != value)
                {
                    songList = value;
                    OnPropertyChanged(nameof(SongList));
                }
            }
        }
        /// <summary>
        /// Holds one entry per distinct song. The constructor sums repeated uses of a song into a
        /// single entry.
        /// </summary>
        private List<CCLReportSongVM> songList = new List<CCLReportSongVM>();

        public CCLReportSongVM SearchForSong
        {
            get { return searchForSong; }
            set
            {
                if (searchForSong != value)
                {
                    searchForSong = value;
                    OnPropertyChanged(nameof(SearchForSong));
                }
            }
        }
        private CCLReportSongVM searchForSong;

        /// <summary>
        /// Created in the constructor and bound by the view. Every read or write of its Address or
        /// Load is pushed onto its own Dispatcher, because the worker thread also uses it.
        /// </summary>
        public ChromiumWebBrowser Browser { get; private set; }

        /// <summary>
        /// Background loop that drives State. CancelCommand joins it before closing.
        /// </summary>
        private Thread checkSongThread;
        /// <summary>
        /// Starts unsignalled. loadUrlBlocking resets it and waits, and Browser_LoadEnd sets it
        /// when a main-frame load completes.
        /// </summary>
        private ManualResetEvent loadUrl = new ManualResetEvent(false);

        private CCLReportControlState state;
        public CCLReportControlState State
        {
            get { return state; }
            private set
            {
                // Cancel is terminal: once set, every later assignment, Close included, is
                // ignored, and that also makes the worker loop exit.
                if (state != CCLReportControlState.Cancel)
                {
                    if (state != value)
                    {
                        state = value;
                        OnPropertyChanged(nameof(State));
                        DispatcherHelper.UIDispatcher.Invoke(() =>
                        {
                            StartCommand.NotifyCanExecuteChanged();
                            CancelCommand.NotifyCanExecuteChanged();
                        });
                    }
                }
            }
        }

        private bool loggedIn;
        public bool LoggedIn
        {
            get { return loggedIn; }
            set
            {
                if (loggedIn != value)
                {
                    loggedIn = value;
                    OnPropertyChanged(nameof(LoggedIn));
                    // LoggedIn is set from the worker thread, so StartCommand's refresh goes
                    // through the UI dispatcher.
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        StartCommand.NotifyCanExecuteChanged();
                    });
                }
            }
        }

        /// <summary>
        /// HTTP status of the last main-frame load, read by loadUrlBlocking after the wait. Only
        /// 200 counts as success.
        /// </summary>
        private int pageStatus;

        /// <summary>
        /// Captures a song's element id from the portal's search results (lowercase letters,
        /// digits, hyphens). reportSong uses it to build the ids of the count fields and the add
        /// button.
        /// </summary>
        private Regex songUniqueIdMatch = new Regex("<div id=\"song-([a-z0-9\\-]+)\" class=\"searchResultsSongSummary\">");
        /// <summary>
        /// Captures the numeric song id from a song page address. For example, a path ending in
        /// Songs/7123 yields "7123".
        /// </summary>
        private Regex songSelectSongURL = new Regex("https://songselect.ccli.com/Songs/([0-9]+)");

        #region Commands

        private RelayCommand cancelCommand;
        public RelayCommand CancelCommand => cancelCommand ??
            (cancelCommand = new RelayCommand(() =>
            {
                // If the worker is still running, it is told to stop and then joined before the
                // window is asked to close. Otherwise the window closes straight away.
                if (checkSongThread != null && checkSongThread.IsAlive)
                {
                    if (State != CCLReportControlState.Cancel || State != CCLReportControlState.Close)
                        State = CCLReportControlState.Cancel;
                    // Pump pending dispatcher work while waiting, since the worker invokes onto this thread.
                    while (!checkSongThread!.Join(50))
                        DispatcherHelper.UIDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                }

                OnRequestClose();
            }, () => state != CCLReportControlState.Cancel && state != CCLReportControlState.Close));

        private RelayCommand closingCommand;
        /// <summary>
        /// Runs when the window is closing. Setting Cancel makes the worker loop exit at its next
        /// check.
        /// </summary>
        public RelayCommand ClosingCommand => closingCommand ??
            (closingCommand = new RelayCommand(() =>
            {
                if (State != CCLReportControlState.Cancel && State != CCLReportControlState.Close)
                    State = CCLReportControlState.Cancel;
            }));

        private RelayCommand goToLoginCommand;
        public RelayCommand GoToLoginCommand => goToLoginCommand ??
            (goToLoginCommand = new RelayCommand(() =>
            {
                if (State == CCLReportControlState.Loaded)
                {
                    // Only allowed once the portal has loaded. Browser_LoadEnd then watches where
                    // this navigation ends up while Page is Login.
                    Browser.Address = "https://olr.ccli.com/Account/Login";
                    Page = CCLReportPage.Login;
                }
            }));

        private RelayCommand<CCLReportSongVM> goToMatchSongCommand;
        public RelayCommand<CCLReportSongVM> GoToMatchSongCommand => goToMatchSongCommand ??
            (goToMatchSongCommand = new RelayCommand<CCLReportSongVM>(song =>
            {
                if (State == CCLReportControlState.Loaded)
                {
                    SearchForSong = song;
                    // The song name is URL-escaped into the search query. Setting Page to Search
                    // stops the worker, and MatchSongCommand becomes available once a song page is
                    // open.
                    Browser.Dispatcher.Invoke(() => { Browser.Address = "https://songselect.ccli.com/Search/Results?SearchText=" + Uri.EscapeDataString(SearchForSong.Song.Name); });
                    Page = CCLReportPage.Search;
                }
            }));

        private RelayCommand matchSongCommand;
        public RelayCommand MatchSongCommand => matchSongCommand ??
            (matchSongCommand = new RelayCommand(() =>
            {
                string url = getCurrentURL();
                // Reads the browser's current address. Nothing happens unless it is a song page
                // that the regex matches.
                var res = songSelectSongURL.Match(url);
                if (res.Success)
                {
                    // The captured id becomes the song's number and is saved straight to the song
                    // database.
                    SearchForSong.Song.CcliNo = res.Groups[1].Value;
                    DrareRaApp.Model.SongDatabase.Save(SearchForSong.Song, DrareRaApp.Model.SongDatabase.FullDatabasePath);
                    // Clears the checked flag and recomputes the displayed number from the new
                    // CcliNo before returning to the song list.
                    SearchForSong.SongIDChecked = false;
                    SearchForSong.UpdateCCLNum();
                    Page = CCLReportPage.Songs;
                    State = CCLReportControlState.Loaded;
                }
            }, () => songSelectSongURL.IsMatch(getCurrentURL())));

        private RelayCommand startCommand;
        /// <summary>
        /// Enabled only on the Songs page, with the portal loaded and a detected login. Moving
        /// State to Report makes the worker start submitting.
        /// </summary>
        public RelayCommand StartCommand => startCommand ??
            (startCommand = new RelayCommand(() =>
            {
                State = CCLReportControlState.Report;
            }, () => Page == CCLReportPage.Songs && state == CCLReportControlState.Loaded && LoggedIn));

        private RelayCommand backCommand;
        /// <summary>
        /// Leaves Login or Search by returning to Songs, which lets the worker resume.
        /// </summary>
        public RelayCommand BackCommand => backCommand ??
            (backCommand = new RelayCommand(() =>
            {
                Page = CCLReportPage.Songs;
            }, () => Page != CCLReportPage.Songs));

        #endregion

        public CCLReportWindowViewModel()
        {
            // Page is set before the browser exists. The setter only refreshes the commands, which
            // are created lazily on first access.
            Page = CCLReportPage.Songs;
            DisplayName = "CCL Report";

            Browser = new ChromiumWebBrowser();
            Browser.FrameLoadStart += Browser_LoadStart;
            Browser.FrameLoadEnd += Browser_LoadEnd;

            // Non-song service items are skipped. Songs are matched to existing entries with == on
            // Song, so a song used twice with a print count of 1 each time becomes one entry with
            // Print 2.
            foreach (ServiceItem serviceItem in DrareRaApp.Model.ServiceList.ServiceItems)
            {
                if (serviceItem is SongServiceItem)
                {
                    var newItem = new CCLReportSongVM
                    {
                        Song = (serviceItem as SongServiceItem)!.Song
                    };
                    newItem.UpdateCCLNum();

                    var existingItems = SongList.Where((item) => item.Song == (serviceItem as SongServiceItem)!.Song).ToList();
                    if (existingItems.Count > 0)
                    {
                        existingItems[0].Print += newItem.Print;
                        existingItems[0].Digital += newItem.Digital;
                        existingItems[0].Record += newItem.Record;
                        existingItems[0].Translation += newItem.Translation;
                    }
                    else
                    {
                        SongList.Add(newItem);
                    }
                }
            }

            // The worker starts at once and polls State. It does nothing until something sets
            // Begin.
            checkSongThread = new Thread(browserCheckThread);
            checkSongThread.Start();

            // Sample data for the designer, showing the Search page with one example song.
            if (IsInDesignMode)
            {
                Page = CCLReportPage.Search;
                SearchForSong = new CCLReportSongVM
                {
                    Song = new Song
                    {
                        Titles = new List<Song.Title>()
                        {
                            new Song.Title("Amazing Grace"),
                        },
                        Authors = new List<Song.Author>()
                    {
                        new Song.Author("John Newton", SongAuthorType.Music),
                    }
                    }
                };
                SearchForSong.Song.Words = new List<Verse>()
                {
                    new Verse(SongVerseTypes.Verse, 1, "a"){Lines = "Amazing Grace, how sweet the sound,\r\nThat saved a wretch like me.\r\nI once was lost but now I'm found,\r\nWas blind, but now I see."},
                    new Verse(SongVerseTypes.Verse, 2, "a"){Lines = "'twas Grace that taught my heart to fear.\r\nAnd grace, my fears relieved.\r\nHow precious did that grace appear,\r\nthe hour I first believed."},
                };
            }
        }

        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Polls State every 100 ms while idle. It loads the portal on Begin and submits every song
        /// on Report, and it returns when State becomes Cancel or Close.
        /// </summary>
        private void browserCheckThread()
        {
            while (state != CCLReportControlState.Cancel && state != CCLReportControlState.Close)
            {
                // Any other page (Login or Search) just sleeps, so navigation made by the user is
                // never interrupted.
                if (Page == CCLReportPage.Songs)
                {
                    switch (state)
                    {
                        // Loading a blank page first means the later portal load is a real
                        // navigation, because loadUrlBlocking returns immediately if the address
                        // already matches. On failure the case is retried on the next loop pass,
                        // since State stays Begin.
                        case CCLReportControlState.Begin:
                            if (!loadUrlBlocking("about:blank"))
                            {
                                logger.Warn("Failed to load about:blank");
                                continue;
                            }

                            if (!loadUrlBlocking("https://olr.ccli.com/", 60000))
                            {
                                logger.Warn("Failed to load olr.ccli.com within 60s timeout");
                                continue;
                            }

                            // A logged-in session stays on the portal root. Any redirect leaves
                            // LoggedIn false, which keeps StartCommand disabled.
                            if (getCurrentURL() == "https://olr.ccli.com/")
                            {
                                LoggedIn = true;
                            }

                            logger.Info("Loaded CCL Online Reporting website");
                            State = CCLReportControlState.Loaded;
                            break;

                        case CCLReportControlState.Loaded:
                            Thread.Sleep(100);
                            break;

                        // Submits the songs in list order, stopping early on Cancel or when the
                        // user leaves the Songs page. It then logs the results, asks the window to
                        // close and moves State to Close, which ends the loop.
                        case CCLReportControlState.Report:
                            foreach (var song in SongList)
                            {
                                if (State == CCLReportControlState.Cancel)
                                {
                                    break;
                                }
                                if (Page != CCLReportPage.Songs)
                                {
                                    break;
                                }
                                reportSong(song);
                            }
                            logResults();
                            DispatcherHelper.UIDispatcher.Invoke(() =>
                            {
                                OnRequestClose();
                            });
                            State = CCLReportControlState.Close;
                            break;

                        case CCLReportControlState.Close:
                            DispatcherHelper.UIDispatcher.Invoke(() =>
                            {
                                OnRequestClose();
                            });
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    Thread.Sleep(100);
                }
            }
        }

        private void logResults()
        {
            // Builds the summary. For example, three songs where two were reported and one has no
            // number give "2 successfully reported and ignoring 1 with no CCLI num".
            string res = SongList.Count((song) => song.Reported == TriState.True).ToString() + " successfully reported";
            res += " and ignoring " + SongList.Count((song) => song.SongCCLNum == 0).ToString() + " with no CCLI num" + Environment.NewLine;
            // Lists songs that have a number but ended up False as "number:name" joined by " & ".
            // This includes songs whose Report flag was off, because reportSong marks them False.
            var notReported = SongList.Where(song => (song.SongCCLNum != 0 && song.Reported == TriState.False));
            if (notReported.Count() > 0)
                res += "Failures: " + string.Join(" & ", notReported.Select(song => song.SongCCLNum.ToString() + ":" + song.Song.Name));

            logger.Info("CCL Report sent: " + Environment.NewLine + res);
        }

        /// <summary>
        /// Navigates and blocks the calling thread until the main frame finishes or the timeout (in
        /// milliseconds) passes. Success also needs an HTTP 200.
        /// </summary>
        private bool loadUrlBlocking(string url, int timeout = 30000)
        {
            // An address equal to the current one counts as loaded without navigating or checking
            // status.
            if (url == getCurrentURL())
            {
                return true;
            }
            loadUrl.Reset();
            Browser.Dispatcher.Invoke(() =>
            { Browser.Load(url); });
            return loadUrl.WaitOne(timeout) && pageStatus == 200;
        }

        /// <summary>
        /// Clears the signal when any load starts, so a completion from an earlier navigation is
        /// not taken for the new one.
        /// </summary>
        private void Browser_LoadStart(object? sender, FrameLoadStartEventArgs e)
        {
            loadUrl.Reset();
        }
        private void Browser_LoadEnd(object? sender, FrameLoadEndEventArgs e)
        {
            // Sub-frame completions are ignored. Only the main document's status and completion
            // count.
            if (!e.Frame.IsMain)
            {
                return;
            }
            pageStatus = e.HttpStatusCode;
            loadUrl.Set();
            // During login, each finished load is checked. Once it lands on a profile page other
            // than the sign-in page, the user counts as signed in, and Begin makes the worker
            // reload the portal and re-detect LoggedIn.
            if (Page == CCLReportPage.Login)
            {
                var url = getCurrentURL();
                if (url.StartsWith("https://profile.ccli.com/"))
                {
                    if (!url.StartsWith("https://profile.ccli.com/account/signin"))
                    {
                        Page = CCLReportPage.Songs;
                        State = CCLReportControlState.Begin;
                    }
                }
                else
                {
                    // Any page outside the profile site is redirected to the sign-in page.
                    Browser.Dispatcher.Invoke(() =>
                    {
                        Browser.Load("https://profile.ccli.com/account/signin");
                    });
                }
            }
            else if (Page == CCLReportPage.Search)
            {
                // While matching, every finished load re-evaluates whether the current address is
                // a song page.
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    MatchSongCommand.NotifyCanExecuteChanged();
                });
            }
        }

        /// <summary>
        /// Reads Address synchronously on the browser's dispatcher, so the worker and the load
        /// callbacks can call it.
        /// </summary>
        private string getCurrentURL()
        {
            string loadedUrl = "";
            Browser.Dispatcher.Invoke(() => { loadedUrl = Browser.Address; });
            return loadedUrl;
        }

        /// <summary>
        /// Runs on the worker thread and blocks on the browser tasks with Result. Songs without a
        /// number are left untouched, and every other path sets Reported to True or False.
        /// </summary>
        private void reportSong(CCLReportSongVM song)
        {
            if (song.SongCCLNum == 0)
            {
                return;
            }
            if (song.Report)
            {
                // Searches the portal by the song's number and waits up to 30 seconds for the
                // results page.
                if (loadUrlBlocking("https://olr.ccli.com/search/results?SearchTerm=" + Uri.EscapeDataString(song.SongCCLNum.ToString()), 30000))
                {
                    song.SongIDChecked = true;
                    string responseBody = Browser.GetSourceAsync().Result;
                    MatchCollection match = songUniqueIdMatch.Matches(responseBody);
                    // Exactly one result element is needed. Zero or several matches leave the
                    // unique id unset and mark the song False.
                    if (match.Count == 1)
                    {
                        song.SongCCLUniqueID = match[0].Groups[1].Value;

                        string script = "";
                        script += "document.getElementById(\"PrintCount-"
                                          + song.SongCCLUniqueID
                                          + "\").value = "
                                          + song.Print.ToString() + ";";

                        script += "document.getElementById(\"DigitalCount-"
                                          + song.SongCCLUniqueID
                                          + "\").value = "
                                          + song.Digital.ToString() + ";";

                        script += "document.getElementById(\"RecordingCount-"
                                          + song.SongCCLUniqueID
                                          + "\").value = "
                                          + song.Record.ToString() + ";";

                        script += "document.getElementById(\"TranslationCount-"
                                          + song.SongCCLUniqueID
                                          + "\").value = "
                                          + song.Translation.ToString() + ";";

                        // The four count fields are filled in first, and then the first button
                        // with classes "button small" inside the song's add element is clicked.
                        script += "document.getElementById(\"AddCCL-"
                                          + song.SongCCLUniqueID
                                          + "\").getElementsByClassName(\"button small\")[0].click();";

                        // The script is waited for, so True means the script ran, not that
                        // the portal accepted it.
                        var response = Browser.EvaluateScriptAsync(script).Result;
                        song.Reported = response.Success ? TriState.True : TriState.False;
                        return;
                    }
                    else
                    {
                        song.Reported = TriState.False;
                        return;
                    }
                }
            }
            // Reached when Report is off or the search page failed to load.
            song.Reported = TriState.False;
        }
    }
}
