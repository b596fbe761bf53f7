/*
 * Keeps editable copies of the values in one shared Preferences object for a preferences dialog,
 * and writes them back only in UpdateSettings. Plain values are copied in the constructor.
 * Strings, margins, styles and the stage config are read from preferences the first time their
 * getter runs. Sub-sections such as songs and bibles are wrapped in their own settings VMs when
 * first read. Each setter returns early on an equal value and otherwise raises PropertyChanged.
 * The two bounds properties convert between a monitor string and a Rect. UpdateSettings copies
 * every value back and then calls UpdateSettings on each nested VM.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace DrareRa.ViewModel {
    /// <summary>
    /// This class holds pending edits to Preferences so that the dialog can be cancelled. Nothing
    /// is written back until UpdateSettings runs.
    /// </summary>
    public class PreferencesVM : ObservableObject {
        /// <summary>
        /// The wrapped settings object, assigned once in the constructor. Every lazy getter falls
        /// back to it, and UpdateSettings writes into it, so the dialog edits this exact instance
        /// rather than a copy of it.
        /// </summary>
        Preferences preferences;

        /// <summary>
        /// Null here means the value has not been read from preferences yet, not that the monitor
        /// is unset.
        /// </summary>
        private string? displayMonitor = null;
        public string DisplayMonitor {
            [MemberNotNull(nameof(displayMonitor))]
            get {
                // The value is read from preferences on first access. After that the local copy is
                // used, so setting it back to null would reload the stored value.
                return displayMonitor ??= preferences.DisplayMonitor;
            }
            set {
                // String == compares by value, so assigning an equal string raises no
                // notification.
                if (displayMonitor == value) {
                    return;
                }
                displayMonitor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// There are two forms for DisplayMonitor: "[left;top;width;height]" sets custom bounds,
        /// and any other value is a screen device name. For example, "[0;0;1920;1080]" gives a rect
        /// at the origin that is 1920 by 1080.
        /// </summary>
        public System.Windows.Rect DisplayBounds
        {
            // Both branches read DisplayMonitor through its getter, so the first read of the
            // bounds also loads the stored monitor string.
            get
            {
                System.Windows.Rect chosenRect = new();

                if (DisplayMonitor.StartsWith("["))
                {
                    try
                    {
                        // Only the first four parts are used, so "[0;0;800;600;9]" still gives 800
                        // by 600. A negative width or height makes the Rect constructor throw
                        // ArgumentException, which the catch below also handles.
                        string[] dims = DisplayMonitor.Trim('[', ']').Split(';');
                        // double.Parse reads both whole and fractional numbers, matching what the
                        // setter writes.
                        chosenRect = new System.Windows.Rect(double.Parse(dims[0]), double.Parse(dims[1]), double.Parse(dims[2]), double.Parse(dims[3]));
                    }
                    catch (Exception e)
                    {
                        // The bad string is logged along with the exception, so a malformed stored
                        // value shows up in the log instead of failing the dialog.
                        logger.Warn("Could not read custom display settings", DisplayMonitor, e);
                        // On a malformed or short string (IndexOutOfRange or Format), an empty
                        // Rect is returned and no exception is thrown.
                        return new();
                    }
                }
                else
                {
                    // A device name is matched exactly, including case, against each enabled
                    // screen's DeviceName.
                    IEnumerable<DataStructures.Screen> screens = DataStructures.Screen.EnabledScreens();
                    // This loop does not stop at the first match, so if several screens share the
                    // name, the last one wins. If no screen matches, the result stays an empty
                    // Rect.
                    foreach (DataStructures.Screen sc in screens)
                    {
                        if (sc.DeviceName == DisplayMonitor)
                        {
                            // The Rect comes from the screen's MonitorArea, the whole monitor area
                            // of that device.
                            chosenRect = sc.MonitorArea;
                        }
                    }
                }

                // For a device name with no enabled match, this is the default Rect at the origin
                // with zero size.
                return chosenRect;
            }
            // Math.Round rounds halves to even. For example, Left 10.6 and Width 1919.5 become 11
            // and 1920, giving "[11;0;1920;1080]" for Top 0 and Height 1080. The change
            // notification raised is for DisplayMonitor alone.
            set
            {
                // Assigning any Rect switches to the custom bracket form and stops the value from
                // following a named screen.
                DisplayMonitor = "[" + (int)Math.Round(value.Left) + ";" + (int)Math.Round(value.Top) + ";" + (int)Math.Round(value.Width) + ";" + (int)Math.Round(value.Height) + "]";
            }
        }

        /// <summary>
        /// The value is derived from DisplayMonitor and raises no notification of its own.
        /// </summary>
        public bool UsesCustomDisplay {
            get {
                // This uses the same bracket test that DisplayBounds uses to choose custom bounds.
                return DisplayMonitor.StartsWith("[");
            }
        }

        /// <summary>
        /// This works like displayMonitor: null until the first get, then a local copy taken from
        /// preferences.StageDisplayMonitor.
        /// </summary>
        private string? stageDisplayMonitor = null;
        public string StageDisplayMonitor {
            [MemberNotNull(nameof(stageDisplayMonitor))]
            get {
                return stageDisplayMonitor ??= preferences.StageDisplayMonitor;
            }
            set {
                if (stageDisplayMonitor == value) {
                    return;
                }
                stageDisplayMonitor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this derived Rect. The value is stored
        /// through StageDisplayMonitor instead.
        /// </summary>
        [XmlIgnore]
        public System.Windows.Rect StageDisplayBounds {
            get {
                System.Windows.Rect chosenRect = new();

                if (StageDisplayMonitor.StartsWith("[")) {
                    try {
                        // The parsing is the same as in DisplayBounds: brackets are trimmed, the
                        // rest is split on semicolons, and the first four parts become left, top,
                        // width and height.
                        string[] dims = StageDisplayMonitor.Trim('[', ']').Split(';');
                        chosenRect = new System.Windows.Rect(double.Parse(dims[0]), double.Parse(dims[1]), double.Parse(dims[2]), double.Parse(dims[3]));
                    } catch (Exception e) {
                        // The property name goes into the log here, so stage display failures can
                        // be told apart from main display ones.
                        logger.Warn("Could not read custom stage display settings", nameof(StageDisplayMonitor), StageDisplayMonitor, e);
                        return new();
                    }
                } else {
                    // The screen lookup is the same as in DisplayBounds. The last screen with a
                    // matching device name wins, and no match leaves an empty Rect.
                    IEnumerable<DataStructures.Screen> screens = DataStructures.Screen.EnabledScreens();
                    foreach (DataStructures.Screen sc in screens) {
                        if (sc.DeviceName == StageDisplayMonitor) {
                            chosenRect = sc.MonitorArea;
                        }
                    }
                }

                return chosenRect;
            }
            set {
                // The same banker's rounding as in the DisplayBounds setter applies. The value
                // switches to the bracket form and no longer follows a named screen.
                StageDisplayMonitor = "[" + (int)Math.Round(value.Left) + ";" + (int)Math.Round(value.Top) + ";" + (int)Math.Round(value.Width) + ";" + (int)Math.Round(value.Height) + "]";
            }
        }

        /// <summary>
        /// True exactly when StageStageDisplayBounds would parse the value instead of searching for
        /// a screen by name.
        /// </summary>
        public bool UsesCustomStageDisplay {
            get {
                return StageDisplayMonitor.StartsWith("[");
            }
        }

        /// <summary>
        /// This is loaded lazily from preferences.Language and cached, like the monitor strings.
        /// </summary>
        private string? language = null;
        public string Language {
            [MemberNotNull(nameof(language))]
            get {
                return language ??= preferences.Language;
            }
            set {
                if (language == value) {
                    return;
                }
                language = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The false initializer is always replaced by the constructor with the stored value.
        /// </summary>
        private bool autoApplyPreview = false;
        public bool AutoApplyPreview {
            get { return autoApplyPreview; }
            set {
                if (autoApplyPreview == value) {
                    return;
                }
                autoApplyPreview = value;
                OnPropertyChanged();
            }
        }

        private bool dontSelectNextVerse;
        public bool DontSelectNextVerse {
            get { return dontSelectNextVerse; }
            set {
                if (dontSelectNextVerse == value) {
                    return;
                }
                dontSelectNextVerse = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This enum is copied from settings in the constructor, so it needs no lazy fallback.
        /// </summary>
        private BasherModes defaultBasherMode;
        public BasherModes DefaultBasherMode {
            get { return defaultBasherMode; }
            set {
                if (defaultBasherMode == value) {
                    return;
                }
                defaultBasherMode = value;
                OnPropertyChanged();
            }
        }

        private string? logoPath = null;
        public string LogoPath {
            [MemberNotNull(nameof(logoPath))]
            get {
                return logoPath ??= preferences.LogoPath;
            }
            set {
                if (logoPath == value) {
                    return;
                }
                logoPath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is copied in the constructor. It is a separate value from LogoPath, which loads
        /// lazily.
        /// </summary>
        private Managers.Images.ImageFillType logoFillType;
        public Managers.Images.ImageFillType LogoFillType {
            get {
                return logoFillType;
            }
            set {
                if (logoFillType == value) {
                    return;
                }
                logoFillType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The cache holds the same reference that preferences holds. No copy is made here, unlike
        /// the with { } used for the time styles.
        /// </summary>
        private MarginsPercentage? displayMargins = null;
        public MarginsPercentage DisplayMargins {
            [MemberNotNull(nameof(displayMargins))]
            get {
                return displayMargins ??= preferences.DisplayMargins;
            }
            set {
                if (displayMargins == value) {
                    return;
                }
                displayMargins = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like DisplayMargins, this caches the instance from preferences.StageDisplayMargins
        /// without copying it.
        /// </summary>
        private MarginsPercentage? stageDisplayMargins = null;
        public MarginsPercentage StageDisplayMargins {
            [MemberNotNull(nameof(stageDisplayMargins))]
            get {
                return stageDisplayMargins ??= preferences.StageDisplayMargins;
            }
            set {
                if (stageDisplayMargins == value) {
                    return;
                }
                stageDisplayMargins = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor fills this from preferences.FadeToBlack, and UpdateSettings writes it
        /// back there.
        /// </summary>
        private double layerTransition;
        public double LayerTransition {
            get {
                return layerTransition;
            }
            set {
                if (layerTransition == value) {
                    return;
                }
                layerTransition = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor fills this from preferences.FadeScreen, and UpdateSettings writes it
        /// back there.
        /// </summary>
        private double screenTransition;
        public double ScreenTransition {
            get {
                return screenTransition;
            }
            set {
                if (screenTransition == value) {
                    return;
                }
                screenTransition = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is read from preferences.StageDisplayConfiguration, a differently named member. The
        /// reference is cached without copying.
        /// </summary>
        private StageConfig? stageConfig = null;
        public StageConfig StageConfig {
            [MemberNotNull(nameof(stageConfig))]
            get => stageConfig ??= preferences.StageDisplayConfiguration;
            set {
                if(stageConfig == value) {
                    return;
                }
                stageConfig = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The first read wraps preferences.Songs in a new SongSettingsVM. Later reads return that
        /// same wrapper, so edits made through it build up until UpdateSettings.
        /// </summary>
        private SongSettingsVM? songs = null;
        public SongSettingsVM Songs {
            [MemberNotNull(nameof(songs))]
            get {
                return songs ??= new SongSettingsVM(preferences.Songs);
            }
            set {
                if (songs == value) {
                    return;
                }
                songs = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is created on first read around preferences.Bibles, in the same way as Songs.
        /// </summary>
        private BiblePassageSettingsVM? bibles = null;
        public BiblePassageSettingsVM Bibles {
            [MemberNotNull(nameof(bibles))]
            get {
                return bibles ??= new BiblePassageSettingsVM(preferences.Bibles);
            }
            set {
                if (bibles == value) {
                    return;
                }
                bibles = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is created on first read around preferences.Slides.
        /// </summary>
        private SlidesSettingsVM? slides = null;
        public SlidesSettingsVM Slides {
            [MemberNotNull(nameof(slides))]
            get {
                return slides ??= new SlidesSettingsVM(preferences.Slides);
            }
            set {
                if (slides == value) {
                    return;
                }
                slides = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is created on first read around preferences.Media.
        /// </summary>
        private MediaSettingsVM? media = null;
        public MediaSettingsVM Media {
            [MemberNotNull(nameof(media))]
            get {
                return media ??= new MediaSettingsVM(preferences.Media);
            }
            set {
                if (media == value) {
                    return;
                }
                media = value;
                OnPropertyChanged();
            }
        }

        private TimeStyle? defaultTimeStyle = null;
        public TimeStyle DefaultTimeStyle {
            [MemberNotNull(nameof(defaultTimeStyle))]
            get {
                // The `with { }` makes a shallow copy of the record, so edits in the dialog do not
                // change the stored style until UpdateSettings runs.
                return defaultTimeStyle ??= preferences.DefaultTimeStyle with { };
            }
            set {
                if (defaultTimeStyle == value) {
                    return;
                }
                defaultTimeStyle = value;
                OnPropertyChanged();
            }
        }

        private BackgroundSettings? defaultTimeBackground = null;

        public BackgroundSettings DefaultTimeBackground {
            get {
                // Unlike the other getters, this one does not cache. Until it is set, it keeps
                // returning the live preferences instance, and edits made to that object apply
                // immediately.
                return defaultTimeBackground ?? preferences.DefaultTimeBackground;
            }
            set {
                if (defaultTimeBackground == value) {
                    return;
                }
                defaultTimeBackground = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// As with DefaultTimeStyle, with { } gives a shallow copy of the stored clock overlay
        /// style, so only top-level members are separate.
        /// </summary>
        private TimeStyle? clockOverlayStyle = null;
        public TimeStyle ClockOverlayStyle {
            [MemberNotNull(nameof(clockOverlayStyle))]
            get {
                return clockOverlayStyle ??= preferences.ClockOverlayStyle with { };
            }
            set {
                if (clockOverlayStyle == value) {
                    return;
                }
                clockOverlayStyle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is copied from settings in the constructor.
        /// </summary>
        private bool clockOverlayEnabled;
        public bool ClockOverlayEnabled {
            get {
                return clockOverlayEnabled;
            }
            set {
                if (value == clockOverlayEnabled) {
                    return;
                }
                clockOverlayEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is created on first read around preferences.BasicMode, and pushed back by
        /// UpdateSettings on the wrapper.
        /// </summary>
        private BasicModeVM? basicMode = null;
        public BasicModeVM BasicMode {
            [MemberNotNull(nameof(basicMode))]
            get {
                return basicMode ??= new BasicModeVM(preferences.BasicMode);
            }
            set {
                if (basicMode == value) {
                    return;
                }
                basicMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These startup and screenshot flags are copied in the constructor, so their false
        /// initializers never survive construction.
        /// </summary>
        private bool reportErrorsOnStartup = false;
        public bool ReportErrorsOnStartup {
            get {
                return reportErrorsOnStartup;
            }
            set {
                if (value == reportErrorsOnStartup) {
                    return;
                }
                reportErrorsOnStartup = value;
                OnPropertyChanged();
            }
        }
        
        private bool includeErrorScreenshot = false;
        public bool IncludeErrorScreenshot {
            get {
                return includeErrorScreenshot;
            }
            set {
                if (value == includeErrorScreenshot) {
                    return;
                }
                includeErrorScreenshot = value;
                OnPropertyChanged();
            }
        }
        
        private bool showPresentationDisplayOnStartup = false;
        public bool ShowPresentationDisplayOnStartup {
            get {
                return showPresentationDisplayOnStartup;
            }
            set {
                // SetProperty performs the same equality check and raises the change notification
                // itself.
                SetProperty(ref showPresentationDisplayOnStartup, value);
            }
        }

        private bool? reportErrors = null;
        /// <summary>
        /// The constructor turns a null in settings into false. Only a later explicit null
        /// assignment can make this property null again.
        /// </summary>
        public bool? ReportErrors {
            get {
                return reportErrors;
            }
            set {
                if (reportErrors == value) {
                    return;
                }
                reportErrors = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor stores false for a null setting here too. The nullable type still lets a
        /// caller assign null later.
        /// </summary>
        private bool? reportErrorsOnly = null;
        public bool? ReportErrorsOnly {
            get {
                return reportErrorsOnly;
            }
            set {
                if (reportErrorsOnly == value) {
                    return;
                }
                reportErrorsOnly = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like the other reporting flags, this is non-null after construction and written back as
        /// it stands in UpdateSettings.
        /// </summary>
        private bool? reportAnonymously = null;
        public bool? ReportAnonymously {
            get {
                return reportAnonymously;
            }
            set {
                if (reportAnonymously == value) {
                    return;
                }
                reportAnonymously = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Scalar values are copied right away. Reference values and nested settings VMs are loaded
        /// lazily by their getters.
        /// </summary>
        public PreferencesVM(Preferences settings) {
            // Assigning backing fields instead of properties means no PropertyChanged events fire
            // during construction.
            preferences = settings;
            autoApplyPreview = settings.AutoApplyPreview;
            dontSelectNextVerse = settings.DontSelectNextVerse;
            defaultBasherMode = settings.DefaultBasherMode;
            logoFillType = settings.LogoFillType;
            // The names cross over here: screenTransition takes FadeScreen and layerTransition
            // takes FadeToBlack. UpdateSettings maps them back the same way.
            screenTransition = settings.FadeScreen;
            layerTransition = settings.FadeToBlack;
            reportErrorsOnStartup = settings.ReportErrorsOnStartup;
            includeErrorScreenshot = settings.IncludeErrorScreenshot;
            clockOverlayEnabled = settings.ClockOverlayEnabled;
            showPresentationDisplayOnStartup = settings.ShowPresentationDisplayOnStartup;
            // These are temporary so that changes can be easily undone.
            // Store non-null versions of the values.
            reportErrors = settings.ReportErrors ?? false;
            // A null in the stored settings is saved back as false when UpdateSettings runs.
            reportErrorsOnly = settings.ReportErrorsOnly ?? false;
            // After these three lines, all three reporting fields hold true or false.
            reportAnonymously = settings.ReportAnonymously ?? false;
        }

        /// <summary>
        /// Only the two bounds getters use this logger, to report stored monitor strings they
        /// cannot parse.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This writes every pending value into the shared Preferences object, and then the nested
        /// settings VMs push their own values. Until this is called, the getters have not created
        /// the nested VMs, so calling it creates them from preferences first.
        /// </summary>
        public void UpdateSettings() {
            // Each value is read through its getter. A lazy value that was never opened in the
            // dialog is therefore loaded from preferences here and written back unchanged.
            preferences.Language = Language;
            preferences.DisplayMonitor = DisplayMonitor;
            preferences.StageDisplayMonitor = StageDisplayMonitor;
            preferences.AutoApplyPreview = AutoApplyPreview;
            preferences.DontSelectNextVerse = DontSelectNextVerse;
            preferences.DefaultBasherMode = DefaultBasherMode;
            preferences.LogoPath = LogoPath;
            preferences.LogoFillType = LogoFillType;
            preferences.DisplayMargins = DisplayMargins;
            preferences.StageDisplayMargins = StageDisplayMargins;
            preferences.FadeScreen = ScreenTransition;
            preferences.FadeToBlack = LayerTransition;
            // The value is written to StageDisplayConfiguration, the same member the StageConfig
            // getter reads from.
            preferences.StageDisplayConfiguration = StageConfig;
            preferences.DefaultTimeStyle = DefaultTimeStyle;
            // If DefaultTimeBackground was never assigned, this writes the very instance it came
            // from back into preferences.
            preferences.DefaultTimeBackground = DefaultTimeBackground;
            preferences.ClockOverlayEnabled = ClockOverlayEnabled;
            preferences.ClockOverlayStyle = ClockOverlayStyle;
            // The backing fields are read directly here. This is the same as reading the
            // properties, because these getters have no fallback.
            preferences.ReportErrorsOnStartup = reportErrorsOnStartup;
            preferences.IncludeErrorScreenshot = includeErrorScreenshot;
            preferences.ShowPresentationDisplayOnStartup = ShowPresentationDisplayOnStartup;
            // These nullable flags are written as they stand. Since the constructor, they hold
            // false instead of any null that was stored.
            preferences.ReportErrors = ReportErrors;
            preferences.ReportErrorsOnly = ReportErrorsOnly;
            preferences.ReportAnonymously = ReportAnonymously;
            // The nested VMs push their values after all direct assignments. Each one works on the
            // sub-object of preferences it was created around.
            Songs.UpdateSettings();
            Bibles.UpdateSettings();
            Slides.UpdateSettings();
            Media.UpdateSettings();
            BasicMode.UpdateSettings();
        }
    }
}
