/*
 * Backs a preferences window: a public ApplicationSettings object, a marker for which section is
 * being loaded, and a large set of controls spread over tab pages for general, display, database,
 * per-item-type content and style, stage display, video stream and alert options. The constructor
 * sets the right-to-left layout from the current UI culture and builds the controls. It then
 * applies the localized strings and fills each choice combo box with one display string per enum
 * member, or one entry per attached screen. It selects the first entry in each list, resets the
 * load marker and builds the language list. Combo box indexes follow enum declaration order or
 * screen order, so code that maps a selection back to a value has to use the same order.
 */
using DrareRa.DataStructures;
using DrareRa.FormControls;
using DrareRa.StyleEditors;
using DrareRa.StyleEditors.Advanced;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DrareRa {
	public partial class Preferences : System.Windows.Forms.Form {

		#region " Data Members "

		#region " Preferences "

		/// <summary>
		/// Public so that callers can read or replace the settings object; the constructor never
		/// assigns it, so it stays null until something outside the constructor sets it.
		/// </summary>
		public ApplicationSettings Settings;

		#endregion

		#region " Misc "

		private const int BTN_MARGIN = 5;
		/// <summary>
		/// Records which part of the preferences is being loaded; it starts at None, and the
		/// constructor puts it back to None near its end, before the language list is built.
		/// </summary>
		private PreferencesLoadSection loadSection = PreferencesLoadSection.None;

		#endregion

		#region " Form Controls "

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds every tab page declared below; content pages such as tab_songs are paired with a
		/// matching style page such as tab_songs_style.
		/// </summary>
		private HiddenTabControl preferencesTabControl;
		private System.Windows.Forms.TabPage tab_database;
		private System.Windows.Forms.TabPage tab_general;
		private System.Windows.Forms.TabPage tab_display;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpBx_transitions;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblFadeToBlack;
		private System.Windows.Forms.Label lblFadeWindow;
		private System.Windows.Forms.Label lblFadeWindowNum;
		private System.Windows.Forms.Label lblFadeToBlackNum;
		private System.Windows.Forms.TrackBar trkBr_fadeToBlack;
		private System.Windows.Forms.TrackBar trkBr_fadeWindow;
		private System.Windows.Forms.Button btn_changeDbLocation;
		private FWTextBox txtBx_dbLocation;
		private System.Windows.Forms.Button btn_dbLocationDefault;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.GroupBox grpBx_Logo;
		private System.Windows.Forms.PictureBox picBx_logo;
		private System.Windows.Forms.Label lbl_openImage;
		private FWTextBox txtBx_logoImage;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ComboBox cmboBx_logoStretchType;
		private System.Windows.Forms.TabPage tab_songs_style;
		private System.Windows.Forms.Button btn_defaultLogo;
		private System.Windows.Forms.Button btn_logoPathChange;
		private System.Windows.Forms.ToolTip toolTipDescriptions;
		private System.Windows.Forms.GroupBox grpBx_displaySetup;
		private System.Windows.Forms.Panel panel_margin;
		private FWTextBox txtBx_marginTop;
		private FWTextBox txtBx_marginBottom;
		private FWTextBox txtBx_marginRight;
		private FWTextBox txtBx_marginLeft;
		private System.Windows.Forms.Label lbl_margin;
		private MarginSettings marginSettings_song;
		private TextForegroundEditor textForegroundEditor_song;
		private BackgroundEditor backgroundEditor_song;
		private AdvancedSongOptions advancedSongOptions1;
		private System.Windows.Forms.GroupBox grpBx_songAdvanced;
		private System.Windows.Forms.GroupBox grpBx_songBackground;
		private System.Windows.Forms.GroupBox grpBx_songForeground;
		private System.Windows.Forms.TabPage tab_bibles_style;
		private System.Windows.Forms.TabPage tab_notes_style;
		private System.Windows.Forms.TabPage tab_images_style;
		private System.Windows.Forms.TabPage tab_videos_style;
		private System.Windows.Forms.GroupBox grpBx_bibleAdvanced;
		private AdvancedBibleOptions advancedBibleOptions1;
		private System.Windows.Forms.GroupBox grpBx_bibleBackground;
		private BackgroundEditor backgroundEditor_bible;
		private System.Windows.Forms.GroupBox grpBx_bibleForeground;
		private TextForegroundEditor textForegroundEditor_bible;
		private System.Windows.Forms.GroupBox grpBx_noteAdvanced;
		private System.Windows.Forms.GroupBox grpBx_noteBackground;
		private BackgroundEditor backgroundEditor_note;
		private System.Windows.Forms.GroupBox grpBx_noteForeground;
		private TextForegroundEditor textForegroundEditor_note;
		private System.Windows.Forms.GroupBox grpBx_imageAdvanced;
		private AdvancedImageOptions advancedImageOptions1;
		private System.Windows.Forms.GroupBox grpBx_imageBackground;
		private BackgroundEditor backgroundEditor_image;
		private System.Windows.Forms.GroupBox grpBx_imageForeground;
		private System.Windows.Forms.GroupBox grpBx_videoAdvanced;
		private AdvancedVideoOptions advancedVideoOptions1;
		private System.Windows.Forms.GroupBox grpBx_videoBackground;
		private BackgroundEditor backgroundEditor_video;
		private System.Windows.Forms.GroupBox grpBx_videoForeground;
		private MediaForegroundEditor mediaForegroundEditor1;
		private MarginSettings marginSettings_bible;
		private MarginSettings marginSettings_note;
		private MarginSettings marginSettings_video;
		private MarginSettings marginSettings_image;
		private System.Windows.Forms.GroupBox grpBx_presDisplay;
		private System.Windows.Forms.Label lbl_monitor;
		/// <summary>
		/// Filled by the constructor with one entry per attached screen, in Screen.AllScreens
		/// order, followed by a single custom entry in the last position.
		/// </summary>
		private System.Windows.Forms.ComboBox cmboBx_monitor;
		private System.Windows.Forms.GroupBox grpBx_language;
		private System.Windows.Forms.Label lbl_language;
		private System.Windows.Forms.ComboBox cmboBx_Language;
		private System.Windows.Forms.CheckBox ckBx_RTL;
		private System.Windows.Forms.Label lbl_monitorWidth;
		private System.Windows.Forms.Label lbl_monitorHeight;
		private System.Windows.Forms.Label lbl_monitorLeft;
		private System.Windows.Forms.Label lbl_monitorTop;
		/// <summary>
		/// Size and position boxes inside panel_customMonitor, for the custom display entry that
		/// the constructor appends after the real screens in cmboBx_monitor.
		/// </summary>
		private FWTextBox txtBx_monitorWidth;
		private FWTextBox txtBx_monitorHeight;
		private FWTextBox txtBx_monitorLeft;
		private FWTextBox txtBx_monitorTop;
		private System.Windows.Forms.Panel panel_customMonitor;
		private System.Windows.Forms.Button btn_openInExplorer;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.TabPage tab_songs;
		private System.Windows.Forms.TabPage tab_songs_license;
		private System.Windows.Forms.TabPage tab_bibles;
		private System.Windows.Forms.TabPage tab_notes;
		private System.Windows.Forms.TabPage tab_images;
		private System.Windows.Forms.TabPage tab_videos;
		private System.Windows.Forms.GroupBox grpBx_Licence;
		private System.Windows.Forms.CheckBox ckBx_displayLicence;
		private System.Windows.Forms.Label lbl_licenceNumber;
		private FWTextBox txtBx_licenceNumber;
		private System.Windows.Forms.Label lbl_licenceType;
		private System.Windows.Forms.ComboBox cmboBx_licenceType;
		private System.Windows.Forms.CheckBox ckBx_saveQuickEdit;
		private System.Windows.Forms.CheckBox ckBx_enableWebSearch;
		private System.Windows.Forms.CheckBox ckBx_displaySongsVerseOrder;
		private System.Windows.Forms.Label lbl_bibleVerseNum;
		private System.Windows.Forms.NumericUpDown num_bibleVerseNum;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmboBx_bibleSelect;
		private System.Windows.Forms.GroupBox grpBx_licenceStyle;
		private MarginSettings marginSettings_songLicence;
		private TextForegroundEditor textForegroundEditor_songLicence;
		private MediaForegroundEditor mediaForegroundEditor2;
		private System.Windows.Forms.CheckBox ckBx_songSearchThemes;
		private System.Windows.Forms.CheckBox ckBx_songSearchAuthors;
		private System.Windows.Forms.CheckBox ckBx_songSearchLyrics;
		private System.Windows.Forms.CheckBox ckBx_songSearchTitles;
		private System.Windows.Forms.CheckBox ckBx_songSearchSongbooks;
		private System.Windows.Forms.TabPage tab_time;
		private System.Windows.Forms.TabPage tab_time_style;
		private System.Windows.Forms.GroupBox grpBx_timeAdvanced;
		private System.Windows.Forms.GroupBox grpBx_timeBackground;
		private BackgroundEditor backgroundEditor_time;
		private System.Windows.Forms.GroupBox grpBx_timeForeground;
		private MarginSettings marginSettings_time;
		private TextForegroundEditor textForegroundEditor_time;
		private System.Windows.Forms.Label separator;
		private System.Windows.Forms.CheckBox ckBx_linkSongLicenceText;
		private System.Windows.Forms.CheckBox ckBx_LinkSongLicenceMargin;
		private System.Windows.Forms.TabPage tab_stageDisplay;
		private System.Windows.Forms.GroupBox grpBx_licenceToken;
		private System.Windows.Forms.TextBox txtBx_licenceToken;
		private System.Windows.Forms.Button btn_licenceTokenHelp;
		private System.Windows.Forms.Button btn_licenceTokenDefault;
		private System.Windows.Forms.GroupBox grpBx_noteTemplates;
		private System.Windows.Forms.Label lbl_noteTemplate5;
		private System.Windows.Forms.TextBox txtBx_noteTemplate5;
		private System.Windows.Forms.Label lbl_noteTemplate4;
		private System.Windows.Forms.TextBox txtBx_noteTemplate4;
		private System.Windows.Forms.Label lbl_noteTemplate3;
		private System.Windows.Forms.TextBox txtBx_noteTemplate3;
		private System.Windows.Forms.Label lbl_noteTemplate2;
		private System.Windows.Forms.Label lbl_noteTemplate1;
		private System.Windows.Forms.TextBox txtBx_noteTemplate2;
		private System.Windows.Forms.TextBox txtBx_noteTemplate1;
		private AdvancedNoteOptions advancedNoteOptions1;
		private System.Windows.Forms.TabPage tab_videoStream;
		private System.Windows.Forms.GroupBox grpBx_streamPreview;
		private System.Windows.Forms.Label lbl_imageSetSortOrder;
		private System.Windows.Forms.ComboBox cmboBx_imageSetSortOrder;
		private System.Windows.Forms.RadioButton radNoStreamPreviews;
		private System.Windows.Forms.RadioButton radPartialLiveStreamPreviews;
		private System.Windows.Forms.RadioButton radFullLiveStreamPreviews;
		private System.Windows.Forms.GroupBox grpBx_stageDisplayPosition;
		private System.Windows.Forms.Panel panel_customMonitorStage;
		/// <summary>
		/// Stage-display counterparts of the custom monitor boxes, used with cmboBx_monitorStage,
		/// which receives the same screen entries as cmboBx_monitor.
		/// </summary>
		private FWTextBox txtBx_monitorHeightStage;
		private FWTextBox txtBx_monitorWidthStage;
		private System.Windows.Forms.Label lbl_monitorTopStage;
		private System.Windows.Forms.Label lbl_monitorLeftStage;
		private FWTextBox txtBx_monitorLeftStage;
		private System.Windows.Forms.Label lbl_monitorHeightStage;
		private FWTextBox txtBx_monitorTopStage;
		private System.Windows.Forms.Label lbl_monitorWidthStage;
		private System.Windows.Forms.Label lbl_monitorStage;
		private System.Windows.Forms.ComboBox cmboBx_monitorStage;
		private System.Windows.Forms.Label lbl_stageTitleMargin;
		private FWTextBox txtBx_stageTitleMargin;
		private System.Windows.Forms.Label lbl_stageNextMargin;
		private FWTextBox txtBx_stageNextMargin;
		private System.Windows.Forms.Label lbl_percentage2;
		private System.Windows.Forms.Label lbl_percentage1;
		private System.Windows.Forms.TabPage tab_videoStream_style;
		private System.Windows.Forms.GroupBox grpBx_streamsAdvanced;
		private System.Windows.Forms.GroupBox grpBx_streamsBackground;
		private BackgroundEditor backgroundEditor_streams;
		private System.Windows.Forms.GroupBox grpBx_streamsForeground;
		private MediaForegroundEditor mediaForegroundEditor_streams;
		private MarginSettings marginSettings_streams;
		private System.Windows.Forms.CheckBox ckBx_previewAutoApply;
		private System.Windows.Forms.TabPage tab_alerts;
		/// <summary>
		/// Lists every BasherModes member except Verify, so its indexes do not line up one to one
		/// with the enum.
		/// </summary>
		private System.Windows.Forms.ComboBox cmboBx_DefaultBasher;
		private System.Windows.Forms.Label lbl_defaultBasher;
		private System.Windows.Forms.CheckBox ckBx_selectNextItem;
		private System.Windows.Forms.GroupBox grpBx_Alerts;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Alert type and colour lists are filled from the AlertTypes and AlertColours enums in
		/// declaration order, and each starts on index 0.
		/// </summary>
		private System.Windows.Forms.ComboBox cmboBx_AlertType;
		private System.Windows.Forms.Label lbl_Colour;
		private System.Windows.Forms.Label lbl_size;
		private System.Windows.Forms.ComboBox cmboBx_AlertColour;
		private DoubleSlider slider_AlertSize;
		private System.Windows.Forms.Label lbl_style;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox chkbxAlertCaps;

		#endregion

		#endregion

		#region " Construction / Destruction "

		public Preferences() {
			// Use the appropriate layout if on a RTL platform
			if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft) {
				// Set before the controls are created, so child controls whose RightToLeft is left
				// at Inherit take the right-to-left layout from the form.
				RightToLeft = RightToLeft.Yes;
			}

			// Must be before SetLangStrings
			InitializeComponent();
			// Gives the Bible selection combo box an empty context menu, so a right-click on it
			// shows no menu items.
			cmboBx_bibleSelect.ContextMenu = new System.Windows.Forms.ContextMenu();

			// Set the string values for this form and it's constituents
			SetLangStrings();

			// Stretch Type options
			cmboBx_logoStretchType.Items.Clear();
			// Enum.GetValues returns members in ascending order of their underlying values, so
			// list index i holds the display string of the i-th member in that order.
			foreach (ImageFillType value in Enum.GetValues(typeof(ImageFillType))) {
				cmboBx_logoStretchType.Items.Add(StringEnum.GetStringValue(value));
			}
			// Setting SelectedIndex to 0 needs at least one item; an enum with no members would
			// leave the list empty, and this assignment would then throw.
			cmboBx_logoStretchType.SelectedIndex = 0;

			// Licence Type options
			cmboBx_licenceType.Items.Clear();
			// Same pattern as the stretch types: one display string per LicenceType member, in
			// value order, with the first selected.
			foreach (LicenceType lType in Enum.GetValues(typeof(LicenceType))) {
				cmboBx_licenceType.Items.Add(StringEnum.GetStringValue(lType));
			}
			cmboBx_licenceType.SelectedIndex = 0;

			// Monitor options
			cmboBx_monitor.Items.Clear();
			cmboBx_monitorStage.Items.Clear();
			// Each screen is added to both monitor lists at the same index, so index i in either
			// list refers to Screen.AllScreens[i]; with two screens, indexes 0 and 1 are screens
			// and index 2 is the custom entry.
			foreach (var screen in System.Windows.Forms.Screen.AllScreens) {
				string displayDeviceName = screen.DeviceName;
				// A device name can carry a null character followed by leftover characters; only
				// the part before the first null is kept, so a name such as "ABC\0xyz" becomes
				// "ABC".
				if (displayDeviceName.Contains('\0')) {
					// Trim removes any whitespace left around the kept part, so that the displayed
					// name has no padding.
					displayDeviceName = displayDeviceName.Substring(0, displayDeviceName.IndexOf('\0')).Trim();
				}
				// Both lists get the identical string, which keeps the output and stage monitor
				// lists index-aligned.
				cmboBx_monitor.Items.Add(displayDeviceName);
				cmboBx_monitorStage.Items.Add(displayDeviceName);
			}
			// The custom entry always sits at the index equal to the number of screens, which is
			// how it can be told apart from a real screen.
			cmboBx_monitor.Items.Add(Resources.Preferences.Preferences_CustomMonitor);
			cmboBx_monitorStage.Items.Add(Resources.Preferences.Preferences_CustomMonitor);
			// Both lists start on the first screen rather than on the custom entry.
			cmboBx_monitor.SelectedIndex = 0;
			cmboBx_monitorStage.SelectedIndex = 0;

			// Set the sort order options
			cmboBx_imageSetSortOrder.Items.Clear();
			// Image set sort orders follow the same enum-to-display-string pattern, with the
			// lowest-valued ImageSetOrder member selected.
			foreach (ImageSetOrder sortOrder in Enum.GetValues(typeof(ImageSetOrder))) {
				cmboBx_imageSetSortOrder.Items.Add(StringEnum.GetStringValue(sortOrder));
			}
			cmboBx_imageSetSortOrder.SelectedIndex = 0;

			// Set the default Basher type options
			cmboBx_DefaultBasher.Items.Clear();
			foreach (BasherModes basher in Enum.GetValues(typeof(BasherModes))) {
				// Because Verify is skipped, a list index matches the enum position only for
				// members that come before Verify in value order; every member after it sits one
				// index lower.
				if (basher != BasherModes.Verify) {
					cmboBx_DefaultBasher.Items.Add(StringEnum.GetStringValue(basher));
				}
			}
			// Index 0 is the first non-Verify member, which is the first member overall unless
			// Verify has the lowest value.
			cmboBx_DefaultBasher.SelectedIndex = 0;

			// Alert types
			cmboBx_AlertType.Items.Clear();
			foreach (AlertTypes type in Enum.GetValues(typeof(AlertTypes))) {
				cmboBx_AlertType.Items.Add(StringEnum.GetStringValue(type));
			}
			cmboBx_AlertType.SelectedIndex = 0;

			// Alert Colours
			cmboBx_AlertColour.Items.Clear();
			// The loop variable is named type but holds an AlertColours value; each colour adds
			// its display string in value order.
			foreach (AlertColours type in Enum.GetValues(typeof(AlertColours))) {
				cmboBx_AlertColour.Items.Add(StringEnum.GetStringValue(type));
			}
			cmboBx_AlertColour.SelectedIndex = 0;

			// Reset the parser for load
			loadSection = PreferencesLoadSection.None;

			// Called last, after every control exists, the localized strings are applied and the
			// load marker is back at None.
			setLanguageList();
		}

		#endregion
	}
}
