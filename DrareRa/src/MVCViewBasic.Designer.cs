namespace DrareRa
{
    public partial class MVCViewBasic : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DrareRa.DataStructures.BasicTransition basicTransition2 = new DrareRa.DataStructures.BasicTransition();
            DrareRa.DataStructures.ApplicationSettings.SearchSettings searchSettings1 = new DrareRa.DataStructures.ApplicationSettings.SearchSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MVCViewBasic));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_newService = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_openService = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_saveService = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_saveServiceAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_exportServiceList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_openRecentServiceList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_manageSongs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_import = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_importSong = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_importBible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_reindexDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_changeLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Screen = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_updateResolution = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_practiceMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_selectDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ShowScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_ToBlack = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_showLogo = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_showBackground = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ShowWords = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.applyPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_register = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_gettingStarted = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_facebook = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_twitter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_youTube = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_About = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_serviceListItems = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_serviceNext = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_servicePrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_searchShortcut = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_editServiceItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_toggleScreen2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_extendedDisplays = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_connectRemoteDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_showStageDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_reportErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.WholeWindow_Panel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Panel_LeftColumn = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.Panel_ServiceList = new System.Windows.Forms.Panel();
            this.grpBx_serviceList = new System.Windows.Forms.GroupBox();
            this.grpBx_styleEdit = new System.Windows.Forms.GroupBox();
            this.btn_styleCollapse = new System.Windows.Forms.Button();
            this.tabs_transitionEditor = new System.Windows.Forms.TabControl();
            this.tab_styleTransition = new System.Windows.Forms.TabPage();
            this.tab_styleTransitionAdvanced = new System.Windows.Forms.TabPage();
            this.tabCtl_AddItems = new DrareRa.FormControls.ImageTabControl();
            this.tabAddItem_SearchSong = new System.Windows.Forms.TabPage();
            this.lbl_searchSongs = new System.Windows.Forms.Label();
            this.tabAddItem_BibleVerse = new System.Windows.Forms.TabPage();
            this.bibleSelector2 = new DrareRa.FormControls.AddBiblePassageBox();
            this.tabAddItem_Note = new System.Windows.Forms.TabPage();
            this.addNoteBox1 = new DrareRa.FormControls.AddNoteBox();
            this.tabAddItem_Images = new System.Windows.Forms.TabPage();
            this.addImageBox1 = new DrareRa.FormControls.AddImageBox();
            this.tabAddItem_Video = new System.Windows.Forms.TabPage();
            this.addVideoBox1 = new DrareRa.FormControls.AddVideoBox();
            this.tabAddItem_Powerpoint = new System.Windows.Forms.TabPage();
            this.addSlidesBox1 = new DrareRa.FormControls.AddSlidesBox();
            this.serviceItemTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.Panel_CenterColumn = new System.Windows.Forms.Panel();
            this.splitVertStyling = new System.Windows.Forms.SplitContainer();
            this.tabCtrl_displayArea = new DrareRa.FormControls.HiddenTabControl();
            this.tabDisplay_song = new System.Windows.Forms.TabPage();
            this.grpBx_SongDisplay = new System.Windows.Forms.GroupBox();
            this.lyricsList1 = new DrareRa.FormControls.LyricsList();
            this.tabDisplay_bible = new System.Windows.Forms.TabPage();
            this.grpBx_BibleDisplay = new System.Windows.Forms.GroupBox();
            this.bibleVerseDisplay1 = new DrareRa.FormControls.BiblePassageList();
            this.tabDisplay_note = new System.Windows.Forms.TabPage();
            this.grpBx_NoteDisplay = new System.Windows.Forms.GroupBox();
            this.tabDisplay_images = new System.Windows.Forms.TabPage();
            this.grpBx_displayImages = new System.Windows.Forms.GroupBox();
            this.tabDisplay_video = new System.Windows.Forms.TabPage();
            this.grpBx_videoDisplay = new System.Windows.Forms.GroupBox();
            this.tabDisplay_videoStream = new System.Windows.Forms.TabPage();
            this.tabDisplay_time = new System.Windows.Forms.TabPage();
            this.grpBx_displayTime = new System.Windows.Forms.GroupBox();
            this.tabDisplay_slides = new System.Windows.Forms.TabPage();
            this.grpBx_displaySlides = new System.Windows.Forms.GroupBox();
            this.slidesDisplay1 = new DrareRa.ServiceItemDisplay.SlidesDisplay();
            this.tabDisplay_blank = new System.Windows.Forms.TabPage();
            this.tabDisplay_notExists = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.tabCtrl_format = new System.Windows.Forms.TabControl();
            this.tab_formatForeground = new System.Windows.Forms.TabPage();
            this.tabCtrl_FormatFore = new DrareRa.FormControls.HiddenTabControl();
            this.tabFormatFore_text = new System.Windows.Forms.TabPage();
            this.textForegroundEditor_text = new DrareRa.TextForegroundEditor();
            this.tabFormatFore_media = new System.Windows.Forms.TabPage();
            this.mediaForegroundEditor = new DrareRa.StyleEditors.MediaForegroundEditor();
            this.tabFormatFore_blank = new System.Windows.Forms.TabPage();
            this.marginSettings_foreStyle = new DrareRa.FormControls.MarginSettings();
            this.tab_formatBackground = new System.Windows.Forms.TabPage();
            this.panel_background = new System.Windows.Forms.Panel();
            this.backgroundEditor_style = new DrareRa.BackgroundEditor();
            this.tab_formatAdvanced = new System.Windows.Forms.TabPage();
            this.tabCtrl_styleAdvanced = new DrareRa.FormControls.HiddenTabControl();
            this.tabStyleAdvanced_song = new System.Windows.Forms.TabPage();
            this.advancedSongOptions1 = new DrareRa.AdvancedSongOptions();
            this.tabStyleAdvanced_bible = new System.Windows.Forms.TabPage();
            this.advancedBibleOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedBibleOptions();
            this.tabStyleAdvanced_note = new System.Windows.Forms.TabPage();
            this.advancedNoteOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedNoteOptions();
            this.tabStyleAdvanced_image = new System.Windows.Forms.TabPage();
            this.advancedImageOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedImageOptions();
            this.tabStyleAdvanced_video = new System.Windows.Forms.TabPage();
            this.advancedVideoOptions1 = new DrareRa.StyleEditors.Advanced.AdvancedVideoOptions();
            this.tabStyleAdvanced_blank = new System.Windows.Forms.TabPage();
            this.Panel_RightColumn = new System.Windows.Forms.Panel();
            this.btn_bibleBasherExtend = new System.Windows.Forms.Button();
            this.bibleBasher1 = new DrareRa.FormControls.Basher();
            this.ckBx_DisplayWords = new System.Windows.Forms.CheckBox();
            this.ckBx_DisplayBackground = new System.Windows.Forms.CheckBox();
            this.ckBx_DisplayLogo = new System.Windows.Forms.CheckBox();
            this.ckBx_DisplayBlack = new System.Windows.Forms.CheckBox();
            this.btn_MovePreviewToLive = new System.Windows.Forms.Button();
            this.Panel_LiveDisplayGroup = new System.Windows.Forms.Panel();
            this.grpBx_LiveBox = new System.Windows.Forms.GroupBox();
            this.Panel_LiveWindow = new System.Windows.Forms.Panel();
            this.ctrlHostLiveWindow = new System.Windows.Forms.Integration.ElementHost();
            this.Panel_PreviewDisplayGroup = new System.Windows.Forms.Panel();
            this.grpBx_PreviewBox = new System.Windows.Forms.GroupBox();
            this.Panel_PreviewWindow = new System.Windows.Forms.Panel();
            this.ctrlHostPreviewWindow = new System.Windows.Forms.Integration.ElementHost();
            this.saveServiceDialog = new System.Windows.Forms.SaveFileDialog();
            this.openServiceDialog = new System.Windows.Forms.OpenFileDialog();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.absToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.changeStyle_dropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnStyleApplyToAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnStyleSaveDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.btnStyleSetToDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceListBox = new DrareRa.ServiceListControl();
            this.basicTransitionEditor = new DrareRa.StyleEditors.TransitionEditor();
            this.advancedTransitionEditor = new DrareRa.AdvancedTransitionEditor();
            this.searchBox1 = new DrareRa.SearchBox();
            this.quickNoteDisplay1 = new DrareRa.QuickNoteDisplay();
            this.imagesDisplayList1 = new DrareRa.ImagesDisplayList();
            this.videoControls = new DrareRa.VideoControls();
            this.videoStreamDisplay = new DrareRa.VideoStreamDisplay();
            this.timeDisplay1 = new DrareRa.ServiceItemDisplay.TimeDisplay();

            this.menuStrip1.SuspendLayout();
            this.WholeWindow_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.Panel_LeftColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.Panel_ServiceList.SuspendLayout();
            this.grpBx_serviceList.SuspendLayout();
            this.grpBx_styleEdit.SuspendLayout();
            this.tabs_transitionEditor.SuspendLayout();
            this.tab_styleTransition.SuspendLayout();
            this.tab_styleTransitionAdvanced.SuspendLayout();
            this.tabCtl_AddItems.SuspendLayout();
            this.tabAddItem_SearchSong.SuspendLayout();
            this.tabAddItem_BibleVerse.SuspendLayout();
            this.tabAddItem_Note.SuspendLayout();
            this.tabAddItem_Images.SuspendLayout();
            this.tabAddItem_Video.SuspendLayout();
            this.tabAddItem_Powerpoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.Panel_CenterColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitVertStyling)).BeginInit();
            this.splitVertStyling.Panel1.SuspendLayout();
            this.splitVertStyling.Panel2.SuspendLayout();
            this.splitVertStyling.SuspendLayout();
            this.tabCtrl_displayArea.SuspendLayout();
            this.tabDisplay_song.SuspendLayout();
            this.grpBx_SongDisplay.SuspendLayout();
            this.tabDisplay_bible.SuspendLayout();
            this.grpBx_BibleDisplay.SuspendLayout();
            this.tabDisplay_note.SuspendLayout();
            this.grpBx_NoteDisplay.SuspendLayout();
            this.tabDisplay_images.SuspendLayout();
            this.grpBx_displayImages.SuspendLayout();
            this.tabDisplay_video.SuspendLayout();
            this.grpBx_videoDisplay.SuspendLayout();
            this.tabDisplay_videoStream.SuspendLayout();
            this.tabDisplay_time.SuspendLayout();
            this.grpBx_displayTime.SuspendLayout();
            this.tabDisplay_slides.SuspendLayout();
            this.grpBx_displaySlides.SuspendLayout();
            this.tabDisplay_notExists.SuspendLayout();
            this.tabCtrl_format.SuspendLayout();
            this.tab_formatForeground.SuspendLayout();
            this.tabCtrl_FormatFore.SuspendLayout();
            this.tabFormatFore_text.SuspendLayout();
            this.tabFormatFore_media.SuspendLayout();
            this.tab_formatBackground.SuspendLayout();
            this.panel_background.SuspendLayout();
            this.tab_formatAdvanced.SuspendLayout();
            this.tabCtrl_styleAdvanced.SuspendLayout();
            this.tabStyleAdvanced_song.SuspendLayout();
            this.tabStyleAdvanced_bible.SuspendLayout();
            this.tabStyleAdvanced_note.SuspendLayout();
            this.tabStyleAdvanced_image.SuspendLayout();
            this.tabStyleAdvanced_video.SuspendLayout();
            this.Panel_RightColumn.SuspendLayout();
            this.Panel_LiveDisplayGroup.SuspendLayout();
            this.grpBx_LiveBox.SuspendLayout();
            this.Panel_LiveWindow.SuspendLayout();
            this.Panel_PreviewDisplayGroup.SuspendLayout();
            this.grpBx_PreviewBox.SuspendLayout();
            this.Panel_PreviewWindow.SuspendLayout();
            this.changeStyle_dropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.databaseToolStripMenuItem,
            this.menu_Screen,
            this.helpToolStripMenuItem,
            this.menu_serviceListItems,
            this.menu_toggleScreen2,
            this.menu_extendedDisplays,
            this.menu_reportErrors});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(934, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_newService,
            this.menu_openService,
            this.menu_saveService,
            this.menu_saveServiceAs,
            this.menu_exportServiceList,
            this.toolStripSeparator5,
            this.menu_openRecentServiceList,
            this.toolStripMenuItem3,
            this.preferencesToolStripMenuItem,
            this.toolStripSeparator8,
            this.menu_exit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // menu_newService
            // 
            this.menu_newService.Image = ResourcesManager.NewPlaylistIcon;
            this.menu_newService.Name = "menu_newService";
            this.menu_newService.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.menu_newService.Size = new System.Drawing.Size(247, 22);
            this.menu_newService.Text = "&New Service List";
            this.menu_newService.Click += new System.EventHandler(this.menu_newService_Click);
            // 
            // menu_openService
            // 
            this.menu_openService.Image = ResourcesManager.OpenPlaylistIcon;
            this.menu_openService.Name = "menu_openService";
            this.menu_openService.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menu_openService.Size = new System.Drawing.Size(247, 22);
            this.menu_openService.Text = "&Open Service List";
            this.menu_openService.Click += new System.EventHandler(this.menu_openService_Click);
            // 
            // menu_saveService
            // 
            this.menu_saveService.Image = ResourcesManager.SavePlaylistIcon;
            this.menu_saveService.Name = "menu_saveService";
            this.menu_saveService.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menu_saveService.Size = new System.Drawing.Size(247, 22);
            this.menu_saveService.Text = "&Save Service List";
            this.menu_saveService.Click += new System.EventHandler(this.menu_saveService_Click);
            // 
            // menu_saveServiceAs
            // 
            this.menu_saveServiceAs.Image = ResourcesManager.SaveAsPlaylistIcon;
            this.menu_saveServiceAs.Name = "menu_saveServiceAs";
            this.menu_saveServiceAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.S)));
            this.menu_saveServiceAs.Size = new System.Drawing.Size(247, 22);
            this.menu_saveServiceAs.Text = "Save Service List &As";
            this.menu_saveServiceAs.Click += new System.EventHandler(this.menu_saveServiceAs_Click);
            // 
            // menu_exportServiceList
            // 
            this.menu_exportServiceList.Name = "menu_exportServiceList";
            this.menu_exportServiceList.Size = new System.Drawing.Size(247, 22);
            this.menu_exportServiceList.Text = "Export Service List";
            this.menu_exportServiceList.Click += new System.EventHandler(this.menu_exportServiceList_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(244, 6);
            // 
            // menu_openRecentServiceList
            // 
            this.menu_openRecentServiceList.Name = "menu_openRecentServiceList";
            this.menu_openRecentServiceList.Size = new System.Drawing.Size(247, 22);
            this.menu_openRecentServiceList.Text = "&Recent Service Lists";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(244, 6);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Image = ResourcesManager.PrefIcon;
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.preferencesToolStripMenuItem.Text = "&Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(244, 6);
            // 
            // menu_exit
            // 
            this.menu_exit.Image = ResourcesManager.ExitIcon;
            this.menu_exit.Name = "menu_exit";
            this.menu_exit.Size = new System.Drawing.Size(247, 22);
            this.menu_exit.Text = "E&xit";
            this.menu_exit.Click += new System.EventHandler(this.menu_exit_Click);
            // 
            // databaseToolStripMenuItem
            // 
            this.databaseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSongToolStripMenuItem,
            this.menu_manageSongs,
            this.toolStripSeparator2,
            this.menu_import,
            this.toolStripMenuItem2,
            this.menu_reindexDatabase,
            this.menu_changeLocation});
            this.databaseToolStripMenuItem.Name = "databaseToolStripMenuItem";
            this.databaseToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.databaseToolStripMenuItem.Text = "&Database";
            // 
            // addSongToolStripMenuItem
            // 
            this.addSongToolStripMenuItem.Image = ResourcesManager.AddSongIcon;
            this.addSongToolStripMenuItem.Name = "addSongToolStripMenuItem";
            this.addSongToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.addSongToolStripMenuItem.Text = "&Add Song";
            this.addSongToolStripMenuItem.Click += new System.EventHandler(this.tlStrp1Btn_AddSong_Click);
            // 
            // menu_manageSongs
            // 
            this.menu_manageSongs.Name = "menu_manageSongs";
            this.menu_manageSongs.Size = new System.Drawing.Size(185, 22);
            this.menu_manageSongs.Text = "&Manage Songs";
            this.menu_manageSongs.Click += new System.EventHandler(this.menu_manageSongs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // menu_import
            // 
            this.menu_import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_importSong,
            this.menu_importBible});
            this.menu_import.Name = "menu_import";
            this.menu_import.Size = new System.Drawing.Size(185, 22);
            this.menu_import.Text = "&Import";
            // 
            // menu_importSong
            // 
            this.menu_importSong.Name = "menu_importSong";
            this.menu_importSong.Size = new System.Drawing.Size(101, 22);
            this.menu_importSong.Text = "&Song";
            this.menu_importSong.Click += new System.EventHandler(this.menu_importSong_Click);
            // 
            // menu_importBible
            // 
            this.menu_importBible.Name = "menu_importBible";
            this.menu_importBible.Size = new System.Drawing.Size(101, 22);
            this.menu_importBible.Text = "&Bible";
            this.menu_importBible.Click += new System.EventHandler(this.menu_importBible_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(182, 6);
            // 
            // menu_reindexDatabase
            // 
            this.menu_reindexDatabase.Image = ResourcesManager.RefreshDBIcon;
            this.menu_reindexDatabase.Name = "menu_reindexDatabase";
            this.menu_reindexDatabase.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.menu_reindexDatabase.Size = new System.Drawing.Size(185, 22);
            this.menu_reindexDatabase.Text = "Re&index Database";
            this.menu_reindexDatabase.Click += new System.EventHandler(this.reindexToolStripMenuItem_Click);
            // 
            // menu_changeLocation
            // 
            this.menu_changeLocation.Name = "menu_changeLocation";
            this.menu_changeLocation.Size = new System.Drawing.Size(185, 22);
            this.menu_changeLocation.Text = "Change &Location";
            this.menu_changeLocation.Click += new System.EventHandler(this.menu_changeLocation_Click);
            // 
            // menu_Screen
            // 
            this.menu_Screen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_updateResolution,
            this.menu_practiceMode,
            this.toolStripSeparator10,
            this.menu_selectDisplay,
            this.menu_ShowScreen,
            this.toolStripSeparator1,
            this.menu_ToBlack,
            this.menu_showLogo,
            this.menu_showBackground,
            this.menu_ShowWords,
            this.toolStripSeparator7,
            this.applyPreviewToolStripMenuItem});
            this.menu_Screen.Name = "menu_Screen";
            this.menu_Screen.Size = new System.Drawing.Size(54, 20);
            this.menu_Screen.Text = "&Screen";
            // 
            // menu_updateResolution
            // 
            this.menu_updateResolution.Name = "menu_updateResolution";
            this.menu_updateResolution.Size = new System.Drawing.Size(214, 22);
            this.menu_updateResolution.Text = "&Update Resolution";
            this.menu_updateResolution.Click += new System.EventHandler(this.menu_updateResolution_Click);
            // 
            // menu_practiceMode
            // 
            this.menu_practiceMode.Name = "menu_practiceMode";
            this.menu_practiceMode.Size = new System.Drawing.Size(214, 22);
            this.menu_practiceMode.Text = "Practice Mode";
            this.menu_practiceMode.Click += new System.EventHandler(this.menu_practiceMode_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(211, 6);
            // 
            // menu_selectDisplay
            // 
            this.menu_selectDisplay.Name = "menu_selectDisplay";
            this.menu_selectDisplay.Size = new System.Drawing.Size(214, 22);
            this.menu_selectDisplay.Text = "Select Display";
            // 
            // menu_ShowScreen
            // 
            this.menu_ShowScreen.Image = ResourcesManager.ToggleScreenIcon;
            this.menu_ShowScreen.Name = "menu_ShowScreen";
            this.menu_ShowScreen.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.menu_ShowScreen.Size = new System.Drawing.Size(214, 22);
            this.menu_ShowScreen.Text = "&Toggle Display";
            this.menu_ShowScreen.Click += new System.EventHandler(this.menu_ShowScreen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // menu_ToBlack
            // 
            this.menu_ToBlack.Image = ResourcesManager.BlackScreenIcon;
            this.menu_ToBlack.Name = "menu_ToBlack";
            this.menu_ToBlack.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.menu_ToBlack.Size = new System.Drawing.Size(214, 22);
            this.menu_ToBlack.Text = "To &Black";
            this.menu_ToBlack.Click += new System.EventHandler(this.menu_ToBlack_Click);
            // 
            // menu_showLogo
            // 
            this.menu_showLogo.Image = ResourcesManager.ToLogoIcon;
            this.menu_showLogo.Name = "menu_showLogo";
            this.menu_showLogo.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.menu_showLogo.Size = new System.Drawing.Size(214, 22);
            this.menu_showLogo.Text = "To Logo";
            this.menu_showLogo.Click += new System.EventHandler(this.menu_toLogo_Click);
            // 
            // menu_showBackground
            // 
            this.menu_showBackground.Image = ResourcesManager.ToBackgroundIcon;
            this.menu_showBackground.Name = "menu_showBackground";
            this.menu_showBackground.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.menu_showBackground.Size = new System.Drawing.Size(214, 22);
            this.menu_showBackground.Text = "To Background";
            this.menu_showBackground.Click += new System.EventHandler(this.menu_showBackground_Click);
            // 
            // menu_ShowWords
            // 
            this.menu_ShowWords.Image = ResourcesManager.ShowWordsIcon;
            this.menu_ShowWords.Name = "menu_ShowWords";
            this.menu_ShowWords.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.menu_ShowWords.Size = new System.Drawing.Size(214, 22);
            this.menu_ShowWords.Text = "Show &Content";
            this.menu_ShowWords.Click += new System.EventHandler(this.menu_ShowWords_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(211, 6);
            // 
            // applyPreviewToolStripMenuItem
            // 
            this.applyPreviewToolStripMenuItem.Image = ResourcesManager.ApplyPreviewIcon;
            this.applyPreviewToolStripMenuItem.Name = "applyPreviewToolStripMenuItem";
            this.applyPreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Back)));
            this.applyPreviewToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.applyPreviewToolStripMenuItem.Text = "Apply &Preview";
            this.applyPreviewToolStripMenuItem.Click += new System.EventHandler(this.MovePreviewToLiveCaller);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_CheckForUpdates,
            this.menu_register,
            this.toolStripSeparator9,
            this.menu_gettingStarted,
            this.toolStripMenuItem4,
            this.menu_facebook,
            this.menu_twitter,
            this.menu_youTube,
            this.toolStripSeparator12,
            this.menu_About});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // menu_CheckForUpdates
            // 
            this.menu_CheckForUpdates.Enabled = false;
            this.menu_CheckForUpdates.Name = "menu_CheckForUpdates";
            this.menu_CheckForUpdates.Size = new System.Drawing.Size(171, 22);
            this.menu_CheckForUpdates.Text = "Check for &Updates";
            this.menu_CheckForUpdates.Click += new System.EventHandler(this.menu_CheckForUpdates_Click);
            // 
            // menu_register
            // 
            this.menu_register.Name = "menu_register";
            this.menu_register.Size = new System.Drawing.Size(171, 22);
            this.menu_register.Text = "&Register";
            this.menu_register.Click += new System.EventHandler(this.menu_register_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(168, 6);
            // 
            // menu_gettingStarted
            // 
            this.menu_gettingStarted.Name = "menu_gettingStarted";
            this.menu_gettingStarted.Size = new System.Drawing.Size(171, 22);
            this.menu_gettingStarted.Text = "Getting Started";
            this.menu_gettingStarted.Click += new System.EventHandler(this.menu_gettingStarted_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(168, 6);
            // 
            // menu_facebook
            // 
            this.menu_facebook.Name = "menu_facebook";
            this.menu_facebook.Size = new System.Drawing.Size(171, 22);
            this.menu_facebook.Text = "Facebook";
            this.menu_facebook.Click += new System.EventHandler(this.menu_facebook_Click);
            // 
            // menu_twitter
            // 
            this.menu_twitter.Name = "menu_twitter";
            this.menu_twitter.Size = new System.Drawing.Size(171, 22);
            this.menu_twitter.Text = "Twitter";
            this.menu_twitter.Click += new System.EventHandler(this.menu_twitter_Click);
            // 
            // menu_youTube
            // 
            this.menu_youTube.Name = "menu_youTube";
            this.menu_youTube.Size = new System.Drawing.Size(171, 22);
            this.menu_youTube.Text = "YouTube";
            this.menu_youTube.Click += new System.EventHandler(this.menu_youTube_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(168, 6);
            // 
            // menu_About
            // 
            this.menu_About.Name = "menu_About";
            this.menu_About.Size = new System.Drawing.Size(171, 22);
            this.menu_About.Text = "&About";
            this.menu_About.Click += new System.EventHandler(this.menu_About_Click);
            // 
            // menu_serviceListItems
            // 
            this.menu_serviceListItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_serviceNext,
            this.menu_servicePrevious,
            this.toolStripSeparator13,
            this.menu_searchShortcut,
            this.menu_editServiceItem});
            this.menu_serviceListItems.Name = "menu_serviceListItems";
            this.menu_serviceListItems.Size = new System.Drawing.Size(69, 20);
            this.menu_serviceListItems.Text = "Shortcuts";
            this.menu_serviceListItems.Visible = false;
            // 
            // menu_serviceNext
            // 
            this.menu_serviceNext.Name = "menu_serviceNext";
            this.menu_serviceNext.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.RButton)));
            this.menu_serviceNext.Size = new System.Drawing.Size(243, 22);
            this.menu_serviceNext.Text = "Select Next Item";
            this.menu_serviceNext.Click += new System.EventHandler(this.menu_serviceNext_Click);
            // 
            // menu_servicePrevious
            // 
            this.menu_servicePrevious.Name = "menu_servicePrevious";
            this.menu_servicePrevious.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.LButton)));
            this.menu_servicePrevious.Size = new System.Drawing.Size(243, 22);
            this.menu_servicePrevious.Text = "Select Previous Item";
            this.menu_servicePrevious.Click += new System.EventHandler(this.menu_servicePrevious_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(240, 6);
            // 
            // menu_searchShortcut
            // 
            this.menu_searchShortcut.Name = "menu_searchShortcut";
            this.menu_searchShortcut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.menu_searchShortcut.Size = new System.Drawing.Size(243, 22);
            this.menu_searchShortcut.Text = "Search Shortcut";
            this.menu_searchShortcut.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // menu_editServiceItem
            // 
            this.menu_editServiceItem.Name = "menu_editServiceItem";
            this.menu_editServiceItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.menu_editServiceItem.Size = new System.Drawing.Size(243, 22);
            this.menu_editServiceItem.Text = "Edit Selected Item";
            this.menu_editServiceItem.Click += new System.EventHandler(this.menu_editSelectedItem_Click);
            // 
            // menu_toggleScreen2
            // 
            this.menu_toggleScreen2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menu_toggleScreen2.CheckOnClick = true;
            this.menu_toggleScreen2.Image = ResourcesManager.ToggleScreenIcon;
            this.menu_toggleScreen2.Name = "menu_toggleScreen2";
            this.menu_toggleScreen2.Size = new System.Drawing.Size(128, 20);
            this.menu_toggleScreen2.Text = "Show Display (F7)";
            this.menu_toggleScreen2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.menu_toggleScreen2.Click += new System.EventHandler(this.menu_ShowScreen_Click);
            // 
            // menu_extendedDisplays
            // 
            this.menu_extendedDisplays.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menu_extendedDisplays.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.menu_connectRemoteDisplay,
            this.menu_showStageDisplay});
            this.menu_extendedDisplays.Name = "menu_extendedDisplays";
            this.menu_extendedDisplays.Size = new System.Drawing.Size(113, 20);
            this.menu_extendedDisplays.Text = "Extended Displays";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(215, 6);
            // 
            // menu_connectRemoteDisplay
            // 
            this.menu_connectRemoteDisplay.Name = "menu_connectRemoteDisplay";
            this.menu_connectRemoteDisplay.Size = new System.Drawing.Size(218, 22);
            this.menu_connectRemoteDisplay.Text = "Connect to Remote Display";
            this.menu_connectRemoteDisplay.Click += new System.EventHandler(this.menu_connectRemoteDisplay_Click);
            // 
            // menu_showStageDisplay
            // 
            this.menu_showStageDisplay.Name = "menu_showStageDisplay";
            this.menu_showStageDisplay.Size = new System.Drawing.Size(218, 22);
            this.menu_showStageDisplay.Text = "Show Stage Display";
            this.menu_showStageDisplay.Click += new System.EventHandler(this.menu_showStageDisplay_Click);
            // 
            // menu_reportErrors
            // 
            this.menu_reportErrors.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menu_reportErrors.CheckOnClick = true;
            this.menu_reportErrors.Image = ResourcesManager.PointerTopRed;
            this.menu_reportErrors.Name = "menu_reportErrors";
            this.menu_reportErrors.Size = new System.Drawing.Size(103, 20);
            this.menu_reportErrors.Text = "Report Errors";
            this.menu_reportErrors.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.menu_reportErrors.Visible = false;
            this.menu_reportErrors.Click += new System.EventHandler(this.menu_reportErrors_Click);
            // 
            // WholeWindow_Panel
            // 
            this.WholeWindow_Panel.Controls.Add(this.splitContainer1);
            this.WholeWindow_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WholeWindow_Panel.Location = new System.Drawing.Point(0, 24);
            this.WholeWindow_Panel.Name = "WholeWindow_Panel";
            this.WholeWindow_Panel.Size = new System.Drawing.Size(934, 597);
            this.WholeWindow_Panel.TabIndex = 11;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.Panel_LeftColumn);
            this.splitContainer1.Panel1MinSize = 250;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.splitContainer1.Panel2MinSize = 570;
            this.splitContainer1.Size = new System.Drawing.Size(934, 597);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 10;
            this.splitContainer1.TabStop = false;
            this.splitContainer1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_MouseUp);
            // 
            // Panel_LeftColumn
            // 
            this.Panel_LeftColumn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel_LeftColumn.Controls.Add(this.splitContainer3);
            this.Panel_LeftColumn.Controls.Add(this.tabCtl_AddItems);
            this.Panel_LeftColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_LeftColumn.Location = new System.Drawing.Point(0, 0);
            this.Panel_LeftColumn.Name = "Panel_LeftColumn";
            this.Panel_LeftColumn.Size = new System.Drawing.Size(250, 597);
            this.Panel_LeftColumn.TabIndex = 9;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 108);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.Panel_ServiceList);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.grpBx_styleEdit);
            this.splitContainer3.Panel2MinSize = 18;
            this.splitContainer3.Size = new System.Drawing.Size(246, 485);
            this.splitContainer3.SplitterDistance = 327;
            this.splitContainer3.TabIndex = 2;
            this.splitContainer3.TabStop = false;
            // 
            // Panel_ServiceList
            // 
            this.Panel_ServiceList.Controls.Add(this.grpBx_serviceList);
            this.Panel_ServiceList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_ServiceList.Location = new System.Drawing.Point(0, 0);
            this.Panel_ServiceList.Name = "Panel_ServiceList";
            this.Panel_ServiceList.Size = new System.Drawing.Size(246, 327);
            this.Panel_ServiceList.TabIndex = 1;
            // 
            // grpBx_serviceList
            // 
            this.grpBx_serviceList.Controls.Add(this.serviceListBox);
            this.grpBx_serviceList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_serviceList.Location = new System.Drawing.Point(0, 0);
            this.grpBx_serviceList.Name = "grpBx_serviceList";
            this.grpBx_serviceList.Size = new System.Drawing.Size(246, 327);
            this.grpBx_serviceList.TabIndex = 5;
            this.grpBx_serviceList.TabStop = false;
            this.grpBx_serviceList.Text = "Service List";
            // 
            // grpBx_styleEdit
            // 
            this.grpBx_styleEdit.Controls.Add(this.btn_styleCollapse);
            this.grpBx_styleEdit.Controls.Add(this.tabs_transitionEditor);
            this.grpBx_styleEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_styleEdit.Location = new System.Drawing.Point(0, 0);
            this.grpBx_styleEdit.Name = "grpBx_styleEdit";
            this.grpBx_styleEdit.Size = new System.Drawing.Size(246, 154);
            this.grpBx_styleEdit.TabIndex = 0;
            this.grpBx_styleEdit.TabStop = false;
            this.grpBx_styleEdit.Text = "Transition Editor";
            // 
            // btn_styleCollapse
            // 
            this.btn_styleCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_styleCollapse.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.btn_styleCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_styleCollapse.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_styleCollapse.Image = ResourcesManager.ArrowDown;
            this.btn_styleCollapse.Location = new System.Drawing.Point(207, 0);
            this.btn_styleCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.btn_styleCollapse.Name = "btn_styleCollapse";
            this.btn_styleCollapse.Size = new System.Drawing.Size(28, 18);
            this.btn_styleCollapse.TabIndex = 1;
            this.btn_styleCollapse.TabStop = false;
            this.btn_styleCollapse.UseVisualStyleBackColor = true;
            this.btn_styleCollapse.Click += new System.EventHandler(this.btn_styleCollapse_Click);
            // 
            // tabs_transitionEditor
            // 
            this.tabs_transitionEditor.Controls.Add(this.tab_styleTransition);
            this.tabs_transitionEditor.Controls.Add(this.tab_styleTransitionAdvanced);
            this.tabs_transitionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs_transitionEditor.Location = new System.Drawing.Point(3, 16);
            this.tabs_transitionEditor.Name = "tabs_transitionEditor";
            this.tabs_transitionEditor.SelectedIndex = 0;
            this.tabs_transitionEditor.Size = new System.Drawing.Size(240, 135);
            this.tabs_transitionEditor.TabIndex = 2;
            this.tabs_transitionEditor.TabStop = false;
            // 
            // tab_styleTransition
            // 
            this.tab_styleTransition.BackColor = System.Drawing.SystemColors.Control;
            this.tab_styleTransition.Controls.Add(this.basicTransitionEditor);
            this.tab_styleTransition.Location = new System.Drawing.Point(4, 22);
            this.tab_styleTransition.Name = "tab_styleTransition";
            this.tab_styleTransition.Size = new System.Drawing.Size(232, 109);
            this.tab_styleTransition.TabIndex = 2;
            this.tab_styleTransition.Text = "Basic";
            // 
            // tab_styleTransitionAdvanced
            // 
            this.tab_styleTransitionAdvanced.Controls.Add(this.advancedTransitionEditor);
            this.tab_styleTransitionAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tab_styleTransitionAdvanced.Name = "tab_styleTransitionAdvanced";
            this.tab_styleTransitionAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tab_styleTransitionAdvanced.Size = new System.Drawing.Size(232, 109);
            this.tab_styleTransitionAdvanced.TabIndex = 1;
            this.tab_styleTransitionAdvanced.Text = "Advanced";
            // 
            // tabCtl_AddItems
            // 
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_SearchSong);
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_BibleVerse);
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_Note);
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_Images);
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_Video);
            this.tabCtl_AddItems.Controls.Add(this.tabAddItem_Powerpoint);
            this.tabCtl_AddItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabCtl_AddItems.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabCtl_AddItems.ImageList = this.serviceItemTypeImages;
            this.tabCtl_AddItems.ItemSize = new System.Drawing.Size(39, 19);
            this.tabCtl_AddItems.Location = new System.Drawing.Point(0, 0);
            this.tabCtl_AddItems.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtl_AddItems.Multiline = true;
            this.tabCtl_AddItems.Name = "tabCtl_AddItems";
            this.tabCtl_AddItems.Padding = new System.Drawing.Point(14, 3);
            this.tabCtl_AddItems.SelectedIndex = 0;
            this.tabCtl_AddItems.ShowToolTips = true;
            this.tabCtl_AddItems.Size = new System.Drawing.Size(246, 108);
            this.tabCtl_AddItems.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtl_AddItems.TabIndex = 1;
            this.tabCtl_AddItems.TabStop = false;
            this.tabCtl_AddItems.SelectedIndexChanged += new System.EventHandler(this.tabCtl_AddItems_SelectedIndexChanged);
            this.tabCtl_AddItems.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtl_AddItems_Selecting);
            // 
            // tabAddItem_SearchSong
            // 
            this.tabAddItem_SearchSong.Controls.Add(this.searchBox1);
            this.tabAddItem_SearchSong.Controls.Add(this.lbl_searchSongs);
            this.tabAddItem_SearchSong.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_SearchSong.Name = "tabAddItem_SearchSong";
            this.tabAddItem_SearchSong.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_SearchSong.TabIndex = 0;
            this.tabAddItem_SearchSong.Text = "Song";
            this.tabAddItem_SearchSong.ToolTipText = "Song";
            this.tabAddItem_SearchSong.Resize += new System.EventHandler(this.tabAddItem_SearchSong_Resize);
            // 
            // lbl_searchSongs
            // 
            this.lbl_searchSongs.AutoSize = true;
            this.lbl_searchSongs.Location = new System.Drawing.Point(3, 4);
            this.lbl_searchSongs.Name = "lbl_searchSongs";
            this.lbl_searchSongs.Size = new System.Drawing.Size(77, 13);
            this.lbl_searchSongs.TabIndex = 0;
            this.lbl_searchSongs.Text = "Search Songs:";
            // 
            // tabAddItem_BibleVerse
            // 
            this.tabAddItem_BibleVerse.Controls.Add(this.bibleSelector2);
            this.tabAddItem_BibleVerse.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_BibleVerse.Name = "tabAddItem_BibleVerse";
            this.tabAddItem_BibleVerse.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_BibleVerse.TabIndex = 1;
            this.tabAddItem_BibleVerse.Text = "Bible";
            // 
            // bibleSelector2
            // 
            this.bibleSelector2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bibleSelector2.Location = new System.Drawing.Point(0, 0);
            this.bibleSelector2.Name = "bibleSelector2";
            this.bibleSelector2.Size = new System.Drawing.Size(238, 81);
            this.bibleSelector2.TabIndex = 0;
            this.bibleSelector2.TabStop = false;
            // 
            // tabAddItem_Note
            // 
            this.tabAddItem_Note.BackColor = System.Drawing.Color.Transparent;
            this.tabAddItem_Note.Controls.Add(this.addNoteBox1);
            this.tabAddItem_Note.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_Note.Name = "tabAddItem_Note";
            this.tabAddItem_Note.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_Note.TabIndex = 3;
            this.tabAddItem_Note.Text = "Note";
            // 
            // addNoteBox1
            // 
            this.addNoteBox1.BackColor = System.Drawing.SystemColors.Control;
            this.addNoteBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addNoteBox1.Location = new System.Drawing.Point(0, 0);
            this.addNoteBox1.Name = "addNoteBox1";
            this.addNoteBox1.Size = new System.Drawing.Size(238, 81);
            this.addNoteBox1.TabIndex = 0;
            this.addNoteBox1.TabStop = false;
            this.addNoteBox1.NoteAdded += new DrareRa.DataStructures.ItemEventHandler(this.onItemAdded);
            // 
            // tabAddItem_Images
            // 
            this.tabAddItem_Images.BackColor = System.Drawing.Color.Transparent;
            this.tabAddItem_Images.Controls.Add(this.addImageBox1);
            this.tabAddItem_Images.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_Images.Margin = new System.Windows.Forms.Padding(0);
            this.tabAddItem_Images.Name = "tabAddItem_Images";
            this.tabAddItem_Images.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_Images.TabIndex = 4;
            this.tabAddItem_Images.Text = "Images";
            // 
            // addImageBox1
            // 
            this.addImageBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addImageBox1.Location = new System.Drawing.Point(0, 0);
            this.addImageBox1.Margin = new System.Windows.Forms.Padding(0);
            this.addImageBox1.Name = "addImageBox1";
            this.addImageBox1.SetOrder = DrareRa.DataStructures.ImageSetOrder.Shuffle;
            this.addImageBox1.Size = new System.Drawing.Size(238, 81);
            this.addImageBox1.TabIndex = 0;
            this.addImageBox1.TabStop = false;
            this.addImageBox1.ImageSetSelected += new DrareRa.DataStructures.ItemEventHandler(this.onItemAdded);
            // 
            // tabAddItem_Video
            // 
            this.tabAddItem_Video.Controls.Add(this.addVideoBox1);
            this.tabAddItem_Video.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_Video.Name = "tabAddItem_Video";
            this.tabAddItem_Video.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_Video.TabIndex = 4;
            this.tabAddItem_Video.Text = "Video";
            // 
            // addVideoBox1
            // 
            this.addVideoBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addVideoBox1.Location = new System.Drawing.Point(0, 0);
            this.addVideoBox1.Name = "addVideoBox1";
            this.addVideoBox1.Size = new System.Drawing.Size(238, 81);
            this.addVideoBox1.TabIndex = 0;
            this.addVideoBox1.TabStop = false;
            this.addVideoBox1.VideoAdded += new DrareRa.DataStructures.ItemEventHandler(this.onItemAdded);
            // 
            // tabAddItem_Powerpoint
            // 
            this.tabAddItem_Powerpoint.Controls.Add(this.addSlidesBox1);
            this.tabAddItem_Powerpoint.Location = new System.Drawing.Point(4, 23);
            this.tabAddItem_Powerpoint.Name = "tabAddItem_Powerpoint";
            this.tabAddItem_Powerpoint.Size = new System.Drawing.Size(238, 81);
            this.tabAddItem_Powerpoint.TabIndex = 5;
            this.tabAddItem_Powerpoint.Text = "Slides";
            // 
            // addSlidesBox1
            // 
            this.addSlidesBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addSlidesBox1.Location = new System.Drawing.Point(0, 0);
            this.addSlidesBox1.Name = "addSlidesBox1";
            this.addSlidesBox1.Size = new System.Drawing.Size(238, 81);
            this.addSlidesBox1.TabIndex = 0;
            this.addSlidesBox1.TabStop = false;
            this.addSlidesBox1.SlidesAdded += new DrareRa.DataStructures.ItemEventHandler(this.onItemAdded);
            // 
            // serviceItemTypeImages
            // 
            this.serviceItemTypeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.serviceItemTypeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.serviceItemTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.Panel_CenterColumn);
            this.splitContainer2.Panel1MinSize = 370;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.Panel_RightColumn);
            this.splitContainer2.Panel2MinSize = 200;
            this.splitContainer2.Size = new System.Drawing.Size(680, 597);
            this.splitContainer2.SplitterDistance = 370;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.TabStop = false;
            this.splitContainer2.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer2_SplitterMoving);
            this.splitContainer2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer2_MouseUp);
            // 
            // Panel_CenterColumn
            // 
            this.Panel_CenterColumn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel_CenterColumn.Controls.Add(this.splitVertStyling);
            this.Panel_CenterColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_CenterColumn.Location = new System.Drawing.Point(0, 0);
            this.Panel_CenterColumn.Name = "Panel_CenterColumn";
            this.Panel_CenterColumn.Size = new System.Drawing.Size(370, 597);
            this.Panel_CenterColumn.TabIndex = 1;
            this.Panel_CenterColumn.Resize += new System.EventHandler(this.Panel_CenterColumn_Resize);
            // 
            // splitVertStyling
            // 
            this.splitVertStyling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitVertStyling.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitVertStyling.IsSplitterFixed = true;
            this.splitVertStyling.Location = new System.Drawing.Point(0, 0);
            this.splitVertStyling.Name = "splitVertStyling";
            this.splitVertStyling.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitVertStyling.Panel1
            // 
            this.splitVertStyling.Panel1.Controls.Add(this.tabCtrl_displayArea);
            // 
            // splitVertStyling.Panel2
            // 
            this.splitVertStyling.Panel2.Controls.Add(this.btnChangeStyle);
            this.splitVertStyling.Panel2.Controls.Add(this.tabCtrl_format);
            this.splitVertStyling.Panel2MinSize = 150;
            this.splitVertStyling.Size = new System.Drawing.Size(366, 593);
            this.splitVertStyling.SplitterDistance = 442;
            this.splitVertStyling.SplitterWidth = 1;
            this.splitVertStyling.TabIndex = 5;
            this.splitVertStyling.TabStop = false;
            // 
            // tabCtrl_displayArea
            // 
            this.tabCtrl_displayArea.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_song);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_bible);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_note);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_images);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_video);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_videoStream);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_time);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_slides);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_blank);
            this.tabCtrl_displayArea.Controls.Add(this.tabDisplay_notExists);
            this.tabCtrl_displayArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl_displayArea.ItemSize = new System.Drawing.Size(48, 21);
            this.tabCtrl_displayArea.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl_displayArea.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl_displayArea.Name = "tabCtrl_displayArea";
            this.tabCtrl_displayArea.SelectedIndex = 0;
            this.tabCtrl_displayArea.Size = new System.Drawing.Size(366, 442);
            this.tabCtrl_displayArea.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtrl_displayArea.TabIndex = 4;
            this.tabCtrl_displayArea.TabStop = false;
            this.tabCtrl_displayArea.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_displayArea_SelectedIndexChanged);
            // 
            // tabDisplay_song
            // 
            this.tabDisplay_song.Controls.Add(this.grpBx_SongDisplay);
            this.tabDisplay_song.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_song.Name = "tabDisplay_song";
            this.tabDisplay_song.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_song.TabIndex = 0;
            this.tabDisplay_song.Text = "Song";
            this.tabDisplay_song.UseVisualStyleBackColor = true;
            // 
            // grpBx_SongDisplay
            // 
            this.grpBx_SongDisplay.Controls.Add(this.lyricsList1);
            this.grpBx_SongDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_SongDisplay.Location = new System.Drawing.Point(0, 0);
            this.grpBx_SongDisplay.Margin = new System.Windows.Forms.Padding(0);
            this.grpBx_SongDisplay.Name = "grpBx_SongDisplay";
            this.grpBx_SongDisplay.Size = new System.Drawing.Size(358, 413);
            this.grpBx_SongDisplay.TabIndex = 6;
            this.grpBx_SongDisplay.TabStop = false;
            this.grpBx_SongDisplay.Text = "Song To Display";
            // 
            // lyricsList1
            // 
            this.lyricsList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyricsList1.Location = new System.Drawing.Point(3, 16);
            this.lyricsList1.Name = "lyricsList1";
            this.lyricsList1.NamesInCaps = false;
            this.lyricsList1.ShowChorusName = false;
            this.lyricsList1.ShowVerseName = false;
            this.lyricsList1.ShowVerseNumbers = false;
            this.lyricsList1.Size = new System.Drawing.Size(352, 394);
            this.lyricsList1.SongToDisplay = null;
            this.lyricsList1.TabIndex = 0;
            this.lyricsList1.TabStop = false;
            this.lyricsList1.itemChosenChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            // 
            // tabDisplay_bible
            // 
            this.tabDisplay_bible.Controls.Add(this.grpBx_BibleDisplay);
            this.tabDisplay_bible.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_bible.Name = "tabDisplay_bible";
            this.tabDisplay_bible.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_bible.TabIndex = 1;
            this.tabDisplay_bible.Text = "Bible";
            this.tabDisplay_bible.UseVisualStyleBackColor = true;
            // 
            // grpBx_BibleDisplay
            // 
            this.grpBx_BibleDisplay.Controls.Add(this.bibleVerseDisplay1);
            this.grpBx_BibleDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_BibleDisplay.Location = new System.Drawing.Point(0, 0);
            this.grpBx_BibleDisplay.Name = "grpBx_BibleDisplay";
            this.grpBx_BibleDisplay.Size = new System.Drawing.Size(358, 413);
            this.grpBx_BibleDisplay.TabIndex = 2;
            this.grpBx_BibleDisplay.TabStop = false;
            this.grpBx_BibleDisplay.Text = "Bible Passage to Display";
            // 
            // bibleVerseDisplay1
            // 
            this.bibleVerseDisplay1.DefaultSelectionNum = 3;
            this.bibleVerseDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bibleVerseDisplay1.Location = new System.Drawing.Point(3, 16);
            this.bibleVerseDisplay1.Name = "bibleVerseDisplay1";
            this.bibleVerseDisplay1.Size = new System.Drawing.Size(352, 394);
            this.bibleVerseDisplay1.TabIndex = 1;
            this.bibleVerseDisplay1.TabStop = false;
            this.bibleVerseDisplay1.itemChosenChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            // 
            // tabDisplay_note
            // 
            this.tabDisplay_note.Controls.Add(this.grpBx_NoteDisplay);
            this.tabDisplay_note.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_note.Name = "tabDisplay_note";
            this.tabDisplay_note.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_note.TabIndex = 2;
            this.tabDisplay_note.Text = "Note";
            this.tabDisplay_note.UseVisualStyleBackColor = true;
            // 
            // grpBx_NoteDisplay
            // 
            this.grpBx_NoteDisplay.Controls.Add(this.quickNoteDisplay1);
            this.grpBx_NoteDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_NoteDisplay.Location = new System.Drawing.Point(0, 0);
            this.grpBx_NoteDisplay.Name = "grpBx_NoteDisplay";
            this.grpBx_NoteDisplay.Size = new System.Drawing.Size(358, 413);
            this.grpBx_NoteDisplay.TabIndex = 3;
            this.grpBx_NoteDisplay.TabStop = false;
            this.grpBx_NoteDisplay.Text = "Note to Display";
            // 
            // tabDisplay_images
            // 
            this.tabDisplay_images.Controls.Add(this.grpBx_displayImages);
            this.tabDisplay_images.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_images.Name = "tabDisplay_images";
            this.tabDisplay_images.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_images.TabIndex = 5;
            this.tabDisplay_images.Text = "Images";
            this.tabDisplay_images.UseVisualStyleBackColor = true;
            // 
            // grpBx_displayImages
            // 
            this.grpBx_displayImages.Controls.Add(this.imagesDisplayList1);
            this.grpBx_displayImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_displayImages.Location = new System.Drawing.Point(0, 0);
            this.grpBx_displayImages.Name = "grpBx_displayImages";
            this.grpBx_displayImages.Size = new System.Drawing.Size(358, 413);
            this.grpBx_displayImages.TabIndex = 0;
            this.grpBx_displayImages.TabStop = false;
            this.grpBx_displayImages.Text = "Images to Display";
            // 
            // tabDisplay_video
            // 
            this.tabDisplay_video.Controls.Add(this.grpBx_videoDisplay);
            this.tabDisplay_video.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_video.Name = "tabDisplay_video";
            this.tabDisplay_video.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_video.TabIndex = 3;
            this.tabDisplay_video.Text = "Video";
            this.tabDisplay_video.UseVisualStyleBackColor = true;
            // 
            // grpBx_videoDisplay
            // 
            this.grpBx_videoDisplay.Controls.Add(this.videoControls);
            this.grpBx_videoDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_videoDisplay.Location = new System.Drawing.Point(0, 0);
            this.grpBx_videoDisplay.Name = "grpBx_videoDisplay";
            this.grpBx_videoDisplay.Size = new System.Drawing.Size(358, 413);
            this.grpBx_videoDisplay.TabIndex = 4;
            this.grpBx_videoDisplay.TabStop = false;
            this.grpBx_videoDisplay.Text = "Video Controls";
            // 
            // tabDisplay_videoStream
            // 
            this.tabDisplay_videoStream.Controls.Add(this.videoStreamDisplay);
            this.tabDisplay_videoStream.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_videoStream.Name = "tabDisplay_videoStream";
            this.tabDisplay_videoStream.Padding = new System.Windows.Forms.Padding(3);
            this.tabDisplay_videoStream.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_videoStream.TabIndex = 8;
            this.tabDisplay_videoStream.Text = "Stream";
            this.tabDisplay_videoStream.UseVisualStyleBackColor = true;
            // 
            // tabDisplay_time
            // 
            this.tabDisplay_time.Controls.Add(this.grpBx_displayTime);
            this.tabDisplay_time.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_time.Name = "tabDisplay_time";
            this.tabDisplay_time.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_time.TabIndex = 7;
            this.tabDisplay_time.Text = "Time";
            this.tabDisplay_time.UseVisualStyleBackColor = true;
            // 
            // grpBx_displayTime
            // 
            this.grpBx_displayTime.Controls.Add(this.timeDisplay1);
            this.grpBx_displayTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_displayTime.Location = new System.Drawing.Point(0, 0);
            this.grpBx_displayTime.Name = "grpBx_displayTime";
            this.grpBx_displayTime.Size = new System.Drawing.Size(358, 413);
            this.grpBx_displayTime.TabIndex = 5;
            this.grpBx_displayTime.TabStop = false;
            this.grpBx_displayTime.Text = "Timer Controls";
            // 
            // tabDisplay_slides
            // 
            this.tabDisplay_slides.Controls.Add(this.grpBx_displaySlides);
            this.tabDisplay_slides.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_slides.Name = "tabDisplay_slides";
            this.tabDisplay_slides.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_slides.TabIndex = 7;
            this.tabDisplay_slides.Text = "Time";
            this.tabDisplay_slides.UseVisualStyleBackColor = true;
            // 
            // grpBx_displaySlides
            // 
            this.grpBx_displaySlides.Controls.Add(this.slidesDisplay1);
            this.grpBx_displaySlides.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_displaySlides.Location = new System.Drawing.Point(0, 0);
            this.grpBx_displaySlides.Name = "grpBx_displaySlides";
            this.grpBx_displaySlides.Size = new System.Drawing.Size(358, 413);
            this.grpBx_displaySlides.TabIndex = 5;
            this.grpBx_displaySlides.TabStop = false;
            this.grpBx_displaySlides.Text = "Slides Controls";
            // 
            // slidesDisplay1
            // 
            this.slidesDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slidesDisplay1.Location = new System.Drawing.Point(3, 16);
            this.slidesDisplay1.Name = "slidesDisplay1";
            this.slidesDisplay1.Size = new System.Drawing.Size(352, 394);
            this.slidesDisplay1.TabIndex = 0;
            this.slidesDisplay1.ItemChosenChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            this.slidesDisplay1.PreviewApplyTriggered += new System.Action(this.onPreviewApplyTriggered);
            // 
            // tabDisplay_blank
            // 
            this.tabDisplay_blank.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_blank.Name = "tabDisplay_blank";
            this.tabDisplay_blank.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_blank.TabIndex = 4;
            this.tabDisplay_blank.Text = "Blank";
            this.tabDisplay_blank.UseVisualStyleBackColor = true;
            // 
            // tabDisplay_notExists
            // 
            this.tabDisplay_notExists.Controls.Add(this.label1);
            this.tabDisplay_notExists.Location = new System.Drawing.Point(4, 25);
            this.tabDisplay_notExists.Name = "tabDisplay_notExists";
            this.tabDisplay_notExists.Padding = new System.Windows.Forms.Padding(3);
            this.tabDisplay_notExists.Size = new System.Drawing.Size(358, 413);
            this.tabDisplay_notExists.TabIndex = 6;
            this.tabDisplay_notExists.Text = "NotExists";
            this.tabDisplay_notExists.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(110, 182);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "This item could not be found";
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeStyle.AutoSize = true;
            this.btnChangeStyle.BackColor = System.Drawing.Color.Transparent;
            this.btnChangeStyle.FlatAppearance.BorderSize = 0;
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeStyle.Image = ResourcesManager.ArrowDown;
            this.btnChangeStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChangeStyle.Location = new System.Drawing.Point(271, -3);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(93, 23);
            this.btnChangeStyle.TabIndex = 9;
            this.btnChangeStyle.Text = "Apply / Save";
            this.btnChangeStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // tabCtrl_format
            // 
            this.tabCtrl_format.Controls.Add(this.tab_formatForeground);
            this.tabCtrl_format.Controls.Add(this.tab_formatBackground);
            this.tabCtrl_format.Controls.Add(this.tab_formatAdvanced);
            this.tabCtrl_format.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl_format.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl_format.Name = "tabCtrl_format";
            this.tabCtrl_format.SelectedIndex = 0;
            this.tabCtrl_format.Size = new System.Drawing.Size(366, 150);
            this.tabCtrl_format.TabIndex = 1;
            // 
            // tab_formatForeground
            // 
            this.tab_formatForeground.Controls.Add(this.tabCtrl_FormatFore);
            this.tab_formatForeground.Controls.Add(this.marginSettings_foreStyle);
            this.tab_formatForeground.Location = new System.Drawing.Point(4, 22);
            this.tab_formatForeground.Margin = new System.Windows.Forms.Padding(0);
            this.tab_formatForeground.Name = "tab_formatForeground";
            this.tab_formatForeground.Size = new System.Drawing.Size(358, 124);
            this.tab_formatForeground.TabIndex = 0;
            this.tab_formatForeground.Text = "Foreground";
            this.tab_formatForeground.Resize += new System.EventHandler(this.tab_formatForeground_Resize);
            // 
            // tabCtrl_FormatFore
            // 
            this.tabCtrl_FormatFore.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabCtrl_FormatFore.Controls.Add(this.tabFormatFore_text);
            this.tabCtrl_FormatFore.Controls.Add(this.tabFormatFore_media);
            this.tabCtrl_FormatFore.Controls.Add(this.tabFormatFore_blank);
            this.tabCtrl_FormatFore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl_FormatFore.ItemSize = new System.Drawing.Size(50, 21);
            this.tabCtrl_FormatFore.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl_FormatFore.Name = "tabCtrl_FormatFore";
            this.tabCtrl_FormatFore.SelectedIndex = 0;
            this.tabCtrl_FormatFore.Size = new System.Drawing.Size(258, 124);
            this.tabCtrl_FormatFore.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtrl_FormatFore.TabIndex = 0;
            // 
            // tabFormatFore_text
            // 
            this.tabFormatFore_text.Controls.Add(this.textForegroundEditor_text);
            this.tabFormatFore_text.Location = new System.Drawing.Point(4, 25);
            this.tabFormatFore_text.Name = "tabFormatFore_text";
            this.tabFormatFore_text.Padding = new System.Windows.Forms.Padding(3);
            this.tabFormatFore_text.Size = new System.Drawing.Size(250, 95);
            this.tabFormatFore_text.TabIndex = 0;
            this.tabFormatFore_text.Text = "Text";
            this.tabFormatFore_text.UseVisualStyleBackColor = true;
            // 
            // textForegroundEditor_text
            // 
            this.textForegroundEditor_text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textForegroundEditor_text.FontColour = System.Drawing.Color.White;
            this.textForegroundEditor_text.FontSettingsProperty = null;
            this.textForegroundEditor_text.Location = new System.Drawing.Point(3, 3);
            this.textForegroundEditor_text.Margin = new System.Windows.Forms.Padding(0);
            this.textForegroundEditor_text.Name = "textForegroundEditor_text";
            this.textForegroundEditor_text.Size = new System.Drawing.Size(244, 89);
            this.textForegroundEditor_text.TabIndex = 0;
            this.textForegroundEditor_text.styleChanged += new System.EventHandler(this.textForegroundEditor_text_styleChanged);
            // 
            // tabFormatFore_media
            // 
            this.tabFormatFore_media.Controls.Add(this.mediaForegroundEditor);
            this.tabFormatFore_media.Location = new System.Drawing.Point(4, 25);
            this.tabFormatFore_media.Name = "tabFormatFore_media";
            this.tabFormatFore_media.Size = new System.Drawing.Size(250, 95);
            this.tabFormatFore_media.TabIndex = 3;
            this.tabFormatFore_media.Text = "Media";
            this.tabFormatFore_media.UseVisualStyleBackColor = true;
            // 
            // mediaForegroundEditor
            // 
            this.mediaForegroundEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaForegroundEditor.Location = new System.Drawing.Point(0, 0);
            this.mediaForegroundEditor.Name = "mediaForegroundEditor";
            this.mediaForegroundEditor.Size = new System.Drawing.Size(250, 95);
            this.mediaForegroundEditor.TabIndex = 1;
            this.mediaForegroundEditor.styleChanged += new System.EventHandler(this.mediaForegroundEditor_styleChanged);
            // 
            // tabFormatFore_blank
            // 
            this.tabFormatFore_blank.Location = new System.Drawing.Point(4, 25);
            this.tabFormatFore_blank.Name = "tabFormatFore_blank";
            this.tabFormatFore_blank.Size = new System.Drawing.Size(250, 95);
            this.tabFormatFore_blank.TabIndex = 5;
            this.tabFormatFore_blank.Text = "Blank";
            this.tabFormatFore_blank.UseVisualStyleBackColor = true;
            // 
            // marginSettings_foreStyle
            // 
            this.marginSettings_foreStyle.BackColor = System.Drawing.SystemColors.Control;
            this.marginSettings_foreStyle.Dock = System.Windows.Forms.DockStyle.Right;
            this.marginSettings_foreStyle.Location = new System.Drawing.Point(258, 0);
            this.marginSettings_foreStyle.Name = "marginSettings_foreStyle";
            this.marginSettings_foreStyle.Size = new System.Drawing.Size(100, 124);
            this.marginSettings_foreStyle.TabIndex = 1;
            this.marginSettings_foreStyle.MarginsChanged += new System.EventHandler(this.marginSettings_foreStyle_MarginsChanged);
            // 
            // tab_formatBackground
            // 
            this.tab_formatBackground.BackColor = System.Drawing.SystemColors.Control;
            this.tab_formatBackground.Controls.Add(this.panel_background);
            this.tab_formatBackground.Location = new System.Drawing.Point(4, 22);
            this.tab_formatBackground.Name = "tab_formatBackground";
            this.tab_formatBackground.Size = new System.Drawing.Size(358, 124);
            this.tab_formatBackground.TabIndex = 1;
            this.tab_formatBackground.Text = "Background";
            // 
            // panel_background
            // 
            this.panel_background.Controls.Add(this.backgroundEditor_style);
            this.panel_background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_background.Location = new System.Drawing.Point(0, 0);
            this.panel_background.Margin = new System.Windows.Forms.Padding(0);
            this.panel_background.Name = "panel_background";
            this.panel_background.Size = new System.Drawing.Size(358, 124);
            this.panel_background.TabIndex = 1;
            // 
            // backgroundEditor_style
            // 
            this.backgroundEditor_style.DatabaseFolder = ".\\";
            this.backgroundEditor_style.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundEditor_style.Location = new System.Drawing.Point(0, 0);
            this.backgroundEditor_style.Name = "backgroundEditor_style";
            this.backgroundEditor_style.Size = new System.Drawing.Size(358, 124);
            this.backgroundEditor_style.TabIndex = 0;
            this.backgroundEditor_style.styleChanged += new System.EventHandler(this.backgroundEditor_style_styleChanged);
            // 
            // tab_formatAdvanced
            // 
            this.tab_formatAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.tab_formatAdvanced.Controls.Add(this.tabCtrl_styleAdvanced);
            this.tab_formatAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tab_formatAdvanced.Name = "tab_formatAdvanced";
            this.tab_formatAdvanced.Size = new System.Drawing.Size(358, 124);
            this.tab_formatAdvanced.TabIndex = 2;
            this.tab_formatAdvanced.Text = "Advanced";
            // 
            // tabCtrl_styleAdvanced
            // 
            this.tabCtrl_styleAdvanced.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_song);
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_bible);
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_note);
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_image);
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_video);
            this.tabCtrl_styleAdvanced.Controls.Add(this.tabStyleAdvanced_blank);
            this.tabCtrl_styleAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl_styleAdvanced.ItemSize = new System.Drawing.Size(48, 21);
            this.tabCtrl_styleAdvanced.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl_styleAdvanced.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl_styleAdvanced.Name = "tabCtrl_styleAdvanced";
            this.tabCtrl_styleAdvanced.SelectedIndex = 0;
            this.tabCtrl_styleAdvanced.Size = new System.Drawing.Size(358, 124);
            this.tabCtrl_styleAdvanced.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtrl_styleAdvanced.TabIndex = 0;
            // 
            // tabStyleAdvanced_song
            // 
            this.tabStyleAdvanced_song.Controls.Add(this.advancedSongOptions1);
            this.tabStyleAdvanced_song.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_song.Name = "tabStyleAdvanced_song";
            this.tabStyleAdvanced_song.Padding = new System.Windows.Forms.Padding(3);
            this.tabStyleAdvanced_song.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_song.TabIndex = 0;
            this.tabStyleAdvanced_song.Text = "Song";
            // 
            // advancedSongOptions1
            // 
            this.advancedSongOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedSongOptions1.Location = new System.Drawing.Point(3, 3);
            this.advancedSongOptions1.Name = "advancedSongOptions1";
            this.advancedSongOptions1.Size = new System.Drawing.Size(344, 89);
            this.advancedSongOptions1.TabIndex = 0;
            this.advancedSongOptions1.SettingsChanged += new System.EventHandler(this.advancedSongOptions1_SettingsChanged);
            // 
            // tabStyleAdvanced_bible
            // 
            this.tabStyleAdvanced_bible.Controls.Add(this.advancedBibleOptions1);
            this.tabStyleAdvanced_bible.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_bible.Name = "tabStyleAdvanced_bible";
            this.tabStyleAdvanced_bible.Padding = new System.Windows.Forms.Padding(3);
            this.tabStyleAdvanced_bible.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_bible.TabIndex = 1;
            this.tabStyleAdvanced_bible.Text = "Bible";
            this.tabStyleAdvanced_bible.UseVisualStyleBackColor = true;
            // 
            // advancedBibleOptions1
            // 
            this.advancedBibleOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedBibleOptions1.Location = new System.Drawing.Point(3, 3);
            this.advancedBibleOptions1.Name = "advancedBibleOptions1";
            this.advancedBibleOptions1.Size = new System.Drawing.Size(344, 89);
            this.advancedBibleOptions1.TabIndex = 9;
            this.advancedBibleOptions1.BibleChanged += new System.EventHandler(this.advancedBibleOptions1_BibleChanged);
            this.advancedBibleOptions1.SettingsChanged += new System.EventHandler(this.advancedBibleOptions1_SettingsChanged);
            // 
            // tabStyleAdvanced_note
            // 
            this.tabStyleAdvanced_note.Controls.Add(this.advancedNoteOptions1);
            this.tabStyleAdvanced_note.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_note.Name = "tabStyleAdvanced_note";
            this.tabStyleAdvanced_note.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_note.TabIndex = 2;
            this.tabStyleAdvanced_note.Text = "Note";
            this.tabStyleAdvanced_note.UseVisualStyleBackColor = true;
            // 
            // advancedNoteOptions1
            // 
            this.advancedNoteOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedNoteOptions1.Location = new System.Drawing.Point(0, 0);
            this.advancedNoteOptions1.Name = "advancedNoteOptions1";
            this.advancedNoteOptions1.Size = new System.Drawing.Size(350, 95);
            this.advancedNoteOptions1.TabIndex = 0;
            this.advancedNoteOptions1.SettingsChanged += new System.EventHandler(this.advancedNoteOptions1_SettingsChanged);
            // 
            // tabStyleAdvanced_image
            // 
            this.tabStyleAdvanced_image.Controls.Add(this.advancedImageOptions1);
            this.tabStyleAdvanced_image.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_image.Name = "tabStyleAdvanced_image";
            this.tabStyleAdvanced_image.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_image.TabIndex = 3;
            this.tabStyleAdvanced_image.Text = "Images";
            this.tabStyleAdvanced_image.UseVisualStyleBackColor = true;
            // 
            // advancedImageOptions1
            // 
            this.advancedImageOptions1.Location = new System.Drawing.Point(5, 0);
            this.advancedImageOptions1.Name = "advancedImageOptions1";
            this.advancedImageOptions1.Size = new System.Drawing.Size(340, 115);
            this.advancedImageOptions1.TabIndex = 0;
            this.advancedImageOptions1.styleChanged += new System.EventHandler(this.advancedImageOptions1_StyleChanged);
            // 
            // tabStyleAdvanced_video
            // 
            this.tabStyleAdvanced_video.Controls.Add(this.advancedVideoOptions1);
            this.tabStyleAdvanced_video.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_video.Name = "tabStyleAdvanced_video";
            this.tabStyleAdvanced_video.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_video.TabIndex = 4;
            this.tabStyleAdvanced_video.Text = "Video";
            this.tabStyleAdvanced_video.UseVisualStyleBackColor = true;
            // 
            // advancedVideoOptions1
            // 
            this.advancedVideoOptions1.Location = new System.Drawing.Point(0, 0);
            this.advancedVideoOptions1.Name = "advancedVideoOptions1";
            this.advancedVideoOptions1.Size = new System.Drawing.Size(341, 121);
            this.advancedVideoOptions1.TabIndex = 0;
            this.advancedVideoOptions1.SettingsChanged += new System.EventHandler(this.advancedVideoOptions1_SettingsChanged);
            // 
            // tabStyleAdvanced_blank
            // 
            this.tabStyleAdvanced_blank.Location = new System.Drawing.Point(4, 25);
            this.tabStyleAdvanced_blank.Name = "tabStyleAdvanced_blank";
            this.tabStyleAdvanced_blank.Size = new System.Drawing.Size(350, 95);
            this.tabStyleAdvanced_blank.TabIndex = 5;
            this.tabStyleAdvanced_blank.Text = "Blank";
            this.tabStyleAdvanced_blank.UseVisualStyleBackColor = true;
            // 
            // Panel_RightColumn
            // 
            this.Panel_RightColumn.BackColor = System.Drawing.SystemColors.Control;
            this.Panel_RightColumn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel_RightColumn.Controls.Add(this.btn_bibleBasherExtend);
            this.Panel_RightColumn.Controls.Add(this.bibleBasher1);
            this.Panel_RightColumn.Controls.Add(this.ckBx_DisplayWords);
            this.Panel_RightColumn.Controls.Add(this.ckBx_DisplayBackground);
            this.Panel_RightColumn.Controls.Add(this.ckBx_DisplayLogo);
            this.Panel_RightColumn.Controls.Add(this.ckBx_DisplayBlack);
            this.Panel_RightColumn.Controls.Add(this.btn_MovePreviewToLive);
            this.Panel_RightColumn.Controls.Add(this.Panel_LiveDisplayGroup);
            this.Panel_RightColumn.Controls.Add(this.Panel_PreviewDisplayGroup);
            this.Panel_RightColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_RightColumn.Location = new System.Drawing.Point(0, 0);
            this.Panel_RightColumn.Name = "Panel_RightColumn";
            this.Panel_RightColumn.Size = new System.Drawing.Size(306, 597);
            this.Panel_RightColumn.TabIndex = 9;
            this.Panel_RightColumn.Resize += new System.EventHandler(this.Panel_RightColumn_Resize);
            // 
            // btn_bibleBasherExtend
            // 
            this.btn_bibleBasherExtend.FlatAppearance.BorderSize = 0;
            this.btn_bibleBasherExtend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_bibleBasherExtend.Location = new System.Drawing.Point(3, 172);
            this.btn_bibleBasherExtend.Margin = new System.Windows.Forms.Padding(0);
            this.btn_bibleBasherExtend.Name = "btn_bibleBasherExtend";
            this.btn_bibleBasherExtend.Size = new System.Drawing.Size(20, 21);
            this.btn_bibleBasherExtend.TabIndex = 10;
            this.btn_bibleBasherExtend.TabStop = false;
            this.btn_bibleBasherExtend.Text = "+";
            this.btn_bibleBasherExtend.UseVisualStyleBackColor = true;
            this.btn_bibleBasherExtend.Click += new System.EventHandler(this.btn_bibleBasherExtend_Click);
            // 
            // bibleBasher1
            // 
            this.bibleBasher1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bibleBasher1.BackColor = System.Drawing.SystemColors.Control;
            this.bibleBasher1.Extended = false;
            this.bibleBasher1.Location = new System.Drawing.Point(0, 169);
            this.bibleBasher1.Margin = new System.Windows.Forms.Padding(0);
            this.bibleBasher1.Mode = DrareRa.DataStructures.BasherModes.Bible;
            this.bibleBasher1.Name = "bibleBasher1";
            this.bibleBasher1.Size = new System.Drawing.Size(300, 0);
            this.bibleBasher1.TabIndex = 9;
            this.bibleBasher1.PassageChosen += new DrareRa.FormControls.Basher.PassageChosenEvent(this.bibleBasher1_PassageChosen);
            this.bibleBasher1.NoteChosen += new DrareRa.FormControls.Basher.BasherChosenEvent(this.bibleBasher1_NoteChosen);
            this.bibleBasher1.AlertChosen += new DrareRa.FormControls.Basher.BasherChosenEvent(this.bibleBasher1_AlertChosen);
            this.bibleBasher1.StageAlertChosen += new DrareRa.FormControls.Basher.BasherChosenEvent(this.bibleBasher1_StageAlertChosen);
            this.bibleBasher1.Retracted += new System.Action<object>(this.bibleBasher1_Retracted);
            // 
            // ckBx_DisplayWords
            // 
            this.ckBx_DisplayWords.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ckBx_DisplayWords.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_DisplayWords.AutoCheck = false;
            this.ckBx_DisplayWords.Checked = true;
            this.ckBx_DisplayWords.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBx_DisplayWords.FlatAppearance.CheckedBackColor = System.Drawing.Color.ForestGreen;
            this.ckBx_DisplayWords.Image = ((System.Drawing.Image)(ResourcesManager.ShowWordsIcon));
            this.ckBx_DisplayWords.Location = new System.Drawing.Point(200, 299);
            this.ckBx_DisplayWords.Name = "ckBx_DisplayWords";
            this.ckBx_DisplayWords.Size = new System.Drawing.Size(40, 40);
            this.ckBx_DisplayWords.TabIndex = 8;
            this.ckBx_DisplayWords.TabStop = false;
            this.ckBx_DisplayWords.UseVisualStyleBackColor = true;
            this.ckBx_DisplayWords.Click += new System.EventHandler(this.menu_ShowWords_Click);
            // 
            // ckBx_DisplayBackground
            // 
            this.ckBx_DisplayBackground.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ckBx_DisplayBackground.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_DisplayBackground.AutoCheck = false;
            this.ckBx_DisplayBackground.FlatAppearance.CheckedBackColor = System.Drawing.Color.ForestGreen;
            this.ckBx_DisplayBackground.Image = ((System.Drawing.Image)(ResourcesManager.ToBackgroundIcon));
            this.ckBx_DisplayBackground.Location = new System.Drawing.Point(154, 299);
            this.ckBx_DisplayBackground.Name = "ckBx_DisplayBackground";
            this.ckBx_DisplayBackground.Size = new System.Drawing.Size(40, 40);
            this.ckBx_DisplayBackground.TabIndex = 7;
            this.ckBx_DisplayBackground.TabStop = false;
            this.ckBx_DisplayBackground.UseVisualStyleBackColor = true;
            this.ckBx_DisplayBackground.Click += new System.EventHandler(this.menu_showBackground_Click);
            // 
            // ckBx_DisplayLogo
            // 
            this.ckBx_DisplayLogo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ckBx_DisplayLogo.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_DisplayLogo.AutoCheck = false;
            this.ckBx_DisplayLogo.FlatAppearance.CheckedBackColor = System.Drawing.Color.ForestGreen;
            this.ckBx_DisplayLogo.Image = ((System.Drawing.Image)(ResourcesManager.ToLogoIcon));
            this.ckBx_DisplayLogo.Location = new System.Drawing.Point(108, 299);
            this.ckBx_DisplayLogo.Name = "ckBx_DisplayLogo";
            this.ckBx_DisplayLogo.Size = new System.Drawing.Size(40, 40);
            this.ckBx_DisplayLogo.TabIndex = 6;
            this.ckBx_DisplayLogo.TabStop = false;
            this.ckBx_DisplayLogo.UseVisualStyleBackColor = true;
            this.ckBx_DisplayLogo.Click += new System.EventHandler(this.menu_toLogo_Click);
            // 
            // ckBx_DisplayBlack
            // 
            this.ckBx_DisplayBlack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ckBx_DisplayBlack.Appearance = System.Windows.Forms.Appearance.Button;
            this.ckBx_DisplayBlack.AutoCheck = false;
            this.ckBx_DisplayBlack.FlatAppearance.CheckedBackColor = System.Drawing.Color.ForestGreen;
            this.ckBx_DisplayBlack.Image = ((System.Drawing.Image)(ResourcesManager.BlackScreenIcon));
            this.ckBx_DisplayBlack.Location = new System.Drawing.Point(62, 299);
            this.ckBx_DisplayBlack.Name = "ckBx_DisplayBlack";
            this.ckBx_DisplayBlack.Size = new System.Drawing.Size(40, 40);
            this.ckBx_DisplayBlack.TabIndex = 5;
            this.ckBx_DisplayBlack.TabStop = false;
            this.ckBx_DisplayBlack.UseVisualStyleBackColor = true;
            this.ckBx_DisplayBlack.Click += new System.EventHandler(this.menu_ToBlack_Click);
            // 
            // btn_MovePreviewToLive
            // 
            this.btn_MovePreviewToLive.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_MovePreviewToLive.Image = ResourcesManager.ApplyPreviewIcon;
            this.btn_MovePreviewToLive.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_MovePreviewToLive.Location = new System.Drawing.Point(62, 253);
            this.btn_MovePreviewToLive.Name = "btn_MovePreviewToLive";
            this.btn_MovePreviewToLive.Size = new System.Drawing.Size(178, 40);
            this.btn_MovePreviewToLive.TabIndex = 0;
            this.btn_MovePreviewToLive.TabStop = false;
            this.btn_MovePreviewToLive.UseVisualStyleBackColor = true;
            this.btn_MovePreviewToLive.Click += new System.EventHandler(this.MovePreviewToLiveCaller);
            // 
            // Panel_LiveDisplayGroup
            // 
            this.Panel_LiveDisplayGroup.BackColor = System.Drawing.SystemColors.Control;
            this.Panel_LiveDisplayGroup.Controls.Add(this.grpBx_LiveBox);
            this.Panel_LiveDisplayGroup.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel_LiveDisplayGroup.Location = new System.Drawing.Point(0, 409);
            this.Panel_LiveDisplayGroup.Name = "Panel_LiveDisplayGroup";
            this.Panel_LiveDisplayGroup.Size = new System.Drawing.Size(302, 184);
            this.Panel_LiveDisplayGroup.TabIndex = 0;
            // 
            // grpBx_LiveBox
            // 
            this.grpBx_LiveBox.BackColor = System.Drawing.SystemColors.Control;
            this.grpBx_LiveBox.Controls.Add(this.Panel_LiveWindow);
            this.grpBx_LiveBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_LiveBox.Location = new System.Drawing.Point(0, 0);
            this.grpBx_LiveBox.Name = "grpBx_LiveBox";
            this.grpBx_LiveBox.Size = new System.Drawing.Size(302, 184);
            this.grpBx_LiveBox.TabIndex = 7;
            this.grpBx_LiveBox.TabStop = false;
            this.grpBx_LiveBox.Text = "Live Window";
            // 
            // Panel_LiveWindow
            // 
            this.Panel_LiveWindow.BackColor = System.Drawing.SystemColors.Control;
            this.Panel_LiveWindow.Controls.Add(this.ctrlHostLiveWindow);
            this.Panel_LiveWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_LiveWindow.Location = new System.Drawing.Point(3, 16);
            this.Panel_LiveWindow.Name = "Panel_LiveWindow";
            this.Panel_LiveWindow.Size = new System.Drawing.Size(296, 165);
            this.Panel_LiveWindow.TabIndex = 0;
            // 
            // ctrlHostLiveWindow
            // 
            this.ctrlHostLiveWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlHostLiveWindow.Location = new System.Drawing.Point(0, 0);
            this.ctrlHostLiveWindow.Name = "ctrlHostLiveWindow";
            this.ctrlHostLiveWindow.Size = new System.Drawing.Size(296, 165);
            this.ctrlHostLiveWindow.TabIndex = 0;
            this.ctrlHostLiveWindow.TabStop = false;
            this.ctrlHostLiveWindow.Text = "elementHost2";
            this.ctrlHostLiveWindow.Child = null;
            // 
            // Panel_PreviewDisplayGroup
            // 
            this.Panel_PreviewDisplayGroup.Controls.Add(this.grpBx_PreviewBox);
            this.Panel_PreviewDisplayGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel_PreviewDisplayGroup.Location = new System.Drawing.Point(0, 0);
            this.Panel_PreviewDisplayGroup.Name = "Panel_PreviewDisplayGroup";
            this.Panel_PreviewDisplayGroup.Size = new System.Drawing.Size(302, 170);
            this.Panel_PreviewDisplayGroup.TabIndex = 0;
            // 
            // grpBx_PreviewBox
            // 
            this.grpBx_PreviewBox.Controls.Add(this.Panel_PreviewWindow);
            this.grpBx_PreviewBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBx_PreviewBox.Location = new System.Drawing.Point(0, 0);
            this.grpBx_PreviewBox.Name = "grpBx_PreviewBox";
            this.grpBx_PreviewBox.Size = new System.Drawing.Size(302, 170);
            this.grpBx_PreviewBox.TabIndex = 8;
            this.grpBx_PreviewBox.TabStop = false;
            this.grpBx_PreviewBox.Text = "Preview Window";
            // 
            // Panel_PreviewWindow
            // 
            this.Panel_PreviewWindow.BackColor = System.Drawing.SystemColors.Control;
            this.Panel_PreviewWindow.Controls.Add(this.ctrlHostPreviewWindow);
            this.Panel_PreviewWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_PreviewWindow.Location = new System.Drawing.Point(3, 16);
            this.Panel_PreviewWindow.Name = "Panel_PreviewWindow";
            this.Panel_PreviewWindow.Size = new System.Drawing.Size(296, 151);
            this.Panel_PreviewWindow.TabIndex = 0;
            // 
            // ctrlHostPreviewWindow
            // 
            this.ctrlHostPreviewWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlHostPreviewWindow.Location = new System.Drawing.Point(0, 0);
            this.ctrlHostPreviewWindow.Name = "ctrlHostPreviewWindow";
            this.ctrlHostPreviewWindow.Size = new System.Drawing.Size(296, 151);
            this.ctrlHostPreviewWindow.TabIndex = 0;
            this.ctrlHostPreviewWindow.TabStop = false;
            this.ctrlHostPreviewWindow.Text = "elementHost1";
            this.ctrlHostPreviewWindow.Child = null;
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            this.aToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // absToolStripMenuItem
            // 
            this.absToolStripMenuItem.Name = "absToolStripMenuItem";
            this.absToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // changeStyle_dropDown
            // 
            this.changeStyle_dropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStyleApplyToAll,
            this.toolStripSeparator3,
            this.btnStyleSaveDefault,
            this.btnStyleSetToDefault});
            this.changeStyle_dropDown.Name = "changeStyle_dropDown";
            this.changeStyle_dropDown.ShowImageMargin = false;
            this.changeStyle_dropDown.Size = new System.Drawing.Size(131, 76);
            // 
            // btnStyleApplyToAll
            // 
            this.btnStyleApplyToAll.Name = "btnStyleApplyToAll";
            this.btnStyleApplyToAll.Size = new System.Drawing.Size(130, 22);
            this.btnStyleApplyToAll.Text = "Apply To All";
            this.btnStyleApplyToAll.ToolTipText = "Apply this style to all service items of the same type";
            this.btnStyleApplyToAll.Click += new System.EventHandler(this.btnStyleApplyToAll_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(127, 6);
            // 
            // btnStyleSaveDefault
            // 
            this.btnStyleSaveDefault.Name = "btnStyleSaveDefault";
            this.btnStyleSaveDefault.Size = new System.Drawing.Size(130, 22);
            this.btnStyleSaveDefault.Text = "Save As Default";
            this.btnStyleSaveDefault.ToolTipText = "Save this style as the default style";
            this.btnStyleSaveDefault.Click += new System.EventHandler(this.styleSaveDefault_Click);
            // 
            // btnStyleSetToDefault
            // 
            this.btnStyleSetToDefault.Name = "btnStyleSetToDefault";
            this.btnStyleSetToDefault.Size = new System.Drawing.Size(130, 22);
            this.btnStyleSetToDefault.Text = "Load Default";
            this.btnStyleSetToDefault.ToolTipText = "Load the default style";
            this.btnStyleSetToDefault.Click += new System.EventHandler(this.btnStyleSetToDefault_Click);
            // 
            // serviceListBox
            // 
            this.serviceListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serviceListBox.Location = new System.Drawing.Point(3, 16);
            this.serviceListBox.Name = "serviceListBox";
            this.serviceListBox.SelectedIndex = -1;
            this.serviceListBox.Size = new System.Drawing.Size(240, 308);
            this.serviceListBox.TabIndex = 0;
            this.serviceListBox.TabStop = false;
            this.serviceListBox.deleteSong += new DrareRa.DataStructures.SongEventHandler(this.manageSongsDelete);
            this.serviceListBox.editSong += new DrareRa.DataStructures.SongEventHandler(this.editSongFromService);
            this.serviceListBox.newSong += new DrareRa.DataStructures.SongEventHandler(this.createNewSongFromService);
            this.serviceListBox.selectItem += new DrareRa.DataStructures.ItemEventHandler(this.selectItemFromService);
            this.serviceListBox.editImageSet += new DrareRa.DataStructures.ItemEventHandler(this.editImageSetFromService);
            this.serviceListBox.selectNone += new System.EventHandler(this.SelectNoItem);
            this.serviceListBox.ItemRemoved += new DrareRa.DataStructures.ItemEventHandler(this.serviceListBox_ItemRemoved);
            // 
            // basicTransitionEditor
            // 
            basicTransition2.BasicSubType = 0;
            basicTransition2.BasicType = DrareRa.DataStructures.BasicTransitionType.Blank;
            basicTransition2.Duration = 1;
            this.basicTransitionEditor.BasicTransition = basicTransition2;
            this.basicTransitionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basicTransitionEditor.Location = new System.Drawing.Point(0, 0);
            this.basicTransitionEditor.Name = "basicTransitionEditor";
            this.basicTransitionEditor.Size = new System.Drawing.Size(232, 109);
            this.basicTransitionEditor.TabIndex = 0;
            this.basicTransitionEditor.SettingsChanged += new System.EventHandler(this.basicTransitionEditor_SettingsChanged);
            // 
            // advancedTransitionEditor
            // 
            this.advancedTransitionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedTransitionEditor.Location = new System.Drawing.Point(3, 3);
            this.advancedTransitionEditor.Name = "advancedTransitionEditor";
            this.advancedTransitionEditor.Size = new System.Drawing.Size(226, 103);
            this.advancedTransitionEditor.TabIndex = 0;
            this.advancedTransitionEditor.TabStop = false;
            this.advancedTransitionEditor.SettingsChanged += new System.EventHandler(this.advancedTransitionEditor_SettingsChanged);
            // 
            // searchBox1
            // 
            this.searchBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.searchBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.searchBox1.Location = new System.Drawing.Point(0, 20);
            this.searchBox1.Margin = new System.Windows.Forms.Padding(0);
            this.searchBox1.Name = "searchBox1";
            searchSettings1.Authors = false;
            searchSettings1.Lyrics = false;
            searchSettings1.Songbooks = false;
            searchSettings1.Themes = false;
            searchSettings1.Titles = true;
            searchSettings1.Web = false;
            this.searchBox1.SearchSettings = searchSettings1;
            this.searchBox1.Size = new System.Drawing.Size(238, 61);
            this.searchBox1.TabIndex = 3;
            this.searchBox1.TabStop = false;
            this.searchBox1.SongSelected += new SearchBox.SearchCompleteEvent(this.onSongSelected);
            this.searchBox1.DeleteSong += new DrareRa.DataStructures.SongEventHandler(this.manageSongsDelete);
            this.searchBox1.StartSongEdit += new DrareRa.DataStructures.SongEventHandler(this.editSongFromService);
            // 
            // quickNoteDisplay1
            // 
            this.quickNoteDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickNoteDisplay1.Location = new System.Drawing.Point(3, 16);
            this.quickNoteDisplay1.Name = "quickNoteDisplay1";
            this.quickNoteDisplay1.Size = new System.Drawing.Size(352, 394);
            this.quickNoteDisplay1.TabIndex = 2;
            this.quickNoteDisplay1.TabStop = false;
            this.quickNoteDisplay1.noteChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            // 
            // imagesDisplayList1
            // 
            this.imagesDisplayList1.AutoApply = false;
            this.imagesDisplayList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imagesDisplayList1.Location = new System.Drawing.Point(3, 16);
            this.imagesDisplayList1.Name = "imagesDisplayList1";
            this.imagesDisplayList1.Size = new System.Drawing.Size(352, 394);
            this.imagesDisplayList1.TabIndex = 0;
            this.imagesDisplayList1.TabStop = false;
            this.imagesDisplayList1.PreviewApplyTriggered += new System.Action(this.onPreviewApplyTriggered);
            this.imagesDisplayList1.LoopApplyTriggered += new System.EventHandler(this.onImageLoopApplyTriggered);
            this.imagesDisplayList1.ItemChosenChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            // 
            // videoControls
            // 
            this.videoControls.Compatible = false;
            this.videoControls.CompatibleVLC = false;
            this.videoControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoControls.EndTime = System.TimeSpan.Parse("00:00:00");
            this.videoControls.Location = new System.Drawing.Point(3, 16);
            this.videoControls.Loop = false;
            this.videoControls.Mute = false;
            this.videoControls.Name = "videoControls";
            this.videoControls.Size = new System.Drawing.Size(352, 394);
            this.videoControls.StartTime = System.TimeSpan.Parse("00:00:00");
            this.videoControls.TabIndex = 3;
            this.videoControls.TabStop = false;
            this.videoControls.Volume = 0;
            this.videoControls.changePreview += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            this.videoControls.DirectXChanged += new System.EventHandler(this.videoControls_DirectXChanged);
            this.videoControls.VideoOptionsChanged += new System.EventHandler(this.videoControls_VideoOptionsChanged);
            // 
            // videoStreamDisplay
            // 
            this.videoStreamDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoStreamDisplay.Location = new System.Drawing.Point(3, 3);
            this.videoStreamDisplay.Name = "videoStreamDisplay";
            this.videoStreamDisplay.Path = null;
            this.videoStreamDisplay.PreveiwLevel = DrareRa.DataStructures.ApplicationSettings.VideoStreamPreviewLevels.LowAndUnmute;
            this.videoStreamDisplay.Size = new System.Drawing.Size(352, 407);
            this.videoStreamDisplay.TabIndex = 0;
            this.videoStreamDisplay.VideoOptionsChanged += new System.EventHandler(this.videoStreamDisplay_VideoOptionsChanged);
            // 
            // timeDisplay1
            // 
            this.timeDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeDisplay1.Location = new System.Drawing.Point(3, 16);
            this.timeDisplay1.Name = "timeDisplay1";
            this.timeDisplay1.Size = new System.Drawing.Size(352, 394);
            this.timeDisplay1.TabIndex = 0;
            this.timeDisplay1.OnChanged += new System.EventHandler(this.RebuildPreviewDisplaySettings);
            // 
            // MVCViewBasic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 621);
            this.Controls.Add(this.WholeWindow_Panel);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(850, 460);
            this.Name = "MVCViewBasic";
            this.Text = "DrareRa";
            this.Deactivate += new System.EventHandler(this.MVCViewBasic_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResizeBegin += new System.EventHandler(this.Form1_ResizeEnd);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MVCViewBasic_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.WholeWindow_Panel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.Panel_LeftColumn.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.Panel_ServiceList.ResumeLayout(false);
            this.grpBx_serviceList.ResumeLayout(false);
            this.grpBx_styleEdit.ResumeLayout(false);
            this.tabs_transitionEditor.ResumeLayout(false);
            this.tab_styleTransition.ResumeLayout(false);
            this.tab_styleTransitionAdvanced.ResumeLayout(false);
            this.tabCtl_AddItems.ResumeLayout(false);
            this.tabAddItem_SearchSong.ResumeLayout(false);
            this.tabAddItem_SearchSong.PerformLayout();
            this.tabAddItem_BibleVerse.ResumeLayout(false);
            this.tabAddItem_Note.ResumeLayout(false);
            this.tabAddItem_Images.ResumeLayout(false);
            this.tabAddItem_Video.ResumeLayout(false);
            this.tabAddItem_Powerpoint.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.Panel_CenterColumn.ResumeLayout(false);
            this.splitVertStyling.Panel1.ResumeLayout(false);
            this.splitVertStyling.Panel2.ResumeLayout(false);
            this.splitVertStyling.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitVertStyling)).EndInit();
            this.splitVertStyling.ResumeLayout(false);
            this.tabCtrl_displayArea.ResumeLayout(false);
            this.tabDisplay_song.ResumeLayout(false);
            this.grpBx_SongDisplay.ResumeLayout(false);
            this.tabDisplay_bible.ResumeLayout(false);
            this.grpBx_BibleDisplay.ResumeLayout(false);
            this.tabDisplay_note.ResumeLayout(false);
            this.grpBx_NoteDisplay.ResumeLayout(false);
            this.tabDisplay_images.ResumeLayout(false);
            this.grpBx_displayImages.ResumeLayout(false);
            this.tabDisplay_video.ResumeLayout(false);
            this.grpBx_videoDisplay.ResumeLayout(false);
            this.tabDisplay_videoStream.ResumeLayout(false);
            this.tabDisplay_time.ResumeLayout(false);
            this.grpBx_displayTime.ResumeLayout(false);
            this.tabDisplay_slides.ResumeLayout(false);
            this.grpBx_displaySlides.ResumeLayout(false);
            this.tabDisplay_notExists.ResumeLayout(false);
            this.tabDisplay_notExists.PerformLayout();
            this.tabCtrl_format.ResumeLayout(false);
            this.tab_formatForeground.ResumeLayout(false);
            this.tabCtrl_FormatFore.ResumeLayout(false);
            this.tabFormatFore_text.ResumeLayout(false);
            this.tabFormatFore_media.ResumeLayout(false);
            this.tab_formatBackground.ResumeLayout(false);
            this.panel_background.ResumeLayout(false);
            this.tab_formatAdvanced.ResumeLayout(false);
            this.tabCtrl_styleAdvanced.ResumeLayout(false);
            this.tabStyleAdvanced_song.ResumeLayout(false);
            this.tabStyleAdvanced_bible.ResumeLayout(false);
            this.tabStyleAdvanced_note.ResumeLayout(false);
            this.tabStyleAdvanced_image.ResumeLayout(false);
            this.tabStyleAdvanced_video.ResumeLayout(false);
            this.Panel_RightColumn.ResumeLayout(false);
            this.Panel_LiveDisplayGroup.ResumeLayout(false);
            this.grpBx_LiveBox.ResumeLayout(false);
            this.Panel_LiveWindow.ResumeLayout(false);
            this.Panel_PreviewDisplayGroup.ResumeLayout(false);
            this.grpBx_PreviewBox.ResumeLayout(false);
            this.Panel_PreviewWindow.ResumeLayout(false);
            this.changeStyle_dropDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
