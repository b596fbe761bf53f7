/*
 * Backs the editor for a single image or video service item. It takes the media from a file
 * browser or a URL and updates or replaces the item to match that media. For images it works out
 * the fill margins, and for videos it runs a preview player and a thumbnail player. Changes arrive
 * through property-change handlers on the item, the file browser, the margin control, the displays
 * controller and the preview player, and these write results back to the item and often ask the
 * model to rebuild the preview. A background thread sleeps on an AutoResetEvent until a request
 * flag is set, then fetches start and end thumbnails on the thumbnail player's dispatcher. The
 * constructor attaches its handlers before it loads the item's existing source, because that
 * loading works by setting properties whose handlers do the work.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.Managers;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using DrareRa.ServiceList;
using NLog;
using System.Threading;
using DrareRa.DataStructures.Settings;
using System.ComponentModel;
using DrareRa.Windows;
using DrareRa.DataStructures.DisplaySettings;
using MarginsPercentage = DrareRa.DataStructures.MarginsPercentage;

namespace DrareRa.ViewModel
{
    public class SingleMediaViewModel : ServiceItemDisplayViewModel
    {
        /// <summary>
        /// Background thread that runs thumbnailLoadLoop; it is created and started only outside
        /// design mode.
        /// </summary>
        private Thread thumbnailThread;
        /// <summary>
        /// Wakes the thumbnail thread. It starts unsignalled, so the thread makes one pass and then
        /// waits until a time change or a loaded thumbnail player calls Set.
        /// </summary>
        private AutoResetEvent thumbnailThreadWaitEvent = new AutoResetEvent(false);
        /// <summary>
        /// Checked at the top of each loop pass; the loop exits only when this is false.
        /// </summary>
        private bool thumbnailThreadAlive = true;
        /// <summary>
        /// Set true in the constructor. While it is true, setVideoStartAndEndTimesBeforeVideoLoad
        /// keeps the item's stored start time and loop setting instead of resetting them.
        /// </summary>
        private bool loadingItemFromServiceList;

        /// <summary>
        /// Request flags shared by the UI handlers and the thumbnail thread. A handler sets one and
        /// signals the event. The thread clears a flag only once a non-null image arrives, so a
        /// failed fetch is retried on the next pass without waiting.
        /// </summary>
        private bool loadNewStartThumbnail;
        private bool loadNewEndThumbnail;

        #region Backing Fields

        /// <summary>
        /// Raised by updateMargins while it writes computed margins, so that
        /// MarginControlVM_PropertyChanged does not treat them as a user drag.
        /// </summary>
        private bool updatingMargins;

        private bool browserOpen;
        private string urlPath;
        private MediaTypes mediaType;

        private MarginControlViewModel marginControlVM;

        private BitmapSource videoStartImage;
        private BitmapSource videoEndImage;

        private IVideoPlayer previewVideoPlayer;
        private IVideoPlayer thumbnailVideoPlayer;

        #endregion

        #region Properties

        /// <summary>
        /// Read from the model on each access; Model_PropertyChanged raises its change notice when
        /// the service list changes.
        /// </summary>
        public bool ServiceListExported => DrareRaApp.Model.ServiceList.IsExported;

        public FileBrowserViewModel FileBrowserVM { get; set; }

        /// <summary>
        /// The video preview is shown only when the configured preview level includes the preview
        /// display.
        /// </summary>
        public bool PreviewVideoRequested
        {
            get
            {
                VideoPreviewLevels videoPreviewLevels = DrareRaApp.Model.DisplaysController.VideoPreviewLevel;
                return VideoPreviewLevelsConverter.ConvertToDisplayType(videoPreviewLevels).HasFlag(DisplayTypes.Preview);
            }
        }

        public bool BrowserOpen
        {
            get => browserOpen;
            set
            {
                if (browserOpen == value)
                    return;
                browserOpen = value;
                OnPropertyChanged("BrowserOpen");
            }
        }

        /// <summary>
        /// Each new value reloads media through loadMediaFromURL. An equal value returns early and
        /// loads nothing, so pasting the same address twice has no effect.
        /// </summary>
        public string URLPath
        {
            get => urlPath;
            set
            {
                if (urlPath == value)
                    return;
                urlPath = value;
                OnPropertyChanged("URLPath");
                loadMediaFromURL();
            }
        }

        /// <summary>
        /// Switching the source kind reloads from that source: File re-reads the browser's current
        /// selection, and any other kind re-reads URLPath. Either load returns at once while its
        /// source is still empty.
        /// </summary>
        public MediaTypes MediaType
        {
            get => mediaType;
            set
            {
                if (mediaType == value)
                    return;
                mediaType = value;
                OnPropertyChanged("MediaType");
                if (MediaType == MediaTypes.File)
                    loadFileFromBrowser();
                else
                    loadMediaFromURL();
            }
        }

        /// <summary>
        /// When the item has no style of its own, this returns the shared default from settings, so
        /// any caller that writes into it must call giveItemOwnStyle first. Every item type other
        /// than ImageServiceItem gets the video default.
        /// </summary>
        public MediaStyle ItemStyle
        {
            get
            {
                if (ItemToDisplay.Style != null) // Settings supercede default settings
                    return (MediaStyle)ItemToDisplay.Style;
                else if (ItemToDisplay.GetType() == typeof(ImageServiceItem))
                    return DrareRaApp.Model.CurrentSettings.Media.DefaultImageStyle;
                else
                    return DrareRaApp.Model.CurrentSettings.Media.DefaultVideoStyle;
            }
            set => ItemToDisplay.Style = value;
        }

        /// <summary>
        /// Null when the item is not a VideoServiceItem.
        /// </summary>
        public VideoServiceItem VideoItemToDisplay => ItemToDisplay as VideoServiceItem;

        public ImageFillType SelectedFillType
        {
            get => ItemStyle.FillType;
            set
            {
                // The cast below needs a style object on the item, and this creates one if it is
                // absent.
                giveItemOwnStyle();

                // Setting the fill type the item already has returns here, before margins or the
                // preview are touched. MarginControlVM_PropertyChanged relies on this when the
                // type is already Custom.
                if (((MediaStyle)ItemToDisplay.Style).FillType == value)
                    return;

                ((MediaStyle)ItemToDisplay.Style).FillType = value;
                OnPropertyChanged("SelectedFillType");

                // Fill types other than Custom reset the stored margins. updateMargins then
                // recomputes the margins shown in the control from the image.
                ItemStyle.Margins = (SelectedFillType == ImageFillType.Custom ? MarginControlVM.Margins : new MarginsPercentage());
                updateMargins();

                DrareRaApp.Model.RebuildPreview();
            }
        }


        /// <summary>
        /// Screen width over height from the displays controller, for example 1.778 for 16:9;
        /// updateMargins compares the image ratio against it.
        /// </summary>
        public double AspectRatio => DrareRaApp.Model.DisplaysController.ScreenRatio;

        public MarginControlViewModel MarginControlVM
        {
            get => marginControlVM;
            set
            {
                if (marginControlVM == value)
                    return;
                marginControlVM = value;
                OnPropertyChanged("MarginControlVM");
            }
        }

        public BitmapSource VideoStartImage
        {
            get => videoStartImage;
            set
            {
                if (videoStartImage == value)
                    return;
                videoStartImage = value;
                OnPropertyChanged("VideoStartImage");
            }
        }

        public BitmapSource VideoEndImage
        {
            get => videoEndImage;
            set
            {
                if (videoEndImage == value)
                    return;
                videoEndImage = value;
                OnPropertyChanged("VideoEndImage");
            }
        }

        /// <summary>
        /// Writes through to the video item. When the preview display's first layer is a video
        /// layer, it also writes that layer's loop setting; no preview rebuild is requested here.
        /// </summary>
        public bool VideoLoop
        {
            get => VideoItemToDisplay.Loop;
            set
            {
                VideoItemToDisplay.Loop = value;
                OnPropertyChanged("VideoLoop");

                if (DrareRaApp.Model.PreviewDisplaySettings != null && DrareRaApp.Model.PreviewDisplaySettings.Layers.FirstOrDefault() is VideoLayerSettings previewDisplayFirstLayer)
                    previewDisplayFirstLayer.VideoDisplayArgs.Loop = VideoLoop;
            }
        }

        public IVideoPlayer PreviewVideoPlayer
        {
            get => previewVideoPlayer;
            set
            {
                // Every new player, or null when unloading, takes the item's colour settings. The
                // commands that need a player re-check whether they can run. Colour changes made
                // on the new player are copied back to the item.
                if (previewVideoPlayer != null)
                    previewVideoPlayer.PropertyChanged -= PreviewVideoPlayer_PropertyChanged;
                SetProperty(ref previewVideoPlayer, value);

                updatePreviewVideoPlayerColoursFromItem();
                if (previewVideoPlayer != null)
                    previewVideoPlayer.PropertyChanged += PreviewVideoPlayer_PropertyChanged;

                PlayPauseToggleCommand.NotifyCanExecuteChanged();
                VideoStartNowCommand.NotifyCanExecuteChanged();
                VideoEndNowCommand.NotifyCanExecuteChanged();
                RestartVideoCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Second player on the same file, used only to grab the frames for VideoStartImage and
        /// VideoEndImage.
        /// </summary>
        public IVideoPlayer ThumbnailVideoPlayer
        {
            get => thumbnailVideoPlayer;
            set => SetProperty(ref thumbnailVideoPlayer, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Expression-bodied, so each read of this property builds a new RelayCommand.
        /// </summary>
        public RelayCommand RotateCommand => new RelayCommand(rotate);

        /// <summary>
        /// Playing pauses, and any other state plays. With no player, the null-conditional calls do
        /// nothing.
        /// </summary>
        public RelayCommand PlayPauseToggleCommand => new RelayCommand(() =>
        {
            if (PreviewVideoPlayer?.State == VideoState.Playing)
                PreviewVideoPlayer?.Pause();
            else
                PreviewVideoPlayer?.Play();
        });

        /// <summary>
        /// Created in the constructor with a can-execute check on PreviewVideoPlayer; the
        /// PreviewVideoPlayer setter makes it re-evaluate that check.
        /// </summary>
        public RelayCommand RestartVideoCommand { get; }

        public RelayCommand VideoStartNowCommand { get; }

        public RelayCommand VideoEndNowCommand { get; }

        public ICommand EnableVideoControlsTemporarilyCommand { get; }

        public ICommand DisplayPreferencesCommand { get; }

        public ICommand PasteVideoURLCommand => new RelayCommand(pasteVideoURL);

        #endregion

        #region Constructors

        /// <summary>
        /// Design-time only. Outside the designer it throws, so code that runs at runtime must pass
        /// an item.
        /// </summary>
        public SingleMediaViewModel()
            : base(new ImageServiceItem("Image Item", "C:\\test.pmg"))
        {
            if (!IsInDesignMode)
                throw new Exception("The parameterless constructor is for design time only");
        }

        public SingleMediaViewModel(ServiceItem item)
            : base(item)
        {
            // The designer gets no thumbnail thread.
            if (!IsInDesignMode)
            {
                thumbnailThread = new Thread(() => thumbnailLoadLoop()) { IsBackground = true };
                thumbnailThread.Start();
            }

            // EsNormal init
            MarginControlVM = new MarginControlViewModel() { ShowEditBoxes = false, BoundsPercentage = new MarginsPercentage(-45, -45, -45, -45), AspectRatio = DrareRaApp.Model.DisplaysController.ScreenRatio, SnapEnabled = true };
            // Its State starts from the saved browser state, and FileBrowserVM_PropertyChanged
            // writes it back, so the browser reopens where it was left.
            FileBrowserVM = new FileBrowserViewModel() { Filter = "Image and video files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff;*.avi;*.mp4;*.mpg;*.mpeg;*.flv;*.m4v;*.wmv;*.mov;*.3gp;*.mkv", ShowFileNames = true, State = DrareRaApp.Model.CurrentSettings.FileBrowserStates.MediaForeground, IncludeValidFileShortcuts = true };
            // Handlers are attached before the source is loaded below, because that loading sets
            // FileBrowserVM.SelectedFile and relies on FileBrowserVM_PropertyChanged to load the
            // file.
            DrareRaApp.Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
            FileBrowserVM.PropertyChanged += FileBrowserVM_PropertyChanged;
            MarginControlVM.PropertyChanged += MarginControlVM_PropertyChanged;
            // These three commands can run only while a preview player exists.
            VideoStartNowCommand = new RelayCommand(videoStartNow, () => PreviewVideoPlayer != null);
            VideoEndNowCommand = new RelayCommand(videoEndNow, () => PreviewVideoPlayer != null);
            RestartVideoCommand = new RelayCommand(restartVideo, () => PreviewVideoPlayer != null);
            EnableVideoControlsTemporarilyCommand = new RelayCommand(() => enableVideoControlsTemporarily());
            DisplayPreferencesCommand = new RelayCommand(displayPreferences);

            // EsSpecial init
            loadingItemFromServiceList = true;
            string itemSrcPath = FileSystemUtilities.PathFromDatabaseRelative(ItemToDisplay.Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation); // Converts the Item index back to a valid local filesystem path

            BrowserOpen = string.IsNullOrEmpty(itemSrcPath); // If there's no source, the browser is open on init
            if (!string.IsNullOrEmpty(itemSrcPath)) // So the rest is only if there is an item source already
            {
                // A web address, or a video item already marked Network, takes the URL route.
                if (WebUtilities.UriIsWebBased(itemSrcPath) || (VideoItemToDisplay != null && VideoItemToDisplay.MediaType == MediaTypes.Network)) // If is URL
                {
                    // MediaType is set before URLPath. Its setter calls loadMediaFromURL while
                    // URLPath is still null, which returns at once, and the real load happens when
                    // URLPath is set on the next line.
                    MediaType = MediaTypes.Network; // This sets the populating the preview, and the VideoDisplayStart/End stuff
                    URLPath = itemSrcPath;
                }
                else
                {
                    // loadFileFromBrowser returns early while the browser path or the selection is
                    // empty. So BrowserPath is set first, in the same database-relative form that
                    // Index uses, and setting SelectedFile afterwards lets the handler load the
                    // combined path.
                    MediaType = MediaTypes.File;
                    // Navigate to the directory of the most recent video 
                    FileBrowserVM.BrowserPath = FileSystemUtilities.PathToDatabaseRelative(Path.GetDirectoryName(itemSrcPath), DrareRaApp.Model.CurrentSettings.DatabaseLocation);
                    FileBrowserVM.SelectedFile = Path.GetFileName(itemSrcPath);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Item changes drive the editor. A new start or end time queues a thumbnail and keeps the
        /// preview position inside the range. A colour value is pushed to the preview player, and
        /// then the preview is rebuilt.
        /// </summary>
        protected override void ItemToDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e) // This is necessary because of weirdness in the base class, as a result ItemTitle & ItemDescription do not update from here
        {
            switch (e.PropertyName)
            {
                case "StartTime":
                    onVideoStartTimeChanged();
                    break;
                case "EndTime":
                    onVideoEndTimeChanged();
                    break;
                case "Brightness":
                    if (previewVideoPlayer != null)
                        previewVideoPlayer.Brightness = VideoItemToDisplay.Brightness;
                    Model.RebuildPreview();
                    break;
                case "Contrast":
                    if (previewVideoPlayer != null)
                        previewVideoPlayer.Contrast = VideoItemToDisplay.Contrast;
                    Model.RebuildPreview();
                    break;
                case "Saturation":
                    if (previewVideoPlayer != null)
                        previewVideoPlayer.Saturation = VideoItemToDisplay.Saturation;
                    Model.RebuildPreview();
                    break;
            }
        }

        /// <summary>
        /// Any margin the user drags is stored on the item, and the fill type becomes
        /// Custom. Margin writes made by updateMargins are ignored here through
        /// updatingMargins.
        /// </summary>
        private void MarginControlVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Margins" && !updatingMargins)
            {
                // The fill type is set first: it gives the item its own style, so the margins
                // are not written into the shared default.
                SelectedFillType = ImageFillType.Custom;
                // After the line above, ItemStyle resolves to the item's own style, not the shared
                // default.
                ItemStyle.Margins = MarginControlVM.Margins;
                DrareRaApp.Model.RebuildPreview();
            }
        }

        /// <summary>
        /// Selecting a file loads it, and a change of browser state is saved to settings at once.
        /// </summary>
        private void FileBrowserVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedFile":
                    loadFileFromBrowser();
                    break;
                case "State":
                    DrareRaApp.Model.CurrentSettings.FileBrowserStates.MediaForeground = FileBrowserVM.State;
                    break;
            }
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) // Just using switch for flexibility
            {
                case "SelectedServiceItem":
                    // Puts the preview level back from settings when the selection changes, which
                    // ends any Full level set by enableVideoControlsTemporarily.
                    resetVideoPreviewLevel();
                    break;
                case "ServiceList":
                    // ServiceListExported reads the model live, so only a change notice is needed.
                    OnPropertyChanged("ServiceListExported");
                    break;
            }
        }

        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Queues a new start thumbnail only once the thumbnail player has left NotLoaded. Before
        /// that, ThumbnailVideoPlayer_PropertyChanged queues it when loading finishes.
        /// </summary>
        private void onVideoStartTimeChanged()
        {
            if (ThumbnailVideoPlayer == null)
                return;

            if (ThumbnailVideoPlayer.State != VideoState.NotLoaded)
            {
                loadNewStartThumbnail = true;
                thumbnailThreadWaitEvent.Set();

                // If the preview is before the new start, it jumps there: at position 5 s with the
                // start set to 10 s, it moves to 10 s. When either value is null, the lifted
                // comparison is false and nothing moves.
                if (PreviewVideoPlayer?.Position < VideoItemToDisplay.StartTime)
                    PreviewVideoPlayer.Position = VideoItemToDisplay.StartTime.Value;
            }
        }

        private void onVideoEndTimeChanged()
        {
            if (ThumbnailVideoPlayer == null)
                return;

            if (ThumbnailVideoPlayer.State != VideoState.NotLoaded)
            {
                loadNewEndThumbnail = true;
                thumbnailThreadWaitEvent.Set();

                // The mirror of the start case: a preview at 40 s with the end set to 30 s is
                // pulled back to 30 s.
                if (PreviewVideoPlayer?.Position > VideoItemToDisplay.EndTime)
                    PreviewVideoPlayer.Position = VideoItemToDisplay.EndTime.Value;
            }
        }

        /// <summary>
        /// Copies colour edits made on the preview player back to the item. Only the Brightness
        /// case also rebuilds the preview here.
        /// </summary>
        private void PreviewVideoPlayer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (VideoItemToDisplay == null)
                return;

            if (previewVideoPlayer == null)
                return;

            switch (e.PropertyName)
            {
                case "Brightness":
                    VideoItemToDisplay.Brightness = previewVideoPlayer.Brightness;
                    Model.RebuildPreview();
                    break;
                case "Contrast":
                    VideoItemToDisplay.Contrast = previewVideoPlayer.Contrast;
                    break;
                case "Saturation":
                    VideoItemToDisplay.Saturation = previewVideoPlayer.Saturation;
                    break;
            }
        }

        /// <summary>
        /// Called from the PreviewVideoPlayer setter so that a new player starts with the item's
        /// colours. It does nothing for a non-video item or a null player.
        /// </summary>
        private void updatePreviewVideoPlayerColoursFromItem()
        {
            if (VideoItemToDisplay == null)
                return;

            if (previewVideoPlayer == null)
                return;

            previewVideoPlayer.Brightness = VideoItemToDisplay.Brightness;
            previewVideoPlayer.Contrast = VideoItemToDisplay.Contrast;
            previewVideoPlayer.Saturation = VideoItemToDisplay.Saturation;
        }

        private void DisplaysController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ScreenRatio":
                    // updateMargins reads AspectRatio straight from the controller, so it already
                    // uses the new ratio before MarginControlVM is told.
                    updateMargins();
                    MarginControlVM.AspectRatio = DrareRaApp.Model.DisplaysController.ScreenRatio;
                    OnPropertyChanged("AspectRatio");
                    break;
                case "VideoPreviewLevel":
                    // A new preview level may now allow or rule out players, so loadVideo runs
                    // again.
                    OnPropertyChanged("PreviewVideoRequested");
                    loadVideo();
                    break;
            }
        }

        /// <summary>
        /// Runs on the background thread. Each pass moves the thumbnail work onto the thumbnail
        /// player's dispatcher and blocks until it finishes. It then sleeps on the event unless a
        /// request is still open.
        /// </summary>
        private void thumbnailLoadLoop()
        {
            while (true)
            {
                if (!thumbnailThreadAlive)
                    break;

                try
                {
                    // The async lambda becomes a Func<Task>, so Invoke returns its Task. Wait then
                    // blocks this thread until both awaits finish, not merely until the first
                    // await. With no thumbnail player, the whole chain, Wait included, is skipped.
                    ThumbnailVideoPlayer?.Dispatcher?.Invoke(async () =>
                {
                    if (ThumbnailVideoPlayer?.State != VideoState.NotLoaded)
                    {
                        // With no start time set, the start thumbnail falls back to the first
                        // frame.
                        if (loadNewStartThumbnail)
                        {
                            if (ThumbnailVideoPlayer == null)
                                VideoStartImage = null;
                            else if (VideoItemToDisplay.StartTime.HasValue)
                                VideoStartImage = await ThumbnailVideoPlayer?.GetThumbnailAsync(VideoItemToDisplay.StartTime.Value);
                            else
                                VideoStartImage = await ThumbnailVideoPlayer?.GetThumbnailAsync(TimeSpan.Zero);

                            // A null image leaves the request open, so the next pass retries it.
                            loadNewStartThumbnail = VideoStartImage == null;
                        }
                        if (loadNewEndThumbnail)
                        {
                            if (ThumbnailVideoPlayer == null)
                                VideoEndImage = null;
                            else if (VideoItemToDisplay.EndTime.HasValue)
                                VideoEndImage = await ThumbnailVideoPlayer?.GetThumbnailAsync(VideoItemToDisplay.EndTime.Value);
                            else
                                VideoEndImage = await ThumbnailVideoPlayer?.GetThumbnailAsync(PreviewVideoPlayer.Duration);

                            loadNewEndThumbnail = VideoEndImage == null;
                        }
                    }
                    else
                    {
                        // The player has not loaded, so both requests are dropped;
                        // ThumbnailVideoPlayer_PropertyChanged raises them again once it loads.
                        loadNewStartThumbnail = false;
                        loadNewEndThumbnail = false;
                    }
                }).Wait();
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop carries on to the finally block.
                    logger.Warn(ex);
                }
                finally
                {
                    // Sleeps only when nothing is pending. Reset clears any earlier signal, so
                    // WaitOne blocks until the next Set.
                    if (!loadNewEndThumbnail && !loadNewStartThumbnail)
                    {
                        thumbnailThreadWaitEvent.Reset();
                        thumbnailThreadWaitEvent.WaitOne();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the browser's selection. The combined path stays database-relative for storage in
        /// Index, and its local form is used for the file checks. The image and video checks run
        /// separately. Each one either updates a current item of the matching type in place or has
        /// the model replace the item.
        /// </summary>
        private void loadFileFromBrowser()
        {
            if (string.IsNullOrEmpty(FileBrowserVM.SelectedFile) || string.IsNullOrEmpty(FileBrowserVM.BrowserPath))
                return;

            string combinedPath = FileSystemUtilities.PathCombine(FileBrowserVM.BrowserPath, FileBrowserVM.SelectedFile);
            string combinedPathLocal = FileSystemUtilities.PathFromDatabaseRelative(combinedPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation); // Need to convert back to a local path for this validation method. Or edit this method to work with paths that are relative to the model database

            if (ImageHelper.IsImage(combinedPathLocal, true, false))
            {
                // For the same item type, only Index and Title change and the item's other
                // properties stay as they were. Otherwise a new item of the right type replaces
                // it.
                if (ItemToDisplay.GetType() == typeof(ImageServiceItem))
                {
                    ItemToDisplay.Index = combinedPath;
                    ItemToDisplay.Title = FileBrowserVM.SelectedFile;
                }
                else
                {
                    var item = new ImageServiceItem(FileBrowserVM.SelectedFile, combinedPath);
                    DrareRaApp.Model.ReplaceServiceItem(ItemToDisplay, item);
                }
                updateMargins();
                loadUnloadVideo();
            }

            if (VideoManager.IsVideo(combinedPathLocal, true))
            {
                if (ItemToDisplay.GetType() == typeof(VideoServiceItem))
                {
                    // Opening the item selects its own file again, which keeps its times.
                    bool sameFile = ItemToDisplay.Index == combinedPath;
                    ItemToDisplay.Index = combinedPath;
                    ItemToDisplay.Title = FileBrowserVM.SelectedFile;
                    VideoItemToDisplay.MediaType = MediaTypes.File;
                    // Only a different file resets the start and end times to their defaults, so
                    // the old file's times are not carried over.
                    if (!sameFile)
                    {
                        VideoItemToDisplay.StartTime = default;
                        VideoItemToDisplay.EndTime = default;
                    }
                }
                else
                {
                    var item = new VideoServiceItem(FileBrowserVM.SelectedFile, combinedPath)
                    {
                        MediaType = MediaTypes.File
                    };
                    DrareRaApp.Model.ReplaceServiceItem(ItemToDisplay, item);
                }
                loadUnloadVideo();
            }
        }

        /// <summary>
        /// Works like loadFileFromBrowser for addresses, with the URL used as both Index and Title.
        /// </summary>
        private void loadMediaFromURL()
        {
            if (string.IsNullOrEmpty(URLPath))
                return;

            if (ImageHelper.IsImageURL(URLPath))
            {
                if (ItemToDisplay.GetType() != typeof(ImageServiceItem))
                    DrareRaApp.Model.ReplaceServiceItem(ItemToDisplay, new ImageServiceItem(URLPath, URLPath));
                else
                {
                    var bmapConvertCheck = ImageCache.GetBitmapSourceFromURL(URLPath);
                    ItemToDisplay.Index = URLPath;
                    ItemToDisplay.Title = URLPath;
                    DrareRaApp.Model.RebuildPreview();
                }
                updateMargins();
            }
            else // Must be a valid video URL, this would be indicated by ImageHelper.IsImageURL()'s return value, albeit not very reliable (File extentions could be different)
            {
                if (ItemToDisplay.GetType() != typeof(VideoServiceItem))
                {
                    var item = new VideoServiceItem(URLPath, URLPath)
                    {
                        MediaType = MediaTypes.Network
                    };
                    DrareRaApp.Model.ReplaceServiceItem(ItemToDisplay, item);
                }
                else
                {
                    VideoItemToDisplay.MediaType = MediaTypes.Network;
                    ItemToDisplay.Index = URLPath;
                    ItemToDisplay.Title = URLPath;
                }
            }
            // Runs after both branches, so an image URL also clears any players left from a
            // previous video.
            loadUnloadVideo();
        }

        /// <summary>
        /// Works out the margin percentages that make the image fill the screen in the chosen mode.
        /// It measures the image after rotation, so at 90 or 270 degrees the width and height are
        /// swapped. updatingMargins stays true while MarginControlVM.Margins is written. Without
        /// it, MarginControlVM_PropertyChanged would take the computed margins as a user edit and
        /// switch the fill type to Custom.
        /// </summary>
        private void updateMargins()
        {
            updatingMargins = true;
            // GetBitmapImage already returns cached versions where possible
            var bmp = ImageCache.GetBitmapImage(FileSystemUtilities.PathFromDatabaseRelative(ItemToDisplay.Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation));
            if (bmp == null)
            {
                updatingMargins = false;
                return;
            }
            var rotatedBitmap = new TransformedBitmap(bmp, new System.Windows.Media.RotateTransform(ItemStyle.Rotation));
            // Pixel width over height after rotation: a 1920x1080 image rotated 90 degrees gives
            // 1080/1920 = 0.5625.
            double aspectRatio = (double)rotatedBitmap.PixelWidth / (double)rotatedBitmap.PixelHeight;
            switch (SelectedFillType)
            {
                case ImageFillType.Center:
                    // Reads Width and Height rather than the pixel sizes. An image 640 wide gives
                    // left and right margins of 50 - 640/1280*50 = 25%. Top and bottom use 1280
                    // divided by AspectRatio in place of 1280.
                    MarginControlVM.Margins = new MarginsPercentage(50 - rotatedBitmap.Width / 1280 * 50, 50 - rotatedBitmap.Height / (1280 / AspectRatio) * 50, 50 - rotatedBitmap.Width / 1280 * 50, 50 - rotatedBitmap.Height / (1280 / AspectRatio) * 50);
                    break;
                case ImageFillType.StretchToFill:
                    MarginControlVM.Margins = new MarginsPercentage(0);
                    break;
                // CropToFill fills the whole screen and crops the overflow with negative margins. Take
                // a 4:3 image (1.333) on a 16:9 screen (1.778). It takes the second branch: top
                // and bottom = (1 - 1.778/1.333) * 50 = -16.7%.
                case ImageFillType.CropToFill:
                    // A 2:1 image on a 16:9 screen takes this first branch: left and right = (1 -
                    // 2/1.778) * 50 = -6.25%.
                    if (aspectRatio > AspectRatio)
                        MarginControlVM.Margins = new MarginsPercentage((1 - aspectRatio / AspectRatio) * 50, 0, (1 - aspectRatio / AspectRatio) * 50, 0);
                    else
                        MarginControlVM.Margins = new MarginsPercentage(0, (1 - AspectRatio / aspectRatio) * 50, 0, (1 - AspectRatio / aspectRatio) * 50);
                    break;
                // ScaleToFit shows the whole image with bars on the short side. Take a 2:1 image on a
                // 16:9 screen. It takes the second branch: top and bottom = (1 - 1.778/2) * 50 =
                // 5.6%.
                case ImageFillType.ScaleToFit:
                    // A 4:3 image on a 16:9 screen takes this first branch: left and right = (1 -
                    // 1.333/1.778) * 50 = 12.5%.
                    if (aspectRatio < AspectRatio)
                        MarginControlVM.Margins = new MarginsPercentage((1 - aspectRatio / AspectRatio) * 50, 0, (1 - aspectRatio / AspectRatio) * 50, 0);
                    else
                        MarginControlVM.Margins = new MarginsPercentage(0, (1 - AspectRatio / aspectRatio) * 50, 0, (1 - AspectRatio / aspectRatio) * 50);
                    break;
                // Custom keeps whatever margins the control already shows.
                case ImageFillType.Custom:
                    break;
                default:
                    break;
            }
            updatingMargins = false;
        }

        /// <summary>
        /// Always unloads first, so a change of type or file drops the old players. New ones are
        /// made only for a video item with a non-empty Index.
        /// </summary>
        private void loadUnloadVideo()
        {
            unloadVideo();
            if (ItemToDisplay.GetType() == typeof(VideoServiceItem) && !string.IsNullOrEmpty(ItemToDisplay.Index))
                loadVideo();
        }

        private void loadVideo()
        {
            if (VideoItemToDisplay == null)
                return;

            string videoPath = FileSystemUtilities.PathFromDatabaseRelative(VideoItemToDisplay.Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            // The video check applies only to the item's file system media. Web addresses go through
            // without it.
            if (string.IsNullOrEmpty(videoPath) || (!VideoManager.IsVideo(videoPath, true) && VideoItemToDisplay.MediaType == MediaTypes.File))
                return;

            // Players are created only when the current preview level includes the preview, so
            // lower preview levels use no video decoding in this editor.
            if (PreviewVideoRequested)
            {
                loadPreviewVideo(videoPath);
                loadThumbnailVideo(videoPath);
            }

            // Runs even when no players were made, so a video chosen in this editor gets its start
            // and loop reset whether or not the preview is on.
            setVideoStartAndEndTimesBeforeVideoLoad();
        }

        /// <summary>
        /// A shortcut is resolved to its target first, so the player and its key use the real file
        /// path. The player is created through the video manager and then fetched back under the
        /// same (path, Preview) key.
        /// </summary>
        private void loadPreviewVideo(string videoPath)
        {
            if (FileSystemUtilities.PathIsShortcut(videoPath))
                videoPath = FileSystemUtilities.GetPathFromShortcut(videoPath);

            var key = (videoPath, VideoManager.VideoPurpose.Preview);
            // Plays on its own at zero volume, loops as the item says, and takes its source kind
            // from MediaType.
            VideoDisplayArgs displayMediaArgs = new(videoPath) { AutoPlay = true, Loop = VideoItemToDisplay.Loop, Volume = 0f, Type = MediaType };
            DrareRaApp.Model.VideoManager.CreateAndAddVideoPlayer(displayMediaArgs, VideoManager.VideoPurpose.Preview);
            PreviewVideoPlayer = DrareRaApp.Model.VideoManager.GetVideoPlayer(key);
        }

        /// <summary>
        /// Same steps as loadPreviewVideo, but with the Thumbnail purpose and no autoplay. Its
        /// state changes are watched so that thumbnails are requested once it has loaded.
        /// </summary>
        private void loadThumbnailVideo(string videoPath)
        {
            if (FileSystemUtilities.PathIsShortcut(videoPath))
                videoPath = FileSystemUtilities.GetPathFromShortcut(videoPath);

            var key = (videoPath, VideoManager.VideoPurpose.Thumbnail);
            VideoDisplayArgs displayMediaArgs = new(videoPath) { AutoPlay = false, Volume = 0f, Type = MediaType };
            DrareRaApp.Model.VideoManager.CreateAndAddVideoPlayer(displayMediaArgs, VideoManager.VideoPurpose.Thumbnail);
            ThumbnailVideoPlayer = DrareRaApp.Model.VideoManager.GetVideoPlayer(key);
            if (ThumbnailVideoPlayer != null)
                ThumbnailVideoPlayer.PropertyChanged += ThumbnailVideoPlayer_PropertyChanged;

            DrareRaApp.Model.VideoManager.GetVideoState(key);
        }

        private void ThumbnailVideoPlayer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Once the thumbnail player reports that it has loaded, only the images still missing
            // are requested, and then the thread is woken.
            if (e.PropertyName == "State")
            {
                if (ThumbnailVideoPlayer?.HasLoaded ?? false)
                {
                    if (VideoStartImage == null)
                        loadNewStartThumbnail = true;
                    if (VideoEndImage == null)
                        loadNewEndThumbnail = true;
                    thumbnailThreadWaitEvent.Set();
                }
            }
        }

        /// <summary>
        /// For media chosen in this editor, the start goes to zero and looping is turned off. Items
        /// opened from the service list keep theirs while loadingItemFromServiceList is true. The
        /// end time is not touched here.
        /// </summary>
        private void setVideoStartAndEndTimesBeforeVideoLoad()
        {
            if (!loadingItemFromServiceList)
            {
                VideoItemToDisplay.StartTime = TimeSpan.Zero;
                VideoLoop = false;
            }
        }

        /// <summary>
        /// Unhooks the thumbnail handler before dropping the player, so a late state change cannot
        /// queue thumbnails. Setting PreviewVideoPlayer to null runs its setter, which unhooks the
        /// colour handler and disables the player commands.
        /// </summary>
        private void unloadVideo()
        {
            if (ThumbnailVideoPlayer != null)
                ThumbnailVideoPlayer.PropertyChanged -= ThumbnailVideoPlayer_PropertyChanged;
            ThumbnailVideoPlayer = null;
            PreviewVideoPlayer = null;
            VideoStartImage = null;
            VideoEndImage = null;
        }

        /// <summary>
        /// Raises the preview level to Full for this editor. resetVideoPreviewLevel puts back the
        /// level from settings when another item is selected.
        /// </summary>
        private void enableVideoControlsTemporarily()
        {
            DrareRaApp.Model.DisplaysController.VideoPreviewLevel = VideoPreviewLevels.Full;
        }

        /// <summary>
        /// Static, since it acts only on the shared model. If the controller reports the level
        /// change, DisplaysController_PropertyChanged reloads the video for the restored level.
        /// </summary>
        private static void resetVideoPreviewLevel()
        {
            // We need to reset the video preview level quality after this goes out of focus
            DrareRaApp.Model.DisplaysController.VideoPreviewLevel = DrareRaApp.Model.CurrentSettings.Media.VideoPreviewLevel;
        }

        /// <summary>
        /// Opens preferences on the Performance page. When the dialog call returns, settings are
        /// reloaded and the video is loaded again for whatever preview level now applies.
        /// </summary>
        private void displayPreferences()
        {
            PreferencesWindowViewModel prefVm = new();
            prefVm.SelectPage(PreferencesPageType.Performance);

            ViewModelLocator.DialogService.ShowDialog<PreferencesWindow>(this, prefVm);

            // In case something changed
            DrareRaApp.Model.UpdateSettings();
            OnPropertyChanged("PreviewVideoRequested");
            loadVideo();
        }

        /// <summary>
        /// Before the first write the item gets its own style, so the change does not reach the
        /// shared default style in settings that ItemStyle otherwise returns.
        /// </summary>
        private void giveItemOwnStyle()
        {
            if (ItemToDisplay.Style == null)
                ItemToDisplay.Style = ItemToDisplay.GetType() == typeof(ImageServiceItem) ? new ImageStyle() : new VideoStyle();
        }

        private void rotate()
        {
            giveItemOwnStyle();
            // Steps through 0, 90, 180 and 270 and back to 0, since 270 + 90 = 360 wraps to 0.
            // Margins are recomputed because the rotated image's ratio changes.
            ItemStyle.Rotation = ItemStyle.Rotation + 90 >= 360 ? 0 : ItemStyle.Rotation + 90;
            updateMargins();
            DrareRaApp.Model.RebuildPreview();
        }

        /// <summary>
        /// Pauses the preview player stored under the item's Index and the Preview purpose, if one
        /// is found, then seeks PreviewVideoPlayer to the start.
        /// </summary>
        private void restartVideo()
        {
            DrareRaApp.Model.VideoManager.GetVideoPlayer((VideoItemToDisplay.Index, VideoManager.VideoPurpose.Preview))?.Pause();
            PreviewVideoPlayer.Position = TimeSpan.Zero;
        }

        /// <summary>
        /// Marks the preview's current position as the start time. When the item reports that
        /// change, ItemToDisplay_PropertyChanged refreshes the start thumbnail.
        /// </summary>
        private void videoStartNow()
        {
            if (PreviewVideoPlayer != null)
                VideoItemToDisplay.StartTime = PreviewVideoPlayer.Position;
        }

        private void videoEndNow()
        {
            if (PreviewVideoPlayer != null)
                VideoItemToDisplay.EndTime = PreviewVideoPlayer.Position;
        }

        /// <summary>
        /// Copies clipboard text into URLPath, whose setter loads it; clipboard content that is not
        /// text is ignored.
        /// </summary>
        private void pasteVideoURL()
        {
            var dataPackage = System.Windows.Clipboard.GetDataObject();
            if (dataPackage.GetDataPresent(System.Windows.DataFormats.Text))
                URLPath = (string)dataPackage.GetData(System.Windows.DataFormats.Text);
        }
        #endregion
    }
}
