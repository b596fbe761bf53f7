/*
 * Holds an editable copy of ApplicationSettings for a settings view. Reference-typed values are
 * read from the settings on first access, while value-typed and nullable ones are copied in the
 * constructor. Edits stay in this object's fields until UpdateSettings writes every value back and
 * has each section view model do the same. A display monitor string is either a screen device name
 * or a bracketed "[left;top;width;height]" rectangle, and the two bounds properties convert it to
 * and from a Rect. Time styles are cloned so that edits leave the stored settings untouched until
 * they are written back.
 */
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using NLog;
using System;
using System.Windows;
using System.Xml.Serialization;

namespace DrareRa.ViewModel;
public class ApplicationSettingsVM : BaseViewModel
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// The source for lazily loaded values and the target of UpdateSettings; the getters
    /// dereference it, so the constructor must receive a non-null settings object.
    /// </summary>
    private ApplicationSettings applicationSettings;

    private string displayMonitor;
    public string DisplayMonitor
    {
        // Because of ??=, setting this to null makes the next read fall back to the stored
        // DisplayMonitor value.
        get => displayMonitor ??= applicationSettings.DisplayMonitor;
        set
        {
            if (displayMonitor == value) return;
            displayMonitor = value;
            OnPropertyChanged(nameof(DisplayMonitor));
        }
    }


    /// <summary>
    /// For "[0;0;1920;1080]", the brackets are trimmed, the rest splits on ';' and the four
    /// integers become Rect(0,0,1920,1080); fewer than four parts, a non-integer or a negative size
    /// throws inside the try, which logs a warning and returns an empty Rect.
    /// </summary>
    public Rect DisplayBounds
    {
        get
        {
            var result = new Rect();
            if (DisplayMonitor.StartsWith("["))
            {
                //custom rectangle;
                try
                {
                    var splitRect = DisplayMonitor.Trim(['[', ']']).Split(';');
                    result = new Rect((int.Parse(splitRect[0])),
                                               (int.Parse(splitRect[1])),
                                               (int.Parse(splitRect[2])),
                                               (int.Parse(splitRect[3])));
                    return result;
                }
                catch (Exception ex)
                {
                    logger.Warn("Could not read custom display settings", DisplayMonitor, ex);
                    return new Rect();
                }
            }
            else
            {
                // A device name is matched against the enabled screens; with no match the result
                // stays an empty Rect, and if several screens share the name the last one wins.
                foreach (var screen in Screen.EnabledScreens())
                {
                    if (screen.DeviceName == DisplayMonitor)
                    {
                        result = screen.MonitorArea;
                    }
                }
            }
            return result;
        }
        // Storing a rectangle turns the monitor into a custom display. Fractional coordinates are
        // rounded to whole numbers so they pass the integer parse on the next read.
        set => DisplayMonitor = "[" + (int)Math.Round(value.Left) + ";" + (int)Math.Round(value.Top) + ";" + (int)Math.Round(value.Width) + ";" + (int)Math.Round(value.Height) + "]";
    }

    /// <summary>
    /// Uses the same "[" test as DisplayBounds to tell a custom rectangle from a device name.
    /// </summary>
    public bool UsesCustomDisplay => DisplayMonitor.StartsWith("[");

    private string stageDisplayMonitor;
    public string StageDisplayMonitor
    {
        get => stageDisplayMonitor ??= applicationSettings.StageDisplayMonitor;
        set
        {
            if (stageDisplayMonitor == value) return;
            stageDisplayMonitor = value;
            OnPropertyChanged(nameof(StageDisplayMonitor));
        }
    }

    /// <summary>
    /// Left out of XML serialization; the value persists through the StageDisplayMonitor string
    /// instead.
    /// </summary>
    [XmlIgnore]
    public Rect StageDisplayBounds
    {
        get
        {
            var result = new Rect();
            // Same "[left;top;width;height]" format and the same fallback to an empty Rect as
            // DisplayBounds, applied to the stage display.
            if (StageDisplayMonitor.StartsWith("["))
            {
                //custom rectangle;
                try
                {
                    var splitRect = StageDisplayMonitor.Trim(['[', ']']).Split(';');
                    result = new Rect((int.Parse(splitRect[0])),
                                               (int.Parse(splitRect[1])),
                                               (int.Parse(splitRect[2])),
                                               (int.Parse(splitRect[3])));
                    return result;
                }
                catch (Exception ex)
                {
                    logger.Warn("Could not read custom stage display settings", nameof(StageDisplayMonitor), StageDisplayMonitor, ex);
                    return new Rect();
                }
            }
            else
            {
                foreach (var screen in Screen.EnabledScreens())
                {
                    if (screen.DeviceName == StageDisplayMonitor)
                    {
                        result = screen.MonitorArea;
                    }
                }
            }
            return result;
        }
        // Rounds each edge as the main display setter does, so a Left of 10.6 is stored as 11.
        set => StageDisplayMonitor = "[" + (int)Math.Round(value.Left) + ";" + (int)Math.Round(value.Top) + ";" + (int)Math.Round(value.Width) + ";" + (int)Math.Round(value.Height) + "]";
    }

    public bool UsesCustomStageDisplay => StageDisplayMonitor.StartsWith("[");

    private string language;
    public string Language
    {
        // Same lazy load from the settings as the other string properties, written without ??=.
        get => language ?? (language = applicationSettings.Language);
        set
        {
            if (language == value) return;
            language = value;
            OnPropertyChanged(nameof(Language));
        }
    }

    /// <summary>
    /// Value-typed fields like this one cannot use null to mean "not loaded yet", so the
    /// constructor fills them instead.
    /// </summary>
    private bool autoApplyPreview;
    public bool AutoApplyPreview
    {
        get => autoApplyPreview;
        set
        {
            if (autoApplyPreview == value) return;
            autoApplyPreview = value;
            OnPropertyChanged(nameof(AutoApplyPreview));
        }
    }

    private bool dontSelectNextVerse;
    public bool DontSelectNextVerse
    {
        get => dontSelectNextVerse;
        set
        {
            if (dontSelectNextVerse == value) return;
            dontSelectNextVerse = value;
            OnPropertyChanged(nameof(DontSelectNextVerse));
        }
    }

    private BasherModes defaultBasherMode;
    public BasherModes DefaultBasherMode
    {
        get => defaultBasherMode;
        set
        {
            if (defaultBasherMode == value) return;
            defaultBasherMode = value;
            OnPropertyChanged(nameof(DefaultBasherMode));
        }
    }

    private string logoPath;
    public string LogoPath
    {
        get => logoPath ??= applicationSettings.LogoPath;
        set
        {
            if (logoPath == value) return;
            logoPath = value;
            OnPropertyChanged(nameof(LogoPath));
        }
    }

    private ImageFillType logoFillType;
    public ImageFillType LogoFillType
    {
        get => logoFillType;
        set
        {
            if (logoFillType == value) return;
            logoFillType = value;
            OnPropertyChanged(nameof(LogoFillType));
        }
    }

    private MarginsPercentage displayMargins;
    public MarginsPercentage DisplayMargins
    {
        // Not cloned, unlike the time styles, so until it is replaced this is the margins instance
        // the settings themselves hold.
        get => displayMargins ??= applicationSettings.DisplayMargins;
        set
        {
            if (displayMargins == value) return;
            displayMargins = value;
            OnPropertyChanged(nameof(DisplayMargins));
        }
    }

    private MarginsPercentage stageDisplayMargins;
    public MarginsPercentage StageDisplayMargins
    {
        get => stageDisplayMargins ??= applicationSettings.StageDisplayMargins;
        set
        {
            if (stageDisplayMargins == value) return;
            stageDisplayMargins = value;
            OnPropertyChanged(nameof(StageDisplayMargins));
        }
    }

    private double layerTransition;
    public double LayerTransition
    {
        get => layerTransition;
        set
        {
            if (layerTransition == value) return;
            layerTransition = value;
            OnPropertyChanged(nameof(LayerTransition));
        }
    }

    private double screenTransition;
    public double ScreenTransition
    {
        get => screenTransition;
        set
        {
            if (screenTransition == value) return;
            screenTransition = value;
            OnPropertyChanged(nameof(ScreenTransition));
        }
    }

    private StageConfig stageConfig;
    public StageConfig StageConfig
    {
        // Taken from the settings' StageDisplayConfiguration, which UpdateSettings writes back
        // under that name.
        get => stageConfig ??= applicationSettings.StageDisplayConfiguration;
        set
        {
            if (stageConfig == value) return;
            stageConfig = value;
            OnPropertyChanged(nameof(StageConfig));
        }
    }

    private SongSettingsVM songs;
    public SongSettingsVM Songs
    {
        // Each section view model is built on first access from its own part of the settings;
        // UpdateSettings reads them through these properties, so sections never opened are created
        // and written back unchanged.
        get => songs ??= new SongSettingsVM(applicationSettings.Songs);
        set
        {
            if (songs == value) return;
            songs = value;
            OnPropertyChanged(nameof(Songs));
        }
    }
    private BiblePassageSettingsVM bibles;
    public BiblePassageSettingsVM Bibles
    {
        get => bibles ??= new BiblePassageSettingsVM(applicationSettings.Bibles);
        set
        {
            if (bibles == value) return;
            bibles = value;
            OnPropertyChanged(nameof(Bibles));
        }
    }
    private SlidesSettingsVM slides;
    public SlidesSettingsVM Slides
    {
        get => slides ??= new SlidesSettingsVM(applicationSettings.Slides);
        set
        {
            if (slides == value) return;
            slides = value;
            OnPropertyChanged(nameof(Slides));
        }
    }
    private MediaSettingsVM media;
    public MediaSettingsVM Media
    {
        get => media ??= new MediaSettingsVM(applicationSettings.Media);
        set
        {
            if (media == value) return;
            media = value;
            OnPropertyChanged(nameof(Media));
        }
    }

    private TimeStyle defaultTimeStyle;
    public TimeStyle DefaultTimeStyle
    {
        // Clone returns object, hence the cast; working on a copy means edits in the view do not
        // reach the stored style until UpdateSettings assigns it back.
        get => defaultTimeStyle ??= (TimeStyle)applicationSettings.DefaultTimeStyle.Clone();
        set
        {
            if (defaultTimeStyle == value) return;
            defaultTimeStyle = value;
            OnPropertyChanged(nameof(DefaultTimeStyle));
        }
    }

    private BackgroundSettings defaultTimeBackground;
    public BackgroundSettings DefaultTimeBackground
    {
        // Uses ?? rather than ??=, so the field stays null until set and each read returns the
        // stored background in the meantime.
        get => defaultTimeBackground ?? applicationSettings.DefaultTimeBackground;
        set
        {
            if (defaultTimeBackground == value) return;
            defaultTimeBackground = value;
            OnPropertyChanged(nameof(DefaultTimeBackground));
        }
    }

    private TimeStyle clockOverlayStyle;
    public TimeStyle ClockOverlayStyle
    {
        get => clockOverlayStyle ??= (TimeStyle)applicationSettings.ClockOverlayStyle.Clone();
        set
        {
            if (clockOverlayStyle == value) return;
            clockOverlayStyle = value;
            OnPropertyChanged(nameof(ClockOverlayStyle));
        }
    }

    private bool clockOverlayEnabled;
    public bool ClockOverlayEnabled
    {
        get => clockOverlayEnabled;
        set
        {
            if (value == clockOverlayEnabled) return;
            clockOverlayEnabled = value;
            OnPropertyChanged(nameof(ClockOverlayEnabled));
        }
    }

    private BasicModeVM basicMode;
    public BasicModeVM BasicMode
    {
        get => basicMode ??= new BasicModeVM(applicationSettings.BasicMode);
        set
        {
            if (basicMode == value) return;
            basicMode = value;
            OnPropertyChanged(nameof(BasicMode));
        }
    }

    private Boolean reportErrorsOnStartup;
    public Boolean ReportErrorsOnStartup
    {
        get => reportErrorsOnStartup;
        set
        {
            if (value == reportErrorsOnStartup) return;
            reportErrorsOnStartup = value;
            OnPropertyChanged(nameof(ReportErrorsOnStartup));
        }
    }

    private Boolean includeErrorScreenshot;
    public Boolean IncludeErrorScreenshot
    {
        get => includeErrorScreenshot;
        set
        {
            if (value == includeErrorScreenshot) return;
            includeErrorScreenshot = value;
            OnPropertyChanged(nameof(IncludeErrorScreenshot));
        }
    }

    private Boolean showPresentationDisplayOnStartup;
    public Boolean ShowPresentationDisplayOnStartup
    {
        get => showPresentationDisplayOnStartup;
        set => SetProperty(ref showPresentationDisplayOnStartup, value);
    }

    private bool? reportErrors;
    /// <summary>
    /// Nullable, but the constructor fills it with GetValueOrDefault, so an unset value shows as
    /// false and is written back as false rather than null.
    /// </summary>
    public bool? ReportErrors
    {
        get => reportErrors;
        set
        {
            if (reportErrors == value) return;
            reportErrors = value;
            OnPropertyChanged(nameof(ReportErrors));
        }
    }

    private bool? reportErrorsOnly;
    public bool? ReportErrorsOnly
    {
        get => reportErrorsOnly;
        set
        {
            if (reportErrorsOnly == value) return;
            reportErrorsOnly = value;
            OnPropertyChanged(nameof(ReportErrorsOnly));
        }
    }

    private bool? reportAnonymously;
    public bool? ReportAnonymously
    {
        get => reportAnonymously;
        set
        {
            if (reportAnonymously == value) return;
            reportAnonymously = value;
            OnPropertyChanged(nameof(ReportAnonymously));
        }
    }

    /// <summary>
    /// Loads eagerly only the values that cannot be lazily read through null; the rest are pulled
    /// from settings on first access.
    /// </summary>
    public ApplicationSettingsVM(ApplicationSettings settings)
    {
        applicationSettings = settings;

        autoApplyPreview = settings.AutoApplyPreview;
        dontSelectNextVerse = settings.DontSelectNextVerse;
        defaultBasherMode = settings.DefaultBasherMode;
        logoFillType = settings.LogoFillType;
        // Names differ between layers: FadeScreen feeds ScreenTransition and FadeToBlack feeds
        // LayerTransition, and UpdateSettings maps them back the same way.
        screenTransition = settings.FadeScreen;
        layerTransition = settings.FadeToBlack;
        reportErrorsOnStartup = settings.ReportErrorsOnStartup;
        includeErrorScreenshot = settings.IncludeErrorScreenshot;
        clockOverlayEnabled = settings.ClockOverlayEnabled;
        showPresentationDisplayOnStartup = settings.ShowPresentationDisplayOnStartup;
        // GetValueOrDefault turns a missing stored value into false.
        reportErrors = settings.ReportErrors.GetValueOrDefault();
        reportErrorsOnly = settings.ReportErrorsOnly.GetValueOrDefault(); ;
        reportAnonymously = settings.ReportAnonymously.GetValueOrDefault();
    }

    /// <summary>
    /// Reading through the properties forces any value not yet loaded to load first, so untouched
    /// settings are copied back as they were before the section view models are asked to update
    /// their own settings.
    /// </summary>
    public void UpdateSettings()
    {
        applicationSettings.Language = Language;
        applicationSettings.DisplayMonitor = DisplayMonitor;
        applicationSettings.StageDisplayMonitor = StageDisplayMonitor;
        applicationSettings.AutoApplyPreview = AutoApplyPreview;
        applicationSettings.DontSelectNextVerse = DontSelectNextVerse;
        applicationSettings.DefaultBasherMode = DefaultBasherMode;
        applicationSettings.LogoPath = LogoPath;
        applicationSettings.LogoFillType = LogoFillType;
        applicationSettings.DisplayMargins = DisplayMargins;
        applicationSettings.StageDisplayMargins = StageDisplayMargins;
        applicationSettings.FadeScreen = ScreenTransition;
        applicationSettings.FadeToBlack = LayerTransition;
        applicationSettings.StageDisplayConfiguration = StageConfig;

        applicationSettings.DefaultTimeStyle = DefaultTimeStyle;
        applicationSettings.DefaultTimeBackground = DefaultTimeBackground;
        applicationSettings.ClockOverlayEnabled = ClockOverlayEnabled;
        applicationSettings.ClockOverlayStyle = ClockOverlayStyle;
        // These two read the backing fields directly; the values match their properties, because
        // both were filled in the constructor.
        applicationSettings.ReportErrorsOnStartup = reportErrorsOnStartup;
        applicationSettings.IncludeErrorScreenshot = includeErrorScreenshot;
        applicationSettings.ShowPresentationDisplayOnStartup = ShowPresentationDisplayOnStartup;
        applicationSettings.ReportErrors = ReportErrors;
        applicationSettings.ReportErrorsOnly = ReportErrorsOnly;
        applicationSettings.ReportAnonymously = ReportAnonymously;

        // The section view models update their settings only after the top-level values have been
        // assigned.
        Songs.UpdateSettings();
        Bibles.UpdateSettings();
        Slides.UpdateSettings();
        Media.UpdateSettings();

        BasicMode.UpdateSettings();
    }


}
