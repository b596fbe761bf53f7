using DrareRa.Core;
using DrareRa.Core.Utilities;
using NLog;
using NLog.Targets;
using Squirrel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Windows.Threading;
using CefSharp.Wpf;
using static DrareRa.DataStructures.Settings.ApplicationSettings;
using Microsoft.VisualBasic.FileIO;
using WinForms = System.Windows.Forms;
using CefSharp;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrareRa.Languages;
using DrareRa.Logging;
using Logger = NLog.Logger;
using DrareRa.Model;
using DrareRa.ProActivation;
using DrareRa.Windows;
using DrareRa.ViewModel;
using EATools.LogDNA.NLog;
using NLog.Config;
using NLog.MessageTemplates;
using Sentry;
using IOPath = System.IO.Path;
using EasyModeMixin = Squirrel.EasyModeMixin;

namespace DrareRa
{
    /// <remarks>
    /// DrareRaApp
    /// </remarks>
    public partial class DrareRaApp : System.Windows.Application
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One id per process, attached to every Sentry event and the startup log so reports from
        /// one run can be grouped.
        /// </summary>
        private static Guid sessionId = Guid.NewGuid();
        /// <summary>
        /// The hash includes a fresh GUID, so this anonymous name differs on every launch and
        /// cannot link sessions; it is replaced once settings allow a named user.
        /// </summary>
        private static string loggingUsername = $"ANON:{(Environment.UserName + Environment.MachineName + Guid.NewGuid().ToString()).GetHashCode()}";
        private const string SENTRY_KEY = "";
        private const string LOGDNA_KEY = "YOUR_LOGDNA_INGESTION_KEY";

        /// <summary>
        /// Main Application object.
        /// </summary>
        public static Model.Model Model;

        private static Windows.SplashScreen splashScreen;
        private static System.Threading.ManualResetEvent resetSplashCreated;
        private static System.Threading.Thread splashThread;
        private System.Windows.ResourceDictionary skinDict;

        /// <summary>
        /// Current version of the application.
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                System.Version value = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                return $"{value.Major}.{value.Minor}.{value.Build}";
            }
        }

        /// <summary>
        /// A value indicating if this is the first run of the current version.
        /// </summary>
        public static bool FirstRun { get; internal set; }

        /// <summary>
        /// Main entry point.
        /// NOTE: Uses STAThread for the main entry point because it is required for <see cref="System.Windows.Forms"/>
        /// to work properly.
        /// </summary>
        /// <param name="args">String array of arguements.</param>
        [System.STAThread()]
        public static void Main(string[] args)
        {
            // We need to call this for the WinForms components to work properly
            ApplicationConfiguration.Initialize();

            SentrySdk.Init(o =>
            {
                o.Dsn = SENTRY_KEY;
                // Runs for every event before it is sent, so the tag and username reflect the
                // value of loggingUsername at send time, including later changes made in
                // OnStartup.
                o.SetBeforeSend(sentryEvent =>
                {
                    sentryEvent.SetTag("sessionId", sessionId.ToString());
                    sentryEvent.User.Username = loggingUsername;
                    return sentryEvent;
                });
                o.AutoSessionTracking = true;
            });

            #region Squirrel
            // Squirrel install, update and uninstall hooks usually exit the process inside
            // HandleEvents, so this must run before any window or the splash thread is created.
            try
            {
                // mgr needs to be disposed at the end of squirrel startup handling.
                using (var mgr = new UpdateManager("DummyPath"))
                {
                    // Note, in most of these scenarios, the app exits after this method
                    // completes!
                    SquirrelAwareApp.HandleEvents(
                        onInitialInstall: (version, tools) =>
                        {
                            mgr.CreateShortcutForThisExe();

                            // Now copy the default database files
                            // NOTE: This only copies the files if the database is empty
                            CopyDefaultDatabaseFiles();
                        },
                        onAppUpdate: (version, tools) =>
                        {
                            mgr.CreateShortcutForThisExe();
                        },
                        onAppUninstall: (version, tools) =>
                        {
                            mgr.RemoveShortcutForThisExe();
                        },
                        onEveryRun: (version, tools, firstRun) =>
                        {
                            // Read later in OnStartup to decide whether to offer the two-screen
                            // setup.
                            FirstRun = firstRun;
                        });
                }
            }
            catch (Exception ex)
            {
                // A failure here is shown to the user and logged, but start-up still continues.
                LogAndReportFatalException(ex);
            }
            #endregion

            // Create and start new splash/"loading" window thread
            resetSplashCreated = new System.Threading.ManualResetEvent(false);
            // The splash runs on its own STA thread with its own dispatcher so it keeps animating
            // while OnStartup blocks the main thread.
            splashThread = new System.Threading.Thread(showSplash);
            splashThread.SetApartmentState(System.Threading.ApartmentState.STA);
            // Background so the splash thread cannot keep the process alive after the main app
            // exits.
            splashThread.IsBackground = true;
            splashThread.Name = "Splash Screen";
            splashThread.Start();
            // Blocks until splashScreen is assigned; OnStartup calls splashScreen.SetMessage
            // straight away and would hit null without this wait.
            resetSplashCreated.WaitOne();

            DrareRaApp app = new DrareRaApp();
            app.InitializeComponent();

            // App start will now wait in marked section until user input
            app.Run();
        }

        /// <summary>
        /// Copies the sql db, word templates and schedules files to their default storage location.
        /// </summary>
        /// <remarks>
        /// NOTE: Files will NOT be copied if a DrareRa database is already setup on the device.
        /// </remarks>
        public static void CopyDefaultDatabaseFiles()
        {
            // First we have to check that the Data folder doesn't have any files in it before copying the default
            // files to it
            try
            {
                string dataFilesDirectory = IOPath.Combine(STORAGE_PATH, "Data");
                // Any file at any depth counts as an existing database, so even one stray file
                // stops the seeding.
                if (System.IO.Directory.Exists(dataFilesDirectory) &&
                    System.IO.Directory.EnumerateFiles(dataFilesDirectory, "*", System.IO.SearchOption.AllDirectories).Count() != 0)
                {
                    // Files already exist in the Data directory so we will not copy anything
                    logger.Info("Database already exists so default files were not copied");
                    return;
                }

                FileSystem.CopyDirectory(IOPath.Combine(IOPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources\\DefaultDatabase"),
                    dataFilesDirectory);

                logger.Info("Copied default files to database");
            }
            catch (Exception ex)
            {
                // Errors are only logged; the app then starts with whatever is in the Data folder.
                logger.Error(ex, "Failed to copy default files to database");
            }
        }

        private static void showSplash()
        {
            splashScreen = new Windows.SplashScreen();
            splashScreen.Show();
            resetSplashCreated.Set();
            // Pumps messages for the splash window on this thread until that dispatcher is shut
            // down.
            Dispatcher.Run();
        }

        /// <summary>
        /// Handles OnStartup event for <see cref="DrareRaApp"/>.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            var sw = new Stopwatch();
            sw.Start();

            // Everything after this is wrapped so a failure is routed to the fatal handler instead
            // of escaping OnStartup.
            base.OnStartup(e);
            try
            {
                // Ensure there is a dispatcher on the current thread for when we run the app later
                DispatcherHelper.Initialise();

                //Get any unhandled UI exceptions
                this.DispatcherUnhandledException += unhandledThreadExceptionHandler;

                // Unobserved errors thrown inside asynchronous methods and delegates are exposed through TaskScheduler
                TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(unobservedTaskException);
                AppDomain.CurrentDomain.UnhandledException += unhandledExceptionAppHandler;

                // Log the startup info (system info and logging starting)
                var systemInfo = new Dictionary<string, object>
                {
                    { "FWVersion", CurrentVersion},
                    { "Bitness", Environment.Is64BitProcess ? " x64" : " x86" },
                    { "WindowsOSVersion", WindowsInformation.GetOSInfo() },
                    { "SystemMemory", WindowsInformation.GetSystemMemory() },
                    { "SessionId", sessionId.ToString() }
                };

                logger.Info("+++++++++++++++++++++++++++++++++++++" + Environment.NewLine +
                            "DrareRa Started" + Environment.NewLine +
                            "{systemData}",
                            systemInfo);
                logger.Info($"SessionID: {sessionId.ToString()}");

                // Setup web security
                WebUtilities.SetupSecureConnections();

                //Setup settings to base logging on
                splashScreen.SetMessage("Initialising model");
                Model = new Model.Model();
                

                splashScreen.SetMessage(Languages.SplashScreen.SplashScreen_LoadSettings);
                Model.LoadSettings();

                // Update the licence immediately to check for cancelled/expired etc. (we do this in the background to not impact the startup experience)
                splashScreen.SetMessage("Checking licence");
                // Not awaited; a failure surfaces through the UnobservedTaskException handler only
                // when the task is collected.
                Task.Run<ActivateResults>(() =>
                {
                    return Model.ActivationManager.UpdateLicenceFromServerAsync();
                });



                #region Setup Logging
                // Revert from basic anonymous logging to use the configured logging preferences now that they have been loaded
                logger.Debug("Reverting from basic anonymous logging to use the configured logging preferences now that they have been loaded");

                MainWindowBasic mainWindow;
                // A null setting is treated as opting out, so only the basic anonymous logging
                // stays active.
                if (Model.CurrentSettings.ReportErrors ?? false)
                {
                    splashScreen.SetMessage("Initialising logging and telemetry");
                    if (Model.CurrentSettings.ReportAnonymously == false)
                    {
                        // Update the logging username to use the name the user signed in with
                        if (string.IsNullOrEmpty(Model.ActivationManager?.Licence?.Username))
                        {
                            // Without the random GUID this hash stays the same across runs for the
                            // same user and machine.
                            loggingUsername = $"LoggedOut:{(Environment.UserName + Environment.MachineName).GetHashCode()}";
                        }
                        else
                        {
                            loggingUsername = Model.ActivationManager?.Licence?.Username;
                        }

                        // Set the sentry username
                        SentrySdk.ConfigureScope(scope => { scope.User = new SentryUser() { Username = loggingUsername }; });
                    }


                    if (Model.CurrentSettings.ReportErrorsOnly == false)
                    {
                        // Create new logging target for log dna
                        var logDnaTarget = new LogDNATarget()
                        {
                            Name = "logDnaTarget",
                            ApplicationName = "DrareRa-Desktop " + CurrentVersion,
                            Key = LOGDNA_KEY,
                            HostName = loggingUsername
                        };

                        // Add the log dna target to the logging configuration and enable it
                        LogManager.Configuration.AddTarget("logDnaTarget", logDnaTarget);
                        // Debug and above from every logger goes to LogDNA, which can be far more
                        // than the local log.
                        LogManager.Configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, logDnaTarget));

                        // Add the Sentry target to the logging configuration
                        LogManager.Configuration.AddSentry(o =>
                        {
                            o.Dsn = SENTRY_KEY;
                        });

                        // Reload the logging configuration
                        LogManager.Configuration.Reload();
                        // Existing loggers, including the static ones already created, only pick
                        // up the new rules after this call.
                        LogManager.ReconfigExistingLoggers(); // toggle to the configured log level

                        logger.Debug("System data {systemData}", systemInfo);
                    }
                }

                logger.Debug("Logging preferences loaded", systemInfo);
                #endregion

                // Load web browser session settings
                splashScreen.SetMessage("Initialising web browser");
                CefSettings settings = new CefSettings();
                // Stored under the user's storage folder, so the browser cache and persisted
                // cookies survive restarts.
                settings.CachePath = IOPath.Combine(Model.CurrentSettings.StorageFolder, "CefSharp\\Cache");
                settings.PersistSessionCookies = true;
                settings.CefCommandLineArgs.Add("enable-media-stream", "1");

                // Must run once, before any browser control is created by the main window.
                Cef.Initialize(settings);

                // Create directory if it doesn't exist
                splashScreen.SetMessage("Creating temporary directory");
                if (!System.IO.Directory.Exists(Model.CurrentSettings.TempFolder))
                {
                    System.IO.Directory.CreateDirectory(Model.CurrentSettings.TempFolder);
                }

                // Load fonts ready for when they are called
                splashScreen.SetMessage(Languages.SplashScreen.SplashScreen_LoadFonts);
                CachedFont.LoadAllFontsToCache();

                Model.DisplaysController.ReloadDisplayInformation();

                // Create main window
                splashScreen.SetMessage(Languages.SplashScreen.SplashScreen_OpenForm);
                mainWindow = new MainWindowBasic();

                // Later code casts MainWindow.DataContext to this type, so it must be set before
                // those casts.
                mainWindow.DataContext = new MainWindowViewModel();

                // Set as main window
                this.MainWindow = mainWindow;

                splashScreen.SetMessage(Languages.SplashScreen.SplashScreen_Registration);

                // Check for updates
                Task.Run(() => { return Model.TryCheckForUpdatesAsync(false); });

                // Check if the backup service is running
                if (System.IO.File.Exists(Model.SettingsPath + "auto_backup_service.fws"))
                {
                    // Overwrite any existing file in the temp folder
                    System.IO.File.Delete(IOPath.GetTempPath() + "\\auto_backup_service.fws");
                    // A leftover backup file is moved out of the settings folder so it is opened
                    // only once; the next start falls through to the recent list.
                    System.IO.File.Move(Model.SettingsPath + "auto_backup_service.fws", IOPath.GetTempPath() + "\\auto_backup_service.fws");
                    System.IO.File.Delete(Model.SettingsPath + "auto_backup_service.fws");

                    // Open from the temp folder
                    splashScreen.SetMessage(Languages.SplashScreen.SplashScreen_OpenService);
                    ((MainWindowViewModel)MainWindow.DataContext).OpenSL(IOPath.GetTempPath() + "\\auto_backup_service.fws", true);
                }
                else
                {
                    // load recent database
                    try
                    {
                        var recentServiceList = ((MainWindowViewModel)MainWindow.DataContext).RecentServiceLists.FirstOrDefault();

                        // An empty recent list gives null here and nothing is opened.
                        recentServiceList?.Command.Execute(recentServiceList?.CommandParameter);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(ex);
                    }
                }

                // Display MainWindow
                mainWindow.Show();

                // NOTE: Must be set AFTER displaying the MainWindow!
                if (Model.CurrentSettings.ShowPresentationDisplayOnStartup)
                {
                    // Convert MainWindow rect to System.Drawing.Rectangle
                    System.Windows.Rect applicationWindowRect;
                    Win32.RECT rect = new Win32.RECT();
                    Win32.GetWindowRect(new WindowInteropHelper(mainWindow).Handle, ref rect);
                    // The window must already be shown to have a handle and a real screen
                    // rectangle.
                    applicationWindowRect = rect;

                    Model.DisplaysController.ShowPresentationDisplayIfNoOverlap(applicationWindowRect);
                }

                // Called again because showing the presentation display can change which screens
                // are in use.
                Model.DisplaysController.ReloadDisplayInformation();

                // Foreground main window if splashscreen has been closed by a click
                if (splashScreen.IsForeground())
                {
                    mainWindow.Activate();
                }

                splashScreen.LoadComplete();

                // If this is the first run of the app, then ask if the user wants us to try and move the UI onto the second screen if available
                if (FirstRun && !DataStructures.Screen.MultipleScreensAreSetup)
                {
                    Notification notification = new Notification("Would you like DrareRa to try and set up your screens for you?")
                    {
                        AutoClose = false,
                    };
                    notification.Buttons.Clear();
                    notification.Buttons.Add(new NotificationButtonDescriptor()
                    {
                        Text = "Yes",
                        Action = new System.Action(() =>
                        {
                            DataStructures.Screen.EnsureTwoScreens();

                            Model.DisplaysController.ProjectionWindowDisplayed = true;
                            Model.DisplaysController.CurrentState = DataStructures.DisplaySettings.DisplayState.Content;
                        })
                    });
                    notification.Buttons.Add(new NotificationButtonDescriptor()
                    {
                        Text = "No"
                    });
                    Model.Notifier.PendingNotifications.Add(notification);
                }

                logger.Info("Application started up in {StartupTimeInMs}ms", sw.ElapsedMilliseconds);
            }
            catch (Exception exc)
            {
                // Treated as terminating, so any start-up failure asks to report and then shuts
                // the app down.
                unhandledExceptionAppHandler(this, new UnhandledExceptionEventArgs(exc, true));
            }
        }

        /// <summary>
        /// Handles OnExit event for <see cref="DrareRaApp"/>.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            // Assumes OnStartup got far enough to create Model; it is still null if start-up
            // failed before that.
            Model.VideoManager.CloseAllVideos();
            FileSystemUtilities.DeleteTempFolderSafe(Model.CurrentSettings.TempFolder);

            Model.PowerPointController.ClosePowerPoint();

            base.OnExit(e);

            logger.Info("DrareRa closed" + Environment.NewLine + "-------------------------------------");
        }

        /// <summary>
        /// Loads the default application skin.
        /// </summary>
        public void ApplySkin(Uri skinDictionaryUri)
        {
            Collection<ResourceDictionary> dictionaries = base.Resources.MergedDictionaries;
            // Removes the previous skin first so only one skin dictionary is merged at a time.
            if (dictionaries.Contains(skinDict))
                dictionaries.Remove(skinDict);

            // An empty URI leaves no skin applied.
            if (string.IsNullOrEmpty(skinDictionaryUri.OriginalString))
            {
                return;
            }

            skinDict = LoadComponent(skinDictionaryUri) as ResourceDictionary;
            dictionaries.Add(skinDict);
        }

        /// <summary>
        /// Creates the JumpList.
        /// </summary>
        private void createJumpList()
        {
            try
            {
                // Windows version 6.1 or later, the first with jump lists.
                if (Environment.OSVersion.Version.Major > 6 ||
                    (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 0))
                {
                    JumpList jumpList = new JumpList()
                    {
                        ShowRecentCategory = true
                    };

                    JumpList.SetJumpList(Current, jumpList);

                    JumpTask showHideProjectionWindow = new JumpTask
                    {
                        Title = LangStrings.JumpList_HideDisplay,
                        Description = "Hides the presentation display.",
                        ApplicationPath = Assembly.GetExecutingAssembly().Location,
                        Arguments = "/hidedisplay",
                        IconResourceIndex = 2,
                        WorkingDirectory = IOPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                    };

                    jumpList.JumpItems.Add(showHideProjectionWindow);

                    jumpList.Apply();
                }
            }
            catch (Exception ex)
            {
                logger.Warn("Could not create JumpList", "Error", ex);
            }
        }

        private void unobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogException(e.Exception);
            // Marks the exception observed so it does not escalate to a process failure.
            e.SetObserved();
        }

        private void unhandledThreadExceptionHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogException(e.Exception);
            // Handled keeps the UI thread running after a dispatcher exception; the user sees a
            // notification instead.
            e.Handled = true;
        }

        private void unhandledExceptionAppHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = (Exception)e.ExceptionObject;
            if (e.IsTerminating)
            {
                // Fatal error
                LogAndReportFatalException(exception);

                // Shutdown the applicaiton
                if (!DispatcherHelper.UIDispatcher.HasShutdownStarted)
                    DispatcherHelper.UIDispatcher.Invoke(this.Shutdown);
            }
            else
            {
                LogException(exception);
            }
        }

        /// <remarks>
        /// Views cascading errors contained in <paramref name="ex"/> via <see cref="Exception.InnerException" />
        /// property to locate the root cause.
        /// </remarks>
        private static void LogException(Exception ex)
        {
            // Log the exception in the error log
            logger.Error(UnwrapException(ex));

            // Create a notification for the exception
            Model?.Notifier.PendingNotifications.Add(new Notification($"The following error occurred - \"{ex.Message}\"", ex));
        }

        private static void LogAndReportFatalException(Exception ex)
        {
            // Sentry receives the exception only if the user answers Yes; the local fatal log
            // entry is always written.
            if (System.Windows.MessageBox.Show(MessageBoxes.MsgBx_ErrorOccured + "\r\n\r\nError Info: " + ex.Message, MessageBoxes.MsgBx_ErrorOccuredTitle, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes)
            {
                // Send to exception reporting
                SentrySdk.CaptureException(ex);
            }

            // Log in the error log
            logger.Fatal(ex);
        }

        /// <summary>
        /// Removes all wrapping exceptions (<see cref="TargetInvocationException"/>) and returns the root exception.
        /// </summary>
        /// <param name="ex">The exception to unwrap.</param>
        public static Exception UnwrapException(Exception ex)
        {
            // Peels only TargetInvocationException layers; any other wrapper type is returned as
            // is.
            while (ex is TargetInvocationException && ex.InnerException != null)
                ex = ex.InnerException;
            return ex;
        }
    }
}
