/*
 * Main-form code that handles keyboard navigation through the service list and its parts, the
 * display-state and projection-window menus, and the service-list file commands. Page Down goes
 * straight to doPageDown. Page Up first moves the selection back, either within the live item's
 * parts or to an earlier existing service item, and then also calls doPageDown. Settings move from
 * Model.CurrentSettings into the controls at start and back again when the form closes. File
 * commands replace or save Model.serviceList and then refresh serviceListBox, the title, the
 * recent-files menu and the edit locks. The recent-files menu is rebuilt from the shell's Recent
 * folder, which ShRecentDocs.AddToRecentDocs feeds after each save or open.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using DrareRa.DataStructures;
using DrareRa.Logging;
using DrareRa.FormControls;
using DrareRa.Video;

using ExportFormat = DrareRa.DataStructures.ApplicationSettings.ExportSettings.ExportFormat;
using DrareRa.SpellCheck;
using System.Linq;
using Microsoft.WindowsAPICodePack.Shell;


namespace DrareRa
{
    public partial class MVCViewBasic : Form
    {
        #region Events

        /// <summary>
        /// Form.ActiveForm is null only when no form of this application is active. Search results
        /// therefore stay open when focus moves to another window of the application and close when
        /// the user switches away from the application.
        /// </summary>
        private void MVCViewBasic_Deactivate(object sender, EventArgs e)
        {
            if (Form.ActiveForm == null)
                searchBox1.CloseResults();
        }

        protected override void WndProc(ref Message m)
        {
            // This custom message is consumed here: the projection window is hidden and
            // base.WndProc is skipped. Every other message falls through to the default handling.
            if (m.Msg == WindowsMessageHelper.HidePresentationWindowArg)
            {
                this.HideProjectionWindow();

                return;
            }

            base.WndProc(ref m);
        }
        private void MVCViewBasic_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Next is the Page Down key. It is marked handled so the focused control does not
            // also scroll, and all further work is left to doPageDown.
            if (e.KeyCode.Equals(Keys.Next))
            {
                e.Handled = true;

                this.doPageDown();

                return;
            }
            else if (e.KeyCode.Equals(Keys.Prior))
            {
                e.Handled = true;

                // With no current item, Page Up does nothing, but the key still counts as handled.
                if (currentItem != null)
                {
                    switch (currentItem.Type)
                    {
                        case ServiceItemTypes.Lyric:
                            if (!lyricsList1.IsLive)
                            {
                                // Steps back at least once and keeps going while the newly
                                // selected item does not exist, stopping at index 0. For example,
                                // starting at 3 with item 2 missing, it selects 2, then 1, and
                                // stops there if item 1 exists.
                                do
                                {
                                    serviceListBox.SelectPrevious();
                                }
                                while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);
                                this.selectBeforeLive();
                            }
                            else if (lyricsList1.FirstIsLive())
                            {
                                this.SelectPreviousItemLastPart();
                            }
                            else
                            {
                                lyricsList1.SelectBeforeLive();
                            }

                            break;

                        case ServiceItemTypes.Picture:
                            if (!imagesDisplayList1.IsLive)
                            {
                                do
                                {
                                    serviceListBox.SelectPrevious();
                                }
                                while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);
                                this.selectBeforeLive();

                            }
                            else if (imagesDisplayList1.FirstIsLive())
                            {
                                this.SelectPreviousItemLastPart();
                            }
                            else
                            {
                                imagesDisplayList1.SelectBeforeLive();
                            }

                            break;

                        case ServiceItemTypes.Verses:
                            if (!bibleVerseDisplay1.IsLive)
                            {
                                do
                                {
                                    serviceListBox.SelectPrevious();
                                }
                                while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);
                                this.selectBeforeLive();

                            }
                            else if (bibleVerseDisplay1.FirstIsLive())
                            {
                                this.SelectPreviousItemLastPart();
                            }
                            else
                            {
                                bibleVerseDisplay1.SelectBeforeLive();
                            }

                            break;

                        case ServiceItemTypes.Slide:
                            if (!slidesDisplay1.IsLive)
                            {
                                do
                                {
                                    serviceListBox.SelectPrevious();
                                }
                                while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);
                                this.selectBeforeLive();

                            }
                            else if (slidesDisplay1.FirstIsLive())
                            {
                                this.SelectPreviousItemLastPart();
                            }
                            else
                            {
                                slidesDisplay1.SelectBeforeLive();
                            }

                            break;

                        // These item types have no part list of their own, so Page Up always steps
                        // back to an earlier existing service item.
                        case ServiceItemTypes.Video:
                        case ServiceItemTypes.AudioRecording:
                        case ServiceItemTypes.Web:
                        case ServiceItemTypes.Note:
                        case ServiceItemTypes.PreviewOfService:
                            do
                            {
                                serviceListBox.SelectPrevious();
                            }
                            while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);
                            this.selectBeforeLive();

                            break;
                    }

                    // After the type-specific step, if the first part is live and the service list
                    // is not at its top, the previous item's last part is selected.
                    if (this.firstIsLive() && serviceListBox.SelectedIndex > 0)
                    {
                        this.SelectPreviousItemLastPart();
                    }

                    // Every Page Up that has a current item ends by calling doPageDown, the same
                    // routine Page Down uses, after the backward selection made above.
                    this.doPageDown();
                }

                return;
            }
            else
            {
                // Ctrl shortcuts are ignored while the basher has focus, so Ctrl key presses typed
                // inside it reach it unchanged. Ctrl+Q picks Text mode, and Ctrl+1 to Ctrl+4 (top
                // row or numpad) pick Verse, Book, Chapter and VerseAndChapter. Each shortcut also
                // extends the basher and sets the extend button to "-" to match.
                if (!bibleBasher1.ContainsFocus)
                {
                    if (e.Control)
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.Q:
                                bibleBasher1.Mode = BasherModes.Text;
                                this.bibleBasher1.Extended = true;
                                this.btn_bibleBasherExtend.Text = "-";
                                e.Handled = true;
                                break;
                            case Keys.D1:
                            case Keys.NumPad1:
                                bibleBasher1.Mode = BasherModes.Verse;
                                this.bibleBasher1.Extended = true;
                                this.btn_bibleBasherExtend.Text = "-";
                                e.Handled = true;
                                break;
                            case Keys.D2:
                            case Keys.NumPad2:
                                bibleBasher1.Mode = BasherModes.Book;
                                this.bibleBasher1.Extended = true;
                                this.btn_bibleBasherExtend.Text = "-";
                                e.Handled = true;
                                break;
                            case Keys.D3:
                            case Keys.NumPad3:
                                bibleBasher1.Mode = BasherModes.Chapter;
                                this.bibleBasher1.Extended = true;
                                this.btn_bibleBasherExtend.Text = "-";
                                e.Handled = true;
                                break;
                            case Keys.D4:
                            case Keys.NumPad4:
                                bibleBasher1.Mode = BasherModes.VerseAndChapter;
                                this.bibleBasher1.Extended = true;
                                this.btn_bibleBasherExtend.Text = "-";
                                e.Handled = true;
                                break;
                        }
                    }
                }
            }
        }

        private void Panel_CenterColumn_Resize(object sender, EventArgs e)
        {
            // This runs only while a verses item is current. Layout is suspended around the change
            // so the form does not lay out the intermediate state.
            if (currentItem != null && currentItem.Type == ServiceItemTypes.Verses)
            {
                this.SuspendLayout();
                this.bibleVerseDisplay1.SuspendLayout();

                // Switching DrawMode to another value and back is used to make the verse display
                // redo its owner-drawn, variable-height items for the new column width.
                this.bibleVerseDisplay1.DrawMode = DrawMode.OwnerDrawFixed;
                this.bibleVerseDisplay1.DrawMode = DrawMode.OwnerDrawVariable;

                this.bibleVerseDisplay1.ResumeLayout();
                this.ResumeLayout();
            }
        }

        private void Form1_FormClosing(Object sender, FormClosingEventArgs e)
        {
            searchBox1.CloseResults();

            // A true result from CheckModifiedServiceList lets the close go ahead. Settings are
            // written back to the model before Okay_To_Close is raised. A false result cancels the
            // close and leaves the form open.
            if (CheckModifiedServiceList())
            {
                //save the settings
                saveSettingsFromView();

                //close resources
                this.Okay_To_Close.Invoke(this, new EventArgs());
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Application settings

        /// <summary>
        /// Copies Model.CurrentSettings into the controls. saveSettingsFromView does the reverse on
        /// closing, but for only some of these values.
        /// </summary>
        private void applySettingsToView()
        {
            searchBox1.SearchSettings = Model.CurrentSettings.Search;

            //add the databases
            addImageBox1.AddDirectories(Model.CurrentSettings.DatabaseLocation + "\\Images\\Sets\\");

            //bible selection
            bibleVerseDisplay1.DefaultSelectionNum = Model.CurrentSettings.BibleSelectNum;

            //transitions
            basicTransitionEditor.BasicTransition = Model.CurrentSettings.BasicTransition;
            // Both transition editors are loaded, the basic one by property and the advanced one
            // through SetTransitionSettings. Both are read back in saveSettingsFromView.
            advancedTransitionEditor.SetTransitionSettings(Model.CurrentSettings.AdvancedTransition);
            
            //image sets
            addImageBox1.SetOrder = Model.CurrentSettings.ImageSetOrder;

            //Notes
            addNoteBox1.SetTemplates(Model.CurrentSettings.NoteTemplates);
               
            //format
            addImageBox1.SetDefaultOrder(Model.CurrentSettings.ImageSetOrder);
            backgroundEditor_style.DatabaseFolder = Model.CurrentSettings.DatabaseLocation;

            //select the default basher mode
            bibleBasher1.SetDefaultBasher(Model.CurrentSettings.DefaultBasherMode);

            //auto apply
            this.lyricsList1.AutoApply = Model.CurrentSettings.AutoApplyPreview;
            // The one AutoApplyPreview setting is given to all three part lists, so auto-apply
            // cannot differ between lyrics, verses and images.
            this.bibleVerseDisplay1.AutoApply = Model.CurrentSettings.AutoApplyPreview;
            this.imagesDisplayList1.AutoApply = Model.CurrentSettings.AutoApplyPreview;

            //next selection
            this.lyricsList1.SelectNext = !Model.CurrentSettings.DontSelectNextVerse;
            this.bibleVerseDisplay1.SelectNext = !Model.CurrentSettings.DontSelectNextVerse;
            this.imagesDisplayList1.SelectNext = !Model.CurrentSettings.DontSelectNextVerse;
        }

        private void saveSettingsFromView()
        {
            Model.CurrentSettings.Search = searchBox1.SearchSettings;

            // StartMaximised records only whether the window is maximised right now. A minimised
            // window counts as not maximised.
            Model.CurrentSettings.StartMaximised = WindowState == FormWindowState.Maximized;
            
            Model.CurrentSettings.AdvancedTransition = advancedTransitionEditor.GetTransitionSettings();

            Model.CurrentSettings.BasicTransition = basicTransitionEditor.BasicTransition;

            // The transitions panel counts as open only when it is taller than 50 pixels. A height
            // of 50 stores false, and 51 stores true.
            Model.CurrentSettings.StartTransitionsOpen = !(splitContainer3.Panel2.Height <= 50);

            Model.CurrentSettings.ImageSetOrder = addImageBox1.SetOrder;

            // The last background folder comes back from the style editor, while
            // applySettingsToView sets only that editor's DatabaseFolder.
            Model.CurrentSettings.LastMediaBackgroundFolder = backgroundEditor_style.LastFolder;
        }

        #endregion

        #region DisplayState

        ///<summary>Changes the background and words using the predefined fade to black time</summary>
        private void menu_ToBlack_Click(object sender, EventArgs e)
        {
            // The FadeToBlack duration is used for every display-state change started from the
            // menus, not only for fading to black.
            fadeOutText((float)Model.CurrentSettings.FadeToBlack);
            
            SetFocusToCenter();
        }
        ///<summary>Changes the background and words using the specified fade time</summary>
        private void fadeOutText(float seconds)
        {
            // The four display-state methods share one pattern. The chosen state's menu item is
            // checked and disabled so it cannot be picked again, and the other three are unchecked
            // and enabled. The matching checkbox is checked and shaded ActiveCaption while the
            // rest go back to Control. Only then is the model asked to change state.
            menu_ToBlack.Checked = true;
            menu_ToBlack.Enabled = false;
            menu_ShowWords.Checked = false;
            menu_ShowWords.Enabled = true;
            menu_showBackground.Checked = false;
            menu_showBackground.Enabled = true;
            menu_showLogo.Checked = false;
            menu_showLogo.Enabled = true;

            ckBx_DisplayBackground.Checked = false;
            ckBx_DisplayBlack.Checked = true;
            ckBx_DisplayLogo.Checked = false;
            ckBx_DisplayWords.Checked = false;

            ckBx_DisplayBackground.BackColor = SystemColors.Control;
            ckBx_DisplayBlack.BackColor = SystemColors.ActiveCaption;
            ckBx_DisplayLogo.BackColor = SystemColors.Control;
            ckBx_DisplayWords.BackColor = SystemColors.Control;

            // The model change comes after the menu and checkbox updates, using the fade time
            // passed in.
            Model.SetDisplayState(DisplayState.Black, seconds);
        }

        ///<summary>Changes the background and words using the predefined fade to black time</summary>
        private void menu_ShowWords_Click(object sender, EventArgs e)
        {
            // Showing words uses the FadeToBlack setting as its fade time too.
            fadeInText((float)Model.CurrentSettings.FadeToBlack);
            
            SetFocusToCenter();
        }
        ///<summary>Changes the background and words using the specified fade time</summary>
        private void fadeInText(float seconds)
        {
            menu_ToBlack.Checked = false;
            menu_ToBlack.Enabled = true;
            menu_ShowWords.Checked = true;
            menu_ShowWords.Enabled = false;
            menu_showBackground.Checked = false;
            menu_showBackground.Enabled = true;
            menu_showLogo.Checked = false;
            menu_showLogo.Enabled = true;

            ckBx_DisplayBackground.Checked = false;
            ckBx_DisplayBlack.Checked = false;
            ckBx_DisplayLogo.Checked = false;
            ckBx_DisplayWords.Checked = true;

            ckBx_DisplayBackground.BackColor = SystemColors.Control;
            ckBx_DisplayBlack.BackColor = SystemColors.Control;
            ckBx_DisplayLogo.BackColor = SystemColors.Control;
            ckBx_DisplayWords.BackColor = SystemColors.ActiveCaption;

            // The words state is requested last, after all controls show Words as the only
            // selected state.
            Model.SetDisplayState(DisplayState.Words, seconds);
        }

        ///<summary>Changes the background and words using the predefined fade to black time</summary>
        private void menu_toLogo_Click(object sender, EventArgs e)
        {
            // The logo fade also uses the FadeToBlack setting.
            fadeToLogo((float)Model.CurrentSettings.FadeToBlack);

            SetFocusToCenter();
        }
        ///<summary>Changes the background and words using the specified fade time</summary>
        private void fadeToLogo(float seconds)
        {
            menu_ToBlack.Checked = false;
            menu_ToBlack.Enabled = true;
            menu_ShowWords.Checked = false;
            menu_ShowWords.Enabled = true;
            menu_showBackground.Checked = false;
            menu_showBackground.Enabled = true;
            menu_showLogo.Checked = true;
            menu_showLogo.Enabled = false;

            ckBx_DisplayBackground.Checked = false;
            ckBx_DisplayBlack.Checked = false;
            ckBx_DisplayLogo.Checked = true;
            ckBx_DisplayWords.Checked = false;
            
            ckBx_DisplayBackground.BackColor = SystemColors.Control;
            ckBx_DisplayBlack.BackColor = SystemColors.Control;
            ckBx_DisplayLogo.BackColor = SystemColors.ActiveCaption;
            ckBx_DisplayWords.BackColor = SystemColors.Control;
            
            Model.SetDisplayState(DisplayState.Logo, seconds);
        }

        ///<summary>Changes the background and words using the predefined fade to black time</summary>
        private void menu_showBackground_Click(object sender, EventArgs e)
        {
            // The background fade also uses the FadeToBlack setting.
            fadeToBackground((float)Model.CurrentSettings.FadeToBlack);

            SetFocusToCenter();
        }
        ///<summary>Changes the background and words using the specified fade time</summary>
        private void fadeToBackground(float seconds)
        {
            menu_ToBlack.Checked = false;
            menu_ToBlack.Enabled = true;
            menu_ShowWords.Checked = false;
            menu_ShowWords.Enabled = true;
            menu_showBackground.Checked = true;
            menu_showBackground.Enabled = false;
            menu_showLogo.Checked = false;
            menu_showLogo.Enabled = true;

            ckBx_DisplayBackground.Checked = true;
            ckBx_DisplayBlack.Checked = false;
            ckBx_DisplayLogo.Checked = false;
            ckBx_DisplayWords.Checked = false;

            ckBx_DisplayBackground.BackColor = SystemColors.ActiveCaption;
            ckBx_DisplayBlack.BackColor = SystemColors.Control;
            ckBx_DisplayLogo.BackColor = SystemColors.Control;
            ckBx_DisplayWords.BackColor = SystemColors.Control;

            Model.SetDisplayState(DisplayState.Background, seconds);
        }

        #endregion

        #region Display

        private void ShowProjectionWindow()
        {
            // The projection window fades in, receiving the FadeScreen setting. The toggle
            // button's text then switches to the hide caption, because the next press hides it.
            Model.projectionWindow.FadeInWindow(Model.CurrentSettings.FadeScreen);

            menu_ShowScreen.Checked = true;

            menu_toggleScreen2.Checked = true;
            menu_toggleScreen2.Text = DrareRa.Resources.BasicView.View_TlBar_HideDisplay;
            menu_toggleScreen2.BackColor = SystemColors.ActiveCaption;
        }
        private void HideProjectionWindow()
        {
            // Mirrors ShowProjectionWindow: the window fades out and both menu entries go back to
            // their unchecked, show-caption state.
            Model.projectionWindow.FadeOutWindow(Model.CurrentSettings.FadeScreen);

            menu_ShowScreen.Checked = false;

            menu_toggleScreen2.Text = DrareRa.Resources.BasicView.View_TlBar_ShowDisplay;
            menu_toggleScreen2.Checked = false;
            menu_toggleScreen2.BackColor = SystemColors.Control;
        }

        private void ShowStageDisplay()
        {
            // The model shows the stage display, and the menu item is checked, captioned for
            // hiding and highlighted.
            Model.ShowStageDisplay();

            menu_showStageDisplay.Checked = true;

            menu_showStageDisplay.Text = DrareRa.Resources.BasicView.View_TlBar_HideStageDisplay;
            menu_showStageDisplay.BackColor = SystemColors.ActiveCaption;

        }
        private void HideStageDisplay()
        {
            // The model hides the stage display, and the menu item is unchecked, captioned for
            // showing and returned to the Control colour.
            Model.HideStageDisplay();

            menu_showStageDisplay.Text = DrareRa.Resources.BasicView.View_TlBar_ShowStageDisplay;
            menu_showStageDisplay.Checked = false;

            menu_showStageDisplay.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Handles the projection window fading itself out. Along with the menu reset, TopMost is
        /// set on and then off at once, which brings this form to the front without leaving it
        /// always on top.
        /// </summary>
        private void onScreenFadeOutSelf(object sender, EventArgs e)
        {
            Model.projectionWindow.FadeOutWindow(Model.CurrentSettings.FadeScreen);
            this.TopMost = true;
            this.TopMost = false;

            menu_ShowScreen.Checked = false;

            menu_toggleScreen2.Text = DrareRa.Resources.BasicView.View_TlBar_ShowDisplay;
            menu_toggleScreen2.Checked = false;
            menu_toggleScreen2.BackColor = SystemColors.Control;

        }

        /// <summary>
        /// In practice mode the show-screen controls are disabled and the projection window is
        /// hidden. Its display is moved into the live-window host so the output is seen inside the
        /// main form. Leaving practice mode puts liveWindow back in the host before the display is
        /// returned, then refreshes it.
        /// </summary>
        private void SetPracticeMode(bool state)
        {
            menu_practiceMode.Checked = state;

            this.menu_toggleScreen2.Enabled = !state;
            menu_ShowScreen.Enabled = !state;

            if (state)
            {
                this.HideProjectionWindow();
                this.ctrlHostLiveWindow.Child = Model.projectionWindow.GetDisplay();
                Model.projectionWindow.RefreshDisplay();
            }
            else
            {
                this.ctrlHostLiveWindow.Child = liveWindow;
                Model.projectionWindow.ReturnDisplay();
                Model.projectionWindow.RefreshDisplay();
            }
        }

        private void menu_ShowScreen_Click(object sender, EventArgs e)
        {
            // The screen is shown only when it is unchecked, practice mode is off and the menu
            // item is enabled. Any other click hides it, so in practice mode a click always hides.
            if (!menu_ShowScreen.Checked && !Model.PracticeMode && menu_ShowScreen.Enabled)
            {
                ShowProjectionWindow();
            }
            else
            {
                this.HideProjectionWindow();
            }

            SetFocusToCenter();
        }

        #endregion

        #region Menu

        private void reindexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After reindexing, the Bible references are rebuilt and the service list and lyrics
            // are redrawn. The service list item is also reselected so the selection stays
            // current.
            Model.ReindexDatabase();

            setBibleRefs();

            serviceListBox.UpdateDisplay();
            serviceListBox.ReselectItem();
            lyricsList1.UpdateDisplay();
        }

        private void menu_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menu_saveService_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            // An empty Filename means the list has never been saved, so Save behaves as Save As
            // and asks for a name.
            if (Model.serviceList.Filename == "")
            {
                menu_saveServiceAs_Click(sender, e);
            }
            else
            {
                Model.serviceList.Save(Model.serviceList.Filename, false, false);
                // Registering the file with the shell's recent documents is what lets
                // SetRecentFiles list it again.
                ShRecentDocs.AddToRecentDocs(Model.serviceList.Filename);

                SetRecentFiles();
            }

            // The title and service list are refreshed on every path, including after a cancelled
            // Save As.
            updateViewTitle();
            serviceListBox.UpdateDisplay();
        }

        #region Service list handlers

        private void menu_saveServiceAs_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            // A new dialog is created on each call and stored in the shared saveServiceDialog
            // field. Cancelling skips the save, but the title and list are still refreshed.
            saveServiceDialog = new SaveFileDialog();
            saveServiceDialog.Filter = "DrareRa service files (*.fws)|*.fws|All files (*.*)|*.*";
            saveServiceDialog.FilterIndex = 1;
            saveServiceDialog.RestoreDirectory = true;
            saveServiceDialog.AddExtension = true;

            if (saveServiceDialog.ShowDialog() == DialogResult.OK)
            {
                Model.serviceList.Save(saveServiceDialog.FileName, false, false);
                ShRecentDocs.AddToRecentDocs(Model.serviceList.Filename);

                SetRecentFiles();
            }

            updateViewTitle();
            serviceListBox.UpdateDisplay();
        }

        private void menu_exportServiceList_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            saveServiceDialog = new SaveFileDialog();
            saveServiceDialog.Filter = "Exported DrareRa service files (*.fwsx)|*.fwsx|PDF (*.pdf)|*.pdf|Rich Text Format (*.rtf)|*.rtf";
            // FilterIndex starts at 1 and follows the filter order: Fws gives 1, Pdf gives 2, and
            // any other format gives 3 (Rtf). This preselects the last format used.
            saveServiceDialog.FilterIndex = (Model.CurrentSettings.LastExportSettings.Format == ExportFormat.Fws ? 1 : (Model.CurrentSettings.LastExportSettings.Format == ExportFormat.Pdf ? 2 : 3));
            saveServiceDialog.RestoreDirectory = true;
            saveServiceDialog.AddExtension = true;

            if (saveServiceDialog.ShowDialog() == DialogResult.OK)
            {
                ExportFormat exportFormat;

                // A known extension, compared in lower case so ".PDF" also matches, decides the
                // format. Otherwise the chosen filter decides it and the extension is appended, so
                // "notes" with the PDF filter becomes "notes.pdf".
                switch (Path.GetExtension(saveServiceDialog.FileName).ToLower())
                {
                    case ".fwsx": exportFormat = ExportFormat.Fws; break;
                    case ".pdf": exportFormat = ExportFormat.Pdf; break;
                    case ".rtf": exportFormat = ExportFormat.Rtf; break;
                    default:
                        switch (saveServiceDialog.FilterIndex)
                        {
                            case 2: exportFormat = ExportFormat.Pdf; saveServiceDialog.FileName += ".pdf"; break;
                            case 3: exportFormat = ExportFormat.Rtf; saveServiceDialog.FileName += ".rtf"; break;
                            default: exportFormat = ExportFormat.Fws; saveServiceDialog.FileName += ".fwsx"; break;
                        }
                        break;
                }

                switch (exportFormat)
                {
                    case ExportFormat.Fws:
                        {
                            // Fws export records the format, exports the list directly and adds it
                            // to the recent files.
                            Model.CurrentSettings.LastExportSettings.Format = ExportFormat.Fws;
                            Model.serviceList.Export(saveServiceDialog.FileName, Model.CurrentSettings);
                        
                            ShRecentDocs.AddToRecentDocs(Model.serviceList.Filename);

                            SetRecentFiles();
                        }
                        break;
                    case ExportFormat.Pdf:
                    case ExportFormat.Rtf:
                        {
                            DrareRa.ImportExportResources.PDFExportServiceListSettings exportSettings = new ImportExportResources.PDFExportServiceListSettings();
                            exportSettings.Filename = saveServiceDialog.FileName;
                            exportSettings.Format = exportFormat;
                            exportSettings.ServiceList = Model.serviceList;
                            exportSettings.SetDatabases(Model.songDatabase, Model.bibleDatabase);
                            exportSettings.SetSettings(Model.CurrentSettings.LastExportSettings, Model.CurrentSettings.BuildSongCopyrightToken());

                            exportSettings.ShowDialog();

                            //save settings
                            Model.CurrentSettings.LastExportSettings = exportSettings.GetSettings();

                            break;
                        }
                }
            }

            updateViewTitle();
            serviceListBox.UpdateDisplay();
        }

        private void menu_openService_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            // A false result from CheckModifiedServiceList stops the open before any dialog
            // appears. The filter's first entry accepts both .fws and .fwsx.
            if (CheckModifiedServiceList())
            {
                openServiceDialog = new OpenFileDialog();
                openServiceDialog.Filter = "DrareRa service files (*.fws, *.fwsx)|*.fws;*.fwsx|xml files (*.xml)|*.xml|All files (*.*)|*.*";
                openServiceDialog.FilterIndex = 1;
                openServiceDialog.RestoreDirectory = true;
                openServiceDialog.Multiselect = false;

                if (openServiceDialog.ShowDialog() == DialogResult.OK)
                {
                    this.OpenServiceFile(openServiceDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads a service list into the model. With backup true, the list keeps its items but
        /// loses its file name, so the next Save asks for a new name, and it is not added to the
        /// recent documents.
        /// </summary>
        public void OpenServiceFile(string fileName, bool backup = false)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    // The current item is deselected before Model.serviceList is replaced.
                    this.SelectNoItem(this, new EventArgs());
                    
                    Model.serviceList = ServiceList.FromFile(fileName);

                    if (backup)
                    {
                        //refreshes the system and sets the file name to nothing
                        Model.serviceList.ServiceItems = Model.serviceList.ServiceItems;
                        Model.serviceList.Filename = "";
                    }
                    else
                    {
                        ShRecentDocs.AddToRecentDocs(fileName);
                    }
                }
                else
                {
                    // A missing file only shows a message and leaves the current list in the
                    // model.
                    MessageBox.Show(DrareRa.Resources.MessageBoxes.MsgBx_ServiceOpenFileMissing);
                }
            }
            catch (Exception ex)
            {
                // On any failure while loading, the error is logged and shown with the file name,
                // and the list that was in the model before stays there.
                Logger.WriteLog(Logger.LogLevel.Error, "Failed to open service list\n" + ex.Message);
                MessageBox.Show(string.Format(DrareRa.Resources.MessageBoxes.MsgBx_ServiceOpenFail, fileName));
            }
            finally
            {
                // This block runs on success, on a missing file and after an error. It relinks the
                // service list box to whatever list the model now holds and reapplies the exported
                // lock. It also checks that the list's items exist and rebuilds the recent-files
                // menu.
                this.updateViewTitle();
                serviceListBox.LinkServiceList(Model.serviceList);

                this.checkExported();

                Model.checkItemsInServiceExist();

                SetRecentFiles();
            }
        }

        private void SetRecentFiles()
        {
            // The menu is rebuilt from scratch on each call, from the user's shell Recent folder.
            string recentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Recent);

            this.menu_openRecentServiceList.DropDownItems.Clear();

            //get the opened and saved files
            string[] shortcuts = Directory.GetFiles(recentDirectory, "*.fws.lnk");
            if (shortcuts.Length > 0)
            {
                //sort in descending write time order
                string[] recentFiles = shortcuts.OrderByDescending(f => new FileInfo(f).LastWriteTime).ToArray();

                var wshell = new IWshRuntimeLibrary.WshShell();
                foreach (string recent in recentFiles)
                {
                    // WshShell resolves each shortcut to its target path. The menu text is that
                    // path trimmed to 50 by Helper.TrimPath, and the full path is kept in Name for
                    // menu_openRecent_Click.
                    var shortcut = (IWshRuntimeLibrary.IWshShortcut)wshell.CreateShortcut(recent);

                    ToolStripMenuItem recentFile = new ToolStripMenuItem(Helper.TrimPath(shortcut.TargetPath, 50), null, this.menu_openRecent_Click);
                    recentFile.Name = shortcut.TargetPath;
                    this.menu_openRecentServiceList.DropDownItems.Add(recentFile);
                }
            }

            // With no shortcuts found, the recent-files submenu is disabled.
            menu_openRecentServiceList.Enabled = menu_openRecentServiceList.DropDownItems.Count > 0;
        }

        private void menu_openRecent_Click(object sender, EventArgs e)
        {
            // The item's Name holds the full target path that SetRecentFiles set, not the trimmed
            // text shown to the user.
            ToolStripMenuItem recent = (ToolStripMenuItem)sender;

            if (this.CheckModifiedServiceList())
            {
                this.OpenServiceFile(recent.Name);
            }
        }

        #endregion

        private void checkExported()
        {
            // An exported list is locked: adding items, formatting, style changes, Save and Save
            // As are all disabled. The else branch re-enables them, which matters when moving from
            // an exported list to another list.
            if (Model.serviceList.Exported)
            {
                this.tabCtl_AddItems.Enabled = false;
                tabCtrl_format.Enabled = false;
                btnChangeStyle.Enabled = false;
                menu_saveService.Enabled = false;
                menu_saveServiceAs.Enabled = false;
            }
            else
            {
                this.tabCtl_AddItems.Enabled = true;
                tabCtrl_format.Enabled = true;
                btnChangeStyle.Enabled = true;
                menu_saveService.Enabled = true;
                menu_saveServiceAs.Enabled = true;
            }
        }

        private void menu_newService_Click(object sender, EventArgs e)
        {
            if (CheckModifiedServiceList())
            {
                //deselect the current item
                this.SelectNoItem(this, new EventArgs());

                //make empty service list
                Model.serviceList = new ServiceList();

                //refresh the list
                serviceListBox.LinkServiceList(Model.serviceList);
                // The new, empty list is linked to the service list box before it is redrawn.
                // checkExported runs last to lift any lock left by an exported list.
                serviceListBox.UpdateDisplay();

                //refresh the title
                updateViewTitle();
                
                //make sure the services is editable
                checkExported();
            }
        }

        private void menu_CheckForUpdates_Click(object sender, EventArgs e)
        {
            // A true result from CheckUpdates closes this form, which goes through
            // Form1_FormClosing and its unsaved-changes check.
            if (Model.CheckUpdates(true, false))
                Close();
        }

        private void menu_About_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        private void menu_updateResolution_Click(object sender, EventArgs e)
        {
            // The stage display window is set again before the main display window, and then
            // DisplayChanged refreshes the view.
            Model.setStageDisplayWindow();
            Model.setDisplayWindow();

            DisplayChanged();
        }

        #endregion

        #region Toolstrips

        #region Class things

        private void tlStrp1Btn_AddSong_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            createNewSong();
        }

        private void menu_editSelectedItem_Click(object sender, EventArgs e)
        {
            this.serviceListBox.EditSelectedItem();
        }

        private void menu_importSong_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            searchBox1.CloseResults();

            // The importer is disposed by the using block once its modal dialog closes.
            using (ImportExportResources.SongImporter importSong = new ImportExportResources.SongImporter(Model.songDatabase))
            {
                importSong.ShowDialog();
            }
        }
        private void menu_importBible_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            // Reuses the openServiceDialog field. Multiselect is on, so several Bible files can be
            // imported in one go.
            this.openServiceDialog = new OpenFileDialog()
            {
                Filter = "Bible files (*.xml, *.xmm, *.txt)|*.xml;*.xmm;*.txt|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
                Multiselect = true
            };

            if (this.openServiceDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in this.openServiceDialog.FileNames)
                {
                    // Files are imported one by one in the order returned. Bible references are
                    // rebuilt once, after the last file.
                    Model.bibleDatabase.ImportBible(file);
                }
                setBibleRefs();
            }
        }

        #endregion

        #endregion

        #region Tabbed Menu

        private void menu_practiceMode_Click(object sender, EventArgs e)
        {
            // Flips the model's flag first, then brings the view into line with the new value.
            Model.PracticeMode = !Model.PracticeMode;

            SetPracticeMode(Model.PracticeMode);
        }

        private void menu_serviceNext_Click(object sender, EventArgs e)
        {
            serviceListBox.SelectNext();
        }

        private void menu_servicePrevious_Click(object sender, EventArgs e)
        {
            serviceListBox.SelectPrevious();
        }

        private void menu_register_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            ActivationForm actF = new ActivationForm();

            actF.FormFromMenu();

            actF.ShowDialog();

            // Only a Yes result stores the key, both in the model and under HKEY_CURRENT_USER as
            // the ActivationKey value, and then marks the view activated. Cancel and No leave
            // everything unchanged.
            switch (actF.DialogResult)
            {
                case System.Windows.Forms.DialogResult.Yes:
                    Model.ActivationKey = actF.ActivationKey;
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\",
                        "ActivationKey",
                        Model.ActivationKey);
                    SetActivated();
                    break;
                case System.Windows.Forms.DialogResult.Cancel:
                    break;
                case System.Windows.Forms.DialogResult.No:
                    break;
            }
        }

        private void menu_manageSongs_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();

            ManageSongDatabase manageSongDatabase = new ManageSongDatabase(Model.songDatabase);
            // The manager is opened modelessly with Show, so the main form stays usable. New and
            // delete go through this form's handlers, while edit goes straight to Model.EditSong.
            manageSongDatabase.Show();

            manageSongDatabase.NewSong += manageSongsNewWrapper;
            manageSongDatabase.EditSong += Model.EditSong;
            manageSongDatabase.DeleteSong += manageSongsDelete;
        }

        private void menu_changeLocation_Click(object sender, EventArgs e)
        {
            // Opens the preferences at the section for changing the database location.
            this.changePreferences(Preferences.PreferencesLoadSection.ChangeDB);
        }

        #endregion

    }
}
