using System.Windows.Forms;
using DrareRa.FormControls;
using DrareRa.ImportExportResources;
using DrareRa.StyleEditors;
using DrareRa.StyleEditors.Advanced;

namespace DrareRa
{
    public partial class Preferences
    {
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTipDescriptions = new System.Windows.Forms.ToolTip(this.components);
            this.lblFadeToBlack = new System.Windows.Forms.Label();
            this.lblFadeWindow = new System.Windows.Forms.Label();
            this.trkBr_fadeToBlack = new System.Windows.Forms.TrackBar();
            this.trkBr_fadeWindow = new System.Windows.Forms.TrackBar();
            this.ckBx_LinkSongLicenceMargin = new System.Windows.Forms.CheckBox();
            this.ckBx_linkSongLicenceText = new System.Windows.Forms.CheckBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.separator = new System.Windows.Forms.Label();
            this.preferencesTabControl = new DrareRa.FormControls.HiddenTabControl();
            this.tab_general = new System.Windows.Forms.TabPage();
            this.cmboBx_DefaultBasher = new System.Windows.Forms.ComboBox();
            this.lbl_defaultBasher = new System.Windows.Forms.Label();
            this.ckBx_selectNextItem = new System.Windows.Forms.CheckBox();
            this.ckBx_previewAutoApply = new System.Windows.Forms.CheckBox();
            this.grpBx_language = new System.Windows.Forms.GroupBox();
            this.ckBx_RTL = new System.Windows.Forms.CheckBox();
            this.cmboBx_Language = new System.Windows.Forms.ComboBox();
            this.lbl_language = new System.Windows.Forms.Label();
            this.grpBx_Logo = new System.Windows.Forms.GroupBox();
            this.btn_logoPathChange = new System.Windows.Forms.Button();
            this.btn_defaultLogo = new System.Windows.Forms.Button();
            this.cmboBx_logoStretchType = new System.Windows.Forms.ComboBox();
            this.lbl_openImage = new System.Windows.Forms.Label();
            this.txtBx_logoImage = new DrareRa.FormControls.FWTextBox(this.components);
            this.picBx_logo = new System.Windows.Forms.PictureBox();
            this.tab_database = new System.Windows.Forms.TabPage();
            this.btn_openInExplorer = new System.Windows.Forms.Button();
            this.btn_dbLocationDefault = new System.Windows.Forms.Button();
            this.btn_changeDbLocation = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBx_dbLocation = new DrareRa.FormControls.FWTextBox(this.components);
            this.tab_display = new System.Windows.Forms.TabPage();
            this.grpBx_presDisplay = new System.Windows.Forms.GroupBox();
            this.panel_customMonitor = new System.Windows.Forms.Panel();
            this.txtBx_monitorHeight = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_monitorWidth = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorTop = new System.Windows.Forms.Label();
            this.lbl_monitorLeft = new System.Windows.Forms.Label();
            this.txtBx_monitorLeft = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorHeight = new System.Windows.Forms.Label();
            this.txtBx_monitorTop = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorWidth = new System.Windows.Forms.Label();
            this.lbl_monitor = new System.Windows.Forms.Label();
            this.cmboBx_monitor = new System.Windows.Forms.ComboBox();
            this.grpBx_displaySetup = new System.Windows.Forms.GroupBox();
            this.panel_margin = new System.Windows.Forms.Panel();
            this.txtBx_marginTop = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_marginBottom = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_marginRight = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_marginLeft = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_margin = new System.Windows.Forms.Label();
            this.grpBx_transitions = new System.Windows.Forms.GroupBox();
            this.lblFadeWindowNum = new System.Windows.Forms.Label();
            this.lblFadeToBlackNum = new System.Windows.Forms.Label();
            this.tab_stageDisplay = new System.Windows.Forms.TabPage();
            this.lbl_percentage2 = new System.Windows.Forms.Label();
            this.lbl_percentage1 = new System.Windows.Forms.Label();
            this.lbl_stageNextMargin = new System.Windows.Forms.Label();
            this.txtBx_stageNextMargin = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_stageTitleMargin = new System.Windows.Forms.Label();
            this.txtBx_stageTitleMargin = new DrareRa.FormControls.FWTextBox(this.components);
            this.grpBx_stageDisplayPosition = new System.Windows.Forms.GroupBox();
            this.panel_customMonitorStage = new System.Windows.Forms.Panel();
            this.txtBx_monitorHeightStage = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_monitorWidthStage = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorTopStage = new System.Windows.Forms.Label();
            this.lbl_monitorLeftStage = new System.Windows.Forms.Label();
            this.txtBx_monitorLeftStage = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorHeightStage = new System.Windows.Forms.Label();
            this.txtBx_monitorTopStage = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_monitorWidthStage = new System.Windows.Forms.Label();
            this.lbl_monitorStage = new System.Windows.Forms.Label();
            this.cmboBx_monitorStage = new System.Windows.Forms.ComboBox();
            this.tab_songs = new System.Windows.Forms.TabPage();
            this.ckBx_songSearchSongbooks = new System.Windows.Forms.CheckBox();
            this.ckBx_songSearchThemes = new System.Windows.Forms.CheckBox();
            this.ckBx_songSearchAuthors = new System.Windows.Forms.CheckBox();
            this.ckBx_songSearchLyrics = new System.Windows.Forms.CheckBox();
            this.ckBx_songSearchTitles = new System.Windows.Forms.CheckBox();
            this.ckBx_saveQuickEdit = new System.Windows.Forms.CheckBox();
            this.ckBx_enableWebSearch = new System.Windows.Forms.CheckBox();
            this.ckBx_displaySongsVerseOrder = new System.Windows.Forms.CheckBox();
            this.tab_songs_style = new System.Windows.Forms.TabPage();
            this.grpBx_songAdvanced = new System.Windows.Forms.GroupBox();
            this.advancedSongOptions1 = new AdvancedSongOptions();
            this.grpBx_songBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_song = new BackgroundEditor();
            this.grpBx_songForeground = new System.Windows.Forms.GroupBox();
            this.marginSettings_song = new DrareRa.FormControls.MarginSettings();
            this.textForegroundEditor_song = new TextForegroundEditor();
            this.tab_songs_license = new System.Windows.Forms.TabPage();
            this.grpBx_licenceToken = new System.Windows.Forms.GroupBox();
            this.btn_licenceTokenHelp = new System.Windows.Forms.Button();
            this.btn_licenceTokenDefault = new System.Windows.Forms.Button();
            this.txtBx_licenceToken = new System.Windows.Forms.TextBox();
            this.ckBx_displayLicence = new System.Windows.Forms.CheckBox();
            this.grpBx_licenceStyle = new System.Windows.Forms.GroupBox();
            this.marginSettings_songLicence = new DrareRa.FormControls.MarginSettings();
            this.textForegroundEditor_songLicence = new TextForegroundEditor();
            this.grpBx_Licence = new System.Windows.Forms.GroupBox();
            this.lbl_licenceNumber = new System.Windows.Forms.Label();
            this.txtBx_licenceNumber = new DrareRa.FormControls.FWTextBox(this.components);
            this.lbl_licenceType = new System.Windows.Forms.Label();
            this.cmboBx_licenceType = new System.Windows.Forms.ComboBox();
            this.tab_bibles = new System.Windows.Forms.TabPage();
            this.lbl_bibleVerseNum = new System.Windows.Forms.Label();
            this.num_bibleVerseNum = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.cmboBx_bibleSelect = new System.Windows.Forms.ComboBox();
            this.tab_bibles_style = new System.Windows.Forms.TabPage();
            this.grpBx_bibleAdvanced = new System.Windows.Forms.GroupBox();
            this.advancedBibleOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedBibleOptions();
            this.grpBx_bibleBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_bible = new BackgroundEditor();
            this.grpBx_bibleForeground = new System.Windows.Forms.GroupBox();
            this.marginSettings_bible = new DrareRa.FormControls.MarginSettings();
            this.textForegroundEditor_bible = new TextForegroundEditor();
            this.tab_notes = new System.Windows.Forms.TabPage();
            this.grpBx_noteTemplates = new System.Windows.Forms.GroupBox();
            this.lbl_noteTemplate5 = new System.Windows.Forms.Label();
            this.txtBx_noteTemplate5 = new System.Windows.Forms.TextBox();
            this.lbl_noteTemplate4 = new System.Windows.Forms.Label();
            this.txtBx_noteTemplate4 = new System.Windows.Forms.TextBox();
            this.lbl_noteTemplate3 = new System.Windows.Forms.Label();
            this.txtBx_noteTemplate3 = new System.Windows.Forms.TextBox();
            this.lbl_noteTemplate2 = new System.Windows.Forms.Label();
            this.lbl_noteTemplate1 = new System.Windows.Forms.Label();
            this.txtBx_noteTemplate2 = new System.Windows.Forms.TextBox();
            this.txtBx_noteTemplate1 = new System.Windows.Forms.TextBox();
            this.tab_notes_style = new System.Windows.Forms.TabPage();
            this.grpBx_noteAdvanced = new System.Windows.Forms.GroupBox();
            this.advancedNoteOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedNoteOptions();
            this.grpBx_noteBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_note = new BackgroundEditor();
            this.grpBx_noteForeground = new System.Windows.Forms.GroupBox();
            this.marginSettings_note = new DrareRa.FormControls.MarginSettings();
            this.textForegroundEditor_note = new TextForegroundEditor();
            this.tab_images = new System.Windows.Forms.TabPage();
            this.cmboBx_imageSetSortOrder = new System.Windows.Forms.ComboBox();
            this.lbl_imageSetSortOrder = new System.Windows.Forms.Label();
            this.tab_images_style = new System.Windows.Forms.TabPage();
            this.grpBx_imageAdvanced = new System.Windows.Forms.GroupBox();
            this.advancedImageOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedImageOptions();
            this.grpBx_imageBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_image = new BackgroundEditor();
            this.grpBx_imageForeground = new System.Windows.Forms.GroupBox();
            this.marginSettings_image = new DrareRa.FormControls.MarginSettings();
            this.mediaForegroundEditor1 = new DrareRa.StyleEditors.MediaForegroundEditor();
            this.tab_videos = new System.Windows.Forms.TabPage();
            this.tab_videos_style = new System.Windows.Forms.TabPage();
            this.grpBx_videoAdvanced = new System.Windows.Forms.GroupBox();
            this.advancedVideoOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedVideoOptions();
            this.grpBx_videoBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_video = new BackgroundEditor();
            this.grpBx_videoForeground = new System.Windows.Forms.GroupBox();
            this.mediaForegroundEditor2 = new DrareRa.StyleEditors.MediaForegroundEditor();
            this.marginSettings_video = new DrareRa.FormControls.MarginSettings();
            this.tab_time = new System.Windows.Forms.TabPage();
            this.tab_time_style = new System.Windows.Forms.TabPage();
            this.grpBx_timeAdvanced = new System.Windows.Forms.GroupBox();
            this.grpBx_timeBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_time = new BackgroundEditor();
            this.grpBx_timeForeground = new System.Windows.Forms.GroupBox();
            this.marginSettings_time = new DrareRa.FormControls.MarginSettings();
            this.textForegroundEditor_time = new TextForegroundEditor();
            this.tab_videoStream = new System.Windows.Forms.TabPage();
            this.grpBx_streamPreview = new System.Windows.Forms.GroupBox();
            this.radNoStreamPreviews = new System.Windows.Forms.RadioButton();
            this.radPartialLiveStreamPreviews = new System.Windows.Forms.RadioButton();
            this.radFullLiveStreamPreviews = new System.Windows.Forms.RadioButton();
            this.tab_videoStream_style = new System.Windows.Forms.TabPage();
            this.grpBx_streamsAdvanced = new System.Windows.Forms.GroupBox();
            this.grpBx_streamsBackground = new System.Windows.Forms.GroupBox();
            this.backgroundEditor_streams = new BackgroundEditor();
            this.grpBx_streamsForeground = new System.Windows.Forms.GroupBox();
            this.mediaForegroundEditor_streams = new DrareRa.StyleEditors.MediaForegroundEditor();
            this.marginSettings_streams = new DrareRa.FormControls.MarginSettings();
            this.tab_alerts = new System.Windows.Forms.TabPage();
            this.grpBx_Alerts = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmboBx_AlertType = new System.Windows.Forms.ComboBox();
            this.lbl_Colour = new System.Windows.Forms.Label();
            this.lbl_size = new System.Windows.Forms.Label();
            this.cmboBx_AlertColour = new System.Windows.Forms.ComboBox();
            this.slider_AlertSize = new DrareRa.FormControls.DoubleSlider();
            this.lbl_style = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.chkbxAlertCaps = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trkBr_fadeToBlack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBr_fadeWindow)).BeginInit();
            this.preferencesTabControl.SuspendLayout();
            this.tab_general.SuspendLayout();
            this.grpBx_language.SuspendLayout();
            this.grpBx_Logo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBx_logo)).BeginInit();
            this.tab_database.SuspendLayout();
            this.tab_display.SuspendLayout();
            this.grpBx_presDisplay.SuspendLayout();
            this.panel_customMonitor.SuspendLayout();
            this.grpBx_displaySetup.SuspendLayout();
            this.grpBx_transitions.SuspendLayout();
            this.tab_stageDisplay.SuspendLayout();
            this.grpBx_stageDisplayPosition.SuspendLayout();
            this.panel_customMonitorStage.SuspendLayout();
            this.tab_songs.SuspendLayout();
            this.tab_songs_style.SuspendLayout();
            this.grpBx_songAdvanced.SuspendLayout();
            this.grpBx_songBackground.SuspendLayout();
            this.grpBx_songForeground.SuspendLayout();
            this.tab_songs_license.SuspendLayout();
            this.grpBx_licenceToken.SuspendLayout();
            this.grpBx_licenceStyle.SuspendLayout();
            this.grpBx_Licence.SuspendLayout();
            this.tab_bibles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_bibleVerseNum)).BeginInit();
            this.tab_bibles_style.SuspendLayout();
            this.grpBx_bibleAdvanced.SuspendLayout();
            this.grpBx_bibleBackground.SuspendLayout();
            this.grpBx_bibleForeground.SuspendLayout();
            this.tab_notes.SuspendLayout();
            this.grpBx_noteTemplates.SuspendLayout();
            this.tab_notes_style.SuspendLayout();
            this.grpBx_noteAdvanced.SuspendLayout();
            this.grpBx_noteBackground.SuspendLayout();
            this.grpBx_noteForeground.SuspendLayout();
            this.tab_images.SuspendLayout();
            this.tab_images_style.SuspendLayout();
            this.grpBx_imageAdvanced.SuspendLayout();
            this.grpBx_imageBackground.SuspendLayout();
            this.grpBx_imageForeground.SuspendLayout();
            this.tab_videos_style.SuspendLayout();
            this.grpBx_videoAdvanced.SuspendLayout();
            this.grpBx_videoBackground.SuspendLayout();
            this.grpBx_videoForeground.SuspendLayout();
            this.tab_time_style.SuspendLayout();
            this.grpBx_timeBackground.SuspendLayout();
            this.grpBx_timeForeground.SuspendLayout();
            this.tab_videoStream.SuspendLayout();
            this.grpBx_streamPreview.SuspendLayout();
            this.tab_videoStream_style.SuspendLayout();
            this.grpBx_streamsBackground.SuspendLayout();
            this.grpBx_streamsForeground.SuspendLayout();
            this.tab_alerts.SuspendLayout();
            this.grpBx_Alerts.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(510, 442);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.Location = new System.Drawing.Point(429, 442);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 2;
            this.btn_ok.Text = "Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Images (*.jpg, *.bmp, *.gif, *.png)|*.jpg;*.bmp;*.png;*.gif|All Files (*.*)|*.*";
            // 
            // lblFadeToBlack
            // 
            this.lblFadeToBlack.AutoSize = true;
            this.lblFadeToBlack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFadeToBlack.Location = new System.Drawing.Point(6, 80);
            this.lblFadeToBlack.Name = "lblFadeToBlack";
            this.lblFadeToBlack.Size = new System.Drawing.Size(94, 15);
            this.lblFadeToBlack.TabIndex = 5;
            this.lblFadeToBlack.Text = "Layer Transition";
            this.lblFadeToBlack.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTipDescriptions.SetToolTip(this.lblFadeToBlack, "The transition time between different layers:\r\nBlack, Logo, Background, Content");
            // 
            // lblFadeWindow
            // 
            this.lblFadeWindow.AutoSize = true;
            this.lblFadeWindow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFadeWindow.Location = new System.Drawing.Point(6, 31);
            this.lblFadeWindow.Name = "lblFadeWindow";
            this.lblFadeWindow.Size = new System.Drawing.Size(104, 15);
            this.lblFadeWindow.TabIndex = 4;
            this.lblFadeWindow.Text = "Display Transition";
            this.lblFadeWindow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTipDescriptions.SetToolTip(this.lblFadeWindow, "The transition time of the presentation display window\r\nwhen hiding and showing t" +
        "he display");
            // 
            // trkBr_fadeToBlack
            // 
            this.trkBr_fadeToBlack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkBr_fadeToBlack.Location = new System.Drawing.Point(116, 70);
            this.trkBr_fadeToBlack.Maximum = 20;
            this.trkBr_fadeToBlack.Name = "trkBr_fadeToBlack";
            this.trkBr_fadeToBlack.Size = new System.Drawing.Size(322, 45);
            this.trkBr_fadeToBlack.TabIndex = 1;
            this.toolTipDescriptions.SetToolTip(this.trkBr_fadeToBlack, "The transition time between different layers:\r\nBlack, Logo, Background, Content");
            this.trkBr_fadeToBlack.ValueChanged += new System.EventHandler(this.trkBr_fadeToBlack_Scroll);
            // 
            // trkBr_fadeWindow
            // 
            this.trkBr_fadeWindow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkBr_fadeWindow.Location = new System.Drawing.Point(116, 19);
            this.trkBr_fadeWindow.Maximum = 20;
            this.trkBr_fadeWindow.Name = "trkBr_fadeWindow";
            this.trkBr_fadeWindow.Size = new System.Drawing.Size(322, 45);
            this.trkBr_fadeWindow.TabIndex = 0;
            this.toolTipDescriptions.SetToolTip(this.trkBr_fadeWindow, "The transition time of the presentation display window\r\nwhen hiding and showing t" +
        "he display");
            this.trkBr_fadeWindow.ValueChanged += new System.EventHandler(this.trkBr_fadeWindow_Scroll);
            // 
            // ckBx_LinkSongLicenceMargin
            // 
            this.ckBx_LinkSongLicenceMargin.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ckBx_LinkSongLicenceMargin.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_LinkSongLicenceMargin.Image = ResourcesManager.Unlinked;
            this.ckBx_LinkSongLicenceMargin.Location = new System.Drawing.Point(330, 22);
            this.ckBx_LinkSongLicenceMargin.Name = "ckBx_LinkSongLicenceMargin";
            this.ckBx_LinkSongLicenceMargin.Size = new System.Drawing.Size(24, 24);
            this.ckBx_LinkSongLicenceMargin.TabIndex = 3;
            this.toolTipDescriptions.SetToolTip(this.ckBx_LinkSongLicenceMargin, "Link Margin to Song");
            this.ckBx_LinkSongLicenceMargin.UseVisualStyleBackColor = true;
            this.ckBx_LinkSongLicenceMargin.CheckedChanged += new System.EventHandler(this.ckBx_LinkSongLicenceMargin_CheckedChanged);
            // 
            // ckBx_linkSongLicenceText
            // 
            this.ckBx_linkSongLicenceText.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ckBx_linkSongLicenceText.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_linkSongLicenceText.Image = ResourcesManager.Unlinked;
            this.ckBx_linkSongLicenceText.Location = new System.Drawing.Point(152, 19);
            this.ckBx_linkSongLicenceText.Name = "ckBx_linkSongLicenceText";
            this.ckBx_linkSongLicenceText.Size = new System.Drawing.Size(24, 24);
            this.ckBx_linkSongLicenceText.TabIndex = 2;
            this.toolTipDescriptions.SetToolTip(this.ckBx_linkSongLicenceText, "Link Style to Song");
            this.ckBx_linkSongLicenceText.UseVisualStyleBackColor = true;
            this.ckBx_linkSongLicenceText.CheckedChanged += new System.EventHandler(this.ckBx_linkSongLicenceText_CheckedChanged);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowPlusMinus = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new System.Drawing.Size(116, 424);
            this.treeView1.TabIndex = 3;
            this.treeView1.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // separator
            // 
            this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator.Location = new System.Drawing.Point(132, 434);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(460, 2);
            this.separator.TabIndex = 4;
            // 
            // preferencesTabControl
            // 
            this.preferencesTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.preferencesTabControl.Controls.Add(this.tab_general);
            this.preferencesTabControl.Controls.Add(this.tab_database);
            this.preferencesTabControl.Controls.Add(this.tab_display);
            this.preferencesTabControl.Controls.Add(this.tab_stageDisplay);
            this.preferencesTabControl.Controls.Add(this.tab_songs);
            this.preferencesTabControl.Controls.Add(this.tab_songs_style);
            this.preferencesTabControl.Controls.Add(this.tab_songs_license);
            this.preferencesTabControl.Controls.Add(this.tab_bibles);
            this.preferencesTabControl.Controls.Add(this.tab_bibles_style);
            this.preferencesTabControl.Controls.Add(this.tab_notes);
            this.preferencesTabControl.Controls.Add(this.tab_notes_style);
            this.preferencesTabControl.Controls.Add(this.tab_images);
            this.preferencesTabControl.Controls.Add(this.tab_images_style);
            this.preferencesTabControl.Controls.Add(this.tab_videos);
            this.preferencesTabControl.Controls.Add(this.tab_videos_style);
            this.preferencesTabControl.Controls.Add(this.tab_time);
            this.preferencesTabControl.Controls.Add(this.tab_time_style);
            this.preferencesTabControl.Controls.Add(this.tab_videoStream);
            this.preferencesTabControl.Controls.Add(this.tab_videoStream_style);
            this.preferencesTabControl.Controls.Add(this.tab_alerts);
            this.preferencesTabControl.Location = new System.Drawing.Point(129, 0);
            this.preferencesTabControl.Name = "preferencesTabControl";
            this.preferencesTabControl.SelectedIndex = 0;
            this.preferencesTabControl.Size = new System.Drawing.Size(468, 431);
            this.preferencesTabControl.TabIndex = 0;
            this.preferencesTabControl.SelectedIndexChanged += new System.EventHandler(this.preferencesTabControl_SelectedIndexChanged);
            // 
            // tab_general
            // 
            this.tab_general.Controls.Add(this.cmboBx_DefaultBasher);
            this.tab_general.Controls.Add(this.lbl_defaultBasher);
            this.tab_general.Controls.Add(this.ckBx_selectNextItem);
            this.tab_general.Controls.Add(this.ckBx_previewAutoApply);
            this.tab_general.Controls.Add(this.grpBx_language);
            this.tab_general.Controls.Add(this.grpBx_Logo);
            this.tab_general.Location = new System.Drawing.Point(4, 22);
            this.tab_general.Name = "tab_general";
            this.tab_general.Padding = new System.Windows.Forms.Padding(3);
            this.tab_general.Size = new System.Drawing.Size(460, 405);
            this.tab_general.TabIndex = 1;
            this.tab_general.Text = "Gener";
            // 
            // cmboBx_DefaultBasher
            // 
            this.cmboBx_DefaultBasher.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_DefaultBasher.FormattingEnabled = true;
            this.cmboBx_DefaultBasher.Location = new System.Drawing.Point(9, 293);
            this.cmboBx_DefaultBasher.Name = "cmboBx_DefaultBasher";
            this.cmboBx_DefaultBasher.Size = new System.Drawing.Size(213, 21);
            this.cmboBx_DefaultBasher.TabIndex = 7;
            // 
            // lbl_defaultBasher
            // 
            this.lbl_defaultBasher.AutoSize = true;
            this.lbl_defaultBasher.Location = new System.Drawing.Point(6, 277);
            this.lbl_defaultBasher.Name = "lbl_defaultBasher";
            this.lbl_defaultBasher.Size = new System.Drawing.Size(76, 13);
            this.lbl_defaultBasher.TabIndex = 8;
            this.lbl_defaultBasher.Text = "Default basher";
            // 
            // ckBx_selectNextItem
            // 
            this.ckBx_selectNextItem.AutoSize = true;
            this.ckBx_selectNextItem.Location = new System.Drawing.Point(9, 358);
            this.ckBx_selectNextItem.Name = "ckBx_selectNextItem";
            this.ckBx_selectNextItem.Size = new System.Drawing.Size(101, 17);
            this.ckBx_selectNextItem.TabIndex = 6;
            this.ckBx_selectNextItem.Text = "Select next item";
            this.ckBx_selectNextItem.UseVisualStyleBackColor = true;
            // 
            // ckBx_previewAutoApply
            // 
            this.ckBx_previewAutoApply.AutoSize = true;
            this.ckBx_previewAutoApply.Location = new System.Drawing.Point(9, 335);
            this.ckBx_previewAutoApply.Name = "ckBx_previewAutoApply";
            this.ckBx_previewAutoApply.Size = new System.Drawing.Size(137, 17);
            this.ckBx_previewAutoApply.TabIndex = 4;
            this.ckBx_previewAutoApply.Text = "Preview on mouse over";
            this.ckBx_previewAutoApply.UseVisualStyleBackColor = true;
            // 
            // grpBx_language
            // 
            this.grpBx_language.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_language.Controls.Add(this.ckBx_RTL);
            this.grpBx_language.Controls.Add(this.cmboBx_Language);
            this.grpBx_language.Controls.Add(this.lbl_language);
            this.grpBx_language.Location = new System.Drawing.Point(8, 6);
            this.grpBx_language.Name = "grpBx_language";
            this.grpBx_language.Size = new System.Drawing.Size(444, 80);
            this.grpBx_language.TabIndex = 3;
            this.grpBx_language.TabStop = false;
            this.grpBx_language.Text = "Language";
            // 
            // ckBx_RTL
            // 
            this.ckBx_RTL.AutoSize = true;
            this.ckBx_RTL.Location = new System.Drawing.Point(160, 46);
            this.ckBx_RTL.Name = "ckBx_RTL";
            this.ckBx_RTL.Size = new System.Drawing.Size(125, 17);
            this.ckBx_RTL.TabIndex = 2;
            this.ckBx_RTL.Text = "Display Right To Left";
            this.ckBx_RTL.UseVisualStyleBackColor = true;
            // 
            // cmboBx_Language
            // 
            this.cmboBx_Language.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmboBx_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_Language.FormattingEnabled = true;
            this.cmboBx_Language.Location = new System.Drawing.Point(210, 19);
            this.cmboBx_Language.Name = "cmboBx_Language";
            this.cmboBx_Language.Size = new System.Drawing.Size(132, 21);
            this.cmboBx_Language.TabIndex = 1;
            this.cmboBx_Language.SelectedIndexChanged += new System.EventHandler(this.cmboBx_Language_SelectedIndexChanged);
            // 
            // lbl_language
            // 
            this.lbl_language.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_language.AutoSize = true;
            this.lbl_language.Location = new System.Drawing.Point(101, 22);
            this.lbl_language.Name = "lbl_language";
            this.lbl_language.Size = new System.Drawing.Size(88, 13);
            this.lbl_language.TabIndex = 0;
            this.lbl_language.Text = "Select Language";
            // 
            // grpBx_Logo
            // 
            this.grpBx_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_Logo.Controls.Add(this.btn_logoPathChange);
            this.grpBx_Logo.Controls.Add(this.btn_defaultLogo);
            this.grpBx_Logo.Controls.Add(this.cmboBx_logoStretchType);
            this.grpBx_Logo.Controls.Add(this.lbl_openImage);
            this.grpBx_Logo.Controls.Add(this.txtBx_logoImage);
            this.grpBx_Logo.Controls.Add(this.picBx_logo);
            this.grpBx_Logo.Location = new System.Drawing.Point(8, 92);
            this.grpBx_Logo.Name = "grpBx_Logo";
            this.grpBx_Logo.Size = new System.Drawing.Size(444, 182);
            this.grpBx_Logo.TabIndex = 2;
            this.grpBx_Logo.TabStop = false;
            this.grpBx_Logo.Text = "Logo";
            // 
            // btn_logoPathChange
            // 
            this.btn_logoPathChange.Location = new System.Drawing.Point(210, 34);
            this.btn_logoPathChange.Name = "btn_logoPathChange";
            this.btn_logoPathChange.Size = new System.Drawing.Size(29, 23);
            this.btn_logoPathChange.TabIndex = 8;
            this.btn_logoPathChange.Text = "...";
            this.btn_logoPathChange.UseVisualStyleBackColor = true;
            this.btn_logoPathChange.Click += new System.EventHandler(this.txtBx_LogoImage_Click);
            // 
            // btn_defaultLogo
            // 
            this.btn_defaultLogo.AutoSize = true;
            this.btn_defaultLogo.Location = new System.Drawing.Point(164, 61);
            this.btn_defaultLogo.Name = "btn_defaultLogo";
            this.btn_defaultLogo.Size = new System.Drawing.Size(75, 27);
            this.btn_defaultLogo.TabIndex = 7;
            this.btn_defaultLogo.Text = "Default";
            this.btn_defaultLogo.UseVisualStyleBackColor = true;
            this.btn_defaultLogo.Click += new System.EventHandler(this.button1_Click);
            // 
            // cmboBx_logoStretchType
            // 
            this.cmboBx_logoStretchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_logoStretchType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmboBx_logoStretchType.FormattingEnabled = true;
            this.cmboBx_logoStretchType.Location = new System.Drawing.Point(62, 119);
            this.cmboBx_logoStretchType.Name = "cmboBx_logoStretchType";
            this.cmboBx_logoStretchType.Size = new System.Drawing.Size(108, 21);
            this.cmboBx_logoStretchType.TabIndex = 6;
            // 
            // lbl_openImage
            // 
            this.lbl_openImage.AutoSize = true;
            this.lbl_openImage.Location = new System.Drawing.Point(6, 19);
            this.lbl_openImage.Name = "lbl_openImage";
            this.lbl_openImage.Size = new System.Drawing.Size(65, 13);
            this.lbl_openImage.TabIndex = 4;
            this.lbl_openImage.Text = "Open Image";
            // 
            // txtBx_logoImage
            // 
            this.txtBx_logoImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_logoImage.Cue = null;
            this.txtBx_logoImage.Location = new System.Drawing.Point(6, 35);
            this.txtBx_logoImage.Name = "txtBx_logoImage";
            this.txtBx_logoImage.ReadOnly = true;
            this.txtBx_logoImage.ShortcutsEnabled = false;
            this.txtBx_logoImage.Size = new System.Drawing.Size(198, 20);
            this.txtBx_logoImage.TabIndex = 3;
            // 
            // picBx_logo
            // 
            this.picBx_logo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picBx_logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBx_logo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picBx_logo.Location = new System.Drawing.Point(245, 19);
            this.picBx_logo.Name = "picBx_logo";
            this.picBx_logo.Padding = new System.Windows.Forms.Padding(1);
            this.picBx_logo.Size = new System.Drawing.Size(193, 157);
            this.picBx_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBx_logo.TabIndex = 1;
            this.picBx_logo.TabStop = false;
            // 
            // tab_database
            // 
            this.tab_database.Controls.Add(this.btn_openInExplorer);
            this.tab_database.Controls.Add(this.btn_dbLocationDefault);
            this.tab_database.Controls.Add(this.btn_changeDbLocation);
            this.tab_database.Controls.Add(this.label3);
            this.tab_database.Controls.Add(this.label1);
            this.tab_database.Controls.Add(this.txtBx_dbLocation);
            this.tab_database.Location = new System.Drawing.Point(4, 22);
            this.tab_database.Name = "tab_database";
            this.tab_database.Padding = new System.Windows.Forms.Padding(3);
            this.tab_database.Size = new System.Drawing.Size(460, 405);
            this.tab_database.TabIndex = 0;
            this.tab_database.Text = "Datab";
            // 
            // btn_openInExplorer
            // 
            this.btn_openInExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_openInExplorer.Location = new System.Drawing.Point(178, 98);
            this.btn_openInExplorer.Name = "btn_openInExplorer";
            this.btn_openInExplorer.Size = new System.Drawing.Size(114, 23);
            this.btn_openInExplorer.TabIndex = 19;
            this.btn_openInExplorer.Text = "Open in Explorer";
            this.btn_openInExplorer.UseVisualStyleBackColor = true;
            this.btn_openInExplorer.Click += new System.EventHandler(this.btn_openInExplorer_Click);
            // 
            // btn_dbLocationDefault
            // 
            this.btn_dbLocationDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_dbLocationDefault.AutoSize = true;
            this.btn_dbLocationDefault.Location = new System.Drawing.Point(178, 58);
            this.btn_dbLocationDefault.Name = "btn_dbLocationDefault";
            this.btn_dbLocationDefault.Size = new System.Drawing.Size(114, 27);
            this.btn_dbLocationDefault.TabIndex = 8;
            this.btn_dbLocationDefault.Text = "Set Default";
            this.btn_dbLocationDefault.UseVisualStyleBackColor = true;
            this.btn_dbLocationDefault.Click += new System.EventHandler(this.btn_dbLocationDefault_Click);
            // 
            // btn_changeDbLocation
            // 
            this.btn_changeDbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_changeDbLocation.Location = new System.Drawing.Point(423, 20);
            this.btn_changeDbLocation.Name = "btn_changeDbLocation";
            this.btn_changeDbLocation.Size = new System.Drawing.Size(29, 23);
            this.btn_changeDbLocation.TabIndex = 7;
            this.btn_changeDbLocation.Text = "...";
            this.btn_changeDbLocation.UseVisualStyleBackColor = true;
            this.btn_changeDbLocation.Click += new System.EventHandler(this.btn_changeDbLocation_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(60, 177);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database Location";
            // 
            // txtBx_dbLocation
            // 
            this.txtBx_dbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_dbLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_dbLocation.Cue = null;
            this.txtBx_dbLocation.Location = new System.Drawing.Point(112, 22);
            this.txtBx_dbLocation.Name = "txtBx_dbLocation";
            this.txtBx_dbLocation.ReadOnly = true;
            this.txtBx_dbLocation.ShortcutsEnabled = false;
            this.txtBx_dbLocation.Size = new System.Drawing.Size(305, 20);
            this.txtBx_dbLocation.TabIndex = 6;
            // 
            // tab_display
            // 
            this.tab_display.Controls.Add(this.grpBx_presDisplay);
            this.tab_display.Controls.Add(this.grpBx_displaySetup);
            this.tab_display.Controls.Add(this.grpBx_transitions);
            this.tab_display.Location = new System.Drawing.Point(4, 22);
            this.tab_display.Name = "tab_display";
            this.tab_display.Padding = new System.Windows.Forms.Padding(3);
            this.tab_display.Size = new System.Drawing.Size(460, 405);
            this.tab_display.TabIndex = 2;
            this.tab_display.Text = "Displ";
            // 
            // grpBx_presDisplay
            // 
            this.grpBx_presDisplay.Controls.Add(this.panel_customMonitor);
            this.grpBx_presDisplay.Controls.Add(this.lbl_monitor);
            this.grpBx_presDisplay.Controls.Add(this.cmboBx_monitor);
            this.grpBx_presDisplay.Location = new System.Drawing.Point(8, 6);
            this.grpBx_presDisplay.Name = "grpBx_presDisplay";
            this.grpBx_presDisplay.Size = new System.Drawing.Size(444, 107);
            this.grpBx_presDisplay.TabIndex = 3;
            this.grpBx_presDisplay.TabStop = false;
            this.grpBx_presDisplay.Text = "Presentation Display";
            // 
            // panel_customMonitor
            // 
            this.panel_customMonitor.Controls.Add(this.txtBx_monitorHeight);
            this.panel_customMonitor.Controls.Add(this.txtBx_monitorWidth);
            this.panel_customMonitor.Controls.Add(this.lbl_monitorTop);
            this.panel_customMonitor.Controls.Add(this.lbl_monitorLeft);
            this.panel_customMonitor.Controls.Add(this.txtBx_monitorLeft);
            this.panel_customMonitor.Controls.Add(this.lbl_monitorHeight);
            this.panel_customMonitor.Controls.Add(this.txtBx_monitorTop);
            this.panel_customMonitor.Controls.Add(this.lbl_monitorWidth);
            this.panel_customMonitor.Enabled = false;
            this.panel_customMonitor.Location = new System.Drawing.Point(6, 53);
            this.panel_customMonitor.Name = "panel_customMonitor";
            this.panel_customMonitor.Size = new System.Drawing.Size(429, 48);
            this.panel_customMonitor.TabIndex = 16;
            // 
            // txtBx_monitorHeight
            // 
            this.txtBx_monitorHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_monitorHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorHeight.Cue = null;
            this.txtBx_monitorHeight.Location = new System.Drawing.Point(321, 26);
            this.txtBx_monitorHeight.Name = "txtBx_monitorHeight";
            this.txtBx_monitorHeight.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorHeight.TabIndex = 14;
            this.txtBx_monitorHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // txtBx_monitorWidth
            // 
            this.txtBx_monitorWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_monitorWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorWidth.Cue = null;
            this.txtBx_monitorWidth.Location = new System.Drawing.Point(321, 4);
            this.txtBx_monitorWidth.Name = "txtBx_monitorWidth";
            this.txtBx_monitorWidth.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorWidth.TabIndex = 15;
            this.txtBx_monitorWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorTop
            // 
            this.lbl_monitorTop.AutoSize = true;
            this.lbl_monitorTop.Location = new System.Drawing.Point(26, 6);
            this.lbl_monitorTop.Name = "lbl_monitorTop";
            this.lbl_monitorTop.Size = new System.Drawing.Size(26, 13);
            this.lbl_monitorTop.TabIndex = 8;
            this.lbl_monitorTop.Text = "Top";
            // 
            // lbl_monitorLeft
            // 
            this.lbl_monitorLeft.AutoSize = true;
            this.lbl_monitorLeft.Location = new System.Drawing.Point(26, 28);
            this.lbl_monitorLeft.Name = "lbl_monitorLeft";
            this.lbl_monitorLeft.Size = new System.Drawing.Size(25, 13);
            this.lbl_monitorLeft.TabIndex = 9;
            this.lbl_monitorLeft.Text = "Left";
            // 
            // txtBx_monitorLeft
            // 
            this.txtBx_monitorLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorLeft.Cue = null;
            this.txtBx_monitorLeft.Location = new System.Drawing.Point(94, 26);
            this.txtBx_monitorLeft.Name = "txtBx_monitorLeft";
            this.txtBx_monitorLeft.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorLeft.TabIndex = 13;
            this.txtBx_monitorLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorHeight
            // 
            this.lbl_monitorHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl_monitorHeight.AutoSize = true;
            this.lbl_monitorHeight.Location = new System.Drawing.Point(237, 28);
            this.lbl_monitorHeight.Name = "lbl_monitorHeight";
            this.lbl_monitorHeight.Size = new System.Drawing.Size(38, 13);
            this.lbl_monitorHeight.TabIndex = 10;
            this.lbl_monitorHeight.Text = "Height";
            // 
            // txtBx_monitorTop
            // 
            this.txtBx_monitorTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorTop.Cue = null;
            this.txtBx_monitorTop.Location = new System.Drawing.Point(94, 4);
            this.txtBx_monitorTop.Name = "txtBx_monitorTop";
            this.txtBx_monitorTop.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorTop.TabIndex = 12;
            this.txtBx_monitorTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorWidth
            // 
            this.lbl_monitorWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl_monitorWidth.AutoSize = true;
            this.lbl_monitorWidth.Location = new System.Drawing.Point(237, 6);
            this.lbl_monitorWidth.Name = "lbl_monitorWidth";
            this.lbl_monitorWidth.Size = new System.Drawing.Size(35, 13);
            this.lbl_monitorWidth.TabIndex = 11;
            this.lbl_monitorWidth.Text = "Width";
            // 
            // lbl_monitor
            // 
            this.lbl_monitor.AutoSize = true;
            this.lbl_monitor.Location = new System.Drawing.Point(6, 29);
            this.lbl_monitor.Name = "lbl_monitor";
            this.lbl_monitor.Size = new System.Drawing.Size(42, 13);
            this.lbl_monitor.TabIndex = 6;
            this.lbl_monitor.Text = "Monitor";
            // 
            // cmboBx_monitor
            // 
            this.cmboBx_monitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_monitor.FormattingEnabled = true;
            this.cmboBx_monitor.Location = new System.Drawing.Point(98, 26);
            this.cmboBx_monitor.Name = "cmboBx_monitor";
            this.cmboBx_monitor.Size = new System.Drawing.Size(340, 21);
            this.cmboBx_monitor.TabIndex = 7;
            this.cmboBx_monitor.SelectedIndexChanged += new System.EventHandler(this.cmboBx_monitor_SelectedIndexChanged);
            // 
            // grpBx_displaySetup
            // 
            this.grpBx_displaySetup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_displaySetup.Controls.Add(this.panel_margin);
            this.grpBx_displaySetup.Controls.Add(this.txtBx_marginTop);
            this.grpBx_displaySetup.Controls.Add(this.txtBx_marginBottom);
            this.grpBx_displaySetup.Controls.Add(this.txtBx_marginRight);
            this.grpBx_displaySetup.Controls.Add(this.txtBx_marginLeft);
            this.grpBx_displaySetup.Controls.Add(this.lbl_margin);
            this.grpBx_displaySetup.Location = new System.Drawing.Point(8, 119);
            this.grpBx_displaySetup.Name = "grpBx_displaySetup";
            this.grpBx_displaySetup.Size = new System.Drawing.Size(444, 153);
            this.grpBx_displaySetup.TabIndex = 2;
            this.grpBx_displaySetup.TabStop = false;
            this.grpBx_displaySetup.Text = "Display Setup";
            // 
            // panel_margin
            // 
            this.panel_margin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_margin.Location = new System.Drawing.Point(168, 45);
            this.panel_margin.Name = "panel_margin";
            this.panel_margin.Size = new System.Drawing.Size(109, 76);
            this.panel_margin.TabIndex = 5;
            // 
            // txtBx_marginTop
            // 
            this.txtBx_marginTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_marginTop.Cue = null;
            this.txtBx_marginTop.Location = new System.Drawing.Point(190, 19);
            this.txtBx_marginTop.Name = "txtBx_marginTop";
            this.txtBx_marginTop.Size = new System.Drawing.Size(62, 20);
            this.txtBx_marginTop.TabIndex = 4;
            this.txtBx_marginTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // txtBx_marginBottom
            // 
            this.txtBx_marginBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_marginBottom.Cue = null;
            this.txtBx_marginBottom.Location = new System.Drawing.Point(190, 127);
            this.txtBx_marginBottom.Name = "txtBx_marginBottom";
            this.txtBx_marginBottom.Size = new System.Drawing.Size(62, 20);
            this.txtBx_marginBottom.TabIndex = 3;
            this.txtBx_marginBottom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // txtBx_marginRight
            // 
            this.txtBx_marginRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_marginRight.Cue = null;
            this.txtBx_marginRight.Location = new System.Drawing.Point(283, 74);
            this.txtBx_marginRight.Name = "txtBx_marginRight";
            this.txtBx_marginRight.Size = new System.Drawing.Size(62, 20);
            this.txtBx_marginRight.TabIndex = 2;
            this.txtBx_marginRight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // txtBx_marginLeft
            // 
            this.txtBx_marginLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_marginLeft.Cue = null;
            this.txtBx_marginLeft.Location = new System.Drawing.Point(100, 74);
            this.txtBx_marginLeft.Name = "txtBx_marginLeft";
            this.txtBx_marginLeft.Size = new System.Drawing.Size(62, 20);
            this.txtBx_marginLeft.TabIndex = 1;
            this.txtBx_marginLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // lbl_margin
            // 
            this.lbl_margin.AutoSize = true;
            this.lbl_margin.Location = new System.Drawing.Point(101, 22);
            this.lbl_margin.Name = "lbl_margin";
            this.lbl_margin.Size = new System.Drawing.Size(61, 13);
            this.lbl_margin.TabIndex = 0;
            this.lbl_margin.Text = "Margins (%)";
            // 
            // grpBx_transitions
            // 
            this.grpBx_transitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_transitions.Controls.Add(this.lblFadeToBlack);
            this.grpBx_transitions.Controls.Add(this.lblFadeWindow);
            this.grpBx_transitions.Controls.Add(this.lblFadeWindowNum);
            this.grpBx_transitions.Controls.Add(this.lblFadeToBlackNum);
            this.grpBx_transitions.Controls.Add(this.trkBr_fadeToBlack);
            this.grpBx_transitions.Controls.Add(this.trkBr_fadeWindow);
            this.grpBx_transitions.Location = new System.Drawing.Point(8, 278);
            this.grpBx_transitions.Name = "grpBx_transitions";
            this.grpBx_transitions.Size = new System.Drawing.Size(444, 126);
            this.grpBx_transitions.TabIndex = 1;
            this.grpBx_transitions.TabStop = false;
            this.grpBx_transitions.Text = "Transition Times";
            // 
            // lblFadeWindowNum
            // 
            this.lblFadeWindowNum.AutoSize = true;
            this.lblFadeWindowNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFadeWindowNum.Location = new System.Drawing.Point(270, 47);
            this.lblFadeWindowNum.Name = "lblFadeWindowNum";
            this.lblFadeWindowNum.Size = new System.Drawing.Size(14, 15);
            this.lblFadeWindowNum.TabIndex = 3;
            this.lblFadeWindowNum.Text = "0";
            this.lblFadeWindowNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblFadeToBlackNum
            // 
            this.lblFadeToBlackNum.AutoSize = true;
            this.lblFadeToBlackNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFadeToBlackNum.Location = new System.Drawing.Point(270, 100);
            this.lblFadeToBlackNum.Name = "lblFadeToBlackNum";
            this.lblFadeToBlackNum.Size = new System.Drawing.Size(14, 15);
            this.lblFadeToBlackNum.TabIndex = 2;
            this.lblFadeToBlackNum.Text = "0";
            this.lblFadeToBlackNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tab_stageDisplay
            // 
            this.tab_stageDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.tab_stageDisplay.Controls.Add(this.lbl_percentage2);
            this.tab_stageDisplay.Controls.Add(this.lbl_percentage1);
            this.tab_stageDisplay.Controls.Add(this.lbl_stageNextMargin);
            this.tab_stageDisplay.Controls.Add(this.txtBx_stageNextMargin);
            this.tab_stageDisplay.Controls.Add(this.lbl_stageTitleMargin);
            this.tab_stageDisplay.Controls.Add(this.txtBx_stageTitleMargin);
            this.tab_stageDisplay.Controls.Add(this.grpBx_stageDisplayPosition);
            this.tab_stageDisplay.Location = new System.Drawing.Point(4, 22);
            this.tab_stageDisplay.Name = "tab_stageDisplay";
            this.tab_stageDisplay.Size = new System.Drawing.Size(460, 405);
            this.tab_stageDisplay.TabIndex = 17;
            this.tab_stageDisplay.Text = "Stage";
            // 
            // lbl_percentage2
            // 
            this.lbl_percentage2.AutoSize = true;
            this.lbl_percentage2.Location = new System.Drawing.Point(195, 160);
            this.lbl_percentage2.Name = "lbl_percentage2";
            this.lbl_percentage2.Size = new System.Drawing.Size(15, 13);
            this.lbl_percentage2.TabIndex = 18;
            this.lbl_percentage2.Text = "%";
            // 
            // lbl_percentage1
            // 
            this.lbl_percentage1.AutoSize = true;
            this.lbl_percentage1.Location = new System.Drawing.Point(195, 134);
            this.lbl_percentage1.Name = "lbl_percentage1";
            this.lbl_percentage1.Size = new System.Drawing.Size(15, 13);
            this.lbl_percentage1.TabIndex = 17;
            this.lbl_percentage1.Text = "%";
            // 
            // lbl_stageNextMargin
            // 
            this.lbl_stageNextMargin.AutoSize = true;
            this.lbl_stageNextMargin.Location = new System.Drawing.Point(5, 160);
            this.lbl_stageNextMargin.Name = "lbl_stageNextMargin";
            this.lbl_stageNextMargin.Size = new System.Drawing.Size(123, 13);
            this.lbl_stageNextMargin.TabIndex = 15;
            this.lbl_stageNextMargin.Text = "Next Slide Space (Right)";
            // 
            // txtBx_stageNextMargin
            // 
            this.txtBx_stageNextMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_stageNextMargin.Cue = null;
            this.txtBx_stageNextMargin.Location = new System.Drawing.Point(151, 158);
            this.txtBx_stageNextMargin.Name = "txtBx_stageNextMargin";
            this.txtBx_stageNextMargin.Size = new System.Drawing.Size(41, 20);
            this.txtBx_stageNextMargin.TabIndex = 16;
            this.txtBx_stageNextMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // lbl_stageTitleMargin
            // 
            this.lbl_stageTitleMargin.AutoSize = true;
            this.lbl_stageTitleMargin.Location = new System.Drawing.Point(5, 134);
            this.lbl_stageTitleMargin.Name = "lbl_stageTitleMargin";
            this.lbl_stageTitleMargin.Size = new System.Drawing.Size(89, 13);
            this.lbl_stageTitleMargin.TabIndex = 13;
            this.lbl_stageTitleMargin.Text = "Title Space (Top)";
            // 
            // txtBx_stageTitleMargin
            // 
            this.txtBx_stageTitleMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_stageTitleMargin.Cue = null;
            this.txtBx_stageTitleMargin.Location = new System.Drawing.Point(151, 132);
            this.txtBx_stageTitleMargin.Name = "txtBx_stageTitleMargin";
            this.txtBx_stageTitleMargin.Size = new System.Drawing.Size(41, 20);
            this.txtBx_stageTitleMargin.TabIndex = 14;
            this.txtBx_stageTitleMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_margin_KeyPress);
            // 
            // grpBx_stageDisplayPosition
            // 
            this.grpBx_stageDisplayPosition.Controls.Add(this.panel_customMonitorStage);
            this.grpBx_stageDisplayPosition.Controls.Add(this.lbl_monitorStage);
            this.grpBx_stageDisplayPosition.Controls.Add(this.cmboBx_monitorStage);
            this.grpBx_stageDisplayPosition.Location = new System.Drawing.Point(8, 6);
            this.grpBx_stageDisplayPosition.Name = "grpBx_stageDisplayPosition";
            this.grpBx_stageDisplayPosition.Size = new System.Drawing.Size(444, 107);
            this.grpBx_stageDisplayPosition.TabIndex = 4;
            this.grpBx_stageDisplayPosition.TabStop = false;
            this.grpBx_stageDisplayPosition.Text = "Stage Display";
            // 
            // panel_customMonitorStage
            // 
            this.panel_customMonitorStage.Controls.Add(this.txtBx_monitorHeightStage);
            this.panel_customMonitorStage.Controls.Add(this.txtBx_monitorWidthStage);
            this.panel_customMonitorStage.Controls.Add(this.lbl_monitorTopStage);
            this.panel_customMonitorStage.Controls.Add(this.lbl_monitorLeftStage);
            this.panel_customMonitorStage.Controls.Add(this.txtBx_monitorLeftStage);
            this.panel_customMonitorStage.Controls.Add(this.lbl_monitorHeightStage);
            this.panel_customMonitorStage.Controls.Add(this.txtBx_monitorTopStage);
            this.panel_customMonitorStage.Controls.Add(this.lbl_monitorWidthStage);
            this.panel_customMonitorStage.Enabled = false;
            this.panel_customMonitorStage.Location = new System.Drawing.Point(6, 53);
            this.panel_customMonitorStage.Name = "panel_customMonitorStage";
            this.panel_customMonitorStage.Size = new System.Drawing.Size(429, 48);
            this.panel_customMonitorStage.TabIndex = 16;
            // 
            // txtBx_monitorHeightStage
            // 
            this.txtBx_monitorHeightStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_monitorHeightStage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorHeightStage.Cue = null;
            this.txtBx_monitorHeightStage.Location = new System.Drawing.Point(321, 26);
            this.txtBx_monitorHeightStage.Name = "txtBx_monitorHeightStage";
            this.txtBx_monitorHeightStage.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorHeightStage.TabIndex = 14;
            this.txtBx_monitorHeightStage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // txtBx_monitorWidthStage
            // 
            this.txtBx_monitorWidthStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_monitorWidthStage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorWidthStage.Cue = null;
            this.txtBx_monitorWidthStage.Location = new System.Drawing.Point(321, 4);
            this.txtBx_monitorWidthStage.Name = "txtBx_monitorWidthStage";
            this.txtBx_monitorWidthStage.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorWidthStage.TabIndex = 15;
            this.txtBx_monitorWidthStage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorTopStage
            // 
            this.lbl_monitorTopStage.AutoSize = true;
            this.lbl_monitorTopStage.Location = new System.Drawing.Point(26, 6);
            this.lbl_monitorTopStage.Name = "lbl_monitorTopStage";
            this.lbl_monitorTopStage.Size = new System.Drawing.Size(26, 13);
            this.lbl_monitorTopStage.TabIndex = 8;
            this.lbl_monitorTopStage.Text = "Top";
            // 
            // lbl_monitorLeftStage
            // 
            this.lbl_monitorLeftStage.AutoSize = true;
            this.lbl_monitorLeftStage.Location = new System.Drawing.Point(26, 28);
            this.lbl_monitorLeftStage.Name = "lbl_monitorLeftStage";
            this.lbl_monitorLeftStage.Size = new System.Drawing.Size(25, 13);
            this.lbl_monitorLeftStage.TabIndex = 9;
            this.lbl_monitorLeftStage.Text = "Left";
            // 
            // txtBx_monitorLeftStage
            // 
            this.txtBx_monitorLeftStage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorLeftStage.Cue = null;
            this.txtBx_monitorLeftStage.Location = new System.Drawing.Point(94, 26);
            this.txtBx_monitorLeftStage.Name = "txtBx_monitorLeftStage";
            this.txtBx_monitorLeftStage.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorLeftStage.TabIndex = 13;
            this.txtBx_monitorLeftStage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorHeightStage
            // 
            this.lbl_monitorHeightStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl_monitorHeightStage.AutoSize = true;
            this.lbl_monitorHeightStage.Location = new System.Drawing.Point(237, 28);
            this.lbl_monitorHeightStage.Name = "lbl_monitorHeightStage";
            this.lbl_monitorHeightStage.Size = new System.Drawing.Size(38, 13);
            this.lbl_monitorHeightStage.TabIndex = 10;
            this.lbl_monitorHeightStage.Text = "Height";
            // 
            // txtBx_monitorTopStage
            // 
            this.txtBx_monitorTopStage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_monitorTopStage.Cue = null;
            this.txtBx_monitorTopStage.Location = new System.Drawing.Point(94, 4);
            this.txtBx_monitorTopStage.Name = "txtBx_monitorTopStage";
            this.txtBx_monitorTopStage.Size = new System.Drawing.Size(84, 20);
            this.txtBx_monitorTopStage.TabIndex = 12;
            this.txtBx_monitorTopStage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_monitorWidthStage
            // 
            this.lbl_monitorWidthStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl_monitorWidthStage.AutoSize = true;
            this.lbl_monitorWidthStage.Location = new System.Drawing.Point(237, 6);
            this.lbl_monitorWidthStage.Name = "lbl_monitorWidthStage";
            this.lbl_monitorWidthStage.Size = new System.Drawing.Size(35, 13);
            this.lbl_monitorWidthStage.TabIndex = 11;
            this.lbl_monitorWidthStage.Text = "Width";
            // 
            // lbl_monitorStage
            // 
            this.lbl_monitorStage.AutoSize = true;
            this.lbl_monitorStage.Location = new System.Drawing.Point(6, 29);
            this.lbl_monitorStage.Name = "lbl_monitorStage";
            this.lbl_monitorStage.Size = new System.Drawing.Size(42, 13);
            this.lbl_monitorStage.TabIndex = 6;
            this.lbl_monitorStage.Text = "Monitor";
            // 
            // cmboBx_monitorStage
            // 
            this.cmboBx_monitorStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_monitorStage.FormattingEnabled = true;
            this.cmboBx_monitorStage.Location = new System.Drawing.Point(98, 26);
            this.cmboBx_monitorStage.Name = "cmboBx_monitorStage";
            this.cmboBx_monitorStage.Size = new System.Drawing.Size(340, 21);
            this.cmboBx_monitorStage.TabIndex = 7;
            this.cmboBx_monitorStage.SelectedIndexChanged += new System.EventHandler(this.cmboBx_monitorStage_SelectedIndexChanged);
            // 
            // tab_songs
            // 
            this.tab_songs.BackColor = System.Drawing.SystemColors.Control;
            this.tab_songs.Controls.Add(this.ckBx_songSearchSongbooks);
            this.tab_songs.Controls.Add(this.ckBx_songSearchThemes);
            this.tab_songs.Controls.Add(this.ckBx_songSearchAuthors);
            this.tab_songs.Controls.Add(this.ckBx_songSearchLyrics);
            this.tab_songs.Controls.Add(this.ckBx_songSearchTitles);
            this.tab_songs.Controls.Add(this.ckBx_saveQuickEdit);
            this.tab_songs.Controls.Add(this.ckBx_enableWebSearch);
            this.tab_songs.Controls.Add(this.ckBx_displaySongsVerseOrder);
            this.tab_songs.Location = new System.Drawing.Point(4, 22);
            this.tab_songs.Name = "tab_songs";
            this.tab_songs.Size = new System.Drawing.Size(460, 405);
            this.tab_songs.TabIndex = 9;
            this.tab_songs.Text = "Songs";
            // 
            // ckBx_songSearchSongbooks
            // 
            this.ckBx_songSearchSongbooks.AutoSize = true;
            this.ckBx_songSearchSongbooks.Location = new System.Drawing.Point(14, 206);
            this.ckBx_songSearchSongbooks.Name = "ckBx_songSearchSongbooks";
            this.ckBx_songSearchSongbooks.Size = new System.Drawing.Size(117, 17);
            this.ckBx_songSearchSongbooks.TabIndex = 21;
            this.ckBx_songSearchSongbooks.Text = "Search Songbooks";
            this.ckBx_songSearchSongbooks.UseVisualStyleBackColor = true;
            // 
            // ckBx_songSearchThemes
            // 
            this.ckBx_songSearchThemes.AutoSize = true;
            this.ckBx_songSearchThemes.Location = new System.Drawing.Point(14, 183);
            this.ckBx_songSearchThemes.Name = "ckBx_songSearchThemes";
            this.ckBx_songSearchThemes.Size = new System.Drawing.Size(101, 17);
            this.ckBx_songSearchThemes.TabIndex = 20;
            this.ckBx_songSearchThemes.Text = "Search Themes";
            this.ckBx_songSearchThemes.UseVisualStyleBackColor = true;
            // 
            // ckBx_songSearchAuthors
            // 
            this.ckBx_songSearchAuthors.AutoSize = true;
            this.ckBx_songSearchAuthors.Location = new System.Drawing.Point(14, 160);
            this.ckBx_songSearchAuthors.Name = "ckBx_songSearchAuthors";
            this.ckBx_songSearchAuthors.Size = new System.Drawing.Size(99, 17);
            this.ckBx_songSearchAuthors.TabIndex = 19;
            this.ckBx_songSearchAuthors.Text = "Search Authors";
            this.ckBx_songSearchAuthors.UseVisualStyleBackColor = true;
            // 
            // ckBx_songSearchLyrics
            // 
            this.ckBx_songSearchLyrics.AutoSize = true;
            this.ckBx_songSearchLyrics.Location = new System.Drawing.Point(14, 137);
            this.ckBx_songSearchLyrics.Name = "ckBx_songSearchLyrics";
            this.ckBx_songSearchLyrics.Size = new System.Drawing.Size(90, 17);
            this.ckBx_songSearchLyrics.TabIndex = 18;
            this.ckBx_songSearchLyrics.Text = "Search Lyrics";
            this.ckBx_songSearchLyrics.UseVisualStyleBackColor = true;
            // 
            // ckBx_songSearchTitles
            // 
            this.ckBx_songSearchTitles.AutoSize = true;
            this.ckBx_songSearchTitles.Location = new System.Drawing.Point(14, 114);
            this.ckBx_songSearchTitles.Name = "ckBx_songSearchTitles";
            this.ckBx_songSearchTitles.Size = new System.Drawing.Size(88, 17);
            this.ckBx_songSearchTitles.TabIndex = 17;
            this.ckBx_songSearchTitles.Text = "Search Titles";
            this.ckBx_songSearchTitles.UseVisualStyleBackColor = true;
            // 
            // ckBx_saveQuickEdit
            // 
            this.ckBx_saveQuickEdit.AutoSize = true;
            this.ckBx_saveQuickEdit.Location = new System.Drawing.Point(14, 21);
            this.ckBx_saveQuickEdit.Name = "ckBx_saveQuickEdit";
            this.ckBx_saveQuickEdit.Size = new System.Drawing.Size(150, 17);
            this.ckBx_saveQuickEdit.TabIndex = 14;
            this.ckBx_saveQuickEdit.Text = "Save song after quick edit";
            this.ckBx_saveQuickEdit.UseVisualStyleBackColor = true;
            // 
            // ckBx_enableWebSearch
            // 
            this.ckBx_enableWebSearch.AutoSize = true;
            this.ckBx_enableWebSearch.Location = new System.Drawing.Point(14, 229);
            this.ckBx_enableWebSearch.Name = "ckBx_enableWebSearch";
            this.ckBx_enableWebSearch.Size = new System.Drawing.Size(192, 17);
            this.ckBx_enableWebSearch.TabIndex = 16;
            this.ckBx_enableWebSearch.Text = "Enable \'Search Web\' in search box";
            this.ckBx_enableWebSearch.UseVisualStyleBackColor = true;
            // 
            // ckBx_displaySongsVerseOrder
            // 
            this.ckBx_displaySongsVerseOrder.AutoSize = true;
            this.ckBx_displaySongsVerseOrder.Location = new System.Drawing.Point(14, 44);
            this.ckBx_displaySongsVerseOrder.Name = "ckBx_displaySongsVerseOrder";
            this.ckBx_displaySongsVerseOrder.Size = new System.Drawing.Size(175, 17);
            this.ckBx_displaySongsVerseOrder.TabIndex = 15;
            this.ckBx_displaySongsVerseOrder.Text = "Display songs using verse order";
            this.ckBx_displaySongsVerseOrder.UseVisualStyleBackColor = true;
            // 
            // tab_songs_style
            // 
            this.tab_songs_style.Controls.Add(this.grpBx_songAdvanced);
            this.tab_songs_style.Controls.Add(this.grpBx_songBackground);
            this.tab_songs_style.Controls.Add(this.grpBx_songForeground);
            this.tab_songs_style.Location = new System.Drawing.Point(4, 22);
            this.tab_songs_style.Name = "tab_songs_style";
            this.tab_songs_style.Padding = new System.Windows.Forms.Padding(3);
            this.tab_songs_style.Size = new System.Drawing.Size(460, 405);
            this.tab_songs_style.TabIndex = 3;
            this.tab_songs_style.Text = "SonSt";
            // 
            // grpBx_songAdvanced
            // 
            this.grpBx_songAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_songAdvanced.Controls.Add(this.advancedSongOptions1);
            this.grpBx_songAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_songAdvanced.Name = "grpBx_songAdvanced";
            this.grpBx_songAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_songAdvanced.TabIndex = 6;
            this.grpBx_songAdvanced.TabStop = false;
            this.grpBx_songAdvanced.Text = "Advanced";
            // 
            // advancedSongOptions1
            // 
            this.advancedSongOptions1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.advancedSongOptions1.Location = new System.Drawing.Point(45, 19);
            this.advancedSongOptions1.Margin = new System.Windows.Forms.Padding(4);
            this.advancedSongOptions1.Name = "advancedSongOptions1";
            this.advancedSongOptions1.Size = new System.Drawing.Size(354, 106);
            this.advancedSongOptions1.TabIndex = 3;
            // 
            // grpBx_songBackground
            // 
            this.grpBx_songBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_songBackground.Controls.Add(this.backgroundEditor_song);
            this.grpBx_songBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_songBackground.Name = "grpBx_songBackground";
            this.grpBx_songBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_songBackground.TabIndex = 5;
            this.grpBx_songBackground.TabStop = false;
            this.grpBx_songBackground.Text = "Background";
            // 
            // backgroundEditor_song
            // 
            this.backgroundEditor_song.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_song.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_song.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_song.Name = "backgroundEditor_song";
            this.backgroundEditor_song.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_song.TabIndex = 2;
            // 
            // grpBx_songForeground
            // 
            this.grpBx_songForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_songForeground.Controls.Add(this.marginSettings_song);
            this.grpBx_songForeground.Controls.Add(this.textForegroundEditor_song);
            this.grpBx_songForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_songForeground.Name = "grpBx_songForeground";
            this.grpBx_songForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_songForeground.TabIndex = 4;
            this.grpBx_songForeground.TabStop = false;
            this.grpBx_songForeground.Text = "Foreground";
            // 
            // marginSettings_song
            // 
            this.marginSettings_song.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_song.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_song.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_song.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_song.Name = "marginSettings_song";
            this.marginSettings_song.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_song.TabIndex = 1;
            // 
            // textForegroundEditor_song
            // 
            this.textForegroundEditor_song.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textForegroundEditor_song.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_song.FontSettingsProperty = null;
            this.textForegroundEditor_song.Location = new System.Drawing.Point(43, 16);
            this.textForegroundEditor_song.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_song.Name = "textForegroundEditor_song";
            this.textForegroundEditor_song.Size = new System.Drawing.Size(262, 106);
            this.textForegroundEditor_song.TabIndex = 0;
            // 
            // tab_songs_license
            // 
            this.tab_songs_license.BackColor = System.Drawing.SystemColors.Control;
            this.tab_songs_license.Controls.Add(this.grpBx_licenceToken);
            this.tab_songs_license.Controls.Add(this.ckBx_displayLicence);
            this.tab_songs_license.Controls.Add(this.grpBx_licenceStyle);
            this.tab_songs_license.Controls.Add(this.grpBx_Licence);
            this.tab_songs_license.Location = new System.Drawing.Point(4, 22);
            this.tab_songs_license.Name = "tab_songs_license";
            this.tab_songs_license.Size = new System.Drawing.Size(460, 405);
            this.tab_songs_license.TabIndex = 10;
            this.tab_songs_license.Text = "SonLi";
            // 
            // grpBx_licenceToken
            // 
            this.grpBx_licenceToken.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_licenceToken.Controls.Add(this.btn_licenceTokenHelp);
            this.grpBx_licenceToken.Controls.Add(this.btn_licenceTokenDefault);
            this.grpBx_licenceToken.Controls.Add(this.txtBx_licenceToken);
            this.grpBx_licenceToken.Location = new System.Drawing.Point(8, 266);
            this.grpBx_licenceToken.Name = "grpBx_licenceToken";
            this.grpBx_licenceToken.Size = new System.Drawing.Size(444, 119);
            this.grpBx_licenceToken.TabIndex = 6;
            this.grpBx_licenceToken.TabStop = false;
            this.grpBx_licenceToken.Text = "Copyright Token";
            // 
            // btn_licenceTokenHelp
            // 
            this.btn_licenceTokenHelp.Location = new System.Drawing.Point(363, 90);
            this.btn_licenceTokenHelp.Name = "btn_licenceTokenHelp";
            this.btn_licenceTokenHelp.Size = new System.Drawing.Size(75, 23);
            this.btn_licenceTokenHelp.TabIndex = 2;
            this.btn_licenceTokenHelp.Text = "Help";
            this.btn_licenceTokenHelp.UseVisualStyleBackColor = true;
            this.btn_licenceTokenHelp.Click += new System.EventHandler(this.btn_licenceTokenHelp_Click);
            // 
            // btn_licenceTokenDefault
            // 
            this.btn_licenceTokenDefault.Location = new System.Drawing.Point(282, 90);
            this.btn_licenceTokenDefault.Name = "btn_licenceTokenDefault";
            this.btn_licenceTokenDefault.Size = new System.Drawing.Size(75, 23);
            this.btn_licenceTokenDefault.TabIndex = 1;
            this.btn_licenceTokenDefault.Text = "Default";
            this.btn_licenceTokenDefault.UseVisualStyleBackColor = true;
            this.btn_licenceTokenDefault.Click += new System.EventHandler(this.btn_licenceTokenDefault_Click);
            // 
            // txtBx_licenceToken
            // 
            this.txtBx_licenceToken.AcceptsReturn = true;
            this.txtBx_licenceToken.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_licenceToken.Location = new System.Drawing.Point(6, 19);
            this.txtBx_licenceToken.Multiline = true;
            this.txtBx_licenceToken.Name = "txtBx_licenceToken";
            this.txtBx_licenceToken.Size = new System.Drawing.Size(432, 65);
            this.txtBx_licenceToken.TabIndex = 0;
            // 
            // ckBx_displayLicence
            // 
            this.ckBx_displayLicence.AutoSize = true;
            this.ckBx_displayLicence.Location = new System.Drawing.Point(8, 18);
            this.ckBx_displayLicence.Name = "ckBx_displayLicence";
            this.ckBx_displayLicence.Size = new System.Drawing.Size(101, 17);
            this.ckBx_displayLicence.TabIndex = 3;
            this.ckBx_displayLicence.Text = "Display Licence";
            this.ckBx_displayLicence.UseVisualStyleBackColor = true;
            this.ckBx_displayLicence.CheckedChanged += new System.EventHandler(this.ckBx_displayLicence_CheckedChanged);
            // 
            // grpBx_licenceStyle
            // 
            this.grpBx_licenceStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_licenceStyle.Controls.Add(this.ckBx_LinkSongLicenceMargin);
            this.grpBx_licenceStyle.Controls.Add(this.ckBx_linkSongLicenceText);
            this.grpBx_licenceStyle.Controls.Add(this.marginSettings_songLicence);
            this.grpBx_licenceStyle.Controls.Add(this.textForegroundEditor_songLicence);
            this.grpBx_licenceStyle.Location = new System.Drawing.Point(8, 97);
            this.grpBx_licenceStyle.Name = "grpBx_licenceStyle";
            this.grpBx_licenceStyle.Size = new System.Drawing.Size(444, 163);
            this.grpBx_licenceStyle.TabIndex = 5;
            this.grpBx_licenceStyle.TabStop = false;
            this.grpBx_licenceStyle.Text = "Style";
            // 
            // marginSettings_songLicence
            // 
            this.marginSettings_songLicence.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_songLicence.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_songLicence.Location = new System.Drawing.Point(293, 52);
            this.marginSettings_songLicence.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_songLicence.Name = "marginSettings_songLicence";
            this.marginSettings_songLicence.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_songLicence.TabIndex = 1;
            // 
            // textForegroundEditor_songLicence
            // 
            this.textForegroundEditor_songLicence.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textForegroundEditor_songLicence.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_songLicence.FontSettingsProperty = null;
            this.textForegroundEditor_songLicence.Location = new System.Drawing.Point(34, 49);
            this.textForegroundEditor_songLicence.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_songLicence.Name = "textForegroundEditor_songLicence";
            this.textForegroundEditor_songLicence.Size = new System.Drawing.Size(366, 106);
            this.textForegroundEditor_songLicence.TabIndex = 0;
            // 
            // grpBx_Licence
            // 
            this.grpBx_Licence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_Licence.Controls.Add(this.lbl_licenceNumber);
            this.grpBx_Licence.Controls.Add(this.txtBx_licenceNumber);
            this.grpBx_Licence.Controls.Add(this.lbl_licenceType);
            this.grpBx_Licence.Controls.Add(this.cmboBx_licenceType);
            this.grpBx_Licence.Location = new System.Drawing.Point(8, 41);
            this.grpBx_Licence.Name = "grpBx_Licence";
            this.grpBx_Licence.Size = new System.Drawing.Size(444, 49);
            this.grpBx_Licence.TabIndex = 1;
            this.grpBx_Licence.TabStop = false;
            this.grpBx_Licence.Text = "Licence";
            // 
            // lbl_licenceNumber
            // 
            this.lbl_licenceNumber.AutoSize = true;
            this.lbl_licenceNumber.Location = new System.Drawing.Point(216, 22);
            this.lbl_licenceNumber.Name = "lbl_licenceNumber";
            this.lbl_licenceNumber.Size = new System.Drawing.Size(85, 13);
            this.lbl_licenceNumber.TabIndex = 2;
            this.lbl_licenceNumber.Text = "Licence Number";
            // 
            // txtBx_licenceNumber
            // 
            this.txtBx_licenceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_licenceNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_licenceNumber.Cue = null;
            this.txtBx_licenceNumber.Location = new System.Drawing.Point(309, 19);
            this.txtBx_licenceNumber.Name = "txtBx_licenceNumber";
            this.txtBx_licenceNumber.Size = new System.Drawing.Size(129, 20);
            this.txtBx_licenceNumber.TabIndex = 2;
            this.txtBx_licenceNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_licenceNumber_KeyPress);
            // 
            // lbl_licenceType
            // 
            this.lbl_licenceType.AutoSize = true;
            this.lbl_licenceType.Location = new System.Drawing.Point(6, 22);
            this.lbl_licenceType.Name = "lbl_licenceType";
            this.lbl_licenceType.Size = new System.Drawing.Size(72, 13);
            this.lbl_licenceType.TabIndex = 1;
            this.lbl_licenceType.Text = "Licence Type";
            // 
            // cmboBx_licenceType
            // 
            this.cmboBx_licenceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_licenceType.FormattingEnabled = true;
            this.cmboBx_licenceType.Location = new System.Drawing.Point(84, 19);
            this.cmboBx_licenceType.Name = "cmboBx_licenceType";
            this.cmboBx_licenceType.Size = new System.Drawing.Size(126, 21);
            this.cmboBx_licenceType.TabIndex = 0;
            this.cmboBx_licenceType.SelectedIndexChanged += new System.EventHandler(this.cmboBx_licenceType_SelectedIndexChanged);
            // 
            // tab_bibles
            // 
            this.tab_bibles.BackColor = System.Drawing.SystemColors.Control;
            this.tab_bibles.Controls.Add(this.lbl_bibleVerseNum);
            this.tab_bibles.Controls.Add(this.num_bibleVerseNum);
            this.tab_bibles.Controls.Add(this.label2);
            this.tab_bibles.Controls.Add(this.cmboBx_bibleSelect);
            this.tab_bibles.Location = new System.Drawing.Point(4, 22);
            this.tab_bibles.Name = "tab_bibles";
            this.tab_bibles.Size = new System.Drawing.Size(460, 405);
            this.tab_bibles.TabIndex = 11;
            this.tab_bibles.Text = "Bible";
            // 
            // lbl_bibleVerseNum
            // 
            this.lbl_bibleVerseNum.AutoSize = true;
            this.lbl_bibleVerseNum.Location = new System.Drawing.Point(15, 56);
            this.lbl_bibleVerseNum.Name = "lbl_bibleVerseNum";
            this.lbl_bibleVerseNum.Size = new System.Drawing.Size(173, 13);
            this.lbl_bibleVerseNum.TabIndex = 7;
            this.lbl_bibleVerseNum.Text = "Default Number of Verses Selected";
            // 
            // num_bibleVerseNum
            // 
            this.num_bibleVerseNum.Location = new System.Drawing.Point(223, 54);
            this.num_bibleVerseNum.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.num_bibleVerseNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_bibleVerseNum.Name = "num_bibleVerseNum";
            this.num_bibleVerseNum.Size = new System.Drawing.Size(56, 20);
            this.num_bibleVerseNum.TabIndex = 6;
            this.num_bibleVerseNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.num_bibleVerseNum.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Bible To use";
            // 
            // cmboBx_bibleSelect
            // 
            this.cmboBx_bibleSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_bibleSelect.FormattingEnabled = true;
            this.cmboBx_bibleSelect.Location = new System.Drawing.Point(107, 17);
            this.cmboBx_bibleSelect.Name = "cmboBx_bibleSelect";
            this.cmboBx_bibleSelect.Size = new System.Drawing.Size(340, 21);
            this.cmboBx_bibleSelect.TabIndex = 5;
            this.cmboBx_bibleSelect.SelectedIndexChanged += new System.EventHandler(this.cmboBx_bibleSelect_SelectedIndexChanged);
            // 
            // tab_bibles_style
            // 
            this.tab_bibles_style.Controls.Add(this.grpBx_bibleAdvanced);
            this.tab_bibles_style.Controls.Add(this.grpBx_bibleBackground);
            this.tab_bibles_style.Controls.Add(this.grpBx_bibleForeground);
            this.tab_bibles_style.Location = new System.Drawing.Point(4, 22);
            this.tab_bibles_style.Name = "tab_bibles_style";
            this.tab_bibles_style.Size = new System.Drawing.Size(460, 405);
            this.tab_bibles_style.TabIndex = 5;
            this.tab_bibles_style.Text = "BiblSt";
            // 
            // grpBx_bibleAdvanced
            // 
            this.grpBx_bibleAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_bibleAdvanced.Controls.Add(this.advancedBibleOptions1);
            this.grpBx_bibleAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_bibleAdvanced.Name = "grpBx_bibleAdvanced";
            this.grpBx_bibleAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_bibleAdvanced.TabIndex = 9;
            this.grpBx_bibleAdvanced.TabStop = false;
            this.grpBx_bibleAdvanced.Text = "Advanced";
            // 
            // advancedBibleOptions1
            // 
            this.advancedBibleOptions1.Location = new System.Drawing.Point(52, 19);
            this.advancedBibleOptions1.Margin = new System.Windows.Forms.Padding(4);
            this.advancedBibleOptions1.Name = "advancedBibleOptions1";
            this.advancedBibleOptions1.Size = new System.Drawing.Size(341, 104);
            this.advancedBibleOptions1.TabIndex = 0;
            this.advancedBibleOptions1.BibleChanged += new System.EventHandler(this.advancedBibleOptions1_BibleChanged);
            // 
            // grpBx_bibleBackground
            // 
            this.grpBx_bibleBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_bibleBackground.Controls.Add(this.backgroundEditor_bible);
            this.grpBx_bibleBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_bibleBackground.Name = "grpBx_bibleBackground";
            this.grpBx_bibleBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_bibleBackground.TabIndex = 8;
            this.grpBx_bibleBackground.TabStop = false;
            this.grpBx_bibleBackground.Text = "Background";
            // 
            // backgroundEditor_bible
            // 
            this.backgroundEditor_bible.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_bible.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_bible.Name = "backgroundEditor_bible";
            this.backgroundEditor_bible.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_bible.TabIndex = 2;
            // 
            // grpBx_bibleForeground
            // 
            this.grpBx_bibleForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_bibleForeground.Controls.Add(this.marginSettings_bible);
            this.grpBx_bibleForeground.Controls.Add(this.textForegroundEditor_bible);
            this.grpBx_bibleForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_bibleForeground.Name = "grpBx_bibleForeground";
            this.grpBx_bibleForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_bibleForeground.TabIndex = 7;
            this.grpBx_bibleForeground.TabStop = false;
            this.grpBx_bibleForeground.Text = "Foreground";
            // 
            // marginSettings_bible
            // 
            this.marginSettings_bible.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_bible.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_bible.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_bible.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_bible.Name = "marginSettings_bible";
            this.marginSettings_bible.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_bible.TabIndex = 2;
            // 
            // textForegroundEditor_bible
            // 
            this.textForegroundEditor_bible.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textForegroundEditor_bible.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_bible.FontSettingsProperty = null;
            this.textForegroundEditor_bible.Location = new System.Drawing.Point(43, 16);
            this.textForegroundEditor_bible.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_bible.Name = "textForegroundEditor_bible";
            this.textForegroundEditor_bible.Size = new System.Drawing.Size(262, 106);
            this.textForegroundEditor_bible.TabIndex = 0;
            // 
            // tab_notes
            // 
            this.tab_notes.BackColor = System.Drawing.SystemColors.Control;
            this.tab_notes.Controls.Add(this.grpBx_noteTemplates);
            this.tab_notes.Location = new System.Drawing.Point(4, 22);
            this.tab_notes.Name = "tab_notes";
            this.tab_notes.Size = new System.Drawing.Size(460, 405);
            this.tab_notes.TabIndex = 12;
            this.tab_notes.Text = "Notes";
            // 
            // grpBx_noteTemplates
            // 
            this.grpBx_noteTemplates.Controls.Add(this.lbl_noteTemplate5);
            this.grpBx_noteTemplates.Controls.Add(this.txtBx_noteTemplate5);
            this.grpBx_noteTemplates.Controls.Add(this.lbl_noteTemplate4);
            this.grpBx_noteTemplates.Controls.Add(this.txtBx_noteTemplate4);
            this.grpBx_noteTemplates.Controls.Add(this.lbl_noteTemplate3);
            this.grpBx_noteTemplates.Controls.Add(this.txtBx_noteTemplate3);
            this.grpBx_noteTemplates.Controls.Add(this.lbl_noteTemplate2);
            this.grpBx_noteTemplates.Controls.Add(this.lbl_noteTemplate1);
            this.grpBx_noteTemplates.Controls.Add(this.txtBx_noteTemplate2);
            this.grpBx_noteTemplates.Controls.Add(this.txtBx_noteTemplate1);
            this.grpBx_noteTemplates.Location = new System.Drawing.Point(8, 6);
            this.grpBx_noteTemplates.Name = "grpBx_noteTemplates";
            this.grpBx_noteTemplates.Size = new System.Drawing.Size(444, 329);
            this.grpBx_noteTemplates.TabIndex = 1;
            this.grpBx_noteTemplates.TabStop = false;
            this.grpBx_noteTemplates.Text = "Note Templates";
            // 
            // lbl_noteTemplate5
            // 
            this.lbl_noteTemplate5.AutoSize = true;
            this.lbl_noteTemplate5.Location = new System.Drawing.Point(6, 264);
            this.lbl_noteTemplate5.Name = "lbl_noteTemplate5";
            this.lbl_noteTemplate5.Size = new System.Drawing.Size(60, 13);
            this.lbl_noteTemplate5.TabIndex = 9;
            this.lbl_noteTemplate5.Text = "Template 5";
            // 
            // txtBx_noteTemplate5
            // 
            this.txtBx_noteTemplate5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_noteTemplate5.Location = new System.Drawing.Point(6, 280);
            this.txtBx_noteTemplate5.Multiline = true;
            this.txtBx_noteTemplate5.Name = "txtBx_noteTemplate5";
            this.txtBx_noteTemplate5.Size = new System.Drawing.Size(432, 39);
            this.txtBx_noteTemplate5.TabIndex = 8;
            // 
            // lbl_noteTemplate4
            // 
            this.lbl_noteTemplate4.AutoSize = true;
            this.lbl_noteTemplate4.Location = new System.Drawing.Point(6, 202);
            this.lbl_noteTemplate4.Name = "lbl_noteTemplate4";
            this.lbl_noteTemplate4.Size = new System.Drawing.Size(60, 13);
            this.lbl_noteTemplate4.TabIndex = 7;
            this.lbl_noteTemplate4.Text = "Template 4";
            // 
            // txtBx_noteTemplate4
            // 
            this.txtBx_noteTemplate4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_noteTemplate4.Location = new System.Drawing.Point(6, 218);
            this.txtBx_noteTemplate4.Multiline = true;
            this.txtBx_noteTemplate4.Name = "txtBx_noteTemplate4";
            this.txtBx_noteTemplate4.Size = new System.Drawing.Size(432, 39);
            this.txtBx_noteTemplate4.TabIndex = 6;
            // 
            // lbl_noteTemplate3
            // 
            this.lbl_noteTemplate3.AutoSize = true;
            this.lbl_noteTemplate3.Location = new System.Drawing.Point(6, 140);
            this.lbl_noteTemplate3.Name = "lbl_noteTemplate3";
            this.lbl_noteTemplate3.Size = new System.Drawing.Size(60, 13);
            this.lbl_noteTemplate3.TabIndex = 5;
            this.lbl_noteTemplate3.Text = "Template 3";
            // 
            // txtBx_noteTemplate3
            // 
            this.txtBx_noteTemplate3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_noteTemplate3.Location = new System.Drawing.Point(6, 156);
            this.txtBx_noteTemplate3.Multiline = true;
            this.txtBx_noteTemplate3.Name = "txtBx_noteTemplate3";
            this.txtBx_noteTemplate3.Size = new System.Drawing.Size(432, 39);
            this.txtBx_noteTemplate3.TabIndex = 4;
            // 
            // lbl_noteTemplate2
            // 
            this.lbl_noteTemplate2.AutoSize = true;
            this.lbl_noteTemplate2.Location = new System.Drawing.Point(6, 78);
            this.lbl_noteTemplate2.Name = "lbl_noteTemplate2";
            this.lbl_noteTemplate2.Size = new System.Drawing.Size(60, 13);
            this.lbl_noteTemplate2.TabIndex = 3;
            this.lbl_noteTemplate2.Text = "Template 2";
            // 
            // lbl_noteTemplate1
            // 
            this.lbl_noteTemplate1.AutoSize = true;
            this.lbl_noteTemplate1.Location = new System.Drawing.Point(6, 16);
            this.lbl_noteTemplate1.Name = "lbl_noteTemplate1";
            this.lbl_noteTemplate1.Size = new System.Drawing.Size(60, 13);
            this.lbl_noteTemplate1.TabIndex = 2;
            this.lbl_noteTemplate1.Text = "Template 1";
            // 
            // txtBx_noteTemplate2
            // 
            this.txtBx_noteTemplate2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_noteTemplate2.Location = new System.Drawing.Point(6, 94);
            this.txtBx_noteTemplate2.Multiline = true;
            this.txtBx_noteTemplate2.Name = "txtBx_noteTemplate2";
            this.txtBx_noteTemplate2.Size = new System.Drawing.Size(432, 39);
            this.txtBx_noteTemplate2.TabIndex = 1;
            // 
            // txtBx_noteTemplate1
            // 
            this.txtBx_noteTemplate1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_noteTemplate1.Location = new System.Drawing.Point(6, 32);
            this.txtBx_noteTemplate1.Multiline = true;
            this.txtBx_noteTemplate1.Name = "txtBx_noteTemplate1";
            this.txtBx_noteTemplate1.Size = new System.Drawing.Size(432, 39);
            this.txtBx_noteTemplate1.TabIndex = 0;
            // 
            // tab_notes_style
            // 
            this.tab_notes_style.Controls.Add(this.grpBx_noteAdvanced);
            this.tab_notes_style.Controls.Add(this.grpBx_noteBackground);
            this.tab_notes_style.Controls.Add(this.grpBx_noteForeground);
            this.tab_notes_style.Location = new System.Drawing.Point(4, 22);
            this.tab_notes_style.Name = "tab_notes_style";
            this.tab_notes_style.Size = new System.Drawing.Size(460, 405);
            this.tab_notes_style.TabIndex = 6;
            this.tab_notes_style.Text = "NotSt";
            // 
            // grpBx_noteAdvanced
            // 
            this.grpBx_noteAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_noteAdvanced.Controls.Add(this.advancedNoteOptions1);
            this.grpBx_noteAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_noteAdvanced.Name = "grpBx_noteAdvanced";
            this.grpBx_noteAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_noteAdvanced.TabIndex = 9;
            this.grpBx_noteAdvanced.TabStop = false;
            this.grpBx_noteAdvanced.Text = "Advanced";
            // 
            // advancedNoteOptions1
            // 
            this.advancedNoteOptions1.Location = new System.Drawing.Point(65, 19);
            this.advancedNoteOptions1.Name = "advancedNoteOptions1";
            this.advancedNoteOptions1.Size = new System.Drawing.Size(323, 104);
            this.advancedNoteOptions1.TabIndex = 0;
            // 
            // grpBx_noteBackground
            // 
            this.grpBx_noteBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_noteBackground.Controls.Add(this.backgroundEditor_note);
            this.grpBx_noteBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_noteBackground.Name = "grpBx_noteBackground";
            this.grpBx_noteBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_noteBackground.TabIndex = 8;
            this.grpBx_noteBackground.TabStop = false;
            this.grpBx_noteBackground.Text = "Background";
            // 
            // backgroundEditor_note
            // 
            this.backgroundEditor_note.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_note.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_note.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_note.Name = "backgroundEditor_note";
            this.backgroundEditor_note.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_note.TabIndex = 2;
            // 
            // grpBx_noteForeground
            // 
            this.grpBx_noteForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_noteForeground.Controls.Add(this.marginSettings_note);
            this.grpBx_noteForeground.Controls.Add(this.textForegroundEditor_note);
            this.grpBx_noteForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_noteForeground.Name = "grpBx_noteForeground";
            this.grpBx_noteForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_noteForeground.TabIndex = 7;
            this.grpBx_noteForeground.TabStop = false;
            this.grpBx_noteForeground.Text = "Foreground";
            // 
            // marginSettings_note
            // 
            this.marginSettings_note.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_note.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_note.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_note.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_note.Name = "marginSettings_note";
            this.marginSettings_note.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_note.TabIndex = 2;
            // 
            // textForegroundEditor_note
            // 
            this.textForegroundEditor_note.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textForegroundEditor_note.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_note.FontSettingsProperty = null;
            this.textForegroundEditor_note.Location = new System.Drawing.Point(43, 16);
            this.textForegroundEditor_note.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_note.Name = "textForegroundEditor_note";
            this.textForegroundEditor_note.Size = new System.Drawing.Size(262, 106);
            this.textForegroundEditor_note.TabIndex = 0;
            // 
            // tab_images
            // 
            this.tab_images.BackColor = System.Drawing.SystemColors.Control;
            this.tab_images.Controls.Add(this.cmboBx_imageSetSortOrder);
            this.tab_images.Controls.Add(this.lbl_imageSetSortOrder);
            this.tab_images.Location = new System.Drawing.Point(4, 22);
            this.tab_images.Name = "tab_images";
            this.tab_images.Size = new System.Drawing.Size(460, 405);
            this.tab_images.TabIndex = 13;
            this.tab_images.Text = "Image";
            // 
            // cmboBx_imageSetSortOrder
            // 
            this.cmboBx_imageSetSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_imageSetSortOrder.FormattingEnabled = true;
            this.cmboBx_imageSetSortOrder.Location = new System.Drawing.Point(143, 18);
            this.cmboBx_imageSetSortOrder.Name = "cmboBx_imageSetSortOrder";
            this.cmboBx_imageSetSortOrder.Size = new System.Drawing.Size(184, 21);
            this.cmboBx_imageSetSortOrder.TabIndex = 1;
            // 
            // lbl_imageSetSortOrder
            // 
            this.lbl_imageSetSortOrder.AutoSize = true;
            this.lbl_imageSetSortOrder.Location = new System.Drawing.Point(14, 21);
            this.lbl_imageSetSortOrder.Name = "lbl_imageSetSortOrder";
            this.lbl_imageSetSortOrder.Size = new System.Drawing.Size(92, 13);
            this.lbl_imageSetSortOrder.TabIndex = 0;
            this.lbl_imageSetSortOrder.Text = "Default Sort Order";
            // 
            // tab_images_style
            // 
            this.tab_images_style.Controls.Add(this.grpBx_imageAdvanced);
            this.tab_images_style.Controls.Add(this.grpBx_imageBackground);
            this.tab_images_style.Controls.Add(this.grpBx_imageForeground);
            this.tab_images_style.Location = new System.Drawing.Point(4, 22);
            this.tab_images_style.Name = "tab_images_style";
            this.tab_images_style.Size = new System.Drawing.Size(460, 405);
            this.tab_images_style.TabIndex = 7;
            this.tab_images_style.Text = "ImaSt";
            // 
            // grpBx_imageAdvanced
            // 
            this.grpBx_imageAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_imageAdvanced.Controls.Add(this.advancedImageOptions1);
            this.grpBx_imageAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_imageAdvanced.Name = "grpBx_imageAdvanced";
            this.grpBx_imageAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_imageAdvanced.TabIndex = 9;
            this.grpBx_imageAdvanced.TabStop = false;
            this.grpBx_imageAdvanced.Text = "Advanced";
            // 
            // advancedImageOptions1
            // 
            this.advancedImageOptions1.Location = new System.Drawing.Point(52, 19);
            this.advancedImageOptions1.Margin = new System.Windows.Forms.Padding(4);
            this.advancedImageOptions1.Name = "advancedImageOptions1";
            this.advancedImageOptions1.Size = new System.Drawing.Size(340, 115);
            this.advancedImageOptions1.TabIndex = 0;
            // 
            // grpBx_imageBackground
            // 
            this.grpBx_imageBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_imageBackground.Controls.Add(this.backgroundEditor_image);
            this.grpBx_imageBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_imageBackground.Name = "grpBx_imageBackground";
            this.grpBx_imageBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_imageBackground.TabIndex = 8;
            this.grpBx_imageBackground.TabStop = false;
            this.grpBx_imageBackground.Text = "Background";
            // 
            // backgroundEditor_image
            // 
            this.backgroundEditor_image.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_image.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_image.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_image.Name = "backgroundEditor_image";
            this.backgroundEditor_image.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_image.TabIndex = 2;
            // 
            // grpBx_imageForeground
            // 
            this.grpBx_imageForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_imageForeground.Controls.Add(this.marginSettings_image);
            this.grpBx_imageForeground.Controls.Add(this.mediaForegroundEditor1);
            this.grpBx_imageForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_imageForeground.Name = "grpBx_imageForeground";
            this.grpBx_imageForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_imageForeground.TabIndex = 7;
            this.grpBx_imageForeground.TabStop = false;
            this.grpBx_imageForeground.Text = "Foreground";
            // 
            // marginSettings_image
            // 
            this.marginSettings_image.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_image.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_image.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_image.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_image.Name = "marginSettings_image";
            this.marginSettings_image.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_image.TabIndex = 5;
            // 
            // mediaForegroundEditor1
            // 
            this.mediaForegroundEditor1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mediaForegroundEditor1.Location = new System.Drawing.Point(43, 16);
            this.mediaForegroundEditor1.Margin = new System.Windows.Forms.Padding(4);
            this.mediaForegroundEditor1.Name = "mediaForegroundEditor1";
            this.mediaForegroundEditor1.Size = new System.Drawing.Size(262, 106);
            this.mediaForegroundEditor1.TabIndex = 2;
            // 
            // tab_videos
            // 
            this.tab_videos.BackColor = System.Drawing.SystemColors.Control;
            this.tab_videos.Location = new System.Drawing.Point(4, 22);
            this.tab_videos.Name = "tab_videos";
            this.tab_videos.Size = new System.Drawing.Size(460, 405);
            this.tab_videos.TabIndex = 14;
            this.tab_videos.Text = "Video";
            // 
            // tab_videos_style
            // 
            this.tab_videos_style.Controls.Add(this.grpBx_videoAdvanced);
            this.tab_videos_style.Controls.Add(this.grpBx_videoBackground);
            this.tab_videos_style.Controls.Add(this.grpBx_videoForeground);
            this.tab_videos_style.Location = new System.Drawing.Point(4, 22);
            this.tab_videos_style.Name = "tab_videos_style";
            this.tab_videos_style.Size = new System.Drawing.Size(460, 405);
            this.tab_videos_style.TabIndex = 8;
            this.tab_videos_style.Text = "VidSt";
            // 
            // grpBx_videoAdvanced
            // 
            this.grpBx_videoAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_videoAdvanced.Controls.Add(this.advancedVideoOptions1);
            this.grpBx_videoAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_videoAdvanced.Name = "grpBx_videoAdvanced";
            this.grpBx_videoAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_videoAdvanced.TabIndex = 9;
            this.grpBx_videoAdvanced.TabStop = false;
            this.grpBx_videoAdvanced.Text = "Advanced";
            // 
            // advancedVideoOptions1
            // 
            this.advancedVideoOptions1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.advancedVideoOptions1.Location = new System.Drawing.Point(52, 19);
            this.advancedVideoOptions1.Margin = new System.Windows.Forms.Padding(4);
            this.advancedVideoOptions1.Name = "advancedVideoOptions1";
            this.advancedVideoOptions1.Size = new System.Drawing.Size(341, 104);
            this.advancedVideoOptions1.TabIndex = 0;
            // 
            // grpBx_videoBackground
            // 
            this.grpBx_videoBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_videoBackground.Controls.Add(this.backgroundEditor_video);
            this.grpBx_videoBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_videoBackground.Name = "grpBx_videoBackground";
            this.grpBx_videoBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_videoBackground.TabIndex = 8;
            this.grpBx_videoBackground.TabStop = false;
            this.grpBx_videoBackground.Text = "Background";
            // 
            // backgroundEditor_video
            // 
            this.backgroundEditor_video.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_video.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_video.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_video.Name = "backgroundEditor_video";
            this.backgroundEditor_video.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_video.TabIndex = 2;
            // 
            // grpBx_videoForeground
            // 
            this.grpBx_videoForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_videoForeground.Controls.Add(this.mediaForegroundEditor2);
            this.grpBx_videoForeground.Controls.Add(this.marginSettings_video);
            this.grpBx_videoForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_videoForeground.Name = "grpBx_videoForeground";
            this.grpBx_videoForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_videoForeground.TabIndex = 7;
            this.grpBx_videoForeground.TabStop = false;
            this.grpBx_videoForeground.Text = "Foreground";
            // 
            // mediaForegroundEditor2
            // 
            this.mediaForegroundEditor2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mediaForegroundEditor2.Location = new System.Drawing.Point(43, 16);
            this.mediaForegroundEditor2.Margin = new System.Windows.Forms.Padding(4);
            this.mediaForegroundEditor2.Name = "mediaForegroundEditor2";
            this.mediaForegroundEditor2.Size = new System.Drawing.Size(262, 106);
            this.mediaForegroundEditor2.TabIndex = 5;
            // 
            // marginSettings_video
            // 
            this.marginSettings_video.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_video.BackColor = System.Drawing.Color.Transparent;
            this.marginSettings_video.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_video.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_video.Name = "marginSettings_video";
            this.marginSettings_video.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_video.TabIndex = 4;
            // 
            // tab_time
            // 
            this.tab_time.BackColor = System.Drawing.SystemColors.Control;
            this.tab_time.Location = new System.Drawing.Point(4, 22);
            this.tab_time.Name = "tab_time";
            this.tab_time.Padding = new System.Windows.Forms.Padding(3);
            this.tab_time.Size = new System.Drawing.Size(460, 405);
            this.tab_time.TabIndex = 15;
            this.tab_time.Text = "Time";
            // 
            // tab_time_style
            // 
            this.tab_time_style.BackColor = System.Drawing.SystemColors.Control;
            this.tab_time_style.Controls.Add(this.grpBx_timeAdvanced);
            this.tab_time_style.Controls.Add(this.grpBx_timeBackground);
            this.tab_time_style.Controls.Add(this.grpBx_timeForeground);
            this.tab_time_style.Location = new System.Drawing.Point(4, 22);
            this.tab_time_style.Name = "tab_time_style";
            this.tab_time_style.Padding = new System.Windows.Forms.Padding(3);
            this.tab_time_style.Size = new System.Drawing.Size(460, 405);
            this.tab_time_style.TabIndex = 16;
            this.tab_time_style.Text = "TimSt";
            // 
            // grpBx_timeAdvanced
            // 
            this.grpBx_timeAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_timeAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_timeAdvanced.Name = "grpBx_timeAdvanced";
            this.grpBx_timeAdvanced.Size = new System.Drawing.Size(444, 126);
            this.grpBx_timeAdvanced.TabIndex = 12;
            this.grpBx_timeAdvanced.TabStop = false;
            this.grpBx_timeAdvanced.Text = "Advanced";
            // 
            // grpBx_timeBackground
            // 
            this.grpBx_timeBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_timeBackground.Controls.Add(this.backgroundEditor_time);
            this.grpBx_timeBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_timeBackground.Name = "grpBx_timeBackground";
            this.grpBx_timeBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_timeBackground.TabIndex = 11;
            this.grpBx_timeBackground.TabStop = false;
            this.grpBx_timeBackground.Text = "Background";
            // 
            // backgroundEditor_time
            // 
            this.backgroundEditor_time.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_time.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_time.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_time.Name = "backgroundEditor_time";
            this.backgroundEditor_time.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_time.TabIndex = 2;
            // 
            // grpBx_timeForeground
            // 
            this.grpBx_timeForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_timeForeground.Controls.Add(this.marginSettings_time);
            this.grpBx_timeForeground.Controls.Add(this.textForegroundEditor_time);
            this.grpBx_timeForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_timeForeground.Name = "grpBx_timeForeground";
            this.grpBx_timeForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_timeForeground.TabIndex = 10;
            this.grpBx_timeForeground.TabStop = false;
            this.grpBx_timeForeground.Text = "Foreground";
            // 
            // marginSettings_time
            // 
            this.marginSettings_time.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_time.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_time.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_time.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_time.Name = "marginSettings_time";
            this.marginSettings_time.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_time.TabIndex = 2;
            // 
            // textForegroundEditor_time
            // 
            this.textForegroundEditor_time.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textForegroundEditor_time.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_time.FontSettingsProperty = null;
            this.textForegroundEditor_time.Location = new System.Drawing.Point(43, 16);
            this.textForegroundEditor_time.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_time.Name = "textForegroundEditor_time";
            this.textForegroundEditor_time.Size = new System.Drawing.Size(262, 106);
            this.textForegroundEditor_time.TabIndex = 0;
            // 
            // tab_videoStream
            // 
            this.tab_videoStream.BackColor = System.Drawing.SystemColors.Control;
            this.tab_videoStream.Controls.Add(this.grpBx_streamPreview);
            this.tab_videoStream.Location = new System.Drawing.Point(4, 22);
            this.tab_videoStream.Name = "tab_videoStream";
            this.tab_videoStream.Padding = new System.Windows.Forms.Padding(3);
            this.tab_videoStream.Size = new System.Drawing.Size(460, 405);
            this.tab_videoStream.TabIndex = 18;
            this.tab_videoStream.Text = "Strea";
            // 
            // grpBx_streamPreview
            // 
            this.grpBx_streamPreview.Controls.Add(this.radNoStreamPreviews);
            this.grpBx_streamPreview.Controls.Add(this.radPartialLiveStreamPreviews);
            this.grpBx_streamPreview.Controls.Add(this.radFullLiveStreamPreviews);
            this.grpBx_streamPreview.Location = new System.Drawing.Point(8, 6);
            this.grpBx_streamPreview.Name = "grpBx_streamPreview";
            this.grpBx_streamPreview.Size = new System.Drawing.Size(444, 100);
            this.grpBx_streamPreview.TabIndex = 0;
            this.grpBx_streamPreview.TabStop = false;
            this.grpBx_streamPreview.Text = "Video Stream Previews";
            // 
            // radNoStreamPreviews
            // 
            this.radNoStreamPreviews.AutoSize = true;
            this.radNoStreamPreviews.Location = new System.Drawing.Point(6, 65);
            this.radNoStreamPreviews.Name = "radNoStreamPreviews";
            this.radNoStreamPreviews.Size = new System.Drawing.Size(143, 17);
            this.radNoStreamPreviews.TabIndex = 0;
            this.radNoStreamPreviews.TabStop = true;
            this.radNoStreamPreviews.Text = "Don\'t show any previews";
            this.radNoStreamPreviews.UseVisualStyleBackColor = true;
            // 
            // radPartialLiveStreamPreviews
            // 
            this.radPartialLiveStreamPreviews.AutoSize = true;
            this.radPartialLiveStreamPreviews.Location = new System.Drawing.Point(6, 42);
            this.radPartialLiveStreamPreviews.Name = "radPartialLiveStreamPreviews";
            this.radPartialLiveStreamPreviews.Size = new System.Drawing.Size(192, 17);
            this.radPartialLiveStreamPreviews.TabIndex = 0;
            this.radPartialLiveStreamPreviews.TabStop = true;
            this.radPartialLiveStreamPreviews.Text = "Show previews in preview windows";
            this.radPartialLiveStreamPreviews.UseVisualStyleBackColor = true;
            // 
            // radFullLiveStreamPreviews
            // 
            this.radFullLiveStreamPreviews.AutoSize = true;
            this.radFullLiveStreamPreviews.Location = new System.Drawing.Point(6, 19);
            this.radFullLiveStreamPreviews.Name = "radFullLiveStreamPreviews";
            this.radFullLiveStreamPreviews.Size = new System.Drawing.Size(292, 17);
            this.radFullLiveStreamPreviews.TabIndex = 0;
            this.radFullLiveStreamPreviews.TabStop = true;
            this.radFullLiveStreamPreviews.Text = "Show previews in preview windows and thumbnail boxes";
            this.radFullLiveStreamPreviews.UseVisualStyleBackColor = true;
            // 
            // tab_videoStream_style
            // 
            this.tab_videoStream_style.Controls.Add(this.grpBx_streamsAdvanced);
            this.tab_videoStream_style.Controls.Add(this.grpBx_streamsBackground);
            this.tab_videoStream_style.Controls.Add(this.grpBx_streamsForeground);
            this.tab_videoStream_style.Location = new System.Drawing.Point(4, 22);
            this.tab_videoStream_style.Name = "tab_videoStream_style";
            this.tab_videoStream_style.Size = new System.Drawing.Size(460, 405);
            this.tab_videoStream_style.TabIndex = 19;
            this.tab_videoStream_style.Text = "StrSt";
            // 
            // grpBx_streamsAdvanced
            // 
            this.grpBx_streamsAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_streamsAdvanced.Location = new System.Drawing.Point(8, 276);
            this.grpBx_streamsAdvanced.Name = "grpBx_streamsAdvanced";
            this.grpBx_streamsAdvanced.Size = new System.Drawing.Size(444, 129);
            this.grpBx_streamsAdvanced.TabIndex = 9;
            this.grpBx_streamsAdvanced.TabStop = false;
            this.grpBx_streamsAdvanced.Text = "Advanced";
            // 
            // grpBx_streamsBackground
            // 
            this.grpBx_streamsBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_streamsBackground.Controls.Add(this.backgroundEditor_streams);
            this.grpBx_streamsBackground.Location = new System.Drawing.Point(8, 141);
            this.grpBx_streamsBackground.Name = "grpBx_streamsBackground";
            this.grpBx_streamsBackground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_streamsBackground.TabIndex = 8;
            this.grpBx_streamsBackground.TabStop = false;
            this.grpBx_streamsBackground.Text = "Background";
            // 
            // backgroundEditor_streams
            // 
            this.backgroundEditor_streams.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.backgroundEditor_streams.Location = new System.Drawing.Point(28, 19);
            this.backgroundEditor_streams.Margin = new System.Windows.Forms.Padding(4);
            this.backgroundEditor_streams.Name = "backgroundEditor_streams";
            this.backgroundEditor_streams.Size = new System.Drawing.Size(389, 106);
            this.backgroundEditor_streams.TabIndex = 2;
            // 
            // grpBx_streamsForeground
            // 
            this.grpBx_streamsForeground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_streamsForeground.Controls.Add(this.mediaForegroundEditor_streams);
            this.grpBx_streamsForeground.Controls.Add(this.marginSettings_streams);
            this.grpBx_streamsForeground.Location = new System.Drawing.Point(8, 6);
            this.grpBx_streamsForeground.Name = "grpBx_streamsForeground";
            this.grpBx_streamsForeground.Size = new System.Drawing.Size(444, 129);
            this.grpBx_streamsForeground.TabIndex = 7;
            this.grpBx_streamsForeground.TabStop = false;
            this.grpBx_streamsForeground.Text = "Foreground";
            // 
            // mediaForegroundEditor_streams
            // 
            this.mediaForegroundEditor_streams.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mediaForegroundEditor_streams.Location = new System.Drawing.Point(43, 16);
            this.mediaForegroundEditor_streams.Margin = new System.Windows.Forms.Padding(4);
            this.mediaForegroundEditor_streams.Name = "mediaForegroundEditor_streams";
            this.mediaForegroundEditor_streams.Size = new System.Drawing.Size(262, 106);
            this.mediaForegroundEditor_streams.TabIndex = 5;
            // 
            // marginSettings_streams
            // 
            this.marginSettings_streams.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.marginSettings_streams.BackColor = System.Drawing.Color.Transparent;
            this.marginSettings_streams.Location = new System.Drawing.Point(302, 19);
            this.marginSettings_streams.Margin = new System.Windows.Forms.Padding(4);
            this.marginSettings_streams.Name = "marginSettings_streams";
            this.marginSettings_streams.Size = new System.Drawing.Size(100, 103);
            this.marginSettings_streams.TabIndex = 4;
            // 
            // tab_alerts
            // 
            this.tab_alerts.BackColor = System.Drawing.SystemColors.Control;
            this.tab_alerts.Controls.Add(this.grpBx_Alerts);
            this.tab_alerts.Location = new System.Drawing.Point(4, 22);
            this.tab_alerts.Name = "tab_alerts";
            this.tab_alerts.Padding = new System.Windows.Forms.Padding(3);
            this.tab_alerts.Size = new System.Drawing.Size(460, 405);
            this.tab_alerts.TabIndex = 20;
            this.tab_alerts.Text = "Alerts";
            // 
            // grpBx_Alerts
            // 
            this.grpBx_Alerts.Controls.Add(this.tableLayoutPanel1);
            this.grpBx_Alerts.Location = new System.Drawing.Point(8, 6);
            this.grpBx_Alerts.Name = "grpBx_Alerts";
            this.grpBx_Alerts.Padding = new System.Windows.Forms.Padding(4, 2, 3, 2);
            this.grpBx_Alerts.Size = new System.Drawing.Size(444, 81);
            this.grpBx_Alerts.TabIndex = 6;
            this.grpBx_Alerts.TabStop = false;
            this.grpBx_Alerts.Text = "Alerts";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.Controls.Add(this.cmboBx_AlertType, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Colour, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_size, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmboBx_AlertColour, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.slider_AlertSize, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_style, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label9, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label7, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.label10, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.label11, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkbxAlertCaps, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 15);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(437, 64);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // cmboBx_AlertType
            // 
            this.cmboBx_AlertType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_AlertType.FormattingEnabled = true;
            this.cmboBx_AlertType.Location = new System.Drawing.Point(3, 16);
            this.cmboBx_AlertType.Name = "cmboBx_AlertType";
            this.cmboBx_AlertType.Size = new System.Drawing.Size(121, 21);
            this.cmboBx_AlertType.TabIndex = 3;
            // 
            // lbl_Colour
            // 
            this.lbl_Colour.AutoSize = true;
            this.lbl_Colour.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_Colour.Location = new System.Drawing.Point(134, 0);
            this.lbl_Colour.Name = "lbl_Colour";
            this.lbl_Colour.Size = new System.Drawing.Size(125, 13);
            this.lbl_Colour.TabIndex = 5;
            this.lbl_Colour.Text = "Colour";
            // 
            // lbl_size
            // 
            this.lbl_size.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_size, 2);
            this.lbl_size.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_size.Location = new System.Drawing.Point(265, 0);
            this.lbl_size.Name = "lbl_size";
            this.lbl_size.Size = new System.Drawing.Size(62, 13);
            this.lbl_size.TabIndex = 2;
            this.lbl_size.Text = "Size";
            // 
            // cmboBx_AlertColour
            // 
            this.cmboBx_AlertColour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_AlertColour.FormattingEnabled = true;
            this.cmboBx_AlertColour.Location = new System.Drawing.Point(134, 16);
            this.cmboBx_AlertColour.Name = "cmboBx_AlertColour";
            this.cmboBx_AlertColour.Size = new System.Drawing.Size(121, 21);
            this.cmboBx_AlertColour.TabIndex = 0;
            // 
            // slider_AlertSize
            // 
            this.slider_AlertSize.Clipping = true;
            this.slider_AlertSize.ClippingPrecision = 0.125F;
            this.tableLayoutPanel1.SetColumnSpan(this.slider_AlertSize, 5);
            this.slider_AlertSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slider_AlertSize.Location = new System.Drawing.Point(265, 16);
            this.slider_AlertSize.Name = "slider_AlertSize";
            this.slider_AlertSize.SingleSlider = true;
            this.slider_AlertSize.Size = new System.Drawing.Size(169, 24);
            this.slider_AlertSize.SliderImg1 = ResourcesManager.SliderTop;
            this.slider_AlertSize.SliderImg2 = null;
            this.slider_AlertSize.TabIndex = 1;
            this.slider_AlertSize.Text = "doubleSlider1";
            this.slider_AlertSize.ToolTip1 = null;
            this.slider_AlertSize.ToolTip2 = null;
            this.slider_AlertSize.Value1 = 0F;
            this.slider_AlertSize.Value2 = 1F;
            // 
            // lbl_style
            // 
            this.lbl_style.AutoSize = true;
            this.lbl_style.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_style.Location = new System.Drawing.Point(3, 0);
            this.lbl_style.Name = "lbl_style";
            this.lbl_style.Size = new System.Drawing.Size(125, 13);
            this.lbl_style.TabIndex = 4;
            this.lbl_style.Text = "Style";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(265, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 23);
            this.label9.TabIndex = 9;
            this.label9.Text = "1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(299, 43);
            this.label7.Name = "label7";
            this.label7.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.label7.Size = new System.Drawing.Size(28, 23);
            this.label7.TabIndex = 9;
            this.label7.Text = "2";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(333, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(28, 23);
            this.label8.TabIndex = 9;
            this.label8.Text = "3";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(367, 43);
            this.label10.Name = "label10";
            this.label10.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.label10.Size = new System.Drawing.Size(28, 23);
            this.label10.TabIndex = 9;
            this.label10.Text = "4";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(401, 43);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(33, 23);
            this.label11.TabIndex = 9;
            this.label11.Text = "5";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkbxAlertCaps
            // 
            this.chkbxAlertCaps.AutoSize = true;
            this.chkbxAlertCaps.Location = new System.Drawing.Point(3, 46);
            this.chkbxAlertCaps.Name = "chkbxAlertCaps";
            this.chkbxAlertCaps.Size = new System.Drawing.Size(89, 17);
            this.chkbxAlertCaps.TabIndex = 10;
            this.chkbxAlertCaps.Text = "Capital letters";
            this.chkbxAlertCaps.UseVisualStyleBackColor = true;
            // 
            // Preferences
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(597, 473);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.preferencesTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preferences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            ((System.ComponentModel.ISupportInitialize)(this.trkBr_fadeToBlack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBr_fadeWindow)).EndInit();
            this.preferencesTabControl.ResumeLayout(false);
            this.tab_general.ResumeLayout(false);
            this.tab_general.PerformLayout();
            this.grpBx_language.ResumeLayout(false);
            this.grpBx_language.PerformLayout();
            this.grpBx_Logo.ResumeLayout(false);
            this.grpBx_Logo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBx_logo)).EndInit();
            this.tab_database.ResumeLayout(false);
            this.tab_database.PerformLayout();
            this.tab_display.ResumeLayout(false);
            this.grpBx_presDisplay.ResumeLayout(false);
            this.grpBx_presDisplay.PerformLayout();
            this.panel_customMonitor.ResumeLayout(false);
            this.panel_customMonitor.PerformLayout();
            this.grpBx_displaySetup.ResumeLayout(false);
            this.grpBx_displaySetup.PerformLayout();
            this.grpBx_transitions.ResumeLayout(false);
            this.grpBx_transitions.PerformLayout();
            this.tab_stageDisplay.ResumeLayout(false);
            this.tab_stageDisplay.PerformLayout();
            this.grpBx_stageDisplayPosition.ResumeLayout(false);
            this.grpBx_stageDisplayPosition.PerformLayout();
            this.panel_customMonitorStage.ResumeLayout(false);
            this.panel_customMonitorStage.PerformLayout();
            this.tab_songs.ResumeLayout(false);
            this.tab_songs.PerformLayout();
            this.tab_songs_style.ResumeLayout(false);
            this.grpBx_songAdvanced.ResumeLayout(false);
            this.grpBx_songBackground.ResumeLayout(false);
            this.grpBx_songForeground.ResumeLayout(false);
            this.tab_songs_license.ResumeLayout(false);
            this.tab_songs_license.PerformLayout();
            this.grpBx_licenceToken.ResumeLayout(false);
            this.grpBx_licenceToken.PerformLayout();
            this.grpBx_licenceStyle.ResumeLayout(false);
            this.grpBx_Licence.ResumeLayout(false);
            this.grpBx_Licence.PerformLayout();
            this.tab_bibles.ResumeLayout(false);
            this.tab_bibles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_bibleVerseNum)).EndInit();
            this.tab_bibles_style.ResumeLayout(false);
            this.grpBx_bibleAdvanced.ResumeLayout(false);
            this.grpBx_bibleBackground.ResumeLayout(false);
            this.grpBx_bibleForeground.ResumeLayout(false);
            this.tab_notes.ResumeLayout(false);
            this.grpBx_noteTemplates.ResumeLayout(false);
            this.grpBx_noteTemplates.PerformLayout();
            this.tab_notes_style.ResumeLayout(false);
            this.grpBx_noteAdvanced.ResumeLayout(false);
            this.grpBx_noteBackground.ResumeLayout(false);
            this.grpBx_noteForeground.ResumeLayout(false);
            this.tab_images.ResumeLayout(false);
            this.tab_images.PerformLayout();
            this.tab_images_style.ResumeLayout(false);
            this.grpBx_imageAdvanced.ResumeLayout(false);
            this.grpBx_imageBackground.ResumeLayout(false);
            this.grpBx_imageForeground.ResumeLayout(false);
            this.tab_videos_style.ResumeLayout(false);
            this.grpBx_videoAdvanced.ResumeLayout(false);
            this.grpBx_videoBackground.ResumeLayout(false);
            this.grpBx_videoForeground.ResumeLayout(false);
            this.tab_time_style.ResumeLayout(false);
            this.grpBx_timeBackground.ResumeLayout(false);
            this.grpBx_timeForeground.ResumeLayout(false);
            this.tab_videoStream.ResumeLayout(false);
            this.grpBx_streamPreview.ResumeLayout(false);
            this.grpBx_streamPreview.PerformLayout();
            this.tab_videoStream_style.ResumeLayout(false);
            this.grpBx_streamsBackground.ResumeLayout(false);
            this.grpBx_streamsForeground.ResumeLayout(false);
            this.tab_alerts.ResumeLayout(false);
            this.grpBx_Alerts.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
