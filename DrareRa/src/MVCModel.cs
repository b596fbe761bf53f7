namespace DrareRa
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Security.AccessControl;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using DrareRa.DataStructures;
    using DrareRa.FormControls;
    using DrareRa.Images;
    using DrareRa.Logging;
    using DrareRa.RemoteDisplayController;
    using DrareRa.Resources;
    using DrareRa.ScreenController;
    using DrareRa.Video;
    using Microsoft.Win32;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// MVC Model class
    /// </summary>
    public class MVCModel
    {
        /// <summary>
        /// Holds the application settings
        /// </summary>
        private ApplicationSettings currentSettings;

        /// <summary>
        /// Holds the list of items in the current service
        /// </summary>
        public ServiceList serviceList;

        /// <summary>
        /// Holds the database that is used by the program
        /// </summary>
        public SongDatabase songDatabase;

        /// <summary>
        /// Holds the database that is used by the program
        /// </summary>
        public BibleDatabase bibleDatabase;

        /// <summary>
        /// Holds the window that is what is being projected - shows the text and background
        /// </summary>
        public PresentationWindow projectionWindow;

        /// <summary>
        /// Holds the window that is what is being projected - shows the twxt and background for stage display
        /// </summary>
        public StageDisplayWindow stageDisplayWindow;

        /// <summary>
        /// Checks the updates
        /// </summary>
        public UpdateChecker Updates = new UpdateChecker();

        /// <summary>
        /// Gets or sets CurrentSettings.
        /// </summary>
        public ApplicationSettings CurrentSettings
        { 
            get { return this.currentSettings; } 
            // Every assignment writes settings.xml straight away.
            set
            {
                this.currentSettings = value;
                this.SaveSettings();
            } 
        }
        #region event stuff
        public event SetPresentationDisplayScreenHandler SetPresentationDisplaySizeEvent;
        public event ApplySettingsHandler ApplySettingsEvent;
        public event SetMarginsHandler SetMarginsEvent;
        public event SetDisplayStateHandler SetDisplayStateEvent;
        public event SetLogoHandler SetLogoEvent;
        public event DisplayAlertHandler DisplayAlertEvent;
        public event EventHandler DisplayDisconnected;
        public event DisplayInfoEventHandler DisplayInfoChanged;
        public event ConfigureStageHandler ConfigureStageDisplayEvent;
        public event EventHandler HideAllAlertBarsEvent;
        #endregion
        /// <summary>
        /// Gets or sets ActivationKey.
        /// </summary>
        /// <value>
        /// The product activation key.
        /// </value>
        public string ActivationKey { get; set; }

        /// <summary>
        /// Gets or sets WorkingArea.
        /// </summary>
        /// <value>
        /// The working area.
        /// </value>
        public Rectangle WorkingArea { get; set; }
        
        /// <summary>
        /// Gets or sets WorkingStageArea.
        /// </summary>
        /// <value>
        /// The working stage area.
        /// </value>
        public Rectangle WorkingStageArea { get; set; }
        
        /// <summary>
        /// Gets or sets ScreenRatio.
        /// </summary>
        public double ScreenRatio { get; set; }

        /// <summary>
        /// Gets or sets CurrentState.
        /// </summary>
        /// <value>
        /// The current state.
        /// </value>
        public DisplayState CurrentState { get; set; }

        /// <summary>
        /// Gets or sets DisplaySettings.
        /// </summary>
        /// <value>
        /// The display settings.
        /// </value>
        public DisplaySettings CurrentDisplaySettings { get; set; }

        /// <summary>
        /// Gets or sets if the VLCDirectShow filter should be used.
        /// </summary>
        /// <value>
        /// Enable VLC Direct Show.
        /// </value>
        public bool EnableVLCVideo { get; set; }

        /// <summary>
        /// DirectX install level detected for video playback.
        /// </summary>
        public VideoInfo.DirectXInstallLevel DirectXState { get; set; }

        /// <summary>
        /// Gets or sets practice mode
        /// </summary>
        public bool PracticeMode { get; set; }

        /// <summary>
        /// Number of displays
        /// </summary>
        public int NumDisplays { get; set; }

        /// <summary>
        /// list of remote displays
        /// </summary>
        public List<RemoteDisplayController.RemoteDisplayController> RemoteDisplays { get; set; }

        /// <summary>
        /// Gets or sets if they are bible bashing!!
        /// </summary>
        public bool BibleBashing { get; set; }

        /// <summary>
        /// Initializes a new instance of the MVCModel class.
        /// </summary>
        public MVCModel()
        {
            this.PracticeMode = false;
            this.loadSettings();
            this.SetLanguage();
            this.RemoteDisplays = new List<RemoteDisplayController.RemoteDisplayController>();
        }

        /// <summary>
        /// Initializes this instance. setups databases and creates display windows, binds necessary events
        /// </summary>
        public void Initialize()
        {
            this.setDatabase();
            // The window is built with the WorkingArea from before setDisplayWindow runs. That
            // call then resizes it to the real monitor.
            this.projectionWindow = new PresentationWindow(this.WorkingArea.Left, this.WorkingArea.Top, this.WorkingArea.Width, this.WorkingArea.Height);
            this.SetLogoEvent += this.projectionWindow.SetLogo;
            this.SetMarginsEvent += this.projectionWindow.SetMargins;
            this.SetDisplayStateEvent += this.projectionWindow.SetDisplayState;
            this.ApplySettingsEvent += this.projectionWindow.ApplySettings;
            this.SetPresentationDisplaySizeEvent += this.projectionWindow.SetPresentationDisplaySize;
            this.DisplayAlertEvent += this.projectionWindow.DisplayAlert;
            this.HideAllAlertBarsEvent += this.projectionWindow.HideAllAlertBars;
            // Order matters here. The stage area is computed after setDisplayWindow sets
            // NumDisplays, and setDisplayWindow must run after projectionWindow exists and its
            // handlers are bound, because it resizes the window and raises the logo and margin
            // events.
            this.setDisplayWindow();
            this.setStageDisplayWindow();
            this.setServiceList();
        }

        /// <summary>
        /// Sets the service list.
        /// </summary>
        public void setServiceList()
        {
            this.serviceList = new ServiceList();
        }

        /// <summary>
        /// Sets the database.  Checks for the existence of a database
        /// </summary>
        public void setDatabase()
        {
            // Keeps asking until the database folder can be read. Answering No closes the program.
            // Cancelling the folder dialog returns the previous path, so the same check simply
            // runs again.
            while (true)
            {
                try
                {
                    // Only the default relative folder is created automatically. Any other
                    // location must already exist, or the access check below fails.
                    if (this.currentSettings.DatabaseLocation == "./Data/")
                    {
                        if (!Directory.Exists(this.currentSettings.DatabaseLocation))
                        {
                            Directory.CreateDirectory(this.currentSettings.DatabaseLocation);
                        }
                    }
                    // The access-control read is only a probe. It throws if the folder is missing
                    // or cannot be read, which sends control to the catch block.
                    DirectorySecurity ds = Directory.GetAccessControl(this.currentSettings.DatabaseLocation);
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(Logger.LogLevel.Critical, "Could not load database " + this.currentSettings.DatabaseLocation + "\n" + ex.Message);
                    if (MessageBox.Show(MessageBoxes.MsgBx_DatabaseDenied, MessageBoxes.MsgBx_PermissionDenied, MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        Environment.Exit(0);
                    }

                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.SelectedPath = this.currentSettings.DatabaseLocation;
                    dialog.ShowDialog();
                    this.currentSettings.DatabaseLocation = dialog.SelectedPath;
                    continue;
                }

                break;
            }

            this.songDatabase = new SongDatabase(this.currentSettings.DatabaseLocation);
            this.bibleDatabase = new BibleDatabase(this.currentSettings.DatabaseLocation);
            // When no default Bible is set, the first entry of BibleList is used. If the list is
            // empty, the value stays null or empty.
            if (this.currentSettings.DefaultBibleStyle.BibleToUse == null || this.currentSettings.DefaultBibleStyle.BibleToUse == string.Empty)
            {
                if (this.bibleDatabase.BibleList.Count > 0)
                {
                    currentSettings.DefaultBibleStyle.BibleToUse = this.bibleDatabase.BibleList.ToList()[0].Key;
                }
            }
        }

        /// <summary>
        /// Loads the settings.  If there is no setting exsisting a new one will be created
        /// </summary>
        public void loadSettings()
        {           
            try
            {
                // A probe to confirm the program folder can be read. Settings live next to the
                // executable, so without this access the program exits.
                DirectorySecurity security = Directory.GetAccessControl(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            }
            catch (Exception ex)
            {
                Logger.WriteLog(Logger.LogLevel.Critical, "Could not load settings" + "\n" + ex.Message);
                MessageBox.Show(MessageBoxes.MsgBx_SettingsDenied, MessageBoxes.MsgBx_PermissionDenied, MessageBoxButton.OK, MessageBoxImage.Warning);
                Environment.Exit(0);
            }

            XmlSerializer ser = new XmlSerializer(typeof(ApplicationSettings));
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml"))
            {
                bool repeat = false;
                do
                {
                    try
                    {
                        using (FileStream fs = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml", FileMode.Open))
                        {
                            // Character checking is off, so characters that are invalid in XML do
                            // not stop the settings from loading.
                            XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings() { CheckCharacters = false });

                            this.currentSettings = (ApplicationSettings)ser.Deserialize(reader);
                        }

                        // Null members are filled in and defaults are added before use, so
                        // settings saved by older builds still load.
                        this.currentSettings.CheckForNulls();
                        this.currentSettings.AddDefaults();

                        // The backup is only refreshed after a successful load, so it always holds
                        // the last settings that parsed.
                        if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings-backup.xml"))
                        {
                            File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings-backup.xml");
                        }

                        File.Copy(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings-backup.xml");
                        repeat = false;
                    }
                    catch (Exception ex)
                    {
                        // Only serializer and XML errors count as corruption. Any other exception,
                        // such as an IO error, is rethrown.
                        if (ex is InvalidOperationException || ex is XmlException)
                        {
                            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml"))
                            {
                                File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml");
                            }

                            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings-backup.xml"))
                            {
                                File.Move(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings-backup.xml", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml");
                                Logger.WriteLog(Logger.LogLevel.Critical, "Settings file corrupted loading backup settings" + "\n" + ex.Message);
                                System.Windows.Forms.MessageBox.Show("Your settings appear to be corrupted continuing with last known working settings", "Corrupt Settings", MessageBoxButtons.OK);
                                // Loading is retried from the restored backup. If the backup is
                                // corrupt too, the next pass deletes settings.xml and finds no
                                // backup left, so the loop ends.
                                repeat = true;
                            }
                            else
                            {
                                Logger.WriteLog(Logger.LogLevel.Critical, "Settings file corrupted starting with new settings" + "\n" + ex.Message);
                            }
                        }
                        else
                        {
                            throw;
                        }

                        // Continue jumps to the while test. With repeat still false, the loop ends
                        // and fresh settings are created below.
                        continue;
                    }

                    // Success returns early and skips creating new settings.
                    return;
                }
                while (repeat);
            }

            // Reached only when the file is missing or no backup could be restored. The user picks
            // a language for the new settings.
            this.currentSettings = new ApplicationSettings();
            LanguageDialog testDialog = new LanguageDialog();
            testDialog.Language = this.currentSettings.Language;
            testDialog.ShowDialog();
            this.currentSettings.Language = testDialog.Language;
            this.currentSettings.UseRTL = testDialog.UseRTL;
            this.currentSettings.AddDefaults();
            Logger.WriteLog(Logger.LogLevel.DebugInfo, "Settings loaded from disk");
        }

        /// <summary>
        /// Sets the language
        /// </summary>
        public void SetLanguage()
        {
            // set the language
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentSettings.Language);
            
            ResourceManager resManager = new ResourceManager(typeof(DrareRa.Resources.LangStrings));
            // The resource set is searched without creating it and without falling back to a
            // parent culture, so it is null when there are no strings for the chosen language. In
            // that case the UI culture becomes en-US.
            ResourceSet resSet = resManager.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, false);
            if (resSet == null)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }                
        }

        /// <summary>
        /// Sets the display window for the projection screen
        /// </summary>
        public void setDisplayWindow()
        {
            this.NumDisplays = SystemInformation.MonitorCount;
            this.WorkingArea = new Rectangle();
            if (this.CurrentSettings.UsesCustomDisplay())
            {
                this.WorkingArea = this.currentSettings.CustomDisplay;
            }
            else
            {
                Rectangle secondaryScreen = new Rectangle();
                if (this.NumDisplays > 1)
                {
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        // Only the first non-primary screen found is kept as the fallback. Once it
                        // has a non-zero size, later secondary screens never replace it.
                        if (!screen.Primary && secondaryScreen.Width == 0 && secondaryScreen.Height == 0)
                        {
                            secondaryScreen = screen.Bounds;
                        }

                        string name = screen.DeviceName;
                        // Device names can carry trailing null characters. They are cut at the
                        // first null and trimmed so the name can be compared with the monitor name
                        // saved in the settings.
                        if (name.Contains('\0'))
                        {
                            name = name.Substring(0, name.IndexOf('\0')).Trim();
                        }

                        if (name == this.currentSettings.DisplayMonitor)
                        {
                            // A named monitor match wins over the fallback. If several screens
                            // match, the last one found is used.
                            this.WorkingArea = screen.Bounds;
                        }
                    }

                    // An empty WorkingArea means no screen matched the saved monitor name.
                    if (WorkingArea.Width == 0 && WorkingArea.Height == 0)
                    {
                        if (secondaryScreen.Width != 0 && secondaryScreen.Height != 0)
                        {
                            WorkingArea = secondaryScreen;
                        }
                        else
                        {
                            // With no secondary screen to use, the window falls back to a small
                            // 640x320 area at the origin. NumDisplays is lowered to 1, and
                            // setStageDisplayWindow reads that value later.
                            WorkingArea = new Rectangle(0, 0, 640, 320);
                            NumDisplays = 1;
                        }
                    }
                }
                else
                {
                    WorkingArea = new Rectangle(0, 0, 640, 320);
                }
            }

            // Height over width, so a 1920x1080 monitor gives 0.5625 and the 640x320 fallback
            // gives 0.5. If WorkingArea has zero width, as an empty custom display might, this is
            // a floating-point division and gives infinity or NaN, not an exception.
            this.ScreenRatio = (double)WorkingArea.Height / (double)WorkingArea.Width;
            this.projectionWindow.ChangeSize(WorkingArea.Left, WorkingArea.Top, WorkingArea.Width, WorkingArea.Height);
            this.SetLogo(currentSettings.LogoPath, currentSettings.logoFillType);
            this.SetScreenMargins(currentSettings.ScreenMargins);
        }

        /// <summary>
        /// Saves the settings to disk
        /// </summary>
        public void SaveSettings()
        {
            var ser = new XmlSerializer(typeof(ApplicationSettings));
            // Overwrites settings.xml next to the executable. If serializing throws, the writer is
            // not closed and the file may be left partly written.
            TextWriter writer = new StreamWriter(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.xml");
            ser.Serialize(writer, this.currentSettings);
            writer.Close();
            Logger.WriteLog(Logger.LogLevel.DebugInfo, "Settings written to disk");
        }

        /// <summary>
        /// check for updates
        /// </summary>
        /// <param name="showNoUpdatesDialog">if show the message box if no updates were found</param>
        /// <param name="forceRelease">only for debug purposes, will ignore the version number that we are accepting updates</param>
        public bool CheckUpdates(bool showNoUpdatesDialog, bool forceRelease = false)
        {
            this.Updates.DeleteUpdater();
            UpdateChecker.UpdateResult success = this.Updates.CheckforUpdates(this.ActivationKey, this.currentSettings.Language);
            // Passing forceRelease treats "no updates found" as if updates were found, and it is
            // reported as UpdatesFound.
            if (success == UpdateChecker.UpdateResult.UpdatesFound || success == UpdateChecker.UpdateResult.UpdateOverwriteRequired || (forceRelease && success == UpdateChecker.UpdateResult.NoUpdatesFound))
            {
                if (forceRelease) success = UpdateChecker.UpdateResult.UpdatesFound;
                var results = new UpdateResults(this.Updates, success);
                DialogResult answer = results.ShowDialog();
                if (answer == System.Windows.Forms.DialogResult.Yes)
                {
                    var downloader = new UpdateDownloader();
                    downloader.SetFiles(Updates.GetFilesToDownload(success));
                    downloader.ShowDialog();
                    // Returns true only when the download dialog finishes with OK. Every other
                    // path returns false.
                    return (downloader.DialogResult == System.Windows.Forms.DialogResult.OK);
                }
            }
            else if (success == UpdateChecker.UpdateResult.NoUpdatesFound)
            {
                if (showNoUpdatesDialog)
                {
                    System.Windows.Forms.MessageBox.Show(MessageBoxes.MsgBx_NoUpdatesFound, MessageBoxes.MsgBx_CheckForUpdatesTitle, MessageBoxButtons.OK);
                }
            }
            else
            {
                if (showNoUpdatesDialog)
                {
                    System.Windows.Forms.MessageBox.Show(MessageBoxes.MsgBx_UpdatesFailed, MessageBoxes.MsgBx_CheckForUpdatesTitle, MessageBoxButtons.OK);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the display state.  Raises update display event after updating the current state
        /// </summary>
        /// <param name="state">the state to change to</param>
        public void SetDisplayState(DisplayState state, float seconds)
        {
            this.CurrentState = state;
            if (this.SetDisplayStateEvent != null)
            {
                this.SetDisplayStateEvent(this, new SetDisplayStateArgs(state, seconds));
            }
        }

        /// <summary>
        /// Sets the size of the window we want to display the stuff in
        /// </summary>
        /// <param name="width">the width</param>
        /// <param name="height">the height</param>
        public void SetPresentationDisplaySize(int width, int height)
        {
            if (this.SetPresentationDisplaySizeEvent != null)
            {
                this.SetPresentationDisplaySizeEvent(this, new SetPresentationDisplayScreenArgs(width, height));
            }
        }

        /// <summary>
        /// Gets the font settings from the service type
        /// </summary>
        /// <param name="type">the type of service</param>
        /// <returns>the font setting for the service type</returns>
        public FontSettings GetFontSettingsByServiceType(ServiceItemTypes type)
        {
            FontSettings f = new FontSettings();
            switch (type)
            {
                case ServiceItemTypes.Song:
                case ServiceItemTypes.Image:
                    {
                        break;
                    }

                case ServiceItemTypes.Bible:
                case ServiceItemTypes.Video:
                case ServiceItemTypes.Countdown:
                default:
                    {
                        f = new FontSettings();
                        break;
                    }
            }

            return f;
        }

        public void EditSong(object sender, SongEventArgs e)
        {
            EditSongForm f = new EditSongForm();
            f.Directory = this.currentSettings.DatabaseLocation + @"\Songs\";
            f.SetSong(this.songDatabase[e.SongIndex]);
            f.ShowDialog();
        }

        /// <summary>
        /// Checks to see if the items in the service actually exist
        /// </summary>
        public void checkItemsInServiceExist()
        {
            // Exported services are not checked against the local databases.
            if(!this.serviceList.Exported)
            {
                foreach (ServiceItem item in serviceList)
                {
                    switch (item.Type)
                    {
                        case ServiceItemTypes.Song:
                            // For songs, Index is a key into the song list. For videos, it is a
                            // file path.
                            item.ItemExists = this.songDatabase.songList.ContainsKey(item.Index);
                            break;
                        case ServiceItemTypes.Video:
                            VideoThumbnailCache.addThumbnail(item.Index);
                            item.ItemExists = File.Exists(item.Index);
                            break;
                        case ServiceItemTypes.Image:
                            // The part of the image index before '|' names the image set.
                            item.ItemExists = ImageSet.CheckExists(item.Index.Split('|')[0], CurrentSettings.DatabaseLocation + @"\Images\Sets\");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the databases, makes sure changes are saved first
        /// </summary>
        public void ReindexDatabase()
        {
            this.songDatabase.RefreshDatabase();
            this.bibleDatabase.RefreshDatabase();
            ImageCache.ClearCaches();
            this.checkItemsInServiceExist();
            Logger.WriteLog(Logger.LogLevel.DebugInfo, "Databases re-indexed");
        }

        /// <summary>
        /// updates the displaySettings for the display windows
        /// </summary>
        /// <param name="displayType">the type of display that these settings are for</param>
        /// <param name="settings">the settings in effect</param>
        /// <param name="transitionSettings">the transition settings in effect</param>
        public void ApplyDisplaySettings(DisplayType displayType, DisplaySettings settings, TransitionSettings transitionSettings)
        {
            if (this.ApplySettingsEvent != null)
            {
                this.ApplySettingsEvent(this, new ApplySettingsArgs(displayType, settings, transitionSettings));
            }
        }

        /// <summary>
        /// Sets the screen margins afetr displayWindow is created
        /// </summary>
        /// <param name="thickness">the margins</param>
        public void SetScreenMargins(Thickness thickness)
        {
            if (this.SetMarginsEvent != null)
            {
                this.SetMarginsEvent(this, new SetMarginsArgs(thickness));
            }

            // Margins are percentages of the working area, so each pair is subtracted from 100 and
            // the result scales the full size. For example, a 1920x1080 area with 5 left, 5 right,
            // 10 top and 0 bottom gives a display size of 1728x972.
            this.SetPresentationDisplaySize((int)(WorkingArea.Width * (100 - thickness.Left - thickness.Right) / 100), (int)(WorkingArea.Height * (100 - thickness.Top - thickness.Bottom) / 100));
        }

        /// <summary>
        /// Sets the logo
        /// </summary>
        /// <param name="filePath">the file to use</param>
        /// <param name="fillType">the type of fill</param>
        public void SetLogo(string filePath, ImageFillType fillType)
        {
            if (this.SetLogoEvent != null)
            {
                this.SetLogoEvent(this, new SetLogoArgs(filePath, fillType));
            }
        }

        public void ConfigureStageDisplay()
        {
            if (this.ConfigureStageDisplayEvent != null)
            {
                this.ConfigureStageDisplayEvent(this, new StageConfigArgs(this.CurrentSettings.StageDisplayConfiguration));
            }
        }
        /// <summary>
        /// Adds a remote display to the list of remote displays (and binds the display settings changed event to it)
        /// </summary>
        /// <param name="displayInfo">the display informatation</param>
        /// <returns>return true if it was able to add it to the list</returns>
        public bool AddRemoteDisplay(DisplayInfoMessage displayInfo, DisplayType type)
        {
            // A display that reconnects from the same address replaces the old controller. The old
            // one is disconnected and removed first. The loop breaks at once because the list has
            // just changed.
            foreach (var remote in RemoteDisplays)
            {
                if (remote.DisplayInfo.IpAddress == displayInfo.IpAddress)
                {
                    // RemoveRemoteDisplay calls Disconnect again on this same controller.
                    remote.Disconnect();
                    remote.Dispose();
                    this.RemoveRemoteDisplay(remote.DisplayInfo.IpAddress);
                    break;
                }
            }

            {
                var remote = new RemoteDisplayController.RemoteDisplayController(displayInfo);
                remote.Disconnected += remoteDisplayDisconnected;
                remote.DisplayInfoUpdated += this.controller_DisplayInfoUpdated;
                // A new remote display is brought up to the current state before it joins the
                // events, so it does not wait for the next change.
                remote.SetDisplayState(this, new SetDisplayStateArgs(this.CurrentState, 0));
                var args = new StageConfigArgs(this.CurrentSettings.StageDisplayConfiguration);
                // Displays that are not stage displays are set to duplicate the presentation
                // display instead of using the stage configuration.
                if ((type & DisplayType.Stage) != DisplayType.Stage)
                {
                    args = new StageConfigArgs(StageConfig.DuplicatePresentationDisplay);
                }

                args.Type = type;
                remote.ConfigureStageDisplay(this, args);
                this.RemoteDisplays.Add(remote);
                this.SetLogoEvent += remote.SetLogo;
                this.SetDisplayStateEvent += remote.SetDisplayState;
                this.ApplySettingsEvent += remote.ApplySettings;
                this.SetPresentationDisplaySizeEvent += remote.SetPresentationDisplaySize;
                this.DisplayAlertEvent += remote.DisplayAlert;
                this.HideAllAlertBarsEvent += remote.HideAllAlertBars;
                // Re-running the layout raises the logo and margin events, so the new remote
                // display receives them.
                this.setDisplayWindow();

                return true;
            }
        }
        /// <summary>
        /// Raises the display info changed event when a remote display reports new information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void controller_DisplayInfoUpdated(object sender, DisplayInfoEventArgs e)
        {
            if (this.DisplayInfoChanged != null)
            {
                // The sender is the remote display's IP address, not the controller.
                this.DisplayInfoChanged(e.DisplayInfo.IpAddress, e);
            }
        }

        /// <summary>
        /// Removes a remote display from the list when it disconnects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void remoteDisplayDisconnected(object sender, EventArgs e)
        {
            this.RemoveRemoteDisplay(((RemoteDisplayController.RemoteDisplayController)sender).DisplayInfo.IpAddress);
        }

        /// <summary>
        /// Removes a remote display from the list
        /// </summary>
        /// <param name="IPAddress">the IPAddress of the display info message</param>
        /// <returns>true if removed</returns>
        public bool RemoveRemoteDisplay(long IPAddress)
        {
            // Removes only the first controller with this address.
            for (int i = 0; i < this.RemoteDisplays.Count; i++)
            {
                if (this.RemoteDisplays[i].DisplayInfo.IpAddress == IPAddress)
                {
                    var remote = this.RemoteDisplays[i];
                    remote.Disconnect();
                    this.RemoteDisplays.RemoveAt(i);
                    this.SetLogoEvent -= remote.SetLogo;
                    this.SetDisplayStateEvent -= remote.SetDisplayState;
                    this.ApplySettingsEvent -= remote.ApplySettings;
                    this.SetPresentationDisplaySizeEvent -= remote.SetPresentationDisplaySize;
                    this.DisplayAlertEvent -= remote.DisplayAlert;
                    this.HideAllAlertBarsEvent -= remote.HideAllAlertBars;
                    remote.Disconnected -= remoteDisplayDisconnected;
                    remote.DisplayInfoUpdated -= this.controller_DisplayInfoUpdated;
                    if (this.DisplayDisconnected != null)
                    {
                        // The sender is the IP address, not this model.
                        this.DisplayDisconnected(IPAddress, new EventArgs());
                    }
                    return true;
                }
            }
            return false;
        }

        public void setStageDisplayWindow()
        {
            this.WorkingStageArea = new Rectangle();
            if (CurrentSettings.UsesCustomStageDisplay())
            {
                this.WorkingStageArea = this.currentSettings.CustomStageDisplay;
            }
            else
            {
                Rectangle secondaryScreen = new Rectangle();
                // NumDisplays is set by setDisplayWindow, which Initialize calls before this.
                if (this.NumDisplays > 0)
                {
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        // The secondary-screen fallback for the stage display only applies with
                        // more than two monitors. With two, the single secondary screen is left to
                        // the projection window, and the stage display gets it only if it is named
                        // explicitly.
                        if (!screen.Primary && secondaryScreen.Width == 0 && secondaryScreen.Height == 0 && this.NumDisplays > 2)
                        {
                            secondaryScreen = screen.Bounds;
                        }

                        string name = screen.DeviceName;
                        if (name.Contains('\0'))
                        {
                            name = name.Substring(0, name.IndexOf('\0')).Trim();
                        }

                        if (name == this.currentSettings.StageDisplayMonitor)
                        {
                            this.WorkingStageArea = screen.Bounds;
                        }
                    }

                    if (WorkingStageArea.Width == 0 && WorkingStageArea.Height == 0)
                    {
                        if (secondaryScreen.Width != 0 && secondaryScreen.Height != 0)
                        {
                            WorkingStageArea = secondaryScreen;
                        }
                        else
                        {
                            WorkingStageArea = new Rectangle(0, 0, 640, 320);
                        }
                    }
                }
                else
                {
                    WorkingStageArea = new Rectangle(0, 0, 640, 320);
                }
            }

            // On the first call, during Initialize, the stage window has not been created yet.
            // ShowStageDisplay creates it later using WorkingStageArea.
            if (stageDisplayWindow != null)
            {
                this.stageDisplayWindow.ChangeSize(WorkingStageArea.Left, WorkingStageArea.Top, WorkingStageArea.Width, WorkingStageArea.Height);
            }
        }
        public void ShowStageDisplay()
        {
            if (this.stageDisplayWindow == null)
            {
                this.stageDisplayWindow = new StageDisplayWindow(WorkingStageArea.Left, WorkingStageArea.Top, WorkingStageArea.Width, WorkingStageArea.Height);
                this.SetLogoEvent += this.stageDisplayWindow.SetLogo;
                this.SetDisplayStateEvent += this.stageDisplayWindow.SetDisplayState;
                this.SetPresentationDisplaySizeEvent += this.stageDisplayWindow.SetPresentationDisplaySize;
                this.DisplayAlertEvent += this.stageDisplayWindow.DisplayAlert;
                this.ApplySettingsEvent += this.stageDisplayWindow.ApplySettings;
                this.ConfigureStageDisplayEvent += this.stageDisplayWindow.ConfigureStageDisplay;
                this.HideAllAlertBarsEvent += this.stageDisplayWindow.HideAllAlertBars;
                // A newly created stage window gets the current state, margins and stage
                // configuration at once. On later calls it only fades in again.
                this.stageDisplayWindow.SetDisplayState(this, new SetDisplayStateArgs(this.CurrentState, 0));
                this.SetScreenMargins(currentSettings.ScreenMargins);
            this.ConfigureStageDisplay();
            }
            this.stageDisplayWindow.FadeInWindow(2f);
        }

        public void HideStageDisplay()
        {
            if (this.stageDisplayWindow != null)
            {
                this.stageDisplayWindow.FadeOutWindow(2f);
            }
        }

        public void DisplayAlert(DisplayType displayType, AlertSettings alertSettings)
        {
            if (this.DisplayAlertEvent != null)
            {
                this.DisplayAlertEvent(this, new DisplayAlertArgs(displayType, alertSettings));
            }
        }

        internal void HideAlertBars()
        {
            if (this.HideAllAlertBarsEvent != null)
            {
                this.HideAllAlertBarsEvent(this, new EventArgs());
            }
        }
    }
}
