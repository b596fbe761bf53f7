/*
 * Holds the older settings format that is read from an XML file, fills any gaps with defaults, and
 * converts the result into the newer Settings.ApplicationSettings. Load deserializes the file with
 * XmlSerializer and then runs CheckForNulls, ReloadLineFeeds and AddDefaults in that order; the
 * last two dereference NoteTemplates, which CheckForNulls guarantees. The constructor also calls
 * CheckForNulls, so a new instance already has monitors, language, styles and transitions chosen.
 * ToFW3 and the nested ToFW3 helpers map each section onto the new types. They then repoint image
 * and video paths from ...\Images\ to ...\Media\ when only the Media file exists. The two monitor
 * strings hold either a device name or a bracketed rectangle, which CustomDisplay and
 * CustomStageDisplay parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using NLog;
using System.Drawing;
using System.Xml;
using System.Windows.Media;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Settings;
using color = System.Windows.Media.Color;
using colors = System.Windows.Media.Colors;

namespace DrareRa.DataStructures.FW2
{
	public class ApplicationSettings
	{
		#region Subclasses
		public enum LicenseDisplay { None, All, First, Last }
		/// <summary>
		/// Chooses which song fields a search looks in; by default only Titles and Songbooks are
		/// on. ToFW3 copies every flag one to one into SongSearchSettings.
		/// </summary>
		public class SearchSettings
		{
			public bool Titles { get; set; }
			public bool Lyrics { get; set; }
			public bool Authors { get; set; }
			public bool Themes { get; set; }
			public bool Songbooks { get; set; }
			public bool Web { get; set; }

			public SearchSettings()
			{
				Titles = true;
				Lyrics = false;
				Authors = false;
				Themes = false;
				Songbooks = true;
				Web = false;
			}

			public DrareRa.DataStructures.Settings.SongSearchSettings ToFW3()
			{
				return new Settings.SongSearchSettings()
				{
					Titles = this.Titles,
					Lyrics = this.Lyrics,
					Authors = this.Authors,
					Themes = this.Themes,
					Songbooks = this.Songbooks,
					Web = this.Web
				};
			}
		}
		public class ExportSettings
		{
			public enum ExportFormat { FWSX, PDF, RTF }

			public ExportFormat Format { get; set; }
			public float FontSize { get; set; }
			public bool FullItems { get; set; }
			public bool SongVerseNums { get; set; }
			public string SongCopyrightPosition { get; set; }
			
			public ExportSettings()
			{
				this.Format = ExportFormat.FWSX;
				this.FontSize = 12;
				this.FullItems = true;
				this.SongVerseNums = false;
				this.SongCopyrightPosition = "Bottom";
			}

			public DrareRa.DataStructures.Settings.ApplicationSettings.ExportSettings ToFW3()
			{
				return new Settings.ApplicationSettings.ExportSettings()
				{
					Format = FW2Converter.ConvertExportFormat(this.Format),
					FontSize = this.FontSize,
					FullItems = this.FullItems,
					SongVerseNums = this.SongVerseNums,
					SongCopyrightPosition = this.SongCopyrightPosition
				};
			}
		}
		#endregion

        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

		#region Properties
		// General
		public string DatabaseLocation { get; set; }

		// Display
		public string DisplayMonitor { get; set; }
		/// <summary>
		/// Only the DisplayMonitor string is written to XML; this property parses that string into
		/// a rectangle and writes it back in the same form.
		/// </summary>
		[XmlIgnore]
		public Rectangle CustomDisplay
		{
			get
			{
				// A DisplayMonitor that holds a device name rather than a bracketed value returns
				// this empty rectangle. UsesCustomDisplay reads an empty rectangle as "not
				// custom". DisplayMonitor must be non-null here, which CheckForNulls ensures.
				Rectangle display = new Rectangle();
				if (DisplayMonitor.StartsWith("["))
				{
					try
					{
						// Example: "[0;0;640;340]" loses its brackets, becomes "0;0;640;340", and
						// splits into left 0, top 0, width 640 and height 340. Fewer than four
						// parts or a non-number lands in the catch block and gives an empty
						// rectangle.
						string[] rect = DisplayMonitor.Trim(new char[] { '[', ']' }).Split(';');
						display = new Rectangle(int.Parse(rect[0]), int.Parse(rect[1]), int.Parse(rect[2]), int.Parse(rect[3]));
					}
					catch (Exception e)
					{
						Rectangle nullReturn = new Rectangle();
						logger.Warn("FW2: Could not read custom display settings", this.DisplayMonitor, e);
						return nullReturn;
					}
				}
				return display;
			}
			set
			{
				// Writes "[left;top;width;height]", which is the exact form the getter parses
				// back.
				DisplayMonitor = "[" 
					+ value.Left.ToString() + ";"
					+ value.Top.ToString() + ";"
					+ value.Width.ToString() + ";"
					+ value.Height.ToString() + "]";
			}
		}
		public string StageDisplayMonitor { get; set; }
		/// <summary>
		/// Works in the same way as CustomDisplay, but over StageDisplayMonitor and with the same
		/// bracketed format.
		/// </summary>
		[XmlIgnore]
		public Rectangle CustomStageDisplay
		{
			get
			{
				Rectangle display = new Rectangle();
				if (StageDisplayMonitor.StartsWith("["))
				{
					try
					{
						string[] settings = StageDisplayMonitor.Trim(new char[] { '[', ']' }).Split(';');
						display = new Rectangle(int.Parse(settings[0]), int.Parse(settings[1]), int.Parse(settings[2]), int.Parse(settings[3]));
					}
					catch (Exception e)
					{
						Rectangle nullReturn = new Rectangle();
						logger.Warn("FW2: Could not read custom stage display settings", "StageDisplayMonitor", this.StageDisplayMonitor, e);
						return nullReturn;
					}
				}
				return display;
			}
			set
			{
				StageDisplayMonitor = "[" 
					+ value.Left.ToString() + ";"
					+ value.Top.ToString() + ";"
					+ value.Width.ToString() + ";"
					+ value.Height.ToString() + "]";
			}
		}
		
		// Default Item Styles
		public SongStyle DefaultSongStyle { get; set; }
		public BibleStyle DefaultBibleStyle { get; set; }
		public NoteStyle DefaultNoteStyle { get; set; }
		public ImageStyle DefaultImageStyle { get; set; }
		public VideoStyle DefaultVideoStyle { get; set; }
		public TimeStyle DefaultTimeStyle { get; set; }
		public StreamStyle DefaultStreamStyle { get; set; }
		public AlertStyle DefaultAlertStyle { get; set; }

		// Transitions
		public BasicTransition BasicTransition { get; set; }
		public TransitionSettings AdvancedTransition { get; set; }
		public float FadeToBlack { get; set; }
		public float FadeScreen { get; set; }

		// Search Settings
		public SearchSettings Search { get; set; }

		// Start Settings
		public bool StartMaximised { get; set; }
		public bool StartTransitionsOpen { get; set; }
		public bool SaveSongOnQuickEdit { get; set; }
		public bool IncludeTitleSlide { get; set; }

		public int BibleSelectNum { get; set; }

		// License Settings
		public LicenceSettings Licence { get; set; }
		public LicenseDisplay CopyrightDisplay { get; set; }
		public string SongCopyrightToken { get; set; }

		public string LogoPath { get; set; }
		public ImageFillType logoFillType { get; set; }

		// EULA
		public bool SkipRegistration { get; set; }
        public bool UseVerseOrderForLyricsList { get; set; }
        public System.Windows.Thickness ScreenMargins{ get; set; }
		// Language
		public string Language { get; set; }
		public bool UseRTL { get; set; }
        /// <summary>
        /// This is a public field, so XmlSerializer reads and writes it. The constructor has
        /// already created an empty list through CheckForNulls, and deserialization adds the saved
        /// templates to that list.
        /// </summary>
        public List<string> NoteTemplates;

		public ExportSettings LastExportSettings { get; set; }

		public enum VideoStreamPreviewLevels { None, Partial, Full }
		public VideoStreamPreviewLevels VideoStreamPreviewLevel { get; set; }

		public ImageSetOrder ImageSetOrder { get; set; }
		public bool LinkSongTextStyleToLicence { get; set; }
        public bool LinkSongMarginStyleToLicence { get; set; }
		public TextStyle DefaultSongLicenceStyle { get; set; }

		// Stage Display
		public StageConfig StageDisplayConfiguration { get; set; }

		public string LastMediaBackgroundFolder { get; set; }

		public bool AutoApplyPreview { get; set; }

        public bool DontSelectNextVerse { get; set; }

        public BasherModes DefaultBasherMode { get; set; }

        public bool VideoThumbnailsDisabled { get; set; }
		#endregion

		#region Defualt Values
		/// <summary>
		/// XmlSerializer calls this constructor before it reads a file, so these values remain for
		/// any element the file lacks. The closing CheckForNulls queries the monitors and the
		/// registry even for an instance that is about to be deserialized.
		/// </summary>
		public ApplicationSettings()
		{
			this.DatabaseLocation = @".\Data\";

			this.FadeToBlack = 1.0f;
			this.FadeScreen = 1.0f;

			this.StartMaximised = false;
			this.StartTransitionsOpen = true;
			this.IncludeTitleSlide = false;
			this.SaveSongOnQuickEdit = true;

			this.CopyrightDisplay = LicenseDisplay.All;
			this.SongCopyrightToken = "";
			
			this.BibleSelectNum = 3;

			this.LogoPath = "Default";
			this.logoFillType = ImageFillType.Center;
			this.ImageSetOrder = DataStructures.FW2.ImageSetOrder.Alphabetical;
			this.SkipRegistration = false;

			this.UseVerseOrderForLyricsList = true;

			this.UseRTL = false;

			this.LinkSongTextStyleToLicence = true;

			this.VideoStreamPreviewLevel = VideoStreamPreviewLevels.Partial;

			this.LinkSongMarginStyleToLicence = true;

			this.LastMediaBackgroundFolder = "";

			this.AutoApplyPreview = false;

			this.DontSelectNextVerse = false;

			this.DefaultBasherMode = BasherModes.Bible;

			this.VideoThumbnailsDisabled = false;

			this.CheckForNulls();
		}

		/// <summary>
		/// Replaces only members that are null or empty, plus a BibleSelectNum of zero, and leaves
		/// set values alone. This is why it can run again after deserialization. It also changes a
		/// language of "en" to "en-US" and a null BibleToUse to "".
		/// </summary>
		public void CheckForNulls()
		{
			#region Licence
			if (Licence == null)
			{
				Licence = new LicenceSettings();
			}
			#endregion

			#region Styles
			#region Song
			if (this.DefaultSongStyle == null)
			{
				this.DefaultSongStyle = new SongStyle();
				// A single value gives all four sides the same margin, here 2 on each side.
				this.DefaultSongStyle.Margins = new MarginsPercentage(2);
				this.DefaultSongStyle.Font.FontAlignment = "Center";
				this.DefaultSongStyle.Font.VerticalAlignment = VerticalAlignment.Center;

				GradientBackgroundSettings background = new GradientBackgroundSettings()
				{
					Colour1 = Colour.FromRgb(0, 83, 231),
					Colour2 = Colour.FromRgb(0, 29, 81),
					Point1 = new System.Windows.Point(0.5, 0),
					Point2 = new System.Windows.Point(0.5, 1)
				};
				this.DefaultSongStyle.Background = background;
			}
			#endregion

			#region Bible
			if (this.DefaultBibleStyle == null)
			{
				this.DefaultBibleStyle = new BibleStyle();
				this.DefaultBibleStyle.Margins = new MarginsPercentage(2);
				this.DefaultBibleStyle.NamePosition = PassageNamePosition.Bottom;
				this.DefaultBibleStyle.VerseNums = true;
				this.DefaultBibleStyle.Name = PassageName.Current;

				this.DefaultBibleStyle.Font.FontFamily = "Constatia";
				this.DefaultBibleStyle.Font.FontSize = 26;
				this.DefaultBibleStyle.Font.FontColour = Colour.FromRgb(0, 0, 0);

                this.DefaultBibleStyle.Font.Shadow.Blur = 8.0;
                this.DefaultBibleStyle.Font.Shadow.Size = 2.0;
                this.DefaultBibleStyle.Font.Shadow.Colour = Colour.FromRgb(255, 255, 255);

                this.DefaultBibleStyle.Background = new GradientBackgroundSettings()
                {
                    Colour1 = Colour.FromRgb(255, 247, 230),
                    Colour2 = Colour.FromRgb(168, 103, 43),
                    Point1 = new System.Windows.Point(0.5, 0.5),
                    Point2 = new System.Windows.Point(0.5, 1)
                };

			}
			// This check runs whether the Bible style was just created or loaded from the file, so
			// a loaded style without BibleToUse ends up with "".
			if (this.DefaultBibleStyle.BibleToUse == null)
			{
				this.DefaultBibleStyle.BibleToUse = "";
			}
			#endregion

			#region Note
			if (this.DefaultNoteStyle == null)
			{
				this.DefaultNoteStyle = new NoteStyle();
				this.DefaultNoteStyle.Margins = new MarginsPercentage(15);
				this.DefaultNoteStyle.Font.FontAlignment = "Center";
				this.DefaultNoteStyle.Font.VerticalAlignment = VerticalAlignment.Center;
				this.DefaultNoteStyle.Font.FontSize = 28;
				this.DefaultNoteStyle.Font.FontWeight = "Bold";
				this.DefaultNoteStyle.Font.FontColour = Colour.FromColor(System.Windows.Media.Colors.Red);

				this.DefaultBibleStyle.Font.Shadow.Blur = 8.0;
				this.DefaultBibleStyle.Font.Shadow.Size = 2.0;

				GradientBackgroundSettings background = new GradientBackgroundSettings()
				{
					Colour1 = Colour.FromRgb(99, 231, 0),
					Colour2 = Colour.FromRgb(46, 108, 0),
					Point1 = new System.Windows.Point(0.5, 0.5),
					Point2 = new System.Windows.Point(1, 1),
					TypeOfGradient = GradientType.Radial
				};
				this.DefaultNoteStyle.Background = background;
			}
			#endregion

			#region Image
			if (this.DefaultImageStyle == null)
			{
				this.DefaultImageStyle = new ImageStyle();
			}
			#endregion

			#region Video
			if (this.DefaultVideoStyle == null)
			{
				this.DefaultVideoStyle = new VideoStyle();
			}
			#endregion

			#region Time
			if (this.DefaultTimeStyle == null)
			{
				this.DefaultTimeStyle = new TimeStyle();
				this.DefaultTimeStyle.Font.FontAlignment = "Center";
				this.DefaultTimeStyle.Font.FontColour = Colour.FromColor(Colors.Green);
				this.DefaultTimeStyle.Margins = new MarginsPercentage(5);

				this.DefaultTimeStyle.Font.FontFamily = "Courier New";
				this.DefaultTimeStyle.Font.FontSize = 72;
				this.DefaultTimeStyle.Font.VerticalAlignment = VerticalAlignment.Center;
			}
			#endregion

			#region Stream
			if (this.DefaultStreamStyle == null)
			{
				this.DefaultStreamStyle = new StreamStyle();
			}
			#endregion
			#endregion

			#region Display
			if (DisplayMonitor == "" || DisplayMonitor == null)
			{
				// With two or more monitors, the choice is screen 1 if screen 0 is primary,
				// otherwise screen 0. This is the first non-primary screen among the first two.
				if (System.Windows.Forms.SystemInformation.MonitorCount > 1)
				{
					if (System.Windows.Forms.Screen.AllScreens[0].Primary)
						DisplayMonitor = System.Windows.Forms.Screen.AllScreens[1].DeviceName;
					else
						DisplayMonitor = System.Windows.Forms.Screen.AllScreens[0].DeviceName;

					// A device name can carry null characters, so the name is cut at the first
					// '\0' and trimmed.
					if (DisplayMonitor.Contains('\0'))
					{
						DisplayMonitor = DisplayMonitor.Substring(0, DisplayMonitor.IndexOf('\0')).Trim();
					}
				}
				else
				{
					// With one monitor the display falls back to a custom 640 by 340 rectangle at
					// the origin. CustomDisplay parses this value, and UsesCustomDisplay then
					// returns true.
					DisplayMonitor = "[0;0;640;340]";
				}
			}

			if (StageDisplayMonitor == "" || StageDisplayMonitor == null)
			{
				// A stage display is picked only with three or more monitors, and it takes the
				// screen after the presentation display. Otherwise a custom rectangle is used.
				if (System.Windows.Forms.SystemInformation.MonitorCount > 2)
				{
					// With screen 0 primary the stage takes screen 2, otherwise screen 1, using
					// the same primary test as the presentation display above.
					StageDisplayMonitor = System.Windows.Forms.Screen.AllScreens[0].Primary
						? System.Windows.Forms.Screen.AllScreens[2].DeviceName
						: System.Windows.Forms.Screen.AllScreens[1].DeviceName;

					if (StageDisplayMonitor.Contains('\0'))
					{
						StageDisplayMonitor = StageDisplayMonitor.Substring(0, StageDisplayMonitor.IndexOf('\0')).Trim();
					}
				}
				else
				{
					StageDisplayMonitor = "[0;0;640;340]";
				}
			}
			#endregion

			#region Bible Select Num
			// Only zero is replaced with 3; any other value, including a negative one, is kept.
			if (BibleSelectNum == 0)
			{
				BibleSelectNum = 3;
			}
			#endregion

			#region Language
			if (Language == null || Language == "")
			{
				// If the language isn't set then we just grab the language that was selected when DrareRa installed
				string installerLanguage = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DrareRa\", "InstallerLanguage", "");
				if (installerLanguage != null && installerLanguage != "")
				{
					// The registry value is read as a numeric culture identifier; a value that is
					// not a number makes int.Parse throw.
					CultureInfo culture = new CultureInfo(int.Parse(installerLanguage));
					ResourceManager rm = new ResourceManager(typeof(DrareRa.Languages.LangStrings));

					// Because createIfNotExists is true and tryParents is false, only a resource
					// set for this exact culture counts. Any other culture falls back to en-US.
					if (rm.GetResourceSet(culture, true, false) != null)
					{
						Language = culture.Name;
					}
					else
					{
						Language = "en-US"; // Default to english if no language was found
					}
				}
				else
				{
					Language = "en-US";
				}
			}

			// A bare "en", whether saved in the file or resolved above, is changed to the "en-US"
			// culture name.
			if (Language == "en")
			{
				Language = "en-US";
			}
			#endregion

			#region Transition Settings
			if (BasicTransition == null)
			{
				BasicTransition = new BasicTransition();
			}

			if (AdvancedTransition == null)
			{
				// A missing advanced transition becomes a one-second fade on all four in and out,
				// back and fore, slots.
				AdvancedTransition = new TransitionSettings();
				AdvancedTransition.Duration = 1.0;
				AdvancedTransition.TransitionInBack = TransitionType.Fade;
				AdvancedTransition.TransitionInFore = TransitionType.Fade;
				AdvancedTransition.TransitionOutBack = TransitionType.Fade;
				AdvancedTransition.TransitionOutFore = TransitionType.Fade;
			}
			#endregion

			#region Search Settings
			if (Search == null)
			{
				Search = new SearchSettings();
			}
			#endregion

			#region Export Settings
			if (LastExportSettings == null)
			{
				LastExportSettings = new ExportSettings();
			}
			#endregion

			#region Song Licence Style
			// The licence style is created only when it is missing, and only then are both link
			// flags forced to true. It clones DefaultSongStyle, which the song block above has
			// already made non-null, then moves the text to the bottom right at size 12.
			if (DefaultSongLicenceStyle == null)
			{
				LinkSongTextStyleToLicence = true;
                LinkSongMarginStyleToLicence = true;

				DefaultSongLicenceStyle = DefaultSongStyle.Clone();
				DefaultSongLicenceStyle.Font.FontAlignment = "Right";
				DefaultSongLicenceStyle.Font.FontSize = 12;
				DefaultSongLicenceStyle.Font.VerticalAlignment = VerticalAlignment.Bottom;
			}
			#endregion

			#region Note Templates
			if (NoteTemplates == null)
			{
				NoteTemplates = new List<string>();
			}
			#endregion

			#region Stage Display Configuration
			if (StageDisplayConfiguration == null)
			{
				StageDisplayConfiguration = new StageConfig();
			}
			#endregion

			#region File Browser States
			// An empty folder defaults to the background images path under the database marker.
			if (LastMediaBackgroundFolder == null || LastMediaBackgroundFolder == "")
			{
				LastMediaBackgroundFolder = @"...\Images\Backgrounds\";
				this.CreateBackgroundFolder();
			}
			#endregion

            #region Alert

            if (DefaultAlertStyle == null)
            {
                DefaultAlertStyle = new AlertStyle();
            }

            #endregion
        }
		#endregion

		#region Methods
		/// <summary>
		/// Returns true when the parsed rectangle has a non-zero width or height. A device name or
		/// an unparsable string gives an empty rectangle and so returns false, and so does
		/// "[10;10;0;0]".
		/// </summary>
		public bool UsesCustomDisplay()
		{
			Rectangle r = this.CustomDisplay;
			return (r.Width != 0) || (r.Height != 0);
		}
		public bool UsesCustomStageDisplay()
		{
			Rectangle r = this.CustomStageDisplay;
			return (r.Width != 0) || (r.Height != 0);
		}
		#endregion

		#region License Tokens
		/// <summary>
		/// Built from the localized LangStrings each time, so the result follows the current UI
		/// culture. Each String.Format places a token name such as "song-authors-words" into the
		/// translated phrase. The two lines are joined by Environment.NewLine.
		/// </summary>
		public static string DefaultSongCopyrightToken()
		{
			return @"""[song-name]""" + 
				@"[, " + String.Format(DrareRa.Languages.LangStrings.Copyright_By, "song-authors-general") + "]" +
				@"[, " + String.Format(DrareRa.Languages.LangStrings.Copyright_WordsBy, "song-authors-words") + "]" +
				@"[, " + String.Format(DrareRa.Languages.LangStrings.Copyright_MusicBy, "song-authors-music") + "]" + Environment.NewLine + 
				@"[© song-copyright][ settings-licence]";
		}
		/// <summary>
		/// An empty stored token stands for the default, so the default is rebuilt here from the
		/// current language strings.
		/// </summary>
		public string BuildSongCopyrightToken()
		{
			if (SongCopyrightToken == "")
			{
				return DefaultSongCopyrightToken();
			}
			else
			{
				return SongCopyrightToken;
			}
		}
		/// <summary>
		/// A token that exactly matches the current default is stored as "", so the saved setting
		/// keeps tracking the default. Any difference, even in whitespace, is stored as a custom
		/// token.
		/// </summary>
		public void SaveSongCopyrightToken(string token)
		{
			if (token == DefaultSongCopyrightToken())
			{
				SongCopyrightToken = "";
			}
			else
			{
				SongCopyrightToken = token;
			}
		}
		#endregion

		/// <summary>
		/// Seeds the five templates only when the list is empty, so saved templates are never added
		/// to. If every template was removed, the five come back on the next Load. This call needs
		/// NoteTemplates to be non-null.
		/// </summary>
		public void AddDefaults()
		{
			if (this.NoteTemplates.Count == 0)
			{
				this.NoteTemplates.Add("Please turn off or silence your mobile phone and pager");
				this.NoteTemplates.Add("Kids will be leaving (during/after) the next (song/hymn)");
				this.NoteTemplates.Add("Coming up...");
				this.NoteTemplates.Add("Thank you for coming, please join us again next Sunday at (10am)");
				this.NoteTemplates.Add("Join us for our prayer meeting every (Wednesday) - (7pm at ...)");
			}

		}

		#region CreatedSettings
		/// <summary>
		/// When the folder starts with "{DATABASE}", every occurrence of that marker is replaced
		/// with "...". For example, "{DATABASE}\Images\x" becomes "...\Images\x".
		/// </summary>
		public void CreateBackgroundFolder()
		{
			if (LastMediaBackgroundFolder.StartsWith("{DATABASE}"))
			{
				LastMediaBackgroundFolder = LastMediaBackgroundFolder.Replace("{DATABASE}", "...");
			}
		}
		#endregion

		public void ReloadLineFeeds()
		{
			if (!string.IsNullOrEmpty(this.SongCopyrightToken))
			{
				this.SongCopyrightToken = reloadLineFeeds(this.SongCopyrightToken);
			}

			for (int i = 0; i < this.NoteTemplates.Count; i++)
			{
				this.NoteTemplates[i] = reloadLineFeeds(this.NoteTemplates[i]);
			}

		}
		/// <summary>
		/// "\r\n" is changed to "\n" first so that existing pairs are not doubled into "\r\r\n".
		/// For example, "a\r\nb\nc" becomes "a\nb\nc" and then, on Windows, "a\r\nb\r\nc".
		/// </summary>
		private static string reloadLineFeeds(string input)
		{
			return input.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}

        #region Conversion functions
        /// <summary>
        /// Builds a new-format settings object field by field. Members that are not assigned here,
        /// such as NoteTemplates, DefaultNoteStyle or UseRTL, are not carried over. Each style's
        /// Background is converted separately from the style itself, because the style conversions
        /// map only margins, font and flags.
        /// </summary>
        public DrareRa.DataStructures.Settings.ApplicationSettings ToFW3()
		{
			DrareRa.DataStructures.Settings.ApplicationSettings fw3Settings = new Settings.ApplicationSettings();
			fw3Settings.AutoApplyPreview = this.AutoApplyPreview;

			#region Bibles
			fw3Settings.Bibles = new Settings.BiblePassageSettings()
			{
				DefaultBackground = this.DefaultBibleStyle.Background.ToFW3(),
				DefaultStyle = (Settings.BibleStyle)this.DefaultBibleStyle.ToFW3(),
				SelectNum = this.BibleSelectNum
			};
			#endregion

			fw3Settings.DefaultAlertStyle = this.DefaultAlertStyle.ToFW3();
			fw3Settings.DefaultBasherMode = FW2Converter.ConvertBasherMode(this.DefaultBasherMode);
			fw3Settings.DefaultTimeBackground = this.DefaultTimeStyle.Background.ToFW3();
			fw3Settings.DefaultTimeStyle = (Settings.TimeStyle)this.DefaultTimeStyle.ToFW3();
			fw3Settings.DefaultTransition = this.BasicTransition.ToFW3();

            // The Thickness sides are passed in MarginsPercentage's constructor order: left, top,
            // right, bottom.
            fw3Settings.DisplayMargins = new DrareRa.DataStructures.MarginsPercentage(this.ScreenMargins.Left, this.ScreenMargins.Top, this.ScreenMargins.Right, this.ScreenMargins.Bottom);
			fw3Settings.DisplayMonitor = this.DisplayMonitor;
			fw3Settings.DontSelectNextVerse = this.DontSelectNextVerse;

			fw3Settings.FadeScreen = this.FadeScreen;
			fw3Settings.FadeToBlack = this.FadeToBlack;

			fw3Settings.Language = this.Language;
			fw3Settings.LastExportSettings = this.LastExportSettings.ToFW3();
			
			fw3Settings.LogoFillType = FW2Converter.ConvertImageFillType(this.logoFillType);
			fw3Settings.LogoPath = this.LogoPath;

			#region Media
			fw3Settings.Media = new DrareRa.DataStructures.Settings.MediaSettings()
			{
				DefaultStreamBackground = this.DefaultStreamStyle.Background.ToFW3(),
				DefaultStreamStyle = (Settings.StreamStyle)this.DefaultStreamStyle.ToFW3(),
				DefaultVideoBackground = this.DefaultVideoStyle.Background.ToFW3(),
				DefaultVideoStyle = (Settings.VideoStyle)this.DefaultVideoStyle.ToFW3()
			};
			#endregion

			#region File Browser
			fw3Settings.FileBrowserStates = new Settings.FileBrowserStates()
			{
				MediaBackground = new Settings.FileBrowserState()
				{
					Folder = this.LastMediaBackgroundFolder,
				}
			};
			#endregion

			fw3Settings.RawDatabaseLocation = this.DatabaseLocation;

			#region Songs
			fw3Settings.Songs = new Settings.SongSettings()
			{
				CopyrightDisplay = FW2Converter.ConvertLicenseDisplay(this.CopyrightDisplay),
				DefaultBackground = this.DefaultSongStyle.Background.ToFW3(),
				DefaultSongLicenceStyle = (Settings.TextStyle)this.DefaultSongLicenceStyle.ToFW3(),
				DefaultStyle = (Settings.SongStyle)this.DefaultSongStyle.ToFW3(),
				Licence = this.Licence.ToFW3(),
				LinkSongMarginStyleToLicence = this.LinkSongMarginStyleToLicence,
				LinkSongTextStyleToLicence = this.LinkSongTextStyleToLicence,
				SaveSongOnQuickEdit = this.SaveSongOnQuickEdit,
				IncludeTitleSlide = this.IncludeTitleSlide,
				Search = this.Search.ToFW3(),
				SongCopyrightToken = this.SongCopyrightToken,
				UseVerseOrderForLyricsList = this.UseVerseOrderForLyricsList
			};
			#endregion

			fw3Settings.StageDisplayConfiguration = this.StageDisplayConfiguration.ToFW3();
			fw3Settings.StageDisplayMonitor = this.StageDisplayMonitor;

			// Filling nulls must come before the folder check, which reads every default
			// background. That includes Media.DefaultImageBackground, which this method never
			// assigns.
			fw3Settings.PopulateNullsWithDefaultValues();
			return CheckForImageToMediaFolderChange(fw3Settings);
		}
		/// <summary>
		/// This performs the upgrade specific change from FW2 to FW3 where images from the 
		/// FW2 Images folder moved over to the FW3 Media folder.
		/// </summary>
		public static DrareRa.DataStructures.Settings.ApplicationSettings CheckForImageToMediaFolderChange(DrareRa.DataStructures.Settings.ApplicationSettings fw3Settings)
		{
			// Each background is changed in place and also returned. Every path is resolved
			// against the converted settings' DatabaseLocation.
			fw3Settings.Bibles.DefaultBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.Bibles.DefaultBackground,
				fw3Settings.DatabaseLocation);
			fw3Settings.DefaultTimeBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.DefaultTimeBackground, 
				fw3Settings.DatabaseLocation);
			fw3Settings.Media.DefaultImageBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.Media.DefaultImageBackground, 
				fw3Settings.DatabaseLocation);
			fw3Settings.Media.DefaultStreamBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.Media.DefaultStreamBackground,
				fw3Settings.DatabaseLocation);
			fw3Settings.Media.DefaultVideoBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.Media.DefaultVideoBackground,
				fw3Settings.DatabaseLocation);
			fw3Settings.Songs.DefaultBackground = CheckBackgroundForImageToMediaFolderChange(fw3Settings.Songs.DefaultBackground, 
				fw3Settings.DatabaseLocation);

			fw3Settings.LogoPath = ChangeImageToMediaFolderIfMissing(fw3Settings.LogoPath,
				fw3Settings.DatabaseLocation);

			return fw3Settings;
		}
		/// <summary>
		/// Called when converting a FW2 settings file to FW3, this checks for the existence of
		/// image in the FW3 {DATABASE}/Media folder, performing the change if necessary.
		/// </summary>
		public static DrareRa.DataStructures.Settings.BackgroundSettings CheckBackgroundForImageToMediaFolderChange(
			DrareRa.DataStructures.Settings.BackgroundSettings background,
			string database)
		{
			// The match is on the exact type, so subclasses and every other background kind come
			// back unchanged. A null background would throw here.
			if (background.GetType() == typeof(DrareRa.DataStructures.Settings.ImageBackgroundSettings))
			{
				(background as DrareRa.DataStructures.Settings.ImageBackgroundSettings).ImagePath = ChangeImageToMediaFolderIfMissing(
					(background as DrareRa.DataStructures.Settings.ImageBackgroundSettings).ImagePath, database);
			}
			else if (background.GetType() == typeof(DrareRa.DataStructures.Settings.VideoBackgroundSettings))
			{
				(background as DrareRa.DataStructures.Settings.VideoBackgroundSettings).VideoPath = ChangeImageToMediaFolderIfMissing(
					(background as DrareRa.DataStructures.Settings.VideoBackgroundSettings).VideoPath, database);
			}
			return background;
		}
		/// <summary>
		/// Called when converting a FW2 settings file to FW3, this checks for the existence of
		/// image in the FW3 {DATABASE}/Media folder, performing the change if necessary, resulting
		/// in ...\Images being changed to ...\Media.
		/// </summary>
		public static string ChangeImageToMediaFolderIfMissing(string path, string database)
		{
			// The path changes only when the Images file is missing and the Media counterpart
			// exists. For example, a missing "...\Images\Backgrounds\a.jpg" becomes
			// "...\Media\Backgrounds\a.jpg" if that file is present; otherwise the original path
			// is kept.
			if (path.StartsWith(@"...\Images\"))
			{
				if (!File.Exists(FileSystemUtilities.PathFromDatabaseRelative(path, database)))
				{
					// Replace changes every occurrence of the Images segment in the path, not just
					// the leading one.
					string changed = path.Replace(@"...\Images\", @"...\Media\");
					if (File.Exists(FileSystemUtilities.PathFromDatabaseRelative(changed, database)))
					{
						path = changed;
					}
				}
			}
			return path;
		}
	
		#endregion

		#region Reading and Writing
		public static ApplicationSettings Load(string path)
		{
			ApplicationSettings settings = null;

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(ApplicationSettings));
			// FileMode.Open throws if the file does not exist; the stream is closed when the using
			// block ends.
			using (FileStream fileStream = new FileStream(path, FileMode.Open))
			{
				// Use an XmlReader to avoid errors with invalid characters
				XmlReader reader = System.Xml.XmlReader.Create(fileStream, new XmlReaderSettings { CheckCharacters = false });
				settings = (ApplicationSettings)xmlSerializer.Deserialize(reader);
			}

            // Setup the settings
            if (settings != null)
            {
                // CheckForNulls runs first because ReloadLineFeeds and AddDefaults both walk
                // NoteTemplates and would throw if it were null.
                settings.CheckForNulls();
                settings.ReloadLineFeeds();
                settings.AddDefaults();
            }

			return settings;
		}
		#endregion
	}
}
