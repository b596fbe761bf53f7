/*
 * Shows a stack of layer groups, a logo, a state frame, alerts and an optional clock on one WPF
 * surface, driven by messages that Initialise subscribes to. Settings messages go through
 * BeginApplySettings and ApplySettings, which compare the new DisplaySettings with currentSettings
 * and decide which level (background, foreground or both) must be rebuilt. renderLayers then
 * builds each layer with CreateLayerFromSettings, and TransitionDisplay adds the new ListLayers
 * groups to layersGrid, animates the old groups out and the new ones in, and removes the old
 * groups afterwards. currentState and StateVisual are shared by SetDisplayState, TransitionDisplay
 * and drawOverlay, so content that arrives later still honours the Black, Logo or Background
 * state. presentationDisplaySize and marginsTemp are stored so that resizes can apply them again.
 */
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Utilities;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using DisplaySettings = DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ScreenController

{
    /// <summary>
    /// Interaction logic for Display.xaml
    /// </summary>
    public partial class Display : INotifyPropertyChanged, IDisplay
    {
        #region Messenger
        /// <summary>
        /// Initialise registers every handler on whatever messenger this holds at that moment, so a
        /// different messenger has to be assigned before Initialise runs. The default
        /// WeakReferenceMessenger holds recipients weakly, so the registration by itself does not
        /// keep the display alive.
        /// </summary>
        public IMessenger Messenger { get; set; } = WeakReferenceMessenger.Default;
       
        #endregion

        /// <summary>
        /// Holds the last state passed to SetDisplayState, whatever StateVisual is.
        /// TransitionDisplay reads it to set new groups to that state, and drawOverlay reads it to
        /// pick the frame colour. The constructor sets it to Content.
        /// </summary>
        private DisplaySettings.DisplayState currentState;

        /// <summary>
        /// Holds the last settings that ApplySettings finished with. It is what
        /// doWeNeedToRenderBackground and doWeNeedToRenderForeground compare against, and what
        /// RefreshDisplay applies again. It is not updated when the message's type is filtered out
        /// or when ApplySettings throws.
        /// </summary>
        private DisplaySettings.DisplaySettings currentSettings;
        /// <summary>
        /// Holds the current clock overlay so that SetClockOverlaySettings can take it out of
        /// clockOverlayGrid before it adds a replacement. It is null while the clock is disabled.
        /// </summary>
        private DigitalTimeLayer clockOverlay;
        /// <summary>
        /// Holds the display's type, which defaults to Live. Messages are matched against it with
        /// HasFlag, and it also decides how video, stream, PowerPoint and Google Slides layers are
        /// built.
        /// </summary>
        public static readonly DependencyProperty
            TypeProperty = DependencyProperty.Register("Type", typeof (DisplaySettings.DisplayTypes),
                                                       typeof (Display), new PropertyMetadata(DisplaySettings.DisplayTypes.Live));

        /// <summary>
        /// Registered under the name "StateVisual". With Normal, a state change fades the layer
        /// levels and the logo. With Overlay, nothing is faded, and drawOverlay draws a coloured
        /// frame that names the state instead.
        /// </summary>
        public static readonly DependencyProperty
            StateOverlayProperty = DependencyProperty.Register("StateVisual", typeof (DisplaySettings.DisplayStateVisual),
                                                               typeof (Display),
                                                               new PropertyMetadata(
                                                                   DisplaySettings.DisplayStateVisual.Normal));

        /// <summary>
        /// When true, DisplayName gets a suffix and DisplayAlert shows nothing.
        /// </summary>
        public static readonly DependencyProperty
            IsStageDisplayProperty = DependencyProperty.Register("IsStageDisplay", typeof(bool),
                                                               typeof(Display), new PropertyMetadata(false));

        /// <summary>
        /// This and the two properties below have no default value, so they are null until
        /// something assigns them. CreateLayerFromSettings passes them on to, or calls them from,
        /// the video, PowerPoint and Google Slides branches.
        /// </summary>
        public static readonly DependencyProperty
            VideoManagerProperty = DependencyProperty.Register("VideoManager", typeof(VideoManager), typeof(Display));

        public static readonly DependencyProperty
            PowerPointControllerProperty = DependencyProperty.Register("PowerPointController", typeof(PowerpointController), typeof(Display));

        public static readonly DependencyProperty
            GoogleSlidesManagerProperty = DependencyProperty.Register("GoogleSlidesManager", typeof(Managers.GoogleSlides.GoogleSlidesManager), typeof(Display));

        /// <summary>
        /// The constructor sets this to 1280x720, and SetPresentationDisplaySize sets it again.
        /// Every new layer gets a copy, and UpdateCentredImageSizes pushes it to the current
        /// groups.
        /// </summary>
        private Point presentationDisplaySize;

        /// <summary>
        /// The logo fades reuse this one animation and storyboard. The constructor points them at
        /// imgLogoGrid's Opacity, and each call to Begin from fadeInLogo or fadeOutLogo restarts
        /// the animation with the values that were just set.
        /// </summary>
        DoubleAnimation animationLogo = new DoubleAnimation();
        Storyboard storyboardLogo = new Storyboard();
        /// <summary>
        /// Holds margins as percentages of the display's actual size. setMargins turns them into
        /// pixels, so they are kept here to be applied again after each resize.
        /// </summary>
        protected DrareRa.DataStructures.MarginsPercentage marginsTemp;
        /// <summary>
        /// The state frame is inset by MARGIN_SIZE pixels and drawn with a stroke DRAW_WIDTH pixels
        /// wide. DRAW_WIDTH / 2 is integer division, so it is 1.
        /// </summary>
        private const int MARGIN_SIZE = 10;
        private const int DRAW_WIDTH = 3;
        private static Logger logger = LogManager.GetCurrentClassLogger();       

        /// <summary>
        /// Recomputed on every read by scanning layersGrid. While a transition runs there can be
        /// more than one group per level. Each read returns a new list, so callers can remove
        /// groups from the grid while they loop over the result.
        /// </summary>
        private List<ListLayers> allCurrentBackgroundLayers { get { return layersGrid.Children.OfType<ListLayers>().Where(l => l.Level == DrareRa.DataStructures.DisplaySettings.LayerLevel.Background).ToList(); } }
        private List<ListLayers> allCurrentForegroundLayers { get { return layersGrid.Children.OfType<ListLayers>().Where(l => l.Level == DrareRa.DataStructures.DisplaySettings.LayerLevel.Foreground).ToList(); } }
        /// <summary>
        /// Picks the first group of the level in child order, which is the bottom-most one because
        /// later Grid children draw on top. When the grid has no group of that level, it returns a
        /// new group that is not in the grid, so the result is never null.
        /// </summary>
        private ListLayers currentBackgroundLayers { get { return allCurrentBackgroundLayers.FirstOrDefault(l => l.Level == DrareRa.DataStructures.DisplaySettings.LayerLevel.Background) ?? new ListLayers(DrareRa.DataStructures.DisplaySettings.LayerLevel.Background); } }
        private ListLayers currentForegroundLayers { get { return allCurrentForegroundLayers.FirstOrDefault(l => l.Level == DrareRa.DataStructures.DisplaySettings.LayerLevel.Foreground) ?? new ListLayers(DrareRa.DataStructures.DisplaySettings.LayerLevel.Foreground); } }

        /// <summary>
        /// The setter also raises a change for DisplayName, because DisplayName is built from Type.
        /// </summary>
        public DisplaySettings.DisplayTypes Type
        {
            get { return (DisplaySettings.DisplayTypes) GetValue(TypeProperty); }
            set
            {
                SetValue(TypeProperty, value);
                RaisePropertyChanged("DisplayName");
            }
        }

        public DisplaySettings.DisplayStateVisual StateVisual
        {
            get { return (DisplaySettings.DisplayStateVisual) GetValue(StateOverlayProperty); }
            set { SetValue(StateOverlayProperty, value); }
        }

        public bool IsStageDisplay
        {
            get { return (bool)GetValue(IsStageDisplayProperty); }
            set { SetValue(IsStageDisplayProperty, value); RaisePropertyChanged("DisplayName"); }
        }

        /// <summary>
        /// Built from Type and IsStageDisplay. For example, Live as a stage display gives "DrareRa
        /// - Live [Stage Display]".
        /// </summary>
        public String DisplayName
        {
            get { return "DrareRa - "+Type + (IsStageDisplay ? " [Stage Display]" : ""); }
        }

        public VideoManager VideoManager
        {
            get { return (VideoManager)GetValue(VideoManagerProperty); }
            set { SetValue(VideoManagerProperty, value); }
        }

        public PowerpointController PowerPointController
        {
            get { return (PowerpointController)GetValue(PowerPointControllerProperty); }
            set { SetValue(PowerPointControllerProperty, value); }
        }

        public Managers.GoogleSlides.GoogleSlidesManager GoogleSlidesManager
        {
            get { return (Managers.GoogleSlides.GoogleSlidesManager)GetValue(GoogleSlidesManagerProperty); }
            set { SetValue(GoogleSlidesManagerProperty, value); }
        }

        /// <summary>
        /// CreateLayerFromSettings calls this to give each new layer the current size.
        /// </summary>
        public Point GetPresentationDisplaySize()
        {
            return presentationDisplaySize;
        }

        /// <summary>
        /// Only takes the size from the message when both width and height are positive. Otherwise
        /// it falls back to 1280x720, so a message with 0x1080 also gives 1280x720. The new size is
        /// then pushed to the current layer groups at once.
        /// </summary>
        public virtual void SetPresentationDisplaySize(SetPresentationDisplayScreenMessage msg)
        {
            if (msg.ScreenHeight > 0 && msg.ScreenWidth > 0)
            {
                this.presentationDisplaySize = new Point(msg.ScreenWidth, msg.ScreenHeight);
            }
            else
            {
                this.presentationDisplaySize = new Point(1280, 720);
            }
            this.UpdateCentredImageSizes();
        }

        /// <summary>
        /// A set of display types that may play video. CreateLayerFromSettings checks it with
        /// HasFlag(Type), and SetVideoPreviewLevel changes it. A change only affects layers built
        /// afterwards.
        /// </summary>
        public DisplaySettings.DisplayTypes VideoPreviewLevel { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// InitializeComponent has to run first, because the named elements used below come from
        /// it. Storyboard.SetTargetName uses imgLogoGrid's name, and Begin(this) looks that name up
        /// in this element's scope. One empty group per level is added, so the level lookups and
        /// the InBehind insert always find a group. The ApplySettings call is not awaited.
        /// marginsTemp must be set before the first render size change, because setMargins reads
        /// it. The final call shows both levels at once and clears the overlay.
        /// </summary>
        public Display()
        {
            InitializeComponent();
            
            presentationDisplaySize = new Point(1280, 720);
            Storyboard.SetTargetName(animationLogo, imgLogoGrid.Name);
            Storyboard.SetTargetProperty(animationLogo, new PropertyPath(UIElement.OpacityProperty));
            storyboardLogo.Children.Add(animationLogo);

            currentSettings = new DisplaySettings.DisplaySettings();
            layersGrid.Children.Add(new ListLayers(DisplaySettings.LayerLevel.Background));
            layersGrid.Children.Add(new ListLayers(DisplaySettings.LayerLevel.Foreground));
            ApplySettings(new ApplySettingsMessage(Type, new DisplaySettings.DisplaySettings(), TransitionDescription.NoTransition, 0));            

            marginsTemp = new MarginsPercentage(0);
            SetDisplayState(new SetDisplayStateMessage(DisplaySettings.DisplayState.Content, 0));
            
        }
        /// <summary>
        /// Must be called once after construction, or the display will not react to messages.
        /// CommunityToolkit's messengers throw if the same recipient registers twice for one
        /// message type. Settings messages go to BeginApplySettings, not to ApplySettings directly,
        /// so that the sender gets a reply.
        /// </summary>
        public virtual void Initialise()
        {
            Messenger.Register<SetLogoMessage>(this, (sender, msg) => SetLogo(msg));
            Messenger.Register<SetMarginsMessage>(this, (sender, msg) => SetMargins(msg));
            Messenger.Register<SetDisplayStateMessage>(this, (sender, msg) => SetDisplayState(msg));
            Messenger.Register<ApplySettingsMessage>(this, (sender, msg) => BeginApplySettings(msg));
            Messenger.Register<SetPresentationDisplayScreenMessage>(this, (sender, msg) => SetPresentationDisplaySize(msg));
            Messenger.Register<DisplayAlertMessage>(this, (sender, msg) => DisplayAlert(msg));
            Messenger.Register<HideAllAlertsMessage>(this, (sender, msg) => HideAllAlertBars(msg));
            Messenger.Register<RefreshDisplayMessage>(this, (sender, msg) => RefreshDisplay(msg));
            Messenger.Register<SetVideoPreviewLevelMessage>(this, (sender, msg) => SetVideoPreviewLevel(msg));
            Messenger.Register<SetClockOverlaySettingsMessage>(this, (sender, msg) => SetClockOverlaySettings(msg));
        }

        /// <summary>
        /// Replies right away with this display's Type and an event that is not yet signalled. The
        /// event is set once ApplySettings' task finishes, so the sender can wait for every display
        /// to finish. ApplySettings catches its own exceptions, so the event is also set after a
        /// failure. The reply is also sent when ApplySettings ignores the message because of its
        /// type.
        /// </summary>
        public void BeginApplySettings(ApplySettingsMessage msg)
        {
            System.Threading.ManualResetEvent settingsApplied = new System.Threading.ManualResetEvent(false);
            ApplySettings(msg).ContinueWith(_ => settingsApplied.Set());
            msg.Reply(new ApplySettingsResponse(Type, settingsApplied));
        }

        /// <summary>
        /// Only acts on a message whose Type contains this display's Type, so one message with
        /// several types can reach several displays. The layers are sorted by depth first, so that
        /// the index-by-index comparisons below line up. If a PowerPoint presentation already on
        /// screen matches, its settings are updated and nothing else happens. Otherwise, videos at
        /// the same position are adjusted in place, the levels that need a rebuild are chosen, and
        /// they are rendered with the message's transition.
        /// </summary>
        public virtual async Task ApplySettings(ApplySettingsMessage msg)
        {
            try
            {
                if (!msg.Type.HasFlag(Type)) { return; }

                msg.DisplaySettings.SortLayersByDepth();
                List<LayerSettings> newlyUpdatedFGLayerSettings = msg.DisplaySettings.ForegroundLayers;
                List<LayerSettings> newlyUpdatedBGLayerSettings = msg.DisplaySettings.BackgroundLayers;

                // In this shortcut only the PowerPoint layer is updated, and the background checks
                // are skipped too. It still stores the message's settings as current, so later
                // comparisons start from them.
                Tuple<PowerPointLayer, PowerPointLayerSettings> sameLayers = getLayersReferencingTheSamePowerPoint(currentForegroundLayers?.Layers, newlyUpdatedFGLayerSettings);

                if (sameLayers != null)
                {
                    sameLayers.Item1.SetNewSettings(sameLayers.Item2);
                    currentSettings = msg.DisplaySettings;
                    return; //Don't need to render or change foreground layers, as updating the powerpoint layer is enough!
                }

                // Changes the message's transition object before renderLayers reads it further
                // down.
                if (msg.DisplaySettings.ContainsPowerPointLayers())
                {
                    msg.Transition.MakeMePowerPointCompatible();
                }

                // Walks the current foreground layers index by index next to the new settings.
                // When both sides at one index are videos with the same VideoLocation, the running
                // video gets the new brightness, contrast and saturation without being recreated,
                // and that index is recorded. Example: current [Text, Video a.mp4] and new [Text,
                // Video a.mp4 with more brightness] records only index 1.
                List<VideoLayerSettings> preExistingVideoLayers = new List<VideoLayerSettings>();
                for (int layerIdx = 0; layerIdx < currentForegroundLayers?.LayerSettings.Count; layerIdx++)
                {
                    if (newlyUpdatedFGLayerSettings.Count > layerIdx && newlyUpdatedFGLayerSettings[layerIdx] is VideoLayerSettings)
                    {
                        VideoLayer currentVideoLayer = currentForegroundLayers.Layers[layerIdx] as VideoLayer;
                        VideoLayerSettings currentVideoLayerSettings = currentVideoLayer?.Settings as VideoLayerSettings;
                        VideoLayerSettings newVideoLayerSettings = newlyUpdatedFGLayerSettings[layerIdx] as VideoLayerSettings;

                        if (currentVideoLayerSettings is VideoLayerSettings && newVideoLayerSettings is VideoLayerSettings &&
                            currentVideoLayerSettings.VideoDisplayArgs.VideoLocation == newVideoLayerSettings.VideoDisplayArgs.VideoLocation)
                        {
                            currentVideoLayer?.UpdateColourAdjustment(
                                newVideoLayerSettings.VideoDisplayArgs.Brightness,
                                newVideoLayerSettings.VideoDisplayArgs.Contrast,
                                newVideoLayerSettings.VideoDisplayArgs.Saturation);

                            preExistingVideoLayers.Add(currentVideoLayerSettings);
                        }
                    }
                }

                List<LayerSettings> layersSettingsToTransitionIn = null;
                List<LayerSettings> layersSettingsToTransitionOut = null;

                // When this returns false, the foreground is not rebuilt, so the playing videos
                // adjusted above keep running.
                if (doWeNeedToRenderForeground(msg, preExistingVideoLayers)) //renders foreground
                {
                    layersSettingsToTransitionIn = new List<LayerSettings>(newlyUpdatedFGLayerSettings);
                }

                if (doWeNeedToRenderBackground(msg)) //renders background
                {
                    // This list carries the new background settings. It is passed as renderLayers'
                    // background argument.
                    layersSettingsToTransitionOut = new List<LayerSettings>(newlyUpdatedBGLayerSettings);
                }

                // currentSettings is only replaced after every transition has finished. If
                // anything throws before that point, the previous settings stay current.
                await renderLayers(msg, layersSettingsToTransitionIn, layersSettingsToTransitionOut);

                currentSettings = msg.DisplaySettings;
            }
            catch (Exception ex)
            {
                // Every exception is logged as a warning and swallowed, so the task finishes
                // normally and BeginApplySettings still sets its event.
                logger.Warn(ex);
            }
        }

        /// <summary>
        /// A null list leaves that level as it is, and two null lists do nothing. An empty list
        /// still builds an empty group, which transitions in and replaces the old content with
        /// nothing. Layers are added in the order of the list, which ApplySettings sorted by depth.
        /// An exception from CreateLayerFromSettings comes out before anything has been added to
        /// the grid.
        /// </summary>
        private async Task renderLayers(ApplySettingsMessage msg, List<LayerSettings> foregroundLayerSettings, List<LayerSettings> backgroundLayerSettings)
        {
            if (foregroundLayerSettings == null && backgroundLayerSettings == null) { return; }

            ListLayers foregroundLayers = null;
            
            if (foregroundLayerSettings != null)
            {
                foregroundLayers = new ListLayers(LayerLevel.Foreground);
                foreach (LayerSettings layerSettings in foregroundLayerSettings)
                {
                    foregroundLayers?.AddLayer(CreateLayerFromSettings(layerSettings));
                }
            }

            ListLayers backgroundLayers = null;

            if (backgroundLayerSettings != null)
            {
                backgroundLayers = new ListLayers(LayerLevel.Background);
                foreach (LayerSettings layerSettings in backgroundLayerSettings)
                {
                    backgroundLayers?.AddLayer(CreateLayerFromSettings(layerSettings));
                }
            }

            await TransitionDisplay(backgroundLayers, foregroundLayers, msg.Transition, msg.TransitionDuration);
        }

        /// <summary>
        /// Chooses the layer class from the Type tag of the settings and casts the settings to the
        /// matching class. Settings whose tag does not match their class throw InvalidCastException
        /// here. Several types depend on the display's Type: they either play live content or show
        /// a still image made from the same settings. Every result gets the current presentation
        /// size before it is returned.
        /// </summary>
        private Layer CreateLayerFromSettings(LayerSettings layerSettings)
        {
            Layer layer;

            switch (layerSettings.Type)
            {
                case LayerType.Text:
                    layer = new TextLayer((TextLayerSettings)layerSettings);
                    break;
                case LayerType.RichText:
                    layer = new RichTextLayer((RichTextLayerSettings)layerSettings);
                    break;
                case LayerType.BibleText:
                    layer = new BibleTextLayer((BibleTextLayerSettings)layerSettings);
                    break;
                case LayerType.Time:
                    TimeLayerSettings timeLayerSettings = (TimeLayerSettings)layerSettings;
                    // The clock face chooses between the analogue and the digital class. Both are
                    // built from the same settings object.
                    if (timeLayerSettings.ClockFaceType == DisplaySettings.ClockFaceType.Analog)
                    {
                        layer = new AnalogTimeLayer((TimeLayerSettings)layerSettings);
                    }
                    else
                    {
                        layer = new DigitalTimeLayer((TimeLayerSettings)layerSettings);
                    }                    
                    break;
                case LayerType.Video:
                    // Presentation displays always get a full video, and a Live display gets one
                    // when VideoPreviewLevel includes Live. Any other type that VideoPreviewLevel
                    // includes gets a copy with the volume muted. Every other case shows a
                    // thumbnail only. Example: with VideoPreviewLevel = Live, a Preview display
                    // shows a thumbnail. A Live display never takes the muted branch, because its
                    // own flag already matched the first test.
                    VideoLayerSettings videoSettings = (VideoLayerSettings)layerSettings;

                    //load full video that can buffer
                    if (Type == DisplayTypes.Presentation || (Type == DisplayTypes.Live && VideoPreviewLevel.HasFlag(Type)))
                    {
                        layer = new VideoLayer(videoSettings, Type, VideoManager);
                    }
                    //load full video, but only play video frame data and do not play audio
                    else if (VideoPreviewLevel.HasFlag(Type))
                    {
                        layer = new VideoLayer(createPreviewVideoVideoLayerSettings(videoSettings), Type, VideoManager);
                    }
                    //only load thumbnails
                    else
                    {
                        layer = createVideoThumbnailLayer(videoSettings);
                    }

                    break;
                case LayerType.VideoStream:
                    VideoStreamLayerSettings videoStreamSettings = (VideoStreamLayerSettings)layerSettings;
                    // A stream plays live only on Presentation displays or on types that
                    // VideoPreviewLevel includes. On every other type it is replaced by the
                    // bundled stream.png picture, which keeps the stream layer's border,
                    // background, depth, level, margin, fill, opacity and visibility.
                    if(Type == DisplayTypes.Presentation || VideoPreviewLevel.HasFlag(Type))
                    {
                        layer = new VideoStreamLayer(videoStreamSettings, Type);
                    } else
                    {
                        layer = new ImageLayer(new ImageLayerSettings
                        {
                            BorderColor = videoStreamSettings.BorderColor,
                            BorderWidth = videoStreamSettings.BorderWidth,
                            BackgroundColor = videoStreamSettings.BackgroundColor,
                            Depth = videoStreamSettings.Depth,
                            Level = videoStreamSettings.Level,
                            Margin = videoStreamSettings.Margin,
                            FillType = videoStreamSettings.FillType,
                            Opacity = videoStreamSettings.Opacity,
                            Visible = videoStreamSettings.Visible
                        }, new BitmapImage(new Uri($"pack://application:,,,/DrareRa.ScreenController;component/Images/stream.png"))
                        );
                    }
                    break;
                case LayerType.Image:
                    layer = new ImageLayer((ImageLayerSettings)layerSettings);
                    break;
                case LayerType.Gradient:
                    layer = new GradientLayer((GradientLayerSettings)layerSettings);
                    break;
                case LayerType.Slide:
                    PowerPointLayerSettings ppSettings = (PowerPointLayerSettings)layerSettings;
                    // The result is null when this display is not hosted in a PresentationWindow.
                    // In that case the static image branch is used even for Presentation displays.
                    PresentationWindow window = Window.GetWindow(this) as PresentationWindow;

                    //In presentation mode powerpoint layers are rendered to parent windows so that PowerPoint performance is not impacted by rendering and vice-versa. Other Display types will simply render a static image of the current PowerPoint slide.
                    if (Type == DisplayTypes.Presentation && window != null)
                    {
                        // The slide layer gets the rear window's handle and the handle of this
                        // element's own Win32 host. The display has to be connected to a
                        // presentation source, or the cast gives null. Both backgrounds are made
                        // transparent so that the slide behind can show through. Nothing in this
                        // file sets them back later.
                        layer = new PowerPointLayer(ppSettings, PowerPointController, window.RearWindow.GetHandle(), ((HwndSource)PresentationSource.FromVisual(this)).Handle);
                        this.Background = new SolidColorBrush(Colors.Transparent);
                        this.MainGrid.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    else
                    {
                        // Other displays get a bitmap of the slide at its current step, drawn from
                        // the thumbnail path. Only the appearance fields listed below are copied
                        // into the image settings.
                        BitmapImage img = PowerPointController.DrawOnStep(ppSettings.ThumbnailPath, ppSettings.Step);
                        ImageLayerSettings imageLayerSettings = new ImageLayerSettings
                        {
                            Margin = ppSettings.Margin,
                            BorderColor = ppSettings.BorderColor,
                            BorderWidth = ppSettings.BorderWidth,
                            BackgroundColor = ppSettings.BackgroundColor,
                            Depth = ppSettings.Depth,
                            Level = ppSettings.Level,
                            Opacity = ppSettings.Opacity,
                            Visible = ppSettings.Visible
                        };

                        layer = new ImageLayer(imageLayerSettings, img);
                    }
                    break;
                case LayerType.Webpage:
                    WebpageLayerSettings webSettings = (WebpageLayerSettings)layerSettings;
                    // The layer paints whatever visual the settings' BrowserBrush already holds.
                    // No browser is created here.
                    layer = new VisualBrushLayer(webSettings, webSettings.BrowserBrush);
                    break;
                case LayerType.GoogleSlide:
                    // Preview displays show the sub-slide's stored preview image with default
                    // image settings. Other displays look the presentation up by id and paint its
                    // Display visual, or an empty VisualBrush when the lookup gives null. Only
                    // Presentation displays move the presentation. They call GoToSlide when the
                    // slide index differs or the sub-slide index is 0, and then always call
                    // GoToSubSlide. Example: the presentation is on slide 3 and the target is
                    // slide 3, sub-slide 2, so only GoToSubSlide(2) runs.
                    GoogleSlideLayerSettings googleSlidesSettings = (GoogleSlideLayerSettings)layerSettings;
                    // Preview displays use the slide's preview image only.
                    if (Type == DisplayTypes.Preview)
                    {
                        layer = new ImageLayer(new ImageLayerSettings(), googleSlidesSettings.SubSlide.PreviewImage);
                    }
                    else
                    {
                        var presentation = GoogleSlidesManager.GetPresentation(googleSlidesSettings.SubSlide.PresentationId);
                        if (Type == DisplayTypes.Presentation)
                        {
                            if (presentation?.CurrentSlideIndex != googleSlidesSettings.SubSlide.SlideIndex || googleSlidesSettings.SubSlide.SubSlideIndex == 0)
                            {
                                presentation?.GoToSlide(googleSlidesSettings.SubSlide.SlideIndex, googleSlidesSettings.SubSlide.SlideId);
                            }
                            presentation?.GoToSubSlide(googleSlidesSettings.SubSlide.SubSlideIndex);
                        }
                        layer = new VisualBrushLayer(new ImageLayerSettings(), presentation?.Display ?? new System.Windows.Media.VisualBrush());
                    }
                    break;
                default:
                    // ApplySettings catches this and logs it, and no layers change for that
                    // message.
                    throw new NotSupportedException($"Layer type {layerSettings.Type} is not supported");
            }
            layer.PresentationDisplaySize = GetPresentationDisplaySize();

            return layer;
        }

        /// <summary>
        /// Shows a cached still image for the video's location. The image settings copy the video's
        /// appearance, size and name, so the thumbnail takes the same place as the video would.
        /// </summary>
        private static Layer createVideoThumbnailLayer(VideoLayerSettings videoSettings)
        {
            ImageLayerSettings settings = new ImageLayerSettings
            {
                FillType = videoSettings.FillType,
                Level = videoSettings.Level,
                Depth = videoSettings.Depth,
                BackgroundColor = videoSettings.BackgroundColor,
                Visible = videoSettings.Visible,
                BorderColor = videoSettings.BorderColor,
                BorderWidth = videoSettings.BorderWidth,
                Height = videoSettings.Height,
                Margin = videoSettings.Margin,
                Name = videoSettings.Name,
                Opacity = videoSettings.Opacity,
                ShowWithOtherLayer = videoSettings.ShowWithOtherLayer,
                Width = videoSettings.Width
            };

            return new ImageLayer(settings, ImageCache.GetBitmapImage(videoSettings.VideoDisplayArgs.VideoLocation));
        }

        /// <summary>
        /// Plays the same video with the clone's volume set to 0, so preview displays show moving
        /// frames without sound.
        /// </summary>
        private VideoLayerSettings createPreviewVideoVideoLayerSettings(VideoLayerSettings videoSettings)
        {
            VideoLayerSettings previewVideoSettings = (VideoLayerSettings)videoSettings.Clone();
            previewVideoSettings.VideoDisplayArgs.Volume = 0;

            return previewVideoSettings;
        }

        /// <summary>
        /// The background is rebuilt when its layer list differs from the current one, element by
        /// element under Equals. It is also rebuilt when either background transition moves the
        /// content. So an unchanged background stays still under a fade or a wipe, but a new copy
        /// is built when a fly, zoom or flip is used. Example: identical backgrounds with
        /// TransitionInBack = FlyLeft gives true.
        /// </summary>
        private bool doWeNeedToRenderBackground(ApplySettingsMessage msg)
        {
            if (!currentSettings.BackgroundLayers.SequenceEqual(msg.DisplaySettings.BackgroundLayers))
            {
                return true;
            }

            if (doesTransitionInvolveMovement(msg.Transition.TransitionInBack) || doesTransitionInvolveMovement(msg.Transition.TransitionOutBack))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when at least one video was matched in place and the video locations
        /// in the current foreground, in order, equal the matched list. Example: the current
        /// foreground has videos [a, b] and only a was matched, so the sequences differ and the
        /// foreground is rebuilt.
        /// </summary>
        private bool doWeNeedToRenderForeground(ApplySettingsMessage msg, List<VideoLayerSettings> preExistingVideoLayers)
        {
            return !(preExistingVideoLayers.Count > 0 && currentSettings.ForegroundLayers.OfType<VideoLayerSettings>().Select(l => l.VideoDisplayArgs.VideoLocation).SequenceEqual(preExistingVideoLayers.Select(l => l.VideoDisplayArgs.VideoLocation)));
        }

        /// <summary>
        /// None, Fade, the splits and the wipes count as no movement. The flies, and every other
        /// value through default (including the zooms and flips), count as movement.
        /// </summary>
        private static bool doesTransitionInvolveMovement(TransitionType transitionType)
        {
            switch (transitionType)
            {
                case TransitionType.None:
                case TransitionType.Fade:            
                case TransitionType.SplitHorizIn:
                case TransitionType.SplitHorizOut:
                case TransitionType.SplitVertIn:
                case TransitionType.SplitVertOut:
                case TransitionType.WipeDown:
                case TransitionType.WipeDownLeft:
                case TransitionType.WipeDownRight:
                case TransitionType.WipeLeft:
                case TransitionType.WipeRight:
                case TransitionType.WipeUp:
                case TransitionType.WipeUpLeft:
                case TransitionType.WipeUpRight:
                    return false;
                case TransitionType.FlyDown:
                case TransitionType.FlyDownLeft:
                case TransitionType.FlyDownRight:
                case TransitionType.FlyLeft:
                case TransitionType.FlyRight:
                case TransitionType.FlyUp:
                case TransitionType.FlyUpLeft:
                case TransitionType.FlyUpRight:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only the first PowerPoint settings entry is checked, because the outer loop breaks after
        /// one pass. Among the current PowerPoint layers, the last one that reports the same
        /// presentation wins. Returns null when either side has no PowerPoint entries or nothing
        /// matches.
        /// </summary>
        private Tuple<PowerPointLayer, PowerPointLayerSettings> getLayersReferencingTheSamePowerPoint(List<Layer> layers, List<LayerSettings> layerSettings)
        {
            Tuple<PowerPointLayer, PowerPointLayerSettings> sameLayers = null;

            List<PowerPointLayer> powerPointLayers = getPowerPointLayers(layers);
            List<PowerPointLayerSettings> powerPointLayerSettings = getPowerPointLayerSettings(layerSettings);

            foreach (PowerPointLayerSettings ppLayerSettings in powerPointLayerSettings)
            {
                foreach (PowerPointLayer ppLayer in powerPointLayers)
                {
                    if (ppLayer.IsThisTheSamePresentationAsMine(ppLayerSettings))
                    {
                        sameLayers = new Tuple<PowerPointLayer, PowerPointLayerSettings>(ppLayer, ppLayerSettings);
                    }
                }
                break;
            }
            return sameLayers;
        }

        /// <summary>
        /// Selects by the Slide tag, then casts. A Slide-tagged entry of another class would throw
        /// InvalidCastException. A null list gives an empty result.
        /// </summary>
        private static List<PowerPointLayerSettings> getPowerPointLayerSettings(List<LayerSettings> layerSettings)
        {
            List<PowerPointLayerSettings> powerPointLayerSettings = new List<PowerPointLayerSettings>();
            if (layerSettings != null)
            {
                powerPointLayerSettings = layerSettings.FindAll(layer => layer.Type == LayerType.Slide).Cast<PowerPointLayerSettings>().ToList();
            }
            return powerPointLayerSettings;
        }

        /// <summary>
        /// Compares the exact runtime type, so classes derived from PowerPointLayer are not picked
        /// up. A null list gives an empty result.
        /// </summary>
        private static List<PowerPointLayer> getPowerPointLayers(List<Layer> layers)
        {
            List<PowerPointLayer> powerPointLayers = new List<PowerPointLayer>();
            if(layers != null)
            {
                powerPointLayers = layers.FindAll(layer => layer.GetType() == typeof(PowerPointLayer)).Cast<PowerPointLayer>().ToList();
            }
            return powerPointLayers;
        }

        /// <summary>
        /// A null group leaves its level alone, and a null transition is treated as NoTransition.
        /// The new groups start hidden and are placed in front of, or behind, the current ones.
        /// Every old group of a level being replaced transitions out, while the new group
        /// transitions in. The new groups are set to the display state at once. Once all
        /// transitions finish, the old groups are removed from the grid.
        /// </summary>
        public async Task TransitionDisplay(ListLayers newBackgroundLayers, ListLayers newForegroundLayers, TransitionDescription transitionSettings, double duration)
        {
            if (transitionSettings == null) transitionSettings = TransitionDescription.NoTransition;

            // When all four parts are None (a cut), the duration is forced to 0 so no delay is computed
            // from it.
            if (transitionSettings.TransitionInBack == TransitionType.None && transitionSettings.TransitionInFore == TransitionType.None && transitionSettings.TransitionOutBack == TransitionType.None && transitionSettings.TransitionOutFore == TransitionType.None)
            {
                duration = 0;
            }

            // These snapshots are taken before the new groups are added, so the new groups are
            // never transitioned out or removed below. Any earlier group of a level that is still
            // in the grid is included and removed as well.
            List<ListLayers> oldForegoundLayers = allCurrentForegroundLayers;
            List<ListLayers> oldBackgroundLayers = allCurrentBackgroundLayers;
            bool shouldTransitionBackground = newBackgroundLayers != null;

            if (shouldTransitionBackground)
            {
                // Hidden before it joins the grid, so it does not appear at full opacity before
                // its transition starts.
                newBackgroundLayers.ContentOpacity = 0;
                if (transitionSettings.InBehind)
                {
                    // InBehind puts the new group at the position of the bottom-most current group
                    // of its level, so it draws behind the old content. Without InBehind it is
                    // added last and draws on top.
                    layersGrid.Children.Insert(layersGrid.Children.IndexOf(currentBackgroundLayers), newBackgroundLayers);
                }
                else
                {
                    layersGrid.Children.Add(newBackgroundLayers);
                }
            }

            bool shouldTransitionForeground = newForegroundLayers != null;

            if (shouldTransitionForeground)
            {
                newForegroundLayers.ContentOpacity = 0;
                if (transitionSettings.InBehind)
                {
                    layersGrid.Children.Insert(layersGrid.Children.IndexOf(currentForegroundLayers), newForegroundLayers);
                }
                else
                {
                    layersGrid.Children.Add(newForegroundLayers);
                }
            }

            // Both levels share the same in and out timing, derived from the one total duration.
            // With a cut, duration is already 0 here.
            double inDuration = transitionSettings.GetTransitionInDuration(duration);
            double outDuration = transitionSettings.GetTransitionOutDuration(duration);
            double inDelay = transitionSettings.GetTransitionInDelay(duration);
            double outDelay = transitionSettings.GetTransitionOutDelay(duration);

            List<Task> allTransitions = new List<Task>();

            if (shouldTransitionBackground)
            {
                foreach (ListLayers oldLayers in oldBackgroundLayers)
                {
                    Task t = TransitionOut(oldLayers, transitionSettings.TransitionOutBack, outDuration, outDelay);
                    allTransitions.Add(t);
                }

                Task t2 = TransitionIn(newBackgroundLayers, transitionSettings.TransitionInBack, inDuration, inDelay);
                allTransitions.Add(t2);
            }


            if (shouldTransitionForeground)
            {
                foreach (ListLayers oldLayers in oldForegoundLayers)
                {
                    Task t = TransitionOut(oldLayers, transitionSettings.TransitionOutFore, outDuration, outDelay);
                    allTransitions.Add(t);
                }

                Task t2 = TransitionIn(newForegroundLayers, transitionSettings.TransitionInFore, inDuration, inDelay);

                allTransitions.Add(t2);
            }

            // The new layers are set to the current Black, Logo, Background or Content state at once.
            // Without this, a change made while blacked out would show new content.
            if (StateVisual == DisplaySettings.DisplayStateVisual.Normal)
            {
                if (currentState == DisplaySettings.DisplayState.Content)
                {
                    // These calls match what SetDisplayState does through FadeInLevel and
                    // FadeOutLevel, with zero duration. In Content, both levels are visible. In
                    // Background, the background is shown and the foreground hidden. In Black and
                    // Logo, both are hidden. The Other calls set the second visibility that
                    // FadeInLevel and FadeOutLevel give to groups of the other level.
                    newBackgroundLayers?.FadeIn(0, 0);
                    newBackgroundLayers?.FadeInOther(0, 0);
                    newForegroundLayers?.FadeIn(0, 0);
                    newForegroundLayers?.FadeInOther(0, 0);
                }
                else if (currentState == DisplaySettings.DisplayState.Background)
                {
                    newBackgroundLayers?.FadeIn(0, 0);
                    newBackgroundLayers?.FadeOutOther(0, 0);
                    newForegroundLayers?.FadeOut(0, 0);
                    newForegroundLayers?.FadeInOther(0, 0);
                }
                else
                {
                    newBackgroundLayers?.FadeOut(0, 0);
                    newBackgroundLayers?.FadeOutOther(0, 0);
                    newForegroundLayers?.FadeOut(0, 0);
                    newForegroundLayers?.FadeOutOther(0, 0);
                }
            }

            // Old groups are only removed after every task, in and out, has finished, so old
            // content stays on screen until the new content is fully in.
            await Task.WhenAll(allTransitions);

            if (shouldTransitionForeground)
            {
                foreach (ListLayers oldLayers in oldForegoundLayers)
                {
                    layersGrid.Children.Remove(oldLayers);
                }
            }

            if (shouldTransitionBackground)
            {
                foreach (ListLayers oldLayers in oldBackgroundLayers)
                {
                    layersGrid.Children.Remove(oldLayers);
                }
            }
        }

        /// <summary>
        /// Each Setup call is made after NewTransition and before RunTransition, the same order
        /// TransitionIn uses. Flies move from the centre to an edge or corner, flips and wipes pass
        /// false to mean outgoing, and zooms fade while scaling from 1 to 2 or from 1 to 0.
        /// </summary>
        private async Task TransitionOut(ListLayers layers, TransitionType type, double duration, double delay)
        {
            layers.NewTransition();

            switch (type)
            {
                case TransitionType.None:
                    // For None (a cut), old content stays fully visible and then disappears instantly at
                    // duration + delay. Example: 1s with 0.5s delay gives a jump at 1.5s.
                    layers.SetupFadeOutContent(0, duration + delay);
                    break;
                case TransitionType.Fade:
                    layers.SetupFadeOutContent(duration, delay);
                    break;
                case TransitionType.FlyDown:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.Bottom, duration, delay);
                    break;
                case TransitionType.FlyLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.Left, duration, delay);
                    break;
                case TransitionType.FlyRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.Right, duration, delay);
                    break;
                case TransitionType.FlyUp:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.Top, duration, delay);
                    break;
                case TransitionType.ZoomIn:
                    layers.SetupFadeOutContent(duration, delay);
                    layers.SetupZoomContent(1, 2, duration, delay);
                    break;
                case TransitionType.ZoomOut:
                    layers.SetupFadeOutContent(duration, delay);
                    layers.SetupZoomContent(1, 0, duration, delay);
                    break;
                case TransitionType.FlipLeft:
                    layers.SetupFlipContent(false, ListLayers.FlipDirection.Left, duration, delay);
                    break;
                case TransitionType.FlipRight:
                    layers.SetupFlipContent(false, ListLayers.FlipDirection.Right, duration, delay);
                    break;
                case TransitionType.FlipUp:
                    layers.SetupFlipContent(false, ListLayers.FlipDirection.Up, duration, delay);
                    break;
                case TransitionType.FlipDown:
                    layers.SetupFlipContent(false, ListLayers.FlipDirection.Down, duration, delay);
                    break;
                case TransitionType.FlyDownLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.BottomLeft, duration, delay);
                    break;
                case TransitionType.FlyDownRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.BottomRight, duration, delay);
                    break;
                case TransitionType.FlyUpLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.TopLeft, duration, delay);
                    break;
                case TransitionType.FlyUpRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Center, ListLayers.FlyLocation.TopRight, duration, delay);
                    break;
                case TransitionType.WipeDown:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Down, false, duration, delay);
                    break;
                case TransitionType.WipeLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Left, false, duration, delay);
                    break;
                case TransitionType.WipeRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Right, false, duration, delay);
                    break;
                case TransitionType.WipeUp:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Up, false, duration, delay);
                    break;
                case TransitionType.WipeDownLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.DownLeft, false, duration, delay);
                    break;
                case TransitionType.WipeDownRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.DownRight, false, duration, delay);
                    break;
                case TransitionType.WipeUpLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.UpLeft, false, duration, delay);
                    break;
                case TransitionType.WipeUpRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.UpRight, false, duration, delay);
                    break;
                case TransitionType.SplitHorizIn:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitHorizIn, false, duration, delay);
                    break;
                case TransitionType.SplitHorizOut:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitHorizOut, false, duration, delay);
                    break;
                case TransitionType.SplitVertIn:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitVertIn, false, duration, delay);
                    break;
                case TransitionType.SplitVertOut:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitVertOut, false, duration, delay);
                    break;
            }            
            
            // On Live displays, each layer of an outgoing foreground group also fades out on its
            // own with the same timing. Background groups and other display types only run the
            // group transition.
            List<Task> allForegroundLayerTransitions = new List<Task>();

            //Live displays also fade each foreground layer on its own
            if (Type == DisplayTypes.Live && layers.Level == LayerLevel.Foreground)
            {
                foreach (Layer ff in layers.Layers)
                {
                    Task layerFade = ff.FadeOutAsync(duration, delay);
                    allForegroundLayerTransitions.Add(layerFade);
                }
            }

            Task task = layers.RunTransition();
            allForegroundLayerTransitions.Add(task);

            await Task.WhenAll(allForegroundLayerTransitions);
        }

        /// <summary>
        /// Mirrors TransitionOut for incoming content. Flies start at the opposite edge or corner
        /// and end at the centre, so FlyLeft enters from the right. Flips and wipes pass true, and
        /// zooms scale from 0 to 1 or from 2 to 1. Cases that do not fade set ContentOpacity back
        /// to 1, because TransitionDisplay set it to 0 and nothing else would make them visible.
        /// </summary>
        private async Task TransitionIn(ListLayers layers, TransitionType type, double duration, double delay)
        {
            layers.NewTransition();

            switch (type)
            {
                case TransitionType.None:
                    // For None (a cut), new content appears instantly once the delay has passed.
                    layers.SetupFadeInContent(0, delay);
                    break;
                case TransitionType.Fade:
                    layers.SetupFadeInContent(duration, delay);
                    break;
                case TransitionType.FlyDown:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Top, ListLayers.FlyLocation.Center, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Right, ListLayers.FlyLocation.Center, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Left, ListLayers.FlyLocation.Center, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyUp:
                    layers.SetupFlyContent(ListLayers.FlyLocation.Bottom, ListLayers.FlyLocation.Center, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.ZoomIn:
                    layers.SetupFadeInContent(duration, delay);
                    layers.SetupZoomContent(0, 1, duration, delay);
                    break;
                case TransitionType.ZoomOut:
                    layers.SetupFadeInContent(duration, delay);
                    layers.SetupZoomContent(2, 1, duration, delay);
                    break;                
                case TransitionType.FlipLeft:
                    layers.SetupFlipContent(true, ListLayers.FlipDirection.Left, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlipRight:
                    layers.SetupFlipContent(true, ListLayers.FlipDirection.Right, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlipUp:
                    layers.SetupFlipContent(true, ListLayers.FlipDirection.Up, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlipDown:
                    layers.SetupFlipContent(true, ListLayers.FlipDirection.Down, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyDownLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.TopRight, ListLayers.FlyLocation.Center, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyDownRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.TopLeft, ListLayers.FlyLocation.Center, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyUpLeft:
                    layers.SetupFlyContent(ListLayers.FlyLocation.BottomRight, ListLayers.FlyLocation.Center, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.FlyUpRight:
                    layers.SetupFlyContent(ListLayers.FlyLocation.BottomLeft, ListLayers.FlyLocation.Center, duration, delay); 
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeDown:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Down, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Left, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Right, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeUp:
                    layers.SetupWipeContent(ListLayers.WipeDirection.Up, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeDownLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.DownLeft, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeDownRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.DownRight, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeUpLeft:
                    layers.SetupWipeContent(ListLayers.WipeDirection.UpLeft, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.WipeUpRight:
                    layers.SetupWipeContent(ListLayers.WipeDirection.UpRight, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.SplitHorizIn:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitHorizIn, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.SplitHorizOut:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitHorizOut, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.SplitVertIn:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitVertIn, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
                case TransitionType.SplitVertOut:
                    layers.SetupWipeContent(ListLayers.WipeDirection.SplitVertOut, true, duration, delay);
                    layers.ContentOpacity = 1;
                    break;
            }

            // Unlike TransitionOut, the per-layer fade applies to groups of both levels.
            // Clock-type layers start their timers here on every display type, when their group
            // begins to come in.
            List<Task> fadeLayerInTasks = new List<Task>();

            // On live displays, every incoming layer also fades in on its own with the same
            // timing.
            foreach (Layer layer in layers.Layers)
            {
                //Live displays also fade each layer in on its own
                if (Type == DisplayTypes.Live)
                {
                    Task fadeIn = layer.FadeInAsync(duration, delay);
                    fadeLayerInTasks.Add(fadeIn);
                }

                if (layer is ITimeLayer itl)
                {
                    itl.StartTimer();
                }
            }

            // The task for the group's own transition joins the per-layer fades, so the caller
            // waits for all of them together.
            Task task = layers.RunTransition();
            fadeLayerInTasks.Add(task);

            await Task.WhenAll(fadeLayerInTasks);
        }

        /// <summary>
        /// Stores the state even when StateVisual is Overlay, so later transitions and the overlay
        /// frame use it. With Normal: Black hides both levels and the logo, Logo hides both levels
        /// and fades the logo in, Background shows only the background, and Content shows both.
        /// FadeOutLevel is not awaited, so all fades start together.
        /// </summary>
        public void SetDisplayState(SetDisplayStateMessage msg)
        {
            currentState = msg.State;
            double seconds = msg.Seconds;

            if (StateVisual == DisplaySettings.DisplayStateVisual.Normal)
            {
                switch (currentState)
                {
                    case DisplaySettings.DisplayState.Black:
                        FadeOutLevel(seconds, DisplaySettings.LayerLevel.Background);
                        FadeOutLevel(seconds, DisplaySettings.LayerLevel.Foreground);
                        fadeOutLogo(seconds);
                        break;
                    case DisplaySettings.DisplayState.Logo:
                        UpdateCentredImageSizes();
                        FadeOutLevel(seconds, DisplaySettings.LayerLevel.Background);
                        FadeOutLevel(seconds, DisplaySettings.LayerLevel.Foreground);
                        fadeInLogo(seconds);
                        break;
                    case DisplaySettings.DisplayState.Background:
                        FadeInLevel(seconds, DisplaySettings.LayerLevel.Background);
                        FadeOutLevel(seconds, DisplaySettings.LayerLevel.Foreground);
                        fadeOutLogo(seconds);
                        break;
                    case DisplaySettings.DisplayState.Content:
                        FadeInLevel(seconds, DisplaySettings.LayerLevel.Background);
                        FadeInLevel(seconds, DisplaySettings.LayerLevel.Foreground);
                        fadeOutLogo(seconds);
                        break;
                }
            }
            // The state overlay is redrawn for every state, including Content, which clears it.
            drawOverlay();

        }

        /// <summary>
        /// Casts every child of layersGrid to ListLayers, so the grid must hold only groups. Groups
        /// of the given level fade in, and each VideoLayer in them also fades in on its own without
        /// being awaited. Groups of the other level get FadeInOther.
        /// </summary>
        public void FadeInLevel(double seconds, DisplaySettings.LayerLevel level)
        {
            foreach (ListLayers arr in layersGrid.Children)
            {
                if (arr.Level == level)
                {
                    arr.FadeIn(seconds, 0);
                    foreach (Layer layer in arr.Layers)
                    {
                        if (layer.GetType() == typeof(VideoLayer))
                        {
                            _ = layer.FadeInAsync(seconds, 0);
                        }
                    }
                }
                else
                {
                    arr.FadeInOther(seconds, 0);
                }
            }
        }

        /// <summary>
        /// Every layer in a matching group fades out on its own, not just videos. Because the await
        /// sits inside the loop, groups after a matching one are handled only once that group's
        /// layer fades finish. Groups of the other level get FadeOutOther.
        /// </summary>
        public async Task FadeOutLevel(double seconds, DisplaySettings.LayerLevel level)
        {
            foreach (ListLayers arr in layersGrid.Children)
            {
                if (arr.Level == level)
                {
                    arr.FadeOut(seconds, 0);
                    List<Task> fadeOutTasks = new List<Task>();
                    foreach (Layer layer in arr.Layers)
                    {
                        fadeOutTasks.Add(layer.FadeOutAsync(seconds, 0));
                    }
                    await Task.WhenAll(fadeOutTasks.ToArray());
                }
                else
                {
                    arr.FadeOutOther(seconds, 0);
                }
            }
        }

        /// <summary>
        /// Applies the stored settings again with no transition and without awaiting. The same
        /// comparisons run, so levels judged unchanged are left as they are.
        /// </summary>
        public void RefreshDisplay(RefreshDisplayMessage msg)
        {
            ApplySettings(new ApplySettingsMessage(Type, currentSettings, TransitionDescription.NoTransition, 0));
        }

        /// <summary>
        /// The duration is scaled by how far the opacity still has to go, so a reversal part way
        /// through keeps the same speed. Example: 2 seconds starting at opacity 0.25 runs for 1.5
        /// seconds.
        /// </summary>
        private void fadeInLogo(double seconds)
        {
            animationLogo.Duration = new Duration(TimeSpan.FromSeconds(seconds * (1.0 - imgLogoGrid.Opacity)));
            animationLogo.From = imgLogoGrid.Opacity;
            animationLogo.To = 1;
            animationLogo.EasingFunction = Helper.CubicEase;
            storyboardLogo.Begin(this);
        }

        /// <summary>
        /// The duration is scaled by the current opacity. Example: 2 seconds at opacity 0.25 runs
        /// for 0.5 seconds, and an already hidden logo gets a zero-length animation.
        /// </summary>
        private void fadeOutLogo(double seconds)
        {
            animationLogo.Duration = new Duration(TimeSpan.FromSeconds(seconds * imgLogoGrid.Opacity));
            animationLogo.From = imgLogoGrid.Opacity;
            animationLogo.To = 0;
            animationLogo.EasingFunction = Helper.CubicEase;
            storyboardLogo.Begin(this);
        }

        /// <summary>
        /// Only displays whose Type includes Presentation change their logo. The string "Default"
        /// selects the bundled logo. Any other path is made absolute against the current directory.
        /// If that fails or loading throws, the warning is logged and the bundled logo is used.
        /// </summary>
        public void SetLogo(SetLogoMessage msg)
        {
            if (!Type.HasFlag(DisplaySettings.DisplayTypes.Presentation)) { return; }

            if (msg.FilePath != "Default")
            {
                try
                {
                    setLogo(Path.GetFullPath(msg.FilePath), msg.FillType);
                }
                catch (Exception ex)
                {
                    logger.Warn("Logo could not be loaded", "Exception", ex);
                    setLogo("Default", ImageFillType.ScaleToFit);
                }
            }
            else
            {
                setLogo("Default", ImageFillType.ScaleToFit);
            }
        }

        /// <summary>
        /// Clears the logo grid and then shows an image file, or a muted looping video, when the
        /// path is recognised as one. Anything else, including "Default" and unrecognised files,
        /// ends with the bundled logo.
        /// </summary>
        private void setLogo(string filePath, ImageFillType fillType)
        {
            imgLogoGrid.Children.Clear();

            if (filePath != "Default")
            {
                if (ImageHelper.IsImage(filePath, true, false))
                {
                    ImageLayer layer = new ImageLayer(new ImageLayerSettings(filePath) { FillType = fillType });
                    imgLogoGrid.Children.Add(layer);
                    return;
                }

                if (VideoManager.IsVideo(filePath, true))
                {
                    VideoLayerSettings settings = new VideoLayerSettings(filePath)
                    {
                        Level = LayerLevel.Background,
                        VideoDisplayArgs = new VideoDisplayArgs(filePath)
                        {
                            Loop = true,
                            Volume = 0
                        }
                    };

                    VideoLayer vl = new VideoLayer(settings, Type, VideoManager);

                    imgLogoGrid.Children.Add(vl);
                    return;
                }
            }

            // The bitmap comes from the bundled resource. The path is only placed in the settings.
            ImageLayer logoLayer = new ImageLayer(new ImageLayerSettings(filePath) { FillType = ImageFillType.ScaleToFit }, new BitmapImage(new Uri($"pack://application:,,,/DrareRa.ScreenController;component/Images/drareralogo.jpg")));
            imgLogoGrid.Children.Add(logoLayer);
        }

        /// <summary>
        /// Clears the canvas on every call, and only draws when StateVisual is Overlay. The frame
        /// is inset MARGIN_SIZE pixels and clamped so it never goes negative. Example: 1920 wide
        /// gives a 1900 rectangle at left 10, and 15 wide gives 0. The diagonal runs from (11, 11)
        /// to (width − 11, height − 11). The 300-pixel label sits at top 16, and for 1920 its left
        /// edge is 1920 − 10 − 6 − 300 = 1604.
        /// </summary>
        private void drawOverlay()
        {
            OverlayCanvas.Children.Clear();

            if (StateVisual == DisplaySettings.DisplayStateVisual.Overlay)
            {
                var rect = new System.Windows.Shapes.Rectangle
                {
                    StrokeThickness = DRAW_WIDTH,
                    Width = MathsUtilities.Clamp(
                                    Math.Round(base.ActualWidth - MARGIN_SIZE * 2),
                                    0,
                                    Math.Round(base.ActualWidth)),
                    Height = MathsUtilities.Clamp(
                                    Math.Round(base.ActualHeight - MARGIN_SIZE * 2),
                                    0,
                                    Math.Round(base.ActualHeight))
                };

                var line = new System.Windows.Shapes.Line
                {
                    StrokeThickness = DRAW_WIDTH,
                    X1 = MARGIN_SIZE + DRAW_WIDTH / 2,
                    Y1 = MARGIN_SIZE + DRAW_WIDTH / 2,
                    X2 = base.ActualWidth - MARGIN_SIZE - DRAW_WIDTH / 2,
                    Y2 = base.ActualHeight - MARGIN_SIZE - DRAW_WIDTH / 2,
                };

                var stateText = new TextBlock
                {
                    FontWeight = FontWeights.Bold,
                    FontStyle = FontStyles.Normal,
                    FontSize = 16,
                    Width = 300,
                    TextAlignment = TextAlignment.Right
                };

                Canvas.SetTop(stateText, 16);
                Canvas.SetLeft(rect, MARGIN_SIZE);
                Canvas.SetTop(rect, MARGIN_SIZE);

                switch (currentState)
                {
                    case DisplaySettings.DisplayState.Black:
                        rect.Stroke = Brushes.Red;
                        OverlayCanvas.Children.Add(rect);
            
                        line.Stroke = Brushes.Red;
                        OverlayCanvas.Children.Add(line);
                        
                        stateText.Text = Languages.LangStrings.Word_Black;
                        stateText.Foreground = Brushes.Red;
                        Canvas.SetLeft(stateText, base.ActualWidth - MARGIN_SIZE - DRAW_WIDTH * 2 - stateText.Width); 
                        OverlayCanvas.Children.Add(stateText);
                        break;
                    case DisplaySettings.DisplayState.Logo:
                        rect.Stroke = Brushes.DodgerBlue;
                        OverlayCanvas.Children.Add(rect);
                        
                        line.Stroke = Brushes.DodgerBlue;
                        OverlayCanvas.Children.Add(line);

                        stateText.Text = Languages.LangStrings.Word_Logo;
                        stateText.Foreground = Brushes.DodgerBlue;
                        Canvas.SetLeft(stateText, base.ActualWidth - MARGIN_SIZE - DRAW_WIDTH * 2 - stateText.Width); 
                        OverlayCanvas.Children.Add(stateText);
                        break;
                    case DisplaySettings.DisplayState.Background:                        
                        rect.Stroke = Brushes.LightGray;
                        OverlayCanvas.Children.Add(rect);

                        line.Stroke = Brushes.LightGray;
                        OverlayCanvas.Children.Add(line);

                        stateText.Text = Languages.LangStrings.Word_Background;
                        stateText.Foreground = Brushes.LightGray;
                        Canvas.SetLeft(stateText, base.ActualWidth - MARGIN_SIZE - DRAW_WIDTH * 2 - stateText.Width); 
                        OverlayCanvas.Children.Add(stateText);
                        break;
                    case DisplaySettings.DisplayState.Content:
                        // Don't draw anything for Content state
                        break;
                }
            }
        }

        /// <summary>
        /// Layer sizes, pixel margins and the overlay all depend on ActualWidth and ActualHeight,
        /// so they are recomputed after each size change. A zero width skips them.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            if (base.ActualWidth > 0)
            {
                UpdateCentredImageSizes();
                setMargins();
                drawOverlay();
            }
            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// The percentages are kept even when the display has no width yet. They are applied on the
        /// next render size change.
        /// </summary>
        public virtual void SetMargins(SetMarginsMessage msg)
        {
            marginsTemp = msg.Margins;
            setMargins();
        }

        protected void setMargins()
        {
            if (base.ActualWidth > 0)
            {
                    // Each side is a percentage of the matching dimension. Example: Left 5 on 1920
                    // gives 96 pixels, and Top 10 on 1080 gives 108 pixels.
                    ContentGrid.Margin = new Thickness(marginsTemp.Left * base.ActualWidth / 100.0,
                                                  marginsTemp.Top * base.ActualHeight / 100.0,
                                                  marginsTemp.Right * base.ActualWidth / 100.0,
                                                  marginsTemp.Bottom * base.ActualHeight / 100.0);
            }
            
        }

        /// <summary>
        /// Only the bottom-most group of each level is updated. Other groups still in the grid
        /// during a transition keep their previous size. When a level has no group, the call goes
        /// to a new group that is not in the grid.
        /// </summary>
        public void UpdateCentredImageSizes()
        {
            currentBackgroundLayers?.UpdatePresentationSize(presentationDisplaySize);
            currentForegroundLayers?.UpdatePresentationSize(presentationDisplaySize);
        }

        /// <summary>
        /// Alerts are ignored until the display has a width, for stage alerts, and on stage
        /// displays. After that, only displays whose Type includes Live or Presentation show them.
        /// </summary>
        public virtual void DisplayAlert(DisplayAlertMessage msg)
        {
            if(base.ActualWidth == 0) { return;  }

            if (msg.StageAlert)
            {
                return;
            }

            if (IsStageDisplay == true)
            {
                return;
            }

            if (Type.HasFlag(DisplaySettings.DisplayTypes.Live) || Type.HasFlag(DisplaySettings.DisplayTypes.Presentation))
            {
                alertControl.DisplayAlert(msg.Alert);
            }
        }

        /// <summary>
        /// Runs on every display type, including stage displays.
        /// </summary>
        public void HideAllAlertBars(HideAllAlertsMessage msg)
        {
            alertControl.HideAllAlertBars();
        }

        public void SetVideoPreviewLevel(SetVideoPreviewLevelMessage msg)
        {
            VideoPreviewLevel = msg.PreviewLevel;
        }

        /// <summary>
        /// Any existing clock is always removed first, so each settings message rebuilds the clock
        /// from scratch, or leaves none when it is disabled.
        /// </summary>
        public void SetClockOverlaySettings(SetClockOverlaySettingsMessage args)
        {
            if (clockOverlay != null)
            {
                clockOverlayGrid.Children.Remove(clockOverlay);
                clockOverlay = null;
            }
            if (args.Enabled)
            {
                clockOverlay = new DigitalTimeLayer(args.Settings);
                clockOverlayGrid.Children.Add(clockOverlay);
            }
        }

        /// <summary>
        /// The setters pass "DisplayName" explicitly. Without an argument, the caller's member name
        /// is used.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
