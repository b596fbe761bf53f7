/*
 * Hosts the main operator window: it fills menus and labels from resource strings, connects the
 * model's databases, settings and service list to the child controls on load, and keeps the live
 * and preview panels sized to the presentation screen's shape. Form_Load dereferences Model, so
 * Model must be assigned before the form loads. Screen geometry flows from Model (ScreenRatio,
 * WorkingArea, NumDisplays) into DisplayChanged, Panel_RightColumn_Resize and the splitter
 * handler. Those sizing methods also share currentScaleFactor, which ScaleControl accumulates, to
 * scale a fixed 370-pixel minimum for the left split panel. The monitor submenu is rebuilt from
 * the current screens, and a monitor click saves the choice before it runs the resolution update.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.ScreenController;
using DrareRa.Logging;
using DrareRa.Resources;
using DrareRa.DatabaseImportExport;
using DrareRa.FormControls;
using DrareRa.ServiceItemDisplay;

namespace DrareRa
{
    public partial class MVCViewBasic : System.Windows.Forms.Form
    {
        public event DataStructures.viewClosedHandler viewClosed;
        /// <summary>
        /// Running product of every scale factor WinForms passes to ScaleControl; the sizing code
        /// multiplies the 370-pixel minimum width of splitContainer2's first panel by its Width.
        /// </summary>
        private System.Drawing.SizeF currentScaleFactor;

        private const int BTN_MARGIN = 3;

        /// <summary>
        /// Supplies the song and Bible databases, settings, service list, projection window and
        /// screen geometry that every handler below reads.
        /// </summary>
        private MVCModel Model; // each view has a certain model that it works with
        Display liveWindow; // Controller Objects
        Display previewWindow;

        ServiceItem currentItem = null; // keep a reference to what presentation type is now being shown

        #region Form controls
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menu_Screen;
        private ToolStripMenuItem menu_ShowScreen;
        private ToolStripMenuItem menu_ToBlack;
        private ToolStripMenuItem menu_ShowWords;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem databaseToolStripMenuItem;
        private ToolStripMenuItem addSongToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menu_reindexDatabase;
        private SearchBox searchBox1;
        private GroupBox grpBx_serviceList;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem menu_About;
        private SplitContainer splitContainer1;
        private Panel WholeWindow_Panel;
        private SplitContainer splitContainer2;
        private Panel Panel_PreviewDisplayGroup;
        private GroupBox grpBx_PreviewBox;
        private Panel Panel_RightColumn;
        private Panel Panel_CenterColumn;
        private GroupBox grpBx_SongDisplay;
        private Panel Panel_LiveDisplayGroup;
        private GroupBox grpBx_LiveBox;
        private Panel Panel_LiveWindow;
        private ServiceListControl serviceListBox;
        private DrareRa.FormControls.LyricsList lyricsList1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem menu_newService;
        private ToolStripMenuItem menu_openService;
        private ToolStripMenuItem menu_saveService;
        private ToolStripMenuItem menu_saveServiceAs;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menu_exit;
        private Panel Panel_PreviewWindow;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem applyPreviewToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private Button btn_MovePreviewToLive;
        private SaveFileDialog saveServiceDialog;
        private OpenFileDialog openServiceDialog;
        private ToolStripMenuItem menu_CheckForUpdates;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem menu_updateResolution;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem menu_showLogo;
        private ToolStripMenuItem menu_showBackground;
        private DrareRa.FormControls.ImageTabControl tabCtl_AddItems;
        private TabPage tabAddItem_SearchSong;
        private TabPage tabAddItem_BibleVerse;
        private DrareRa.FormControls.BiblePassageList bibleVerseDisplay1;
        private QuickNoteDisplay quickNoteDisplay1;
        private ToolStripMenuItem aToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem absToolStripMenuItem;
        private VideoControls videoControls;
        private SplitContainer splitContainer3;
        private GroupBox grpBx_styleEdit;
        private Button btn_styleCollapse;
        private TabControl tabs_transitionEditor;
        private TabPage tab_styleTransitionAdvanced;
        private DrareRa.FormControls.HiddenTabControl tabCtrl_displayArea;
        private TabPage tabDisplay_song;
        private TabPage tabDisplay_bible;
        private TabPage tabDisplay_note;
        private TabPage tabDisplay_video;
        private AdvancedTransitionEditor advancedTransitionEditor;
        private TabPage tabDisplay_blank;
        private GroupBox grpBx_BibleDisplay;
        private GroupBox grpBx_NoteDisplay;
        private GroupBox grpBx_videoDisplay;
        private System.Windows.Forms.Integration.ElementHost ctrlHostLiveWindow;
        private System.Windows.Forms.Integration.ElementHost ctrlHostPreviewWindow;
        private ToolStripMenuItem menu_serviceListItems;
        private ToolStripMenuItem menu_serviceNext;
        private ToolStripMenuItem menu_servicePrevious;
        private CheckBox ckBx_DisplayWords;
        private CheckBox ckBx_DisplayBackground;
        private CheckBox ckBx_DisplayLogo;
        private CheckBox ckBx_DisplayBlack;
        private ToolTip toolTip1;
        private ToolStripMenuItem menu_register;
        private ToolStripMenuItem menu_manageSongs;
        private ToolStripMenuItem menu_gettingStarted;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem menu_toggleScreen2;
        private TabPage tabDisplay_images;
        private GroupBox grpBx_displayImages;
        private TabPage tabAddItem_Images;
        private Label lbl_searchSongs;
        private TabPage tabAddItem_Note;
        private TabPage tabAddItem_Video;
        private DrareRa.FormControls.AddNoteBox addNoteBox1;
        private DrareRa.FormControls.AddVideoBox addVideoBox1;
        private DrareRa.FormControls.AddImageBox addImageBox1;
        private DrareRa.FormControls.AddSlidesBox addSlidesBox1;
        private ImageList serviceItemTypeImages;
        private TabPage tabAddItem_Powerpoint;
        private ImagesDisplayList imagesDisplayList1;
        private DrareRa.FormControls.AddBiblePassageBox bibleSelector2;
        private Panel Panel_LeftColumn;
        private Panel Panel_ServiceList;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem menu_searchShortcut;
        private ToolStripMenuItem menu_editServiceItem;
        private ToolStripMenuItem menu_practiceMode;
        private TabPage tabDisplay_notExists;
        private Label label1;
        private SplitContainer splitVertStyling;
        private TabPage tab_styleTransition;
        private TabControl tabCtrl_format;
        private TabPage tab_formatForeground;
        private TabPage tab_formatBackground;
        private TabPage tab_formatAdvanced;
        private Button btnChangeStyle;
        private ContextMenuStrip changeStyle_dropDown;
        private ToolStripMenuItem btnStyleApplyToAll;
        private ToolStripMenuItem btnStyleSaveDefault;
        private ToolStripMenuItem btnStyleSetToDefault;
        private DrareRa.FormControls.MarginSettings marginSettings_foreStyle;
        private BackgroundEditor backgroundEditor_style;
        private DrareRa.FormControls.HiddenTabControl tabCtrl_styleAdvanced;
        private TabPage tabStyleAdvanced_song;
        private TabPage tabStyleAdvanced_bible;
        private TabPage tabStyleAdvanced_note;
        private TabPage tabStyleAdvanced_image;
        private TabPage tabStyleAdvanced_video;
        private TabPage tabStyleAdvanced_blank;
        private AdvancedSongOptions advancedSongOptions1;
        private DrareRa.StyleEditors.Advanced.AdvancedBibleOptions advancedBibleOptions1;
        private ToolStripSeparator toolStripSeparator3;
        private DrareRa.StyleEditors.TransitionEditor basicTransitionEditor;
        private Panel panel_background;
        private DrareRa.StyleEditors.Advanced.AdvancedImageOptions advancedImageOptions1;
        private ToolStripMenuItem menu_changeLocation;
        private DrareRa.StyleEditors.Advanced.AdvancedVideoOptions advancedVideoOptions1;
        private ToolStripMenuItem menu_import;
        private ToolStripMenuItem menu_importSong;
        private ToolStripMenuItem menu_importBible;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem menu_openRecentServiceList;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem menu_facebook;
        private ToolStripMenuItem menu_twitter;
        private ToolStripMenuItem menu_youTube;
        private ToolStripMenuItem menu_exportServiceList;
        private DrareRa.StyleEditors.Advanced.AdvancedNoteOptions advancedNoteOptions1;
        private ToolStripMenuItem menu_selectDisplay;
        private DrareRa.FormControls.HiddenTabControl tabCtrl_FormatFore;
        private TabPage tabFormatFore_text;
        private TextForegroundEditor textForegroundEditor_text;
        private TabPage tabFormatFore_media;
        private DrareRa.StyleEditors.MediaForegroundEditor mediaForegroundEditor;
        private TabPage tabFormatFore_blank;
        private TabPage tabDisplay_time;
        private GroupBox grpBx_displayTime;
        private DrareRa.ServiceItemDisplay.TimeDisplay timeDisplay1;
        private TabPage tabDisplay_slides;
        private DrareRa.FormControls.Basher bibleBasher1;
        private GroupBox grpBx_displaySlides;
        private DrareRa.ServiceItemDisplay.SlidesDisplay slidesDisplay1;
        private ToolStripMenuItem menu_reportErrors;
        private ToolStripMenuItem menu_extendedDisplays;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem menu_connectRemoteDisplay;
        private TabPage tabDisplay_videoStream;
        private VideoStreamDisplay videoStreamDisplay;
        private ToolStripMenuItem menu_showStageDisplay;
        private Button btn_bibleBasherExtend;
        #endregion

        /// <summary>
        /// Defines all strings to display in this control for localization
        /// </summary>
        ///
        private void LoadStrings()
        {
            //Menu strings
            this.fileToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_File;
            // Most menu captions are read from the BasicView resource class, so they follow the
            // current UI culture when the method runs.
            this.menu_newService.Text = DrareRa.Resources.BasicView.View_TlBar_NewService;
            this.menu_openService.Text = DrareRa.Resources.BasicView.View_TlBar_OpenService;
            this.menu_saveService.Text = DrareRa.Resources.BasicView.View_TlBar_SaveService;
            this.menu_saveServiceAs.Text = DrareRa.Resources.BasicView.View_TlBar_SaveServiceAs;
            this.menu_exportServiceList.Text = DrareRa.Resources.BasicView.View_TlBar_ExportService;
            this.menu_import.Text = DrareRa.Resources.BasicView.View_TlBar_Import;
            this.menu_importSong.Text = DrareRa.Resources.BasicView.View_TlBar_ImportSong;
            this.menu_importBible.Text = DrareRa.Resources.BasicView.View_TlBar_ImportBible;
            this.preferencesToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_Preferences;
            this.menu_exit.Text = DrareRa.Resources.BasicView.View_TlBar_Exit;
            this.databaseToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_Database;
            this.addSongToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_NewSong;
            this.menu_reindexDatabase.Text = DrareRa.Resources.BasicView.View_TlBar_ReindexDatabase;
            this.menu_manageSongs.Text = DrareRa.Resources.BasicView.View_TlBar_ManageSongs;
            this.menu_changeLocation.Text = DrareRa.Resources.BasicView.View_TlBar_ChangeDB;
            this.menu_Screen.Text = DrareRa.Resources.BasicView.View_TlBar_Screen;
            this.menu_updateResolution.Text = DrareRa.Resources.BasicView.View_TlBar_UpdateResolution;
            this.menu_practiceMode.Text = DrareRa.Resources.BasicView.View_TlBar_PracticeMode;
            this.menu_ShowScreen.Text = DrareRa.Resources.BasicView.View_TlBar_ToggleScreen;
            this.menu_ToBlack.Text = DrareRa.Resources.BasicView.View_TlBar_FadeToBlack;
            this.menu_showLogo.Text = DrareRa.Resources.BasicView.View_TlBar_ToLogo;
            this.menu_showBackground.Text = DrareRa.Resources.BasicView.View_TlBar_ToBackground;
            this.menu_ShowWords.Text = DrareRa.Resources.BasicView.View_TlBar_ShowWords;
            this.applyPreviewToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_ApplyPreview;
            this.helpToolStripMenuItem.Text = DrareRa.Resources.BasicView.View_TlBar_Help;
            this.menu_CheckForUpdates.Text = DrareRa.Resources.BasicView.View_TlBar_CheckUpdates;
            this.menu_register.Text = DrareRa.Resources.BasicView.View_TlBar_Register;
            this.menu_gettingStarted.Text = DrareRa.Resources.BasicView.View_TlBar_GetStarted;
            this.menu_About.Text = DrareRa.Resources.BasicView.View_TlBar_About;
            // These five shortcut captions are literal English strings, not resource lookups, so
            // they stay the same in every language.
            this.menu_serviceListItems.Text = "Shortcuts";
            this.menu_serviceNext.Text = "Select Next Item";
            this.menu_servicePrevious.Text = "Select Previous Item";
            this.menu_searchShortcut.Text = "Search Shortcut";
            this.menu_editServiceItem.Text = "Edit Selected Item";
            this.menu_toggleScreen2.Text = DrareRa.Resources.BasicView.View_TlBar_ShowDisplay;

            //Left Window strings
            this.grpBx_serviceList.Text = DrareRa.Resources.BasicView.View_Panel_Playlist;

            // Group box captions for the style editor, the add-item tabs and the centre display
            // panels follow. Each tab's tooltip repeats its caption.
            this.grpBx_styleEdit.Text = DrareRa.Resources.BasicView.View_Panel_TransisiontEdit;
            //Tab titles for transition editor
            this.tab_styleTransition.Text = DrareRa.Resources.BasicView.View_Tab_TransitionBasic;
            this.tab_styleTransitionAdvanced.Text = DrareRa.Resources.BasicView.View_Tab_TransitionAdvanced;

            //Tab titles for Add Items box
            this.tabAddItem_SearchSong.Text = DrareRa.Resources.LangStrings.Word_Song;
            this.lbl_searchSongs.Text = DrareRa.Resources.BasicView.View_Label_SearchSongs;
            this.tabAddItem_BibleVerse.Text = DrareRa.Resources.LangStrings.Word_Bible;
            this.tabAddItem_Note.Text = DrareRa.Resources.LangStrings.Word_Note;
            this.tabAddItem_Images.Text = DrareRa.Resources.LangStrings.Word_Images;
            this.tabAddItem_Video.Text = DrareRa.Resources.LangStrings.Word_Video;
            this.tabAddItem_Powerpoint.Text = DrareRa.Resources.LangStrings.Word_Slides;
            //tooltips for same tabs
            this.tabAddItem_SearchSong.ToolTipText = DrareRa.Resources.LangStrings.Word_Song;
            this.tabAddItem_BibleVerse.ToolTipText = DrareRa.Resources.LangStrings.Word_Bible;
            this.tabAddItem_Note.ToolTipText = DrareRa.Resources.LangStrings.Word_Note;
            this.tabAddItem_Images.ToolTipText = DrareRa.Resources.LangStrings.Word_Images;
            this.tabAddItem_Video.ToolTipText = DrareRa.Resources.LangStrings.Word_Video;
            this.tabAddItem_Powerpoint.ToolTipText = DrareRa.Resources.LangStrings.Word_Slides;
            //Center window strings
            this.grpBx_SongDisplay.Text = DrareRa.Resources.BasicView.View_Panel_Lyrics;
            this.grpBx_BibleDisplay.Text = DrareRa.Resources.BasicView.View_Panel_BibleDisplay;
            this.grpBx_NoteDisplay.Text = DrareRa.Resources.BasicView.View_Panel_NoteDisplay;
            this.grpBx_displayImages.Text = DrareRa.Resources.BasicView.View_Panel_ImageDisplay;
            this.grpBx_videoDisplay.Text = DrareRa.Resources.BasicView.View_Panel_VideoDisplay;
            this.label1.Text = DrareRa.Resources.BasicView.View_Label_NotFound;

            //transition  editor strings
            this.btnChangeStyle.Text = DrareRa.Resources.BasicView.View_Format_ApplySave;
            // The Background tab uses the shared LangStrings word, not a BasicView string, so its
            // text matches the other uses of that word.
            this.tab_formatForeground.Text = DrareRa.Resources.BasicView.View_Format_Foreground;
            this.tab_formatBackground.Text = DrareRa.Resources.LangStrings.Word_Background;
            this.tab_formatAdvanced.Text = DrareRa.Resources.BasicView.View_Format_Advanced;

            //Right window strings
            this.grpBx_LiveBox.Text = DrareRa.Resources.BasicView.View_Panel_LiveWindow;
            this.grpBx_PreviewBox.Text = DrareRa.Resources.BasicView.View_Panel_PreviewWindow;
            this.btnStyleApplyToAll.Text = DrareRa.Resources.BasicView.View_Format_ApplyAll;
            this.btnStyleApplyToAll.ToolTipText = DrareRa.Resources.BasicView.View_Format_ApplyAll_TT;
            this.btnStyleSaveDefault.Text = DrareRa.Resources.BasicView.View_Format_SaveDefault;
            this.btnStyleSaveDefault.ToolTipText = DrareRa.Resources.BasicView.View_Format_SaveDefault_TT;
            this.btnStyleSetToDefault.Text = DrareRa.Resources.BasicView.View_Format_LoadDefault;
            this.btnStyleSetToDefault.ToolTipText = DrareRa.Resources.BasicView.View_Format_LoadDefault_TT;
            this.menu_openRecentServiceList.Text = DrareRa.Resources.BasicView.View_TlBar_RecentService;
            this.menu_selectDisplay.Text = DrareRa.Resources.BasicView.View_TlBar_SelectDisplay;
            this.grpBx_displayTime.Text = DrareRa.Resources.BasicView.View_Panel_Timer;

            //miscellaneous control strings
            this.menu_reportErrors.Text = DrareRa.Resources.MessageBoxes.MsgBx_ReportErrorTitle;

            //Extended displays
            this.menu_showStageDisplay.Text = DrareRa.Resources.BasicView.View_TlBar_ShowStageDisplay;
            this.menu_extendedDisplays.Text = DrareRa.Resources.RemoteDisplay.Remote_ExtendedDisplays;
            this.menu_connectRemoteDisplay.Text = DrareRa.Resources.RemoteDisplay.Remote_ConnectToRemote;

            // Buttons and check boxes have no ToolTipText property of their own, so their hints
            // are registered on the shared toolTip1 component.
            toolTip1.SetToolTip(btn_MovePreviewToLive, BasicView.AltText_ApplyPreview);
            toolTip1.SetToolTip(ckBx_DisplayBackground, BasicView.AltText_ToBackground);
            toolTip1.SetToolTip(ckBx_DisplayBlack, BasicView.AltText_ToBlack);
            toolTip1.SetToolTip(ckBx_DisplayLogo, BasicView.AltText_ToLogo);
            toolTip1.SetToolTip(ckBx_DisplayWords, BasicView.AltText_ShowWords);
            toolTip1.SetToolTip(btn_styleCollapse, BasicView.View_Panel_TransisiontEdit_Hide_TT);

            // In right-to-left layouts the collapse button is mirrored by hand. It is placed as
            // far from the parent's right edge as it was from the left edge.
            if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                // New X is parent width minus old X minus button width. For example, parent 300, X
                // 10 and width 20 give X 270, so the button sits 10 pixels from the right edge.
                btn_styleCollapse.Location = new System.Drawing.Point(btn_styleCollapse.Parent.Width - btn_styleCollapse.Location.X - btn_styleCollapse.Width, btn_styleCollapse.Location.Y);
            }
        }

        #region Event Handlers
        /// <summary>
        /// Called when form is first loaded to refresh all subform settings
        /// </summary>
        ///
        private void Form_Load(object sender, EventArgs e)
        {
            // The search box gets the song database before any other setup, so searching works as
            // soon as the form shows.
            searchBox1.Database = Model.songDatabase;

            // The handler is subscribed first and the current error state is then read once. This
            // makes the menu entry match both the present state and later changes.
            Logger.ReportErrorStatusChanged += new EventHandler(onReportErrorStatusChanged);
            menu_reportErrors.Visible = Logger.CheckForErrors();
            // Both Bible pickers get a Bible before the service list is linked and the display
            // settings are applied.
            setBibleRefs();
            serviceListBox.LinkServiceList(Model.serviceList);
            // DisplayChanged rebuilds the monitor submenu, sets practice mode from the screen
            // count and computes the presentation size. applySettingsToView and UpdateDisplayMenu
            // follow, so the monitor submenu is built twice during load.
            DisplayChanged();
            applySettingsToView();
            UpdateDisplayMenu();

            // The projection window and the text each get an initial call with an argument of 0
            // before any content is shown.
            Model.projectionWindow.FadeOutWindow(0f);
            fadeInText(0f);
            // Runs the right-column sizing once so the live and preview panels fit the screen
            // ratio before the user resizes anything.
            Panel_RightColumn_Resize(this, e);

            // More Window Styling items
            Model.CurrentSettings.CreateBackgroundFolder();
            // The background folder is created first, and then the background editor is pointed at
            // the last media background folder saved in settings.
            backgroundEditor_style.SetMediaFolder(Model.CurrentSettings.LastMediaBackgroundFolder);
            // The collapse handler always runs once here. When StartTransitionsOpen is set, it
            // runs a second time below.
            btn_styleCollapse_Click(sender, e);

             //The very first time the user opens DrareRa, show the Transition settings
            if (Model.CurrentSettings.StartTransitionsOpen)
            {
                // Open transition panel first time through
                btn_styleCollapse_Click(sender, e);
            }

        }

        /// <summary>
        /// Picks one Bible and gives that same Bible to both bibleSelector2 and bibleBasher1. The
        /// choice is, in order: the Bible named by DefaultBibleStyle.BibleToUse if it is a key of
        /// BibleList, else the first dictionary entry, else null.
        /// </summary>
        private void setBibleRefs()
        {
            // The advanced Bible options get the full list from the database whichever Bible is
            // picked below.
            advancedBibleOptions1.UpdateBibleList(Model.bibleDatabase);

            if (Model.bibleDatabase.BibleList.ContainsKey(Model.CurrentSettings.DefaultBibleStyle.BibleToUse))
            {
                // The bible in settings is in the Bible list, so use that
                bibleSelector2.ChangeBible(Model.bibleDatabase.BibleList[Model.CurrentSettings.DefaultBibleStyle.BibleToUse]);
                // Both controls receive the same value, so the add-passage box and the verse
                // finder always start on the same translation.
                bibleBasher1.ChangeBible(Model.bibleDatabase.BibleList[Model.CurrentSettings.DefaultBibleStyle.BibleToUse]);
            }
            else if (Model.bibleDatabase.BibleList.Count > 0)
            {
                // The Bible stored in settings is not available, so just use the first one in the list
                bibleSelector2.ChangeBible(Model.bibleDatabase.BibleList.First().Value);
                // Fallback when the saved key is not in BibleList. The first entry in the
                // dictionary's enumeration order is used, and the setting itself is left
                // unchanged.
                bibleBasher1.ChangeBible(Model.bibleDatabase.BibleList.First().Value);
            }
            else
            {
                // An empty Bible database leads here, and both controls receive null.
                bibleSelector2.ChangeBible(null);
                bibleBasher1.ChangeBible(null);
            }
        }

        /// <summary>
        /// WinForms calls this during automatic scaling. The base call resizes the controls first,
        /// and the factor is then folded into currentScaleFactor.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Factors multiply, not replace: a width factor of 1.25 followed by 1.2 leaves
            // currentScaleFactor.Width at 1.5 times its starting value.
            currentScaleFactor = new SizeF(currentScaleFactor.Width * factor.Width, currentScaleFactor.Height * factor.Height);
        }

        /// <summary>
        /// Rebuilds the monitor submenu with one entry per Screen.AllScreens entry, captioned with
        /// the screen's DeviceName. Because the list is cleared first, repeated calls never
        /// duplicate entries.
        /// </summary>
        public void UpdateDisplayMenu()
        {
            menu_selectDisplay.DropDownItems.Clear();

            ToolStripMenuItem tsmi;

            foreach (Screen screen in Screen.AllScreens)
            {
                tsmi = new ToolStripMenuItem();
                tsmi.Text = screen.DeviceName;
                // Exact string comparison with the saved DisplayMonitor. If the saved device name
                // matches no current screen, no entry is checked.
                tsmi.Checked = Model.CurrentSettings.DisplayMonitor == tsmi.Text;
                // Every entry shares one click handler, which works out the chosen monitor from
                // the sender's caption.
                tsmi.Click += new EventHandler(menu_changeDisplay_Click);
                menu_selectDisplay.DropDownItems.Add(tsmi);
            }
        }

        /// <summary>
        /// Handles a click on an entry built by UpdateDisplayMenu. The entry's caption is stored as
        /// the DisplayMonitor setting, and the check mark moves to that entry.
        /// </summary>
        public void menu_changeDisplay_Click(Object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            Model.CurrentSettings.DisplayMonitor = tsmi.Text;

            // Every sibling is cast to ToolStripMenuItem. That holds because UpdateDisplayMenu
            // adds nothing else to this submenu.
            foreach (ToolStripMenuItem tsmiSibling in menu_selectDisplay.DropDownItems)
            {
                tsmiSibling.Checked = false;
            }
            tsmi.Checked = true;

            // With the new monitor saved, the resolution update runs with the same sender and
            // arguments, as if its own menu entry had been clicked.
            menu_updateResolution_Click(sender, e);
        }

        /// <summary>
        /// Brings the view in line with the current monitors: it rebuilds the monitor submenu,
        /// resizes the right column, sets practice mode and stores the presentation size.
        /// </summary>
        public void DisplayChanged()
        {
            UpdateDisplayMenu(); //update the display/monitor list

            // The right column is resized first because ScreenRatio may have changed with the
            // monitor setup.
            Panel_RightColumn_Resize(this, new EventArgs());

            // With a single display and no custom display, practice mode is forced on and its menu
            // entry is disabled, so the user cannot switch it off.
            if (Model.NumDisplays == 1 && !Model.CurrentSettings.UsesCustomDisplay())
            {
                //if theres only one display, it is like we are always in practice mode.
                menu_practiceMode.Enabled = false;
                SetPracticeMode(true);
            }
            else
            {
                menu_practiceMode.Enabled = true;
                // Practice mode is set again even though its value is unchanged. The call has to
                // run because the display count may have just changed between one and several
                // screens.
                SetPracticeMode(Model.PracticeMode); //keep the mode that was currently selected previously
                //I know, we just ask the model what its practiceMode is and then set it again.  Still need to call setPracticeMode
                //in case we went 1 screen -> multiscreen or vice vesa
            }

            //calculate the display's other size
            Model.SetPresentationDisplaySize((int)(Model.WorkingArea.Width * (100 - Model.CurrentSettings.ScreenMargins.Left - Model.CurrentSettings.ScreenMargins.Right) / 100),
                                        (int)(Model.WorkingArea.Height * (100 - Model.CurrentSettings.ScreenMargins.Top - Model.CurrentSettings.ScreenMargins.Bottom) / 100));
        }

        /// <summary>
        /// Fits the live and preview panels to the height of the right column. The panel width is
        /// capped so that two panels with the screen's aspect ratio, plus the apply button and
        /// display check boxes, fit vertically. Each panel's height is then set from that width.
        /// </summary>
        private void Panel_RightColumn_Resize(object sender, EventArgs e)
        {
            // Layout is suspended on every affected container so the many size and position
            // changes below cause one layout pass instead of one per change.
            this.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            Panel_LiveDisplayGroup.SuspendLayout();
            Panel_PreviewDisplayGroup.SuspendLayout();
            grpBx_LiveBox.SuspendLayout();
            grpBx_PreviewBox.SuspendLayout();
            ctrlHostLiveWindow.SuspendLayout();
            ctrlHostPreviewWindow.SuspendLayout();
            bibleBasher1.SuspendLayout();

            //figure out how much room is for the screens
            int extraHeight = grpBx_PreviewBox.Height - Panel_PreviewWindow.Height; //room for titles and spaces
            //                                     get height (minus button and some control spacing), divide by 2
            //                                                                         subtract out parts of the grpBx other than the controller
            //                account for it being vertical height, and add 6 back in as just wpf control spacing
            int maxScreenWidth = (int)Math.Round(((Panel_RightColumn.Height - btn_MovePreviewToLive.Height - ckBx_DisplayBackground.Height - 9) / 2 - extraHeight) / Model.ScreenRatio + 6);
            int newPaneWidth = Panel_LiveDisplayGroup.Width;


            //expand right window so it doesn't stretch screens too large vertically
            if (Panel_LiveDisplayGroup.Width > maxScreenWidth)
            {
                splitContainer2.SplitterDistance = splitContainer2.Width - maxScreenWidth;
                newPaneWidth = maxScreenWidth;
                Panel_RightColumn.Width = maxScreenWidth;
            }
            //resize  vertically screwn to fit the boxes
            Panel_LiveDisplayGroup.Height = (int)Math.Round((newPaneWidth - 6) * Model.ScreenRatio + extraHeight);
            Panel_PreviewDisplayGroup.Height = (int)Math.Round((newPaneWidth - 6) * Model.ScreenRatio + extraHeight);

            // Resets the left panel's minimum to the scaled 370 pixels. The splitter handler may
            // have raised it earlier.
            splitContainer2.Panel1MinSize = (int)(370f * currentScaleFactor.Width);
            //resize vertically the bible verse finder to fit
            bibleBasher1.Top = Panel_PreviewDisplayGroup.Bottom;
            btn_bibleBasherExtend.Top = Panel_PreviewDisplayGroup.Bottom;

            // Layout resumes from the innermost controls outward, ending with the form itself.
            bibleBasher1.ResumeLayout();
            ctrlHostLiveWindow.ResumeLayout();
            ctrlHostPreviewWindow.ResumeLayout();
            grpBx_LiveBox.ResumeLayout();
            grpBx_PreviewBox.ResumeLayout();
            Panel_LiveDisplayGroup.ResumeLayout();
            Panel_PreviewDisplayGroup.ResumeLayout();
            splitContainer2.Panel1.ResumeLayout();
            splitContainer2.Panel2.ResumeLayout();
            splitContainer2.ResumeLayout();
            this.ResumeLayout();
        }

        //prevents left window from being sized so small screens can't fit anymore
        private void splitContainer2_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            //calculate the maximum size the left column can be given current screen and Panel size
            int maxScreenWidth = (int)Math.Round(((Panel_RightColumn.Height - btn_MovePreviewToLive.Height - ckBx_DisplayBackground.Height - 9) / 2 - (this.grpBx_PreviewBox.Height - this.Panel_PreviewWindow.Height)) / Model.ScreenRatio + 6);

            // Panel1MinSize is raised so the right side can never be wider than the cap. For
            // example, a container 1400 wide with a cap of 610 gives a minimum of 790. A container
            // 900 wide gives 290, which is below the scaled 370, so 370 is kept.
            if (splitContainer2.Width - maxScreenWidth > 370f * currentScaleFactor.Width)
            {
                splitContainer2.Panel1MinSize = splitContainer2.Width - maxScreenWidth;
            }
            else
            {
                splitContainer2.Panel1MinSize = (int)(370f * currentScaleFactor.Width);
            }
        }

        /// <summary>
        /// Panel sizes are recomputed once when the user finishes resizing the form, not on every
        /// intermediate size.
        /// </summary>
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            Panel_RightColumn_Resize(sender, e);
        }
        #endregion

        /// <summary>
        /// After activation the register entry is hidden and the update check is enabled.
        /// </summary>
        public void SetActivated()
        {
            menu_register.Visible = false;
            menu_CheckForUpdates.Enabled = true;
        }

        /// <summary>
        /// Each of the two controls is told whether its own tab is now the selected one. Switching
        /// from the images tab to the video stream tab sends false to imagesDisplayList1 and true
        /// to videoStreamDisplay.
        /// </summary>
        private void tabCtrl_displayArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            imagesDisplayList1.IsSelectedTabChanged(tabCtrl_displayArea.SelectedTab == tabDisplay_images);
            videoStreamDisplay.IsSelectedTabChanged(tabCtrl_displayArea.SelectedTab == tabDisplay_videoStream);
        }
    }
}
