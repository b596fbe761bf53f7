/*
 * Holds the application's central state: the service list, the selected (preview) and live service
 * items with their sub-items and display settings, the song, bible and slide-set databases, and
 * the application settings. Most reactions run through Model_PropertyChanged, which the model
 * attaches to its own PropertyChanged: a new selected sub-item rebuilds PreviewDisplaySettings,
 * and new preview or live settings are broadcast to the displays through WeakReferenceMessenger
 * before unused videos are released. A new live sub-item moves the selection on to the following
 * one, so GoLive, the auto-progress DispatcherTimer and the clicker methods can step through
 * slides. It also points the databases at the configured or exported folder, loads and saves
 * settings with a backup copy, and checks for updates with Squirrel.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.Bibles;
using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Dialogs;
using DrareRa.ImportExportResources;
using DrareRa.Languages;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Images;
using DrareRa.Managers.Utilities;
using DrareRa.Managers.Videos;
using DrareRa.ProActivation;
using DrareRa.ScreenController;
using DrareRa.ServiceList;
using DrareRa.ViewModel;
using NLog;
using Squirrel;
using ServiceItem = DrareRa.ServiceList.ServiceItem;

namespace DrareRa.Model
{
    /// <summary>
    /// The primary model
    /// </summary>
    public partial class Model : ObservableObject, IModel
    {
        #region Fields
        /// <summary>
        /// True only inside GoLiveWithoutSelectionInstant. While set, live settings are sent with
        /// no transition and a live sub-item change does not move the selection; both checks in
        /// Model_PropertyChanged run before any await, so resetting the flag synchronously
        /// afterwards is enough.
        /// </summary>
        private bool updateLiveInstant;
        /// <summary>
        /// Backing field for CurrentSettings. The constructor fills it, and LoadSettings replaces
        /// it through the property setter so that dependants are notified.
        /// </summary>
        private ApplicationSettings currentSettings;

        /// <summary>
        /// Any change to the generated LiveServiceItem property turns auto progress off in
        /// Model_PropertyChanged. Assigning the same item again raises nothing, so auto progress
        /// keeps running.
        /// </summary>
        [ObservableProperty]
        private ServiceItem? liveServiceItem;
        /// <summary>
        /// A change here can advance SelectedServiceSubItem; see the LiveServiceSubItem case in
        /// Model_PropertyChanged.
        /// </summary>
        [ObservableProperty]
        private object? liveServiceSubItem;
        /// <summary>
        /// The LiveDisplaySettings that were replaced last, kept until every display reports the
        /// new settings applied, so that videos still fading out are not cleaned up mid-transition.
        /// </summary>
        private DisplaySettings outgoingLiveDisplaySettings;

        /// <summary>
        /// OnSelectedServiceItemChanged moves the item PropertyChanged subscription whenever this
        /// changes.
        /// </summary>
        [ObservableProperty]
        private ServiceItem? selectedServiceItem;
        [ObservableProperty]
        private object? selectedServiceSubItem;

        /// <summary>
        /// What the live and presentation displays render. GoLive assigns the preview object itself
        /// here.
        /// </summary>
        [ObservableProperty]
        private DisplaySettings liveDisplaySettings = new DisplaySettings();
        /// <summary>
        /// Rebuilt by RebuildPreview. Each assignment is pushed to the preview display.
        /// </summary>
        [ObservableProperty]
        private DisplaySettings previewDisplaySettings = new DisplaySettings();

        [ObservableProperty]
        private SongDatabase songDatabase = new SongDatabase();
        /// <summary>
        /// Replacing the whole database also raises DefaultBible, because that value is derived
        /// from it.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(DefaultBible))]
        private BibleDatabase bibleDatabase = new BibleDatabase();
        [ObservableProperty]
        private SlideSetDatabase slideSetDatabase = new SlideSetDatabase();
        /// <summary>
        /// Accessed through the ServiceList property, whose setter reloads the databases when the
        /// export state changes.
        /// </summary>
        private ServiceList.ServiceList serviceList = DrareRa.ServiceList.ServiceList.NewServiceList();
        private static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Child Objects
        /// <summary>
        /// Each accessor looks up its controller by item type and casts it with as. All the types
        /// used here are registered in ServiceItemControllers, so the indexer finds them.
        /// </summary>
        public SongItemController SongItemController => ServiceItemControllers[typeof(SongServiceItem)] as SongItemController;
        public BibleItemController BibleItemController => ServiceItemControllers[typeof(BibleServiceItem)] as BibleItemController;
        public PowerPointItemController PowerPointItemController => ServiceItemControllers[typeof(PowerPointServiceItem)] as PowerPointItemController;
        public VideoItemController VideoItemController => ServiceItemControllers[typeof(VideoServiceItem)] as VideoItemController;
        public SlidesItemController SlidesItemController => ServiceItemControllers[typeof(SlidesServiceItem)] as SlidesItemController;
        public ImageItemController ImageItemController => ServiceItemControllers[typeof(ImageServiceItem)] as ImageItemController;
        public TimeItemController TimeItemController => ServiceItemControllers[typeof(TimeServiceItem)] as TimeItemController;
        public StreamItemController StreamItemController => ServiceItemControllers[typeof(VideoStreamServiceItem)] as StreamItemController;
        public WebpageItemController WebpageItemController => ServiceItemControllers[typeof(WebpageServiceItem)] as WebpageItemController;
        #endregion
        
        /// <summary>
        /// With runningUnderTest true, no spell checker, video manager, PowerPoint controller,
        /// displays controller or thumbnail manager is created, and settings are built from the
        /// override directory instead.
        /// </summary>
        public Model(bool runningUnderTest = false, string currentDirectoryOverrideValue = "")
        {
            if (!runningUnderTest)
            {
                // Windows 8.1 reports kernel version 6.3, so 8.1 and later get the newer
                // spell-check handler, and older systems get the Vista-to-8 one.
                if (Environment.OSVersion.Version >= new Version(6, 3))
                {
                    SpellCheckHandler = new SpellCheckHandlerWin81Win10();
                    logger.Info(@"Created Win8.1/Win10 spell checker");
                }
                else
                {
                    SpellCheckHandler = new SpellCheckHandlerVistaWin7Win8();
                    logger.Info(@"Created Vista/Win7/Win8 spell checker");
                }
                // Initialise is called here, on whichever handler was chosen, so callers receive a
                // ready handler.
                SpellCheckHandler.Initialise();

                currentSettings = new ApplicationSettings();

                VideoManager = new VideoManager(string.Empty);
                VideoManager.Initialise();

                // PowerPoint work uses the settings' temporary folder, so currentSettings must be
                // created first.
                PowerPointController = new PowerpointController(currentSettings.TempFolder);

                // GoogleSlidesManager already has a value here, because property initialisers run
                // before the constructor body.
                DisplaysController = new DisplaysController(VideoManager, PowerPointController, GoogleSlidesManager);

                // The thumbnail cache lives as an SQLite file in the settings storage folder.
                ThumbnailManager = new ThumbnailManager(new ThumbnailCacheSQLite(Path.Combine(currentSettings.StorageFolder, "IconCache.sqlite3")));
                ThumbnailManager.Init();
            }
            else
            {
                currentSettings = new ApplicationSettings(currentDirectoryOverrideValue);
            }
            // LoadSettings and SaveSettings append file names straight onto this string, so it is
            // expected to end with a path separator.
            SettingsPath = currentSettings.StorageFolder;

            // The model listens to its own notifications, so setting any observable property here
            // can trigger further work in Model_PropertyChanged.
            PropertyChanged += Model_PropertyChanged;

            // A DispatcherTimer ticks on the dispatcher of the thread that created it, and it
            // starts disabled. It is enabled only when AutoProgressActive becomes true.
            autoProgressTimer = new DispatcherTimer();
            autoProgressTimer.Tick += autoProgressTimer_Elapsed;
        }

        #region Properties
        /// <summary>
        /// Null when nothing is selected. The lookup uses the exact runtime type, so an item type
        /// with no registered controller throws KeyNotFoundException.
        /// </summary>
        public ServiceItemController? SelectedItemController => SelectedServiceItem != null ? ServiceItemControllers[SelectedServiceItem.GetType()] : null; 
        public ApplicationSettings CurrentSettings
        {
            get => currentSettings;
            set
            {
                // Assigning the same instance raises nothing. To re-apply settings that were
                // changed in place, call UpdateSettings.
                if (currentSettings == value) return;
                currentSettings = value;
                OnPropertyChanged();
            }
        }

        public Alerter Alerter { get; set; } = new Alerter();
        public Notifier Notifier { get; set; } = new Notifier();
        public PowerpointController PowerPointController { get;  }
        public string SettingsPath { get; private set; }
        public ThumbnailManager ThumbnailManager { get; set; }
        public VideoManager VideoManager { get; set; }
        public DisplaysController DisplaysController { get; private set; }

        public IActivationManager ActivationManager { get; set; } = new ActivationManager();
        public GoogleSlidesManager GoogleSlidesManager { get; set; } = new GoogleSlidesManager();

        /// <summary>
        /// Gets or sets all of the dictionary of statement group headers.
        /// </summary>
        /// <value>The statement group headers.</value>
        public Dictionary<long, string> StatementGroupHeaders = new Dictionary<long, string>();

        /// <summary>
        /// Gets or sets all of the statements.
        /// </summary>
        /// <value>The statements.</value>
        public List<DisplayStatement> Statements = new List<DisplayStatement>();

        /// <summary>
        /// Changes that alter how the selected item looks rebuild the preview at once. An
        /// ItemExists change re-raises SelectedServiceItem, which (unless changingSelected is set)
        /// selects the first sub-item again. Every change, handled or not, is then forwarded to
        /// SelectedServiceItemPropertyChanged subscribers, after any preview rebuild.
        /// </summary>
        private void selectedServiceItem_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ServiceItem.Index):
                case nameof(ServiceItem.Style):
                case nameof(ServiceItem.Background):
                case nameof(TimeServiceItem.ClockFaceType):
                case nameof(TimeServiceItem.TimeType):
                case nameof(TimeServiceItem.TargetTimeEnabled):
                case nameof(TimeServiceItem.StartTimeTicks):
                case nameof(TimeServiceItem.EndTimeTicks):
                case nameof(WebpageServiceItem.BrowserBrush):
                case nameof(VideoServiceItem.MediaType):
                    RebuildPreview();
                    break;
                case nameof(ServiceItem.ItemExists):
                    OnPropertyChanged(nameof(SelectedServiceItem));
                    break;
                default:
                    break;
            }
            SelectedServiceItemPropertyChanged?.Invoke(this, e);
        }
        public event EventHandler<PropertyChangedEventArgs> SelectedServiceItemPropertyChanged;

        /// <summary>
        /// Returns the bible named in the default bible style if the database holds it. Otherwise
        /// it returns the first entry in enumeration order, and null when the database is empty,
        /// because FirstOrDefault yields a default pair.
        /// </summary>
        public Bible DefaultBible
        {
            get
            {
                if(BibleDatabase.ItemExists(CurrentSettings.Bibles.DefaultStyle.BibleToUse))
                {
                    return BibleDatabase[CurrentSettings.Bibles.DefaultStyle.BibleToUse];
                }
                return BibleDatabase.Items.FirstOrDefault().Value;
            }
        }

        public ServiceList.ServiceList ServiceList
        {
            get => serviceList;
            set
            {
                // The export flag is read as a nullable bool, so a null list and a non-exported
                // list count as different. For example, old null and new false still reload.
                var oldValue = serviceList?.IsExported;
                serviceList = value;
                // An exported list keeps its own data folder, so switching between exported and
                // normal lists must re-point the databases. LoadDatabase reads ServiceList, so the
                // field is assigned first.
                if (serviceList?.IsExported != oldValue) LoadDatabase();
                // Raised on every assignment, even when the same list is assigned again.
                OnPropertyChanged(nameof(ServiceList));
            }
        }
        private TransitionDescription selectedTransition;
        public TransitionDescription SelectedTransition
        {
            get => selectedTransition; 
            set
            {
                if (selectedTransition == value) return;
                // The ID is written into the settings, so the choice persists when settings are
                // saved.
                CurrentSettings.DefaultTransition.ID = value.ID;
                selectedTransition = value;
                OnPropertyChanged(nameof(SelectedTransition));
            }
        }

        /// <summary>
        /// Has no backing field of its own: it reads and writes the default transition duration in
        /// CurrentSettings, which is also sent with each live ApplySettingsMessage.
        /// </summary>
        public double TransitionDuration
        {
            get { return CurrentSettings.DefaultTransition.Duration; }
            set { if (CurrentSettings.DefaultTransition.Duration == value) return; CurrentSettings.DefaultTransition.Duration = value; OnPropertyChanged(nameof(TransitionDuration)); }
        }
        /// <summary>
        /// Maps each service item's exact runtime type to one controller instance that lasts as
        /// long as the model. Adding a new item type needs an entry here, or SelectedItemController
        /// throws for that type.
        /// </summary>
        public Dictionary<Type, ServiceItemController> ServiceItemControllers = new Dictionary<Type, ServiceItemController>
        {
            { typeof(SongServiceItem), new SongItemController() },
            { typeof(BibleServiceItem), new BibleItemController() },
            { typeof(PowerPointServiceItem), new PowerPointItemController() },
            { typeof(VideoServiceItem), new VideoItemController() },
            { typeof(SlidesServiceItem), new SlidesItemController() },
            { typeof(ImageServiceItem), new ImageItemController() },
            { typeof(TimeServiceItem), new TimeItemController() },
            { typeof(VideoStreamServiceItem), new StreamItemController() },
            { typeof(WebpageServiceItem), new WebpageItemController() },
            { typeof(HeaderServiceItem), new HeaderItemController() },
            { typeof(GoogleSlidesServiceItem), new GoogleSlidesItemController() },
        };

        #endregion

        #region Auto Progress

        private DispatcherTimer autoProgressTimer;
        /// <summary>
        /// Toggling this starts or stops autoProgressTimer through Model_PropertyChanged, and any
        /// change of LiveServiceItem sets it back to false.
        /// </summary>
        private bool autoProgressActive;
        public bool AutoProgressActive
        {
            get { return autoProgressActive; }
            set { if (autoProgressActive == value) return; autoProgressActive = value; OnPropertyChanged(nameof(AutoProgressActive)); }
        }

        /// <summary>
        /// Set by the clicker methods while they choose both item and sub-item, so the
        /// SelectedServiceItem handler does not override their sub-item with the first one.
        /// </summary>
        private bool changingSelected;

        #endregion

        #region Methods

        public SpellCheckHandler SpellCheckHandler { get; internal set; }

        /// <summary>
        /// The generated setter calls this after storing the new value but before raising
        /// PropertyChanged, so the old settings are already captured when the live handler cleans
        /// up videos.
        /// </summary>
        partial void OnLiveDisplaySettingsChanged(DisplaySettings oldValue, DisplaySettings newValue)
        {
            outgoingLiveDisplaySettings = oldValue;
        }

        /// <summary>
        /// Runs before PropertyChanged for SelectedServiceItem is raised, so only the current
        /// selection feeds selectedServiceItem_PropertyChanged and a replaced item stops triggering
        /// preview rebuilds.
        /// </summary>
        partial void OnSelectedServiceItemChanged(ServiceItem? oldValue, ServiceItem? newValue)
        {
            if (oldValue != null)
                oldValue.PropertyChanged -= selectedServiceItem_PropertyChanged;
            if (newValue != null)
                newValue.PropertyChanged += selectedServiceItem_PropertyChanged;
        }

        /// <summary>
        /// An async void handler: each case runs synchronously up to its first await, so later
        /// property changes can be handled while an earlier live update is still waiting.
        /// </summary>
        private async void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PreviewDisplaySettings):
                    // The preview always changes with no transition. Once the displays have
                    // responded, videos used by none of the preview, live or outgoing layers are
                    // released.
                    await WeakReferenceMessenger.Default.Send(new ApplySettingsMessage(DisplayTypes.Preview, PreviewDisplaySettings, TransitionDescription.NoTransition)).GetResponsesAsync();
                    VideoManager.CleanUpVideos(GetVideoKeysFromActiveAndOutgoingLayers());
                    break;
                case nameof(LiveDisplaySettings):
                    IReadOnlyCollection<ApplySettingsResponse> liveSettingsReplies;
                    if (!updateLiveInstant)
                    {
                        // Live and presentation are flagged together in one message and use the
                        // selected transition and its duration.
                        liveSettingsReplies = await WeakReferenceMessenger.Default.Send(new ApplySettingsMessage(DisplayTypes.Live | DisplayTypes.Presentation, LiveDisplaySettings, SelectedTransition, TransitionDuration)).GetResponsesAsync();
                    }
                    else
                    {
                        liveSettingsReplies = await WeakReferenceMessenger.Default.Send(new ApplySettingsMessage(DisplayTypes.Live | DisplayTypes.Presentation, LiveDisplaySettings, TransitionDescription.NoTransition)).GetResponsesAsync();
                    }
                    // Each reply carries a wait handle that is signalled once that display has
                    // applied the settings. WaitAll runs on a pool thread, so the dispatcher
                    // thread is not blocked during the transition.
                    var displaySettingsApplied = liveSettingsReplies.Select(reply => reply.SettingsApplied).ToArray();
                    await Task.Run(() =>
                    {
                        return WaitHandle.WaitAll(displaySettingsApplied);
                    });
                    // Cleared only after every display has finished, so the outgoing layers'
                    // videos are kept until then and released by the cleanup that follows.
                    outgoingLiveDisplaySettings = null;
                    VideoManager.CleanUpVideos(GetVideoKeysFromActiveAndOutgoingLayers());
                    break;
                case nameof(CurrentSettings):
                    // Runs on every CurrentSettings notification, whether from a new settings
                    // object or from UpdateSettings.
                    DisplaysController.VideoPreviewLevel = CurrentSettings.Media.VideoPreviewLevel;
                    DisplaysController.ReloadDisplayInformation();
                    break;
                case nameof(SelectedServiceItem):
                    // A freshly selected item starts at its first sub-item. During a clicker move,
                    // the clicker picks the sub-item itself, so nothing is done here.
                    if (SelectedServiceItem != null && !changingSelected)
                    {
                        // Always select the first slide/verse when a new item is selected
                        SelectSubItem(SelectedServiceItem.SelectFirstSubItem());
                    }
                    else if (SelectedServiceItem != null)
                    {
                        // Keep the current sub-item
                    }
                    else
                    {
                        // No SelectedServiceItem. Therefore there is no sub-item and no preview to update!
                        SelectedServiceSubItem = null;
                    }
                    break;
                case nameof(SelectedServiceSubItem):
                    RebuildPreview();
                    break;
                case nameof(LiveServiceItem):
                    // Whatever item goes live, auto progress stops.
                    AutoProgressActive = false;
                    break;
                case nameof(LiveServiceSubItem):
                    // After going live, the preview moves on so the next sub-item is ready. This
                    // is skipped when the setting turns it off, when the preview shows a different
                    // item, when nothing is selected, or during an instant load. For example, with
                    // verse 2 of the selected song live, the selected sub-item becomes whatever
                    // SelectNextSubItem returns for verse 2.
                    if (CurrentSettings.DontSelectNextVerse
                        || SelectedServiceItem != LiveServiceItem
                        || SelectedServiceItem == null
                        || updateLiveInstant)
                    {
                        break;
                    }
                    SelectedServiceSubItem = SelectedServiceItem.SelectNextSubItem(LiveServiceSubItem, AutoProgressActive);
                    break;
                case nameof(AutoProgressActive):
                    if (AutoProgressActive)
                    {
                        // A slide's own Time sets the interval; any other live sub-item waits 12
                        // seconds.
                        autoProgressTimer.Interval = LiveServiceSubItem is Slide ? (LiveServiceSubItem as Slide).Time : new TimeSpan(0, 0, 12);
                        autoProgressTimer.IsEnabled = true;
                    }
                    else
                    {
                        autoProgressTimer.IsEnabled = false;
                    }
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Order matters. Live settings are set first and pushed to the displays. The item change
        /// then stops auto progress (if the item differs), and the sub-item change moves the
        /// selection on, which rebuilds the preview into a new object.
        /// </summary>
        public void GoLive()
        {
            LiveDisplaySettings = PreviewDisplaySettings;
            LiveServiceItem = SelectedServiceItem;
            LiveServiceSubItem = SelectedServiceSubItem;
            logger.Info(LiveServiceItem?.GetType().Name, LiveServiceItem?.Index, liveServiceSubItem?.ToString());
        }

        /// <summary>
        /// This collects every video still referenced by the preview, the live screen, and the live
        /// settings still transitioning out. CleanUpVideos is given these keys so it keeps them.
        /// The keys are built as the displays build them for their players (BuildVideoKey).
        /// </summary>
        private IEnumerable<(string, VideoManager.VideoPurpose)> GetVideoKeysFromActiveAndOutgoingLayers()
        {
            var toReturn = new List<(string, VideoManager.VideoPurpose)>();
            // Cast assumes every Video-type layer is a VideoLayerSettings; any other class would
            // throw InvalidCastException here.
            foreach (var layer in PreviewDisplaySettings.Layers.Where(l => l.Type == LayerType.Video).Cast<VideoLayerSettings>())
            {
                toReturn.Add(layer.BuildVideoKey(DisplayTypes.Preview));
            }
            foreach (var layer in LiveDisplaySettings.Layers.Where(l => l.Type == LayerType.Video).Cast<VideoLayerSettings>())
            {
                // The live and presentation displays share one key.
                toReturn.Add(layer.BuildVideoKey(DisplayTypes.Live));
            }
            if(outgoingLiveDisplaySettings != null)
            {
                foreach (var layer in outgoingLiveDisplaySettings.Layers.Where(l => l.Type == LayerType.Video).Cast<VideoLayerSettings>())
                {
                    toReturn.Add(layer.BuildVideoKey(DisplayTypes.Live));
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Adding selects the item, which already picks its first sub-item. A given verse then
        /// replaces that choice, and the preview is rebuilt if it differs.
        /// </summary>
        public void AddSongToServiceList(ServiceItem serviceItem, Verse autoVerseItem)
        {
            AddItemToServiceList(serviceItem);
            if (autoVerseItem != null)
            {
                SelectedServiceSubItem = autoVerseItem;
            }
        }

        /// <summary>
        /// The item is appended at the end and selected, so the preview shows its first sub-item
        /// straight away.
        /// </summary>
        public void AddItemToServiceList(ServiceItem serviceItem)
        {
            ServiceList.ServiceItems.Add(serviceItem);
            SelectedServiceItem = serviceItem;
        }

        /// <summary>
        /// Sets the live state without touching the selection or using a transition. The sub-item
        /// is set while the flag is on, so the selection does not advance either.
        /// </summary>
        public void GoLiveWithoutSelectionInstant(ServiceItem liveServiceItem, object liveServiceSubItem, DisplaySettings liveSettings)
        {
            // This is used when the window loads to stop the clearing screen from flashing up
            updateLiveInstant = true;
            LiveServiceItem = liveServiceItem;
            LiveServiceSubItem = liveServiceSubItem;
            LiveDisplaySettings = liveSettings;
            updateLiveInstant = false;
        }

        /// <summary>
        /// Does nothing before settings exist. The folder is created only when the default location
        /// is in use, and GetAccessControl serves as an access check.
        /// </summary>
        public void LoadDatabase()
        {
            if(CurrentSettings == null)
            {
                return;
            }
            try
            {
                if (CurrentSettings.RawDatabaseLocation == currentSettings.DefaultDatabaseLocation && !Directory.Exists(CurrentSettings.DatabaseLocation))
                {
                    Directory.CreateDirectory(CurrentSettings.DatabaseLocation);
                }
                new DirectoryInfo(CurrentSettings.DatabaseLocation).GetAccessControl();
            }
            catch (Exception ex)
            {
                logger.Warn("Could not load database", CurrentSettings.RawDatabaseLocation, ex);
                // Answering No ends the process. Otherwise the user may pick another folder, and
                // the method calls itself again. Cancelling keeps the same location, so the prompt
                // repeats until access works or the user chooses No.
                if (ViewModelLocator.DialogService.ShowMessageBox(MessageBoxes.MsgBx_DatabaseDenied, MessageBoxes.MsgBx_PermissionDenied, MessageBoxButtons.YesNo, MessageBoxImage.Error) == MessageBoxResult.No)
                {
                    Environment.Exit(0);
                }
                var folderDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog { IsFolderPicker = true, InitialDirectory = CurrentSettings.DatabaseLocation };
                if (folderDialog.ShowDialog() != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Cancel)
                {
                    CurrentSettings.RawDatabaseLocation = folderDialog.FileName;
                }
                LoadDatabase();
                return;
            }
            string databaseLocation = CurrentSettings.DatabaseLocation;
            // An exported service list reads its data from the Data subfolder of its export
            // directory instead of the configured database location.
            if(ServiceList?.IsExported ?? false)
            {
                databaseLocation = ServiceList.ExportedDirectory + "\\Data\\";
            }
            SongDatabase.UpdateDatabaseLocation(databaseLocation);
            BibleDatabase.UpdateDatabaseLocation(databaseLocation);
            SlideSetDatabase.UpdateDatabaseLocation(databaseLocation);
            // Purchased bibles and the default bible are handled after the bible database has been
            // re-pointed, because both read from it.
            LoadPurchasedBibles();
            UpdateDefaultBible();
        }

        /// <summary>
        /// Only activated plugins not already in the database are added, so repeat calls add
        /// neither bibles nor statements twice. The statements go to DrareRaApp.Model rather than
        /// to this instance.
        /// </summary>
        public void LoadPurchasedBibles()
        {
            foreach (IPurchasableBible purchasable in AllPurchasableBibles.List)
            {
                if (ActivationManager.ActivatedPlugins.Contains(purchasable.ShortName))
                {
                    if (!BibleDatabase.ItemExists(purchasable.ShortName))
                    {
                        BibleDatabase.AddItem(purchasable.ShortName, purchasable.GetBible());
                        DrareRaApp.Model.Statements.AddRange(purchasable.GetStatements());
                    }
                }
            }
        }

        /// <summary>
        /// Re-index database. Useful if a song has been edited.
        /// <para />
        /// Removes all indexed songs/bibles etc. and re-indexes them
        /// </summary>
        internal void ReindexDatabase()
        {
            // After a refresh, purchased bibles are added again and the default is re-checked. The
            // two notifications let views bound to the databases reload their lists.
            SongDatabase.RefreshDatabase();
            BibleDatabase.RefreshDatabase();
            SlideSetDatabase.RefreshDatabase();
            LoadPurchasedBibles();
            UpdateDefaultBible();
            logger.Info("Databases re-indexed");
            OnPropertyChanged(nameof(SongDatabase));
            OnPropertyChanged(nameof(BibleDatabase));
        }

        public void UpdateDefaultBible()
        {
            // The default is replaced only when it is empty or not in the database; it becomes the
            // first key. With an empty database the setting stays unchanged, and DefaultBible then
            // returns null.
            if (string.IsNullOrEmpty(CurrentSettings.Bibles.DefaultStyle.BibleToUse) || !BibleDatabase.Items.ContainsKey(CurrentSettings.Bibles.DefaultStyle.BibleToUse))
            {
                if (BibleDatabase.Items.Count > 0)
                {
                    CurrentSettings.Bibles.DefaultStyle.BibleToUse = BibleDatabase.Items.Keys.First();
                }
            }
            OnPropertyChanged(nameof(DefaultBible));
        }

        /// <summary>
        /// Every failure in the check, download or automatic install is logged and becomes a
        /// notification, so callers never see an exception.
        /// </summary>
        public async Task TryCheckForUpdatesAsync(bool shouldShowNoUpdateNotification = true)
        {
            try
            {
                await CheckForUpdatesAsync(shouldShowNoUpdateNotification);
            }
            catch (Exception ex)
            {
                logger.Error("Error checking for updates", "Exception", ex);
                Notifier.PendingNotifications.Add(new Notification("Error checking for updates"));
            }
        }

        private async Task CheckForUpdatesAsync(bool shouldShowNoUpdateNotification)
        {
            logger.Debug("Checking for updates in background");

            // This throwaway UpdateManager is created only to read AppId. It is disposed before
            // the real manager is created.
            var dummyUM = new UpdateManager("dummyValue");

            // The release location includes the lower-cased AppId, so each app ID has its own
            // release feed.
            string storageLocation = $"https://storage.updates.example/releases-{dummyUM.AppId.ToLower()}";

            logger.Debug("Will check using url " + storageLocation);

            dummyUM.Dispose();

            using (var updateManager = new UpdateManager(storageLocation))
            {
                var result = await updateManager.CheckForUpdate();
                // With nothing to apply, the only result is the optional "No Updates" notice, so
                // quiet background checks pass false.
                if (result.ReleasesToApply.Any())
                {
                    logger.Debug("Update found. Starting download", "NewVersion", result?.FutureReleaseEntry?.Version);
                    await updateManager.DownloadReleases(result.ReleasesToApply);
                    logger.Debug("Update download complete", "NewVersion", result?.FutureReleaseEntry?.Version);
                    // Releases are downloaded in all cases. AutoUpdate decides whether they are
                    // applied at once or only after the user confirms through a notification.
                    if (CurrentSettings.AutoUpdate)
                    {
                        logger.Debug("Automatically installing update in the background", "NewVersion", result?.FutureReleaseEntry?.Version);

                        await updateManager.ApplyReleases(result);
                        Notification newNotification = new Notification($"DrareRa has been updated to version {result?.FutureReleaseEntry?.Version}. The new version will launch the next time you start DrareRa");
                        Notifier.PendingNotifications.Add(newNotification);
                    }
                    else
                    {
                        Notification updateNotification = new Notification("A new version of DrareRa is available. Would you like to instal the update in the backgound?");
                        // The notification's buttons are cleared so that only the Yes and No
                        // buttons below are shown.
                        updateNotification.Buttons.Clear();
                        updateNotification.Buttons.Add(new NotificationButtonDescriptor
                        {
                            Text = "Yes",
                            Action = async () =>
                            {
                                // The Yes action runs after this method has returned and the outer
                                // manager has been disposed, so it opens a new one. Errors are
                                // caught inside, because nothing here awaits the action.
                                try
                                {
                                // Create a new scope with a new update manager to ensure we don't lose connectivity to the release server
                                using (var nestedUpdateManager = new UpdateManager(storageLocation))
                                {
                                    logger.Info("User accepted the update. Installing update in the background. {NewVersion}", result?.FutureReleaseEntry?.Version);
                                    await nestedUpdateManager.ApplyReleases(result);
                                }
                                Notification newNotification = new Notification($"DrareRa has been updated to version {result?.FutureReleaseEntry?.Version}. The new version will launch the next time you start DrareRa");
                                Notifier.PendingNotifications.Add(newNotification);
                                }
                                catch (Exception ex)
                                {
                                    logger.Error("Error installing update", "Exception", ex);
                                    Notifier.PendingNotifications.Add(new Notification("Error installing update"));
                                }
                            }
                        });
                        updateNotification.Buttons.Add(new NotificationButtonDescriptor
                        {
                            Text = "No",
                            Action = () => { logger.Info("User rejected the update"); }
                        });
                        Notifier.PendingNotifications.Add(updateNotification);
                    }
                }
                else
                {
                    if (shouldShowNoUpdateNotification)
                        Notifier.PendingNotifications.Add(new Notification("No Updates"));
                }
            }
        }

        /// <summary>
        /// Matches the exact runtime type, so subclasses are skipped. Restyling the selected item
        /// rebuilds the preview through its Style change.
        /// </summary>
        public void SetAllItemStyle(Type itemType, Style style)
        {
            foreach (var item in ServiceList.ServiceItems)
            {
                if (item.GetType() == itemType)
                    item.Style = style;
            }
        }

        /// <summary>
        /// Used after settings have been changed in place. It raises CurrentSettings so that
        /// display information is reloaded, which the setter would skip for the same instance.
        /// </summary>
        public void UpdateSettings()
        {
            OnPropertyChanged(nameof(CurrentSettings));
        }

        public void ReplaceServiceItem(ServiceItem oldItem, ServiceItem newItem)
        {
            if (oldItem == null || newItem == null)
            {
                throw new ArgumentNullException("Neither parameter may be null");
            }
            // An item not in the list is ignored without an error.
            if (!ServiceList.ServiceItems.Contains(oldItem)) return;
            bool wasSelected = SelectedServiceItem == oldItem;
            int location = ServiceList.ServiceItems.IndexOf(oldItem);

            // Removing and inserting at the same index keeps the new item in the old one's place.
            // The selection moves with it, and it starts at the new item's first sub-item.
            ServiceList.ServiceItems.RemoveAt(location);
            ServiceList.ServiceItems.Insert(location, newItem);
            if (wasSelected) SelectedServiceItem = newItem;
        }

        # region MyRegion
        /// <summary>
        /// The generated setter skips an equal sub-item, yet a newly selected item may give the
        /// same one (Time, Video, Image, Header and Stream items give their Index, often ""), so
        /// the preview is then rebuilt here.
        /// </summary>
        private void SelectSubItem(object? subItem)
        {
            if (Equals(SelectedServiceSubItem, subItem))
                RebuildPreview();
            else
                SelectedServiceSubItem = subItem;
        }

        /// <summary>
        /// Each call assigns a new settings object, which pushes it to the preview display and then
        /// triggers video cleanup. With nothing selected, it shows empty settings.
        /// </summary>
        public void RebuildPreview()
        {
            logger.Trace("Rebuilding preview");
            if (SelectedServiceItem != null)
            {
                PreviewDisplaySettings = SelectedServiceItem.BuildDisplaySettings(SelectedServiceSubItem);
            }
            else
            {
                PreviewDisplaySettings = new DisplaySettings();
            }
        }
        #endregion

        // AUTO PROGRESS
        private void autoProgressTimer_Elapsed(object sender, EventArgs e)
        {
            // If the preview shows another item, or already matches the live sub-item, the live
            // item is stepped forward directly and its settings are rebuilt. Otherwise the preview
            // already holds the next sub-item, so GoLive sends it. For example, with live slide 3
            // and preview slide 4 of the same item, GoLive runs; because the live item is
            // unchanged, auto progress stays on.
            if (LiveServiceItem != SelectedServiceItem || LiveServiceSubItem == SelectedServiceSubItem)
            {
                LiveServiceSubItem = LiveServiceItem.SelectNextSubItem(LiveServiceSubItem, true);
                LiveDisplaySettings = LiveServiceItem.BuildDisplaySettings(LiveServiceSubItem);
            }
            else
            {
                GoLive();
            }
            // Re-armed for the sub-item that is now live, so each slide can hold for its own Time.
            autoProgressTimer.Interval = LiveServiceSubItem is Slide ? (LiveServiceSubItem as Slide).Time : new TimeSpan(0, 0, 12);
        }

        /// <summary>
        /// Moves the preview to whatever follows the live position. When nothing is live, the first
        /// item and its first sub-item are used.
        /// </summary>
        public void ClickerSelectAfterLive()
        {
            if (ServiceList.ServiceItems.Count == 0)
                return;
            changingSelected = true;
            if (LiveServiceItem == null)
            {
                SelectedServiceItem = ServiceList.ServiceItems.First();
                SelectSubItem(SelectedServiceItem.SelectFirstSubItem());
            }
            else
            {
                // The index is clamped into the list. With three items and live at index 2,
                // Clamp(3, 0, 2) gives 2, which is the live item itself, so its next sub-item is
                // used. If the live item is not in the list, IndexOf gives -1 and the first item
                // is chosen.
                var rightSelection = ServiceList.ServiceItems[MathsUtilities.Clamp(ServiceList.ServiceItems.IndexOf(LiveServiceItem) + 1, 0, ServiceList.ServiceItems.Count - 1)];
                // Only at the live item's last sub-item does the preview jump to the next item's
                // first sub-item; otherwise it stays on the live item's next sub-item.
                if (LiveServiceItem.IsLastItem(LiveServiceSubItem) && LiveServiceItem != rightSelection)
                {
                    SelectedServiceItem = rightSelection;
                    SelectSubItem(SelectedServiceItem.SelectFirstSubItem());
                }
                else
                {
                    SelectedServiceItem = LiveServiceItem;
                    SelectSubItem(LiveServiceItem.SelectNextSubItem(LiveServiceSubItem, false));
                }
            }
            changingSelected = false;
        }
        /// <summary>
        /// Clickers the select before live.
        /// </summary>
        public void ClickerSelectBeforeLive()
        {
            if (ServiceList.ServiceItems.Count == 0)
                return;
            changingSelected = true;
            if (LiveServiceItem == null)
            {
                SelectedServiceItem = ServiceList.ServiceItems.First();
                SelectSubItem(SelectedServiceItem.SelectFirstSubItem());
            }
            else
            {
                // Mirrors ClickerSelectAfterLive. Clamp keeps index 0 at the first item, so on the
                // first item the selection stays on the live item. At the live item's first
                // sub-item, the preview moves to the previous item's last sub-item.
                var leftSelection = ServiceList.ServiceItems[MathsUtilities.Clamp(ServiceList.ServiceItems.IndexOf(LiveServiceItem) - 1, 0, ServiceList.ServiceItems.Count - 1)];
                if (LiveServiceItem.IsFirstItem(LiveServiceSubItem) && LiveServiceItem != leftSelection)
                {
                    SelectedServiceItem = leftSelection;
                    SelectSubItem(SelectedServiceItem.SelectLastSubItem());
                }
                else
                {
                    SelectedServiceItem = LiveServiceItem;
                    SelectSubItem(LiveServiceItem.SelectPreviousSubItem(LiveServiceSubItem, false));
                }
            }
            // Cleared only once both item and sub-item are chosen, so the handler has already seen
            // the new selection while the flag was set.
            changingSelected = false;
        }

        /// <summary>
        /// Loads the settings.
        /// <para />
        /// If it doesn't exist, one is created.
        /// </summary>
        public void LoadSettings()
        {
            // Only UnauthorizedAccessException is handled here: it is reported and then the
            // process ends, since settings can be neither read nor written.
            try
            {
                if (!Directory.Exists(SettingsPath)) // Create folder if it doesn't exist
                    Directory.CreateDirectory(SettingsPath);
                new DirectoryInfo(SettingsPath).GetAccessControl();
            }
            catch (UnauthorizedAccessException ex)
            {
                logger.Warn("Could not load settings", "Error", ex);
                ViewModelLocator.DialogService.ShowMessageBox(MessageBoxes.MsgBx_SettingsDenied, MessageBoxes.MsgBx_PermissionDenied, MessageBoxButtons.OK, MessageBoxImage.Error);
                Environment.Exit(0);
            }

            // Trace of the loop: a good file loads and is copied over the backup. A corrupt file
            // is deleted, the backup is moved into its place, and the loop runs again. If that
            // also fails, there is no backup left, so the loop exits to fresh settings.
            if (File.Exists(SettingsPath + "settings.xml"))
            {
                bool loadBackup = false;
                do
                {
                    //attempt to read current settings. Loads backup as last resort
                    try
                    {
                        // The result of Load goes through the property setter, so a new instance
                        // raises CurrentSettings.
                        CurrentSettings = currentSettings.Load(SettingsPath + "settings.xml");
                        logger.Info("Loaded settings", "Settings", CurrentSettings);
                        if (File.Exists(SettingsPath + "settings-backup.xml"))
                            File.Delete(SettingsPath + "settings-backup.xml");
                        File.Copy(SettingsPath + "settings.xml", SettingsPath + "settings-backup.xml"); //create backup of settings on load
                    }
                    catch (Exception ex) when (ex is InvalidOperationException || ex is System.Xml.XmlException)
                    {
                        // Only XML parse errors and InvalidOperationException count as corruption;
                        // other exceptions propagate to the caller.
                        logger.Warn("Could not open settings file. FW will try to load the backup settings file. The following is ignored:", "Error", ex);
                        if (File.Exists(SettingsPath + "settings.xml"))
                            File.Delete(SettingsPath + "settings.xml");
                        if (File.Exists(SettingsPath + "settings-backup.xml"))
                        {
                            File.Move(SettingsPath + "settings-backup.xml", SettingsPath + "settings.xml");
                            Notifier.PendingNotifications.Add(new Notification("Your settings appear to be corrupted. FW will try to load the backup settings file"));
                            loadBackup = true;
                        }
                        else
                        {
                            Notifier.PendingNotifications.Add(new Notification("Your settings appear to be corrupted and there is no backup. FW will create a new settings file"));
                            loadBackup = false;
                        }
                        continue;
                    }
                    return;
                }
                while (loadBackup);
            }
            //Settings are not there or could not be loaded/create blank settings
            CurrentSettings = new ApplicationSettings();
            // Reached when no settings file exists or when both it and the backup failed to load.
            // The fresh settings are not saved until SaveSettings is called.
            logger.Info("New settings file generated");
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public void SaveSettings()
        {
            // Only the main file is written. The backup copy is refreshed at the next successful
            // LoadSettings.
            CurrentSettings.Save(SettingsPath + "settings.xml");
            logger.Info("Settings written to disk");
        }
        #endregion
    }
}
