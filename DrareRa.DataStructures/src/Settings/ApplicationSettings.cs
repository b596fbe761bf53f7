/*
 * Holds the application's user settings, which are serialised as XML. File locations come from an
 * IPathProvider given at construction. The public constructors fill defaults straight away. Load
 * deserialises a file, hands the result this instance's provider, then fills defaults and reloads
 * line feeds in that order. Each display target is stored as a string that is either a screen
 * device name or a bracketed "[left;top;width;height]" rectangle, which the bounds properties turn
 * into a Rect. The two time-style setters merge an incoming style into the current one instead of
 * replacing it.
 */
using DrareRa.Core.Config;
using DrareRa.Managers.Images;
using Humanizer;
using Microsoft.Win32;
using NLog;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using DrareRa.DataStructures.DisplaySettings;
using GradientType = DrareRa.DataStructures.DisplaySettings.GradientType;
using MediaColors = System.Windows.Media.Colors;
using WinFormsScreen = System.Windows.Forms.Screen;
using SystemInformation = System.Windows.Forms.SystemInformation;
using DrareRa.Core.Utilities;

namespace DrareRa.DataStructures.Settings;

[XmlType("ApplicationSettings")]
public class ApplicationSettings
{
    /// <summary>
    /// Where the settings are kept by default.
    /// </summary>
    public static readonly string STORAGE_PATH = new PathProvider().StorageFolder;

    /// <summary>
    /// The private parameterless constructor skips PopulateNullsWithDefaultValues and pathProvider,
    /// leaving those fields to be filled by the caller.
    /// </summary>
    public ApplicationSettings(IPathProvider pathProvider)
    {
        // The provider is assigned first because filling the defaults reads the default database
        // location from it.
        this.pathProvider = pathProvider;
        PopulateNullsWithDefaultValues();
    }

    /// <summary>
    /// Uses the default locations, or keeps everything under the given storage folder instead.
    /// </summary>
    public ApplicationSettings(string storageFolderOverride = "")
        : this(string.IsNullOrEmpty(storageFolderOverride) ? new PathProvider() : new StorageFolderPathProvider(storageFolderOverride))
    {
    }

    /// <summary>
    /// Ends with a directory separator, as callers add file names to it directly.
    /// </summary>
    [XmlIgnore]
    public string StorageFolder => pathProvider.StorageFolder.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;

    [XmlIgnore]
    public string TempFolder => pathProvider.TempFolder;

    [XmlIgnore]
    public string DefaultDatabaseLocation => pathProvider.DefaultDatabaseLocation;

    /// <summary>
    /// RawDatabaseLocation is the stored form and may contain %VARIABLES%, which are expanded to a
    /// real path on each read.
    /// </summary>
    [XmlIgnore]
    public string DatabaseLocation => Environment.ExpandEnvironmentVariables(RawDatabaseLocation);

    public string RawDatabaseLocation { get; set; }
    public string DisplayMonitor { get; set; }

    [XmlIgnore]
    public Rect DisplayBounds
    {
        get
        {
            Rect offBounds = default;
            // A value starting with "[" is a custom rectangle; for example, "[0;0;640;340]" gives
            // Rect(0, 0, 640, 340).
            if (DisplayMonitor.StartsWith("["))
                try
                {
                    var bounds = DisplayMonitor.Trim('[', ']').Split(';');
                    // Non-integer parts or fewer than four parts throw here; the catch logs the
                    // problem and falls back to an empty Rect.
                    return new Rect(int.Parse(bounds[0]),
                        int.Parse(bounds[1]),
                        int.Parse(bounds[2]),
                        int.Parse(bounds[3]));
                }
                catch (Exception e)
                {
                    logger.Warn(e, "Could not read custom display settings " + DisplayMonitor);
                    return offBounds;
                }

            // Otherwise the value is a device name, matched against the enabled screens; if no
            // screen matches, the result is an empty Rect.
            foreach (var screen in Screen.EnabledScreens())
                if (screen.DeviceName == DisplayMonitor)
                    return screen.MonitorArea;

            return offBounds;
        }
        // Writing bounds always switches this setting to the custom-rectangle form, which replaces
        // any device name.
        set => DisplayMonitor =
            "[" + value.Left + ";" + value.Top + ";" + value.Width + ";" + value.Height + "]";
    }

    [XmlIgnore] public bool UsesCustomDisplay => DisplayMonitor.StartsWith("[");

    public string StageDisplayMonitor { get; set; }

    [XmlIgnore]
    public Rect StageDisplayBounds
    {
        get
        {
            Rect offBounds = default;
            // Same string format and fallbacks as DisplayBounds, applied to the stage display.
            if (StageDisplayMonitor.StartsWith("["))
                try
                {
                    var bounds = StageDisplayMonitor.Trim('[', ']').Split(';');
                    return new Rect(int.Parse(bounds[0]),
                        int.Parse(bounds[1]),
                        int.Parse(bounds[2]),
                        int.Parse(bounds[3]));
                }
                catch (Exception e)
                {
                    logger.Warn("Could not read custom stage display settings", nameof(StageDisplayMonitor), StageDisplayMonitor, e);
                    return offBounds;
                }

            foreach (var screen in Screen.EnabledScreens())
                if (screen.DeviceName == StageDisplayMonitor)
                    return screen.MonitorArea;

            return offBounds;
        }
        set => StageDisplayMonitor =
            "[" + value.Left + ";" + value.Top + ";" + value.Width + ";" + value.Height + "]";
    }

    [XmlIgnore] public bool UsesCustomStageDisplay => StageDisplayMonitor.StartsWith("[");

    private TimeStyle defaultTimeStyle = new()
    {
        Font = new FontSettings
        {
            FontAlignment = TextAlignment.Center,
            FontColour = Colour.FromColor(MediaColors.Green),
            FontFamily = "Courier New",
            FontSize = 96,
            VerticalAlignment = VerticalAlignment.Center,
            Bold = false,
            Italic = false,
            Outline = new OutlineSettings { Enabled = true, Colour = Colour.FromRgb(0, 0, 0), Size = 3 },
            Shadow = new ShadowSettings { Enabled = false, Colour = Colour.FromRgb(0, 0, 0), Size = 3, Blur = 5, Direction = -35 }
        },
        Margins = new MarginsPercentage(5),
        AutoSize = true,
        Wrap = true
    };
    public TimeStyle DefaultTimeStyle
    { 
        get => defaultTimeStyle;

        // Members that are null in the incoming style keep their current values, and the stored
        // instance is a merged clone. A loaded or assigned style that leaves members unset
        // therefore keeps the defaults above. A style of a different runtime type throws
        // ArgumentException.
        set => defaultTimeStyle = StyleAggregator.Aggregate(defaultTimeStyle, value);
    }

    public BackgroundSettings DefaultTimeBackground { get; set; } = new GradientBackgroundSettings { TypeOfGradient = GradientType.Solid, Colour1 = Colour.FromColor(MediaColors.Black) };
    public bool ClockOverlayEnabled { get; set; }
    private TimeStyle clockOverlayStyle = new()
    {
        AutoSize = true,
        Font = new FontSettings
        {
            Bold = true,
            FontAlignment = TextAlignment.Right,
            FontColour = Colour.FromColor(MediaColors.White),
            FontFamily = "Lucida Sans Typewriter",
            FontSize = 18,
            Italic = false,
            VerticalAlignment = VerticalAlignment.Top,
            Outline = new OutlineSettings { Enabled = true, Colour = Colour.FromColor(MediaColors.Black), Size = 4 },
            Shadow = new ShadowSettings { Enabled = false, Blur = 0, Colour = Colour.FromRgb(0, 0, 0), Direction = 0, Size = 0 }
        },
        Margins = new MarginsPercentage(2),
        Wrap = false
    };
    public TimeStyle ClockOverlayStyle
    { 
        get => clockOverlayStyle;

        // Merges in the same way as DefaultTimeStyle.
        set => clockOverlayStyle = StyleAggregator.Aggregate(clockOverlayStyle, value);
    }

    public string Language { get; set; }
    public AlertStyle DefaultAlertStyle { get; set; } = new();
    public bool AutoApplyPreview { get; set; }
    public TransitionSettings DefaultTransition { get; set; } = new();
    public double FadeToBlack { get; set; } = 1;
    public double FadeScreen { get; set; } = 1;
    public bool DontSelectNextVerse { get; set; }
    public BasherModes DefaultBasherMode { get; set; }
    public MainWindowLayout WindowLayout { get; set; } = new();
    public FileBrowserStates FileBrowserStates { get; set; } = new();
    public string LogoPath { get; set; } = "Default";
    public ImageFillType LogoFillType { get; set; } = ImageFillType.Center;
    public MarginsPercentage DisplayMargins { get; set; } = new();
    public MarginsPercentage StageDisplayMargins { get; set; } = new();
    public ExportSettings LastExportSettings { get; set; } = new();
    public StageConfig StageDisplayConfiguration { get; set; } = new();
    public BasicMode BasicMode { get; set; } = new();
    public bool AutoUpdate { get; set; }
    public string Skin { get; set; } = "";
    /// <summary>
    /// This is overwritten with the running assembly's version whenever defaults are filled.
    /// </summary>
    public string Version { get; set; } = "0.0.0.0";

    public bool ReportErrorsOnStartup { get; set; } = true;
    /// <summary>
    /// A null value means the user has not yet chosen; ErrorReportingNotSet reports whether any of
    /// these three is still null.
    /// </summary>
    public bool? ReportErrors { get; set; }
    public bool? ReportErrorsOnly { get; set; }
    public bool? ReportAnonymously { get; set; }
    public bool IncludeErrorScreenshot { get; set; } = true;
    public bool ShowPresentationDisplayOnStartup { get; set; } = true;
    public bool SaveBackupFwsFile { get; set; } = true;
    public SongSettings Songs { get; set; } = new();
    public BiblePassageSettings Bibles { get; set; } = new();
    public SlideSettings Slides { get; set; } = new();
    public MediaSettings Media { get; set; } = new();

    private static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// An instance built this way has no path provider and no defaults until a caller assigns the
    /// provider and calls PopulateNullsWithDefaultValues, as Load does.
    /// </summary>
    private ApplicationSettings()
    {

    }

    public void PopulateNullsWithDefaultValues()
    {
        // Version is replaced on every call; it is not filled only when empty.
        Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        // The provider is dereferenced only here, when no database location is stored.
        if (string.IsNullOrEmpty(RawDatabaseLocation))
            RawDatabaseLocation = pathProvider.DefaultDatabaseLocation;

        if (string.IsNullOrEmpty(DisplayMonitor))
            if (SystemInformation.MonitorCount > 1)
            {
                // With two or more monitors, the first non-primary of the first two screens is
                // chosen: AllScreens[1] when AllScreens[0] is primary, otherwise AllScreens[0].
                DisplayMonitor = WinFormsScreen.AllScreens[0].Primary
                    ? WinFormsScreen.AllScreens[1].DeviceName
                    : WinFormsScreen.AllScreens[0].DeviceName;
                // Device names can carry a NUL terminator and trailing characters; the name is cut
                // at the first NUL so it can match Screen.DeviceName later.
                if (DisplayMonitor.Contains('\0')) DisplayMonitor = DisplayMonitor.Substring(0, DisplayMonitor.IndexOf('\0')).Trim();
            }
            else
            {
                // With a single monitor, the display defaults to a 640 by 340 rectangle at the
                // origin.
                DisplayMonitor = "[0;0;640;340]";
            }

        if (string.IsNullOrEmpty(StageDisplayMonitor))
            if (SystemInformation.MonitorCount > 2)
            {
                // For three monitors with the primary at index 0, the main display is
                // AllScreens[1] and the stage gets AllScreens[2]. If the primary is not first, the
                // stage takes AllScreens[1].
                StageDisplayMonitor = WinFormsScreen.AllScreens[0].Primary
                    ? WinFormsScreen.AllScreens[2].DeviceName
                    : WinFormsScreen.AllScreens[1].DeviceName;
                if (StageDisplayMonitor.Contains('\0'))
                    StageDisplayMonitor = StageDisplayMonitor.Substring(0, StageDisplayMonitor.IndexOf('\0')).Trim();
            }
            else
            {
                StageDisplayMonitor = "[0;0;640;340]";
            }

        if (string.IsNullOrEmpty(Language))
        {
            // Registry.GetValue returns null for a missing key and "" for a missing value name;
            // both lead to the else branch.
            var installerLanguageValue =
                (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\DrareRa\\", "InstallerLanguage", "");
            if (!string.IsNullOrEmpty(installerLanguageValue))
            {
                // The installer value is read as a numeric culture identifier, so non-numeric text
                // makes int.Parse throw here.
                CultureInfo customCulture = new(int.Parse(installerLanguageValue));
                ResourceSet? resourceSet = null;
                Language = resourceSet != null ? customCulture.Name : "en-US";
            }
            else
            {
                Language = "en-US";
            }
        }


        //Set default values for sub-collections that null
        Songs.PopulateNullsWithDefaultValues();
        // Only Songs and Bibles fill their own defaults; the other sub-settings rely on their
        // initialisers.
        Bibles.PopulateNullsWithDefaultValues();
    }

    public void ReloadLineFeeds()
    {
        // An empty or null token is left as it is.
        if (!string.IsNullOrEmpty(Songs.SongCopyrightToken))
        {
            Songs.SongCopyrightToken = FileSystemUtilities.ReloadLineFeeds(Songs.SongCopyrightToken);
        }
    }

    public bool ErrorReportingNotSet => ReportErrors == null || ReportErrorsOnly == null || ReportAnonymously == null;

    /// <summary>
    /// Holds the options of the most recent export, so that they can be offered again.
    /// </summary>
    public class ExportSettings
    {
        public enum ExportFormat
        {
            FWSX,
            PDF,
            RTF
        }

        public ExportFormat Format { get; set; }
        public bool SongVerseNums { get; set; }
        public float FontSize { get; set; } = 12;
        public bool FullItems { get; set; } = true;
        public string SongCopyrightPosition { get; set; } = "Bottom";
    }

    /// <summary>
    /// Reads settings saved by Save. The result keeps this instance's locations. Malformed
    /// content throws InvalidOperationException or XmlException, so the caller can fall back to
    /// a backup copy.
    /// </summary>
    public ApplicationSettings Load(string path)
    {
        ApplicationSettings settings;
        // FileMode.Open throws if the file does not exist.
        using (var fileStream = new FileStream(path, FileMode.Open))
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ApplicationSettings));
            // With character checking off, the reader accepts characters that are not valid XML
            // instead of throwing.
            XmlReader xmlReader = XmlReader.Create(fileStream, new XmlReaderSettings { CheckCharacters = false });
            settings = (ApplicationSettings)xmlSerializer.Deserialize(xmlReader)!;
        }

        // The deserialised object has no provider of its own. It must receive this one before the
        // defaults are filled, because that step can read the default database location from it.
        settings.pathProvider = pathProvider;
        settings.PopulateNullsWithDefaultValues();
        settings.ReloadLineFeeds();
        return settings;
    }

    /// <summary>
    /// Writes the whole document, replacing any file at the path.
    /// </summary>
    public void Save(string path)
    {
        XmlSerializer xs = new XmlSerializer(typeof(ApplicationSettings));
        // StreamWriter writes UTF-8, and File.Create truncates an existing file.
        using (TextWriter tw = new StreamWriter(File.Create(path)))
        {
            xs.Serialize(tw, this);
        }
    }

    private IPathProvider pathProvider;

    /// <summary>
    /// The default locations, with the settings (and the database below them) in another folder.
    /// </summary>
    private class StorageFolderPathProvider(string storageFolder) : PathProvider
    {
        /// <summary>
        /// Only StorageFolder is replaced; the temp folder and the default database location come
        /// from PathProvider.
        /// </summary>
        public override string StorageFolder => storageFolder;
    }
}
