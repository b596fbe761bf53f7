/*
 * Sets up the preferences form. The settings constructor copies each stored option into its
 * control, fills the Bible list, selects the presentation and stage monitors, and restores every
 * content type's margin, foreground, background and advanced editors. SetLangStrings sets all
 * texts from resources, sizes the controls whose position depends on label widths, and builds the
 * navigation tree, naming its nodes after tab pages. The section constructor chains to the
 * settings one and records a start section, which OnShown acts on once the form is visible.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.FormControls;
using DrareRa.Logging;
using DrareRa.Resources;
using DrareRa.ScreenController;
using DrareRa.ScreenSetup;
using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences : Form
	{
		#region Private Strings
		/// <summary>
		/// Assigns every caption first, then does layout, then builds the tree. The layout step
		/// reads label widths, so it must run after the texts are set.
		/// </summary>
		private void SetLangStrings()
		{
			#region General
			tab_general.Text = LangStrings.Word_General;

			grpBx_Logo.Text = LangStrings.Word_Logo;
			btn_defaultLogo.Text = DrareRa.Resources.Preferences.Preferences_SetDefault;
			lbl_openImage.Text = BasicView.Button_OpenImage;

			grpBx_Licence.Text = LangStrings.Word_Licence;
			ckBx_displayLicence.Text = DrareRa.Resources.Preferences.Preferences_DisplayLiscence;
			lbl_licenceNumber.Text = DrareRa.Resources.Preferences.Preferences_LicenceNum;
			lbl_licenceType.Text = DrareRa.Resources.Preferences.Preferences_LicenceType;
			#endregion

			#region Database
			tab_database.Text = LangStrings.Word_Database;
			btn_dbLocationDefault.Text = DrareRa.Resources.Preferences.Preferences_SetDefault;
			label2.Text = DrareRa.Resources.Theming.Theming_BibleUse;
			label1.Text = DrareRa.Resources.Preferences.Preferences_DBLocation;
			#endregion

			#region Display

			tab_display.Text = LangStrings.Word_Display;
			grpBx_displaySetup.Text = DrareRa.Resources.Preferences.Preferences_DisplaySetup;
			// A margins word such as Margins gives Margins (%), matching the percentage labels
			// filled by trackDisplayMargins.
			lbl_margin.Text = String.Format("{0} (%)", LangStrings.Word_Margins);

			grpBx_transitions.Text = DrareRa.Resources.Preferences.Preferences_TransitionTimes;
			lblFadeToBlack.Text = DrareRa.Resources.Preferences.Preferences_LayerTransition;
			// The same tooltip goes on each fade label and its track bar, so either one shows the
			// description.
			toolTipDescriptions.SetToolTip(lblFadeToBlack, DrareRa.Resources.Preferences.Preferences_FadeBlack_TT);
			lblFadeWindow.Text = DrareRa.Resources.Preferences.Preferences_DisplayTransition;
			toolTipDescriptions.SetToolTip(lblFadeWindow, DrareRa.Resources.Preferences.Preferences_FadeWindow_TT);
			toolTipDescriptions.SetToolTip(trkBr_fadeToBlack, DrareRa.Resources.Preferences.Preferences_FadeBlack_TT);
			toolTipDescriptions.SetToolTip(trkBr_fadeWindow, DrareRa.Resources.Preferences.Preferences_FadeWindow_TT);

			tab_songs_style.Text = LangStrings.Word_Songs;
			// The search format string gets the web search word as its placeholder.
			ckBx_enableWebSearch.Text = String.Format(DrareRa.Resources.Preferences.Preferences_EnableSearch,
				BasicView.Search_SearchWeb);
			ckBx_displaySongsVerseOrder.Text = DrareRa.Resources.Preferences.Preferences_DisplayVerseOrder;
			ckBx_saveQuickEdit.Text = DrareRa.Resources.Preferences.Preferences_SaveQuickEdit;

			btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
			btn_ok.Text = MessageBoxes.MsgBx_Option_Ok;

			this.Text = DrareRa.Resources.Preferences.Preferences_Preferences;

			// Each content type page has the same three group boxes, labelled with shared words
			// for foreground, background and advanced.
			grpBx_songForeground.Text = BasicView.View_Format_Foreground;
			grpBx_songBackground.Text = LangStrings.Word_Background;
			grpBx_songAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_bibleForeground.Text = BasicView.View_Format_Foreground;
			grpBx_bibleBackground.Text = LangStrings.Word_Background;
			grpBx_bibleAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_noteForeground.Text = BasicView.View_Format_Foreground;
			grpBx_noteBackground.Text = LangStrings.Word_Background;
			grpBx_noteAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_imageForeground.Text = BasicView.View_Format_Foreground;
			grpBx_imageBackground.Text = LangStrings.Word_Background;
			grpBx_imageAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_videoForeground.Text = BasicView.View_Format_Foreground;
			grpBx_videoBackground.Text = LangStrings.Word_Background;
			grpBx_videoAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_timeForeground.Text = BasicView.View_Format_Foreground;
			grpBx_timeBackground.Text = LangStrings.Word_Background;
			grpBx_timeAdvanced.Text = BasicView.View_Format_Advanced;

			grpBx_streamsForeground.Text = BasicView.View_Format_Foreground;
			grpBx_streamsBackground.Text = LangStrings.Word_Background;
			grpBx_streamsAdvanced.Text = BasicView.View_Format_Advanced;

			tab_bibles_style.Text = LangStrings.Word_Bibles;
			tab_notes_style.Text = LangStrings.Word_Notes;
			tab_images_style.Text = LangStrings.Word_Images;
			tab_videos_style.Text = LangStrings.Word_Videos;

			grpBx_presDisplay.Text = DrareRa.Resources.Preferences.Preferences_PresentationDisplay;
			grpBx_stageDisplayPosition.Text = DrareRa.Resources.Preferences.Preferences_StageDisplay;

			lbl_monitor.Text = DrareRa.Resources.Preferences.Preferences_Monitor;
			lbl_monitorStage.Text = DrareRa.Resources.Preferences.Preferences_Monitor;

			lbl_monitorTop.Text = LangStrings.Word_Top;
			lbl_monitorLeft.Text = LangStrings.Word_Left;
			lbl_monitorWidth.Text = LangStrings.Word_Width;
			lbl_monitorHeight.Text = LangStrings.Word_Height;

			lbl_monitorTopStage.Text = LangStrings.Word_Top;
			lbl_monitorLeftStage.Text = LangStrings.Word_Left;
			lbl_monitorWidthStage.Text = LangStrings.Word_Width;
			lbl_monitorHeightStage.Text = LangStrings.Word_Height;

			lbl_bibleVerseNum.Text = DrareRa.Resources.Theming.Theming_BibleSelectSize;
			lbl_language.Text = DrareRa.Resources.Preferences.Preferences_SelectLanguage;
			grpBx_language.Text = DrareRa.Resources.Preferences.Preferences_Language;
			ckBx_RTL.Text = DrareRa.Resources.Preferences.Preferences_UseRTL;

			btn_openInExplorer.Text = DrareRa.Resources.Preferences.Preferences_OpenInExplorer;

			// These tooltips describe the two licence link check boxes read by
			// configureLicenseSongStyle.
			toolTipDescriptions.SetToolTip(this.ckBx_linkSongLicenceText, DrareRa.Resources.Preferences.Preferences_LinkFontStyleSong);
			toolTipDescriptions.SetToolTip(this.ckBx_LinkSongLicenceMargin, DrareRa.Resources.Preferences.Preferences_LinkMarginStyleSong);

			grpBx_licenceStyle.Text = LangStrings.Word_Styling;
			grpBx_licenceToken.Text = DrareRa.Resources.Preferences.Preferences_LicenceToken;
			btn_licenceTokenDefault.Text = DrareRa.Resources.Preferences.Preferences_SetDefault;
			btn_licenceTokenHelp.Text = DrareRa.Resources.Preferences.Preferences_Help;

			grpBx_noteTemplates.Text = DrareRa.Resources.Preferences.Preferences_NoteTemplate;
			// Template labels are numbered 1 to 5 through one format string, matching the five
			// NoteTemplates entries loaded in the constructor.
			lbl_noteTemplate1.Text = String.Format(DrareRa.Resources.Preferences.Preferences_NoteTemplateNo, 1);
			lbl_noteTemplate2.Text = String.Format(DrareRa.Resources.Preferences.Preferences_NoteTemplateNo, 2);
			lbl_noteTemplate3.Text = String.Format(DrareRa.Resources.Preferences.Preferences_NoteTemplateNo, 3);
			lbl_noteTemplate4.Text = String.Format(DrareRa.Resources.Preferences.Preferences_NoteTemplateNo, 4);
			lbl_noteTemplate5.Text = String.Format(DrareRa.Resources.Preferences.Preferences_NoteTemplateNo, 5);

			lbl_imageSetSortOrder.Text = DrareRa.Resources.Preferences.Preferences_ImageSetSortOrder;

			lbl_stageTitleMargin.Text = DrareRa.Resources.Preferences.Preferences_StageTitleMargin;
			lbl_stageNextMargin.Text = DrareRa.Resources.Preferences.Preferences_StageNextMargin;

			grpBx_streamPreview.Text = DrareRa.Resources.Preferences.Preferences_StreamPreviews;
			radFullLiveStreamPreviews.Text = DrareRa.Resources.Preferences.Preferences_StreamPreviews_Thumbnails;
			radNoStreamPreviews.Text = DrareRa.Resources.Preferences.Preferences_StreamPreviews_None;
			radPartialLiveStreamPreviews.Text = DrareRa.Resources.Preferences.Preferences_StreamPreviews_Previews;
			lbl_defaultBasher.Text = DrareRa.Resources.Preferences.Preferences_DefaultBasher;

			grpBx_Alerts.Text = LangStrings.Word_Alerts;
			lbl_style.Text = LangStrings.Word_Style;
			lbl_Colour.Text = LangStrings.Word_Colour;
			lbl_size.Text = LangStrings.Word_Size;
			chkbxAlertCaps.Text = DrareRa.Resources.Preferences.Preferences_CapitalLetters;

			// One format string is filled with each searched field's name, giving the five song
			// search check box texts.
			ckBx_songSearchTitles.Text = String.Format(BasicView.Search_CkBx_Search, LangStrings.Word_SongTitles);
			ckBx_songSearchLyrics.Text = String.Format(BasicView.Search_CkBx_Search, BasicView.Search_Lyrics);
			ckBx_songSearchAuthors.Text = String.Format(BasicView.Search_CkBx_Search, SongEdit.SongEdit_Authors);
			ckBx_songSearchThemes.Text = String.Format(BasicView.Search_CkBx_Search, SongEdit.SongEdit_Themes);
			ckBx_songSearchSongbooks.Text = String.Format(BasicView.Search_CkBx_Search, SongEdit.SongEdit_Songbook);

			ckBx_previewAutoApply.Text = DrareRa.Resources.Preferences.Preferences_SingleClick;
			ckBx_selectNextItem.Text = DrareRa.Resources.Preferences.Preferences_DontSelectNext;
			#endregion

			#region Layout
			// The licence type box fills the left half of the group: half the group width minus 25
			// and the label width. For a group of 400 and a label of 60, that gives 115, placed at
			// 200 - 15 - 115 = 70.
			this.cmboBx_licenceType.Size = new Size(this.grpBx_Licence.Width / 2 - 25 - this.lbl_licenceType.Width, this.cmboBx_licenceType.Height);
			this.cmboBx_licenceType.Location = new Point(this.grpBx_Licence.Width / 2 - 15 - this.cmboBx_licenceType.Width, this.cmboBx_licenceType.Location.Y);

			// The licence number box mirrors this in the right half, ending 15 pixels from the
			// group's right edge. For a label of 80, that gives 95 wide at x = 400 - 15 - 95 =
			// 290.
			this.txtBx_licenceNumber.Size = new Size(this.grpBx_Licence.Width / 2 - 25 - this.lbl_licenceNumber.Width, this.txtBx_licenceNumber.Size.Height);
			this.txtBx_licenceNumber.Location = new Point(this.grpBx_Licence.Width - 15 - this.txtBx_licenceNumber.Size.Width, this.txtBx_licenceNumber.Location.Y);

			// Both track bars take the width left after the wider fade label, so they line up. For
			// a group of 300 and labels of 90 and 120, they are 165 wide at x = 300 - 5 - 165 =
			// 130.
			int fade_width = this.grpBx_transitions.Width - 15 - Math.Max(this.lblFadeToBlack.Width, this.lblFadeWindow.Width);

			this.trkBr_fadeToBlack.Size = new Size(fade_width, this.trkBr_fadeToBlack.Height);
			this.trkBr_fadeWindow.Size = new Size(fade_width, this.trkBr_fadeWindow.Height);
			this.trkBr_fadeToBlack.Location = new Point(this.grpBx_transitions.Width - 5 - fade_width, this.trkBr_fadeToBlack.Location.Y);
			this.trkBr_fadeWindow.Location = new Point(this.grpBx_transitions.Width - 5 - fade_width, this.trkBr_fadeWindow.Location.Y);

			// The right edge of the default-logo button is lined up with the right edge of the
			// change button.
			this.btn_defaultLogo.Location = new Point(this.btn_logoPathChange.Location.X + this.btn_logoPathChange.Width - this.btn_defaultLogo.Width, this.btn_defaultLogo.Location.Y);

			// The database path box starts 15 pixels after its label's width and always ends 10
			// pixels before the change button: 15 + label + (button left - label - 25) = button
			// left - 10.
			this.txtBx_dbLocation.Size = new Size(this.btn_changeDbLocation.Left - this.label1.Width - 10 - 15, this.txtBx_dbLocation.Size.Height);
			this.txtBx_dbLocation.Location = new Point(15 + this.label1.Width, this.txtBx_dbLocation.Location.Y);

			// The verse count box sits 10 pixels after a label assumed to start at x 15.
			this.num_bibleVerseNum.Location = new Point(15 + this.lbl_bibleVerseNum.Width + 10, this.num_bibleVerseNum.Location.Y);
			#endregion

			#region Navigation
			// Each node's Name is the Name of the tab page it stands for, which links a tree node
			// to its page. Child nodes name sub-pages such as a content type's styling tab.
			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_General) { Name = this.tab_general.Name });

			// Database must stay the second top-level node, because OnShown selects Nodes[1] to
			// reach it.
			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Database) { Name = this.tab_database.Name });

			// Display has the stage display page as its only child.
			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Display, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Stage) { Name = this.tab_stageDisplay.Name }
			}) { Name = this.tab_display.Name });

			// Songs is the only content type with two sub-pages: styling and licence.
			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Songs, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_songs_style.Name },
				new TreeNode(LangStrings.Word_Licence) { Name = this.tab_songs_license.Name }
			}) { Name = this.tab_songs.Name });

			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Bibles, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_bibles_style.Name }
			}) { Name = this.tab_bibles.Name });

			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Notes, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_notes_style.Name }
			}) { Name = this.tab_notes.Name });

			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Images, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_images_style.Name }
			}) { Name = this.tab_images.Name });

			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Videos, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_videos_style.Name }
			}) { Name = this.tab_videos.Name });

			this.treeView1.Nodes.Add(new TreeNode(BasicView.AltText_Item_Clock, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_time_style.Name }
			}) { Name = this.tab_time.Name });

			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Streams, new TreeNode[]
			{
				new TreeNode(LangStrings.Word_Styling) { Name = this.tab_videoStream_style.Name }
			}) { Name = this.tab_videoStream.Name });

			// Alerts is a single top-level node with no sub-pages.
			this.treeView1.Nodes.Add(new TreeNode(LangStrings.Word_Alerts) { Name = this.tab_alerts.Name });

			// The first node, General, starts selected, and every parent is expanded so all
			// sub-pages are visible at once.
			this.treeView1.SelectedNode = this.treeView1.Nodes[0];
			this.treeView1.ExpandAll();
			#endregion
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Chains to the parameterless constructor before touching any control, then copies each
		/// stored setting into its control. Settings is assigned first because the helper methods
		/// called below read it.
		/// </summary>
		public Preferences(ApplicationSettings settings) : this()
		{
			this.Settings = settings;

			// Fade times are held on the bars in quarter units: 1.5 becomes 6. The cast truncates,
			// so 1.6 also gives 6. A value outside the bar's Minimum–Maximum range makes TrackBar
			// throw.
			this.trkBr_fadeWindow.Value = ((int)(this.Settings.FadeScreen * 4.0F));

			this.trkBr_fadeToBlack.Value = ((int)(this.Settings.FadeToBlack * 4.0F));

			this.ckBx_saveQuickEdit.Checked = this.Settings.SaveSongOnQuickEdit;

			this.ckBx_previewAutoApply.Checked = this.Settings.AutoApplyPreview;

			// The check box shows the opposite of DontSelectNextVerse.
			this.ckBx_selectNextItem.Checked = !this.Settings.DontSelectNextVerse;

			this.txtBx_dbLocation.Text = this.Settings.DatabaseLocation;

			// All seven background editors get the stored folder here, before their ApplySettings
			// calls further down.
			backgroundEditor_song.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_bible.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_note.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_image.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_video.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_time.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_streams.DatabaseFolder = this.Settings.DatabaseLocation;

			// initBibles reads the database location and the default Bible from Settings, so it
			// must come after the assignment above.
			this.initBibles();

			this.cmboBx_licenceType.SelectedItem = StringEnum.GetStringValue(this.Settings.Licence.Type);

			this.txtBx_licenceNumber.Text = this.Settings.Licence.Number.ToString();

			// Any licence display mode other than None ticks the box.
			this.ckBx_displayLicence.Checked = (this.Settings.CopyrightDisplay != ApplicationSettings.LicenseDisplay.None);

			this.ckBx_displaySongsVerseOrder.Checked = this.Settings.UseVerseOrderForLyricsList;

			// These Checked changes raise the search handlers, which write nothing while
			// doneLoading is false.
			this.ckBx_enableWebSearch.Checked = this.Settings.Search.Web;

			this.ckBx_songSearchTitles.Checked = this.Settings.Search.Titles;
			this.ckBx_songSearchLyrics.Checked = this.Settings.Search.Lyrics;
			this.ckBx_songSearchAuthors.Checked = this.Settings.Search.Authors;
			this.ckBx_songSearchThemes.Checked = this.Settings.Search.Themes;
			this.ckBx_songSearchSongbooks.Checked = this.Settings.Search.Songbooks;

			// NumericUpDown throws if the stored count lies outside its Minimum–Maximum range.
			this.num_bibleVerseNum.Value = this.Settings.BibleSelectNum;

			this.txtBx_logoImage.Text = this.Settings.LogoPath;

			this.cmboBx_logoStretchType.SelectedItem = StringEnum.GetStringValue(this.Settings.logoFillType);

			// Runs after the path text and stretch type are filled. If it falls back to the
			// default logo, it overwrites both with the defaults.
			this.updateLogoImage();

			// Margins are written as raw fractions here, for example 0.05, unlike the percentage
			// labels set by trackDisplayMargins.
			this.txtBx_marginTop.Text = this.Settings.ScreenMargins.Top.ToString();
			this.txtBx_marginBottom.Text = this.Settings.ScreenMargins.Bottom.ToString();
			this.txtBx_marginLeft.Text = this.Settings.ScreenMargins.Left.ToString();
			this.txtBx_marginRight.Text = this.Settings.ScreenMargins.Right.ToString();

			// A stored monitor name not in the list means one of two cases. If it is the custom
			// display, its rectangle is restored into the four text boxes. Otherwise the name is
			// added to the list in parentheses.
			if (!this.cmboBx_monitor.Items.Contains(this.Settings.DisplayMonitor))
			{
				if (this.Settings.UsesCustomDisplay())
				{
					this.cmboBx_monitor.SelectedItem = DrareRa.Resources.Preferences.Preferences_CustomMonitor;
					Rectangle custom = this.Settings.CustomDisplay;

					this.txtBx_monitorLeft.Text = custom.Left.ToString();
					this.txtBx_monitorTop.Text = custom.Top.ToString();
					this.txtBx_monitorWidth.Text = custom.Width.ToString();
					this.txtBx_monitorHeight.Text = custom.Height.ToString();
				}
				else
				{
					// Inserted just before the last item, so the final entry stays last. A stored
					// name Screen 2 appears and is selected as (Screen 2).
					this.cmboBx_monitor.Items.Insert(cmboBx_monitor.Items.Count - 1, "(" + this.Settings.DisplayMonitor + ")");
					this.cmboBx_monitor.SelectedItem = "(" + this.Settings.DisplayMonitor + ")";
				}
			}
			else
			{
				this.cmboBx_monitor.SelectedItem = this.Settings.DisplayMonitor;
			}

			// The stage monitor list gets the same three-way handling as the presentation monitor.
			if (!this.cmboBx_monitorStage.Items.Contains(this.Settings.StageDisplayMonitor))
			{
				if (this.Settings.UsesCustomStageDisplay())
				{
					this.cmboBx_monitorStage.SelectedItem = DrareRa.Resources.Preferences.Preferences_CustomMonitor;
					Rectangle custom = this.Settings.CustomStageDisplay;

					this.txtBx_monitorLeftStage.Text = custom.Left.ToString();
					this.txtBx_monitorTopStage.Text = custom.Top.ToString();
					this.txtBx_monitorWidthStage.Text = custom.Width.ToString();
					this.txtBx_monitorHeightStage.Text = custom.Height.ToString();
				}
				else
				{
					this.cmboBx_monitorStage.Items.Insert(cmboBx_monitorStage.Items.Count - 1, "(" + this.Settings.StageDisplayMonitor + ")");
					this.cmboBx_monitorStage.SelectedItem = "(" + this.Settings.StageDisplayMonitor + ")";
				}
			}
			else
			{
				this.cmboBx_monitorStage.SelectedItem = this.Settings.StageDisplayMonitor;
			}

			// Stage margins are fractions shown as percent: 0.25 becomes 25.
			this.txtBx_stageTitleMargin.Text = (this.Settings.StageDisplayConfiguration.TopMargin * 100).ToString();
			this.txtBx_stageNextMargin.Text = (this.Settings.StageDisplayConfiguration.RightMargin * 100).ToString();


			// Each content type restores its margins, foreground, background and advanced options
			// from its default style. The image, video and stream pages use a media foreground
			// editor that takes the whole style instead of a font.
			marginSettings_song.SetMargin(settings.DefaultSongStyle.Margins);
			textForegroundEditor_song.ApplySettings(settings.DefaultSongStyle.Font);
			backgroundEditor_song.ApplySettings(settings.DefaultSongStyle.Background);
			advancedSongOptions1.SetSettings(settings.DefaultSongStyle);

			marginSettings_bible.SetMargin(settings.DefaultBibleStyle.Margins);
			textForegroundEditor_bible.ApplySettings(settings.DefaultBibleStyle.Font);
			backgroundEditor_bible.ApplySettings(settings.DefaultBibleStyle.Background);
			// The Bible advanced options use ApplySettings, whereas the song, note, image and
			// video ones use SetSettings.
			advancedBibleOptions1.ApplySettings(settings.DefaultBibleStyle);

			// Exactly five templates are read by index, so NoteTemplates must hold at least five
			// entries or this throws.
			this.txtBx_noteTemplate1.Text = settings.NoteTemplates[0];
			this.txtBx_noteTemplate2.Text = settings.NoteTemplates[1];
			this.txtBx_noteTemplate3.Text = settings.NoteTemplates[2];
			this.txtBx_noteTemplate4.Text = settings.NoteTemplates[3];
			this.txtBx_noteTemplate5.Text = settings.NoteTemplates[4];

			marginSettings_note.SetMargin(settings.DefaultNoteStyle.Margins);
			textForegroundEditor_note.ApplySettings(settings.DefaultNoteStyle.Font);
			backgroundEditor_note.ApplySettings(settings.DefaultNoteStyle.Background);
			advancedNoteOptions1.SetSettings(settings.DefaultNoteStyle);

			this.cmboBx_imageSetSortOrder.SelectedItem = StringEnum.GetStringValue(settings.ImageSetOrder);
			marginSettings_image.SetMargin(settings.DefaultImageStyle.Margins);
			this.mediaForegroundEditor1.SetSettings(settings.DefaultImageStyle);
			backgroundEditor_image.ApplySettings(settings.DefaultImageStyle.Background);
			advancedImageOptions1.SetSettings(settings.DefaultImageStyle);

			marginSettings_video.SetMargin(settings.DefaultVideoStyle.Margins);
			this.mediaForegroundEditor2.SetSettings(settings.DefaultVideoStyle);
			backgroundEditor_video.ApplySettings(settings.DefaultVideoStyle.Background);
			advancedVideoOptions1.SetSettings(settings.DefaultVideoStyle);

			marginSettings_time.SetMargin(settings.DefaultTimeStyle.Margins);
			textForegroundEditor_time.ApplySettings(settings.DefaultTimeStyle.Font);
			backgroundEditor_time.ApplySettings(settings.DefaultTimeStyle.Background);

			// The licence editors are loaded from the stored licence style before the two link
			// check boxes are restored.
			marginSettings_songLicence.SetMargin(settings.DefaultSongLicenceStyle.Margins);
			textForegroundEditor_songLicence.ApplySettings(settings.DefaultSongLicenceStyle.Font);
			this.ckBx_linkSongLicenceText.Checked = settings.LinkSongTextStyleToLicence;
			this.ckBx_LinkSongLicenceMargin.Checked = settings.LinkSongMarginStyleToLicence;
			// The token box shows a token built by the settings object, not a stored string.
			this.txtBx_licenceToken.Text = settings.BuildSongCopyrightToken();

			// The stored language is matched through the combo box's SelectedValue.
			this.cmboBx_Language.SelectedValue = settings.Language;

			this.ckBx_RTL.Checked = settings.UseRTL;

			// Each preview level selects one of three radio buttons. Any other value leaves the
			// buttons as they are.
			switch (settings.VideoStreamPreviewLevel)
			{
				case ApplicationSettings.VideoStreamPreviewLevels.NoPreviews:
					radNoStreamPreviews.Select();
					break;
				case ApplicationSettings.VideoStreamPreviewLevels.LivePreviews:
					radPartialLiveStreamPreviews.Select();
					break;
				case ApplicationSettings.VideoStreamPreviewLevels.LiveStream:
					radFullLiveStreamPreviews.Select();
					break;
				default:
					break;
			}

			marginSettings_streams.SetMargin(settings.DefaultStreamStyle.Margins);
			this.mediaForegroundEditor_streams.SetSettings(settings.DefaultStreamStyle);
			backgroundEditor_streams.ApplySettings(settings.DefaultStreamStyle.Background);

			// Alert combo boxes hold the string values of the enums, so selection is by StringEnum
			// text.
			this.cmboBx_AlertType.SelectedItem = StringEnum.GetStringValue(settings.DefaultAlertStyle.AlertType);
			this.cmboBx_AlertColour.SelectedItem = StringEnum.GetStringValue(settings.DefaultAlertStyle.AlertColour);
			this.chkbxAlertCaps.Checked = settings.DefaultAlertStyle.CapitalLetters;
			// Maps the alert size onto the slider's range so that size 1 gives 0 and size 5 gives
			// 1. Size 3 gives (3 - 1) / 4 = 0.5.
			this.slider_AlertSize.Value1 = (settings.DefaultAlertStyle.Size - 1) / (float)4;

			this.cmboBx_DefaultBasher.SelectedItem = StringEnum.GetStringValue(settings.DefaultBasherMode);
		}

		/// <summary>
		/// Runs the full settings constructor first, then records the section that OnShown should
		/// open.
		/// </summary>
		public Preferences(ApplicationSettings settings, PreferencesLoadSection section) : this(settings)
		{
			this.loadSection = section;
		}
		#endregion

		#region Events
		/// <summary>
		/// Acting here rather than in the constructor means the form is already shown when the
		/// start section's action runs.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			switch (this.loadSection)
			{
				// ChangeDB selects the second tree node, the database page, and opens the folder
				// dialog at once, with this form as its owner.
				case PreferencesLoadSection.ChangeDB:
					this.treeView1.SelectedNode = this.treeView1.Nodes[1];
					btn_changeDbLocation_Click(this, e);
					break;
				// Any other section leaves General selected and does nothing more.
				default:
					break;
			}
		}
		#endregion
	}
}
