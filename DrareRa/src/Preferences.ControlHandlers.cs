/*
 * Event handlers and helpers for the preferences form. They fill the pick lists for Bibles and
 * interface languages, keep dependent controls consistent while the user edits, and on OK copy
 * every control's value into Settings before closing with DialogResult.OK. The database folder
 * text box is the shared anchor: each change to it is pushed to all seven background editors and
 * is followed by initBibles, which reloads the Bible list from that folder. The Bible combo box
 * and advancedBibleOptions1 mirror each other's choice, so the Bible style read on OK carries the
 * selected Bible. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using DrareRa.DataStructures;
using System.Globalization;
using System.Collections.ObjectModel;
using DrareRa.Resources;
using MessageBox = System.Windows.Forms.MessageBox;
using System.ComponentModel;
using DrareRa.Logging;
using System.Windows;
using FormControls;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace DrareRa
{
    public partial class Preferences : Form
    {
        /// <summary>
        /// Loads the Bibles found in the database folder currently typed in txtBx_dbLocation and
        /// binds them to cmboBx_bibleSelect, showing each Bible's Name and using its Filename as
        /// the value. It is rerun whenever the folder changes, so the list never reflects the old
        /// location.
        /// </summary>
        void initBibles()
        {
            var bibleDatabase = new DataStructures.BibleDatabase(txtBx_dbLocation.Text);

            var bibles = new List<DataStructures.Bible>();

            foreach (var b in bibleDatabase.BibleList)
            {
                bibles.Add(b.Value);
            }

            // With at least one Bible the saved default is reselected; with none the combo box is
            // emptied.
            if (bibles.Count > 0)
            {
                cmboBx_bibleSelect.DataSource = bibles;
                cmboBx_bibleSelect.DisplayMember = "Name";
                cmboBx_bibleSelect.ValueMember = "Filename";

                // The stored filename is selected by value; if that assignment throws
                // ArgumentNullException, the first Bible in the list is chosen instead.
                try
                {
                    cmboBx_bibleSelect.SelectedValue = Settings.DefaultBibleStyle.BibleToUse;
                }
                catch (ArgumentNullException)
                {
                    cmboBx_bibleSelect.SelectedIndex = 0;
                }
            }
            else
            {
                // DataSource is cleared before Items.Clear because WinForms rejects changes to
                // Items while a data source is bound.
                cmboBx_bibleSelect.DataSource = null;
                cmboBx_bibleSelect.Items.Clear();
            }

            // The advanced options control gets the same database in both branches, so its own
            // Bible list matches the combo box, including when it is empty.
            advancedBibleOptions1.UpdateBibleList(bibleDatabase);
        }

        /// <summary>
        /// Fills cmboBx_Language with every available culture, showing each one's native name in
        /// title case (for example "français" becomes "Français") and storing its culture name as
        /// the value.
        /// </summary>
        void setLanguageList()
        {
            var languages = new BindingList<CultureNames>();

            cmboBx_Language.Items.Clear();

            foreach (var culture in GetAvailableCultures())
            {
                languages.Add(new CultureNames(culture.Name, culture.TextInfo.ToTitleCase(culture.NativeName)));
            }
            
            //DataSource must be set at the end;
            cmboBx_Language.DataSource = languages;
            cmboBx_Language.DisplayMember = "NativeName";
            cmboBx_Language.ValueMember = "CultureName";
        }

        /// <summary>
        /// Returns the cultures the interface can be shown in. en-US is always first, followed by
        /// each subfolder of the Lang folder beside the executable whose name is a valid culture
        /// name and which contains the entry assembly's resource satellite. For an entry assembly
        /// named App, Lang\de counts only if it holds App.Resources.resources.dll.
        /// </summary>
        static ReadOnlyCollection<CultureInfo> GetAvailableCultures()
        {
            var result = new List<CultureInfo>();
            string languageDirectoryPath = System.Windows.Forms.Application.StartupPath + @"\Lang";
            var assembly = Assembly.GetEntryAssembly();
            CultureInfo defaultCulture = new CultureInfo("en-US");
            result.Add(defaultCulture);

            // Without an entry assembly there is no name to look for, so only en-US is returned.
            if (assembly != null)
            {
                string path = assembly.GetName().Name;

                foreach (var languageDirectory in Directory.GetDirectories(languageDirectoryPath))
                {

                    var dirinfo = new DirectoryInfo(languageDirectory);

                    CultureInfo cultureInfo = null;

                    // A folder whose name is not a culture name makes GetCultureInfo throw
                    // ArgumentException, and that folder is skipped.
                    try
                    {
                        cultureInfo = CultureInfo.GetCultureInfo(dirinfo.Name);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }

                    if (dirinfo.GetFiles(path + ".Resources.resources.dll").Length > 0)
                    {
                        result.Add(cultureInfo);
                    }
                }
            }
            return result.AsReadOnly();
        }

        /// <summary>
        /// Shows the logo named in txtBx_logoImage in the preview box; the text "Default" means no
        /// custom image, which leaves the box empty.
        /// </summary>
        void updateLogoImage()
        {
            //Picture box image
            try
            {
                // The previous bitmap is disposed before being replaced, which releases the image
                // file it was loaded from and its GDI handle.
                if (picBx_logo.Image != null)
                {
                    picBx_logo.Image.Dispose();
                    picBx_logo.Image = null;
                }

                if (txtBx_logoImage.Text != "Default")
                {
                    picBx_logo.Image = new System.Drawing.Bitmap(txtBx_logoImage.Text);
                }
            }
            catch (ArgumentException ex)
            {
                // A missing or unreadable image file makes the Bitmap constructor raise
                // ArgumentException; the error is logged and the preview stays empty.
                Logger.WriteLog(Logger.LogLevel.Error, "Could not load image " + txtBx_logoImage.Text + "\n" + ex.Message);
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult makes a modal ShowDialog report Cancel, and no
            // setting is written.
            this.Close();
        }
        /// <summary>
        /// Copies every control on the form into Settings, then closes with DialogResult.OK. The
        /// Bible combo handler has already pushed the selected filename into advancedBibleOptions1,
        /// so the Bible style rebuilt further down still carries the chosen Bible.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // The track bars count quarter seconds: a value of 6 becomes 1.5 seconds.
            Settings.FadeScreen = (float)(trkBr_fadeWindow.Value) / 4f;
            Settings.FadeToBlack = (float)(trkBr_fadeToBlack.Value) / 4f;
            Settings.SaveSongOnQuickEdit = ckBx_saveQuickEdit.Checked;
            Settings.AutoApplyPreview = ckBx_previewAutoApply.Checked;
            // The checkbox is phrased positively while the setting is negative, hence the
            // inversion.
            Settings.DontSelectNextVerse = !ckBx_selectNextItem.Checked;
            // With no Bible in the list, SelectedIndex is -1 and the stored choice is kept.
            if (cmboBx_bibleSelect.SelectedIndex != -1)
                Settings.DefaultBibleStyle.BibleToUse = cmboBx_bibleSelect.SelectedValue.ToString();

            //Licence Stuff
            Settings.Licence = new LicenceSettings();
            // This and the other enum settings below are converted from the combo box's displayed
            // string back to the enum through StringEnum.GetEnumFromString.
            Settings.Licence.Type = (LicenceType)(StringEnum.GetEnumFromString(typeof(LicenceType), cmboBx_licenceType.SelectedItem.ToString()));
            // The licence number box accepts only digit and Backspace keystrokes; see
            // txtBx_licenceNumber_KeyPress.
            Settings.Licence.Number = int.Parse(txtBx_licenceNumber.Text);
            // The single checkbox maps to two display modes: checked gives OnLength, unchecked
            // gives Never.
            Settings.CopyrightDisplay = ckBx_displayLicence.Checked ? ApplicationSettings.LicenseDisplay.OnLength : ApplicationSettings.LicenseDisplay.Never;
            Settings.LogoPath = txtBx_logoImage.Text;
            Settings.logoFillType = (ImageFillType)(StringEnum.GetEnumFromString(typeof(ImageFillType), cmboBx_logoStretchType.SelectedItem.ToString()));
            Settings.UseVerseOrderForLyricsList = ckBx_displaySongsVerseOrder.Checked;

            //Search
            Settings.Search.Web = ckBx_enableWebSearch.Checked;
            Settings.Search.Titles = ckBx_songSearchTitles.Checked;
            Settings.Search.Lyrics = ckBx_songSearchLyrics.Checked;
            Settings.Search.Authors = ckBx_songSearchAuthors.Checked;
            Settings.Search.Themes = ckBx_songSearchThemes.Checked;
            Settings.Search.Songbooks = ckBx_songSearchSongbooks.Checked;

            Settings.BibleSelectNum = (int)num_bibleVerseNum.Value;

            if (Settings.DatabaseLocation != txtBx_dbLocation.Text)
                Settings.DatabaseLocation = txtBx_dbLocation.Text;

            double l, t, r, b;
            // TryParse leaves the value at 0 when the text is not a number, so an empty margin box
            // gives a zero margin.
            Double.TryParse(txtBx_marginLeft.Text, out l);
            Double.TryParse(txtBx_marginTop.Text, out t);
            Double.TryParse(txtBx_marginRight.Text, out r);
            Double.TryParse(txtBx_marginBottom.Text, out b);

            Settings.ScreenMargins = new Thickness(l, t, r, b);

            //Get the monitor to display lyrics on
            if (cmboBx_monitor.SelectedItem.ToString() == DrareRa.Resources.Preferences.Preferences_CustomMonitor)
            {
                // For the custom entry, the four text boxes become the display rectangle;
                // otherwise the monitor is stored by device name.
                Settings.CustomDisplay = new
                    System.Drawing.Rectangle(int.Parse(txtBx_monitorLeft.Text),
                    int.Parse(txtBx_monitorTop.Text),
                    int.Parse(txtBx_monitorWidth.Text),
                    int.Parse(txtBx_monitorHeight.Text));
            }
            else
            {
                // Combo items show device names wrapped in parentheses. The parentheses are
                // stripped, and anything from the first NUL character onwards is cut off, so the
                // stored name matches the trimmed Screen.DeviceName compared in
                // cmboBx_monitor_SelectedIndexChanged.
                Settings.DisplayMonitor = cmboBx_monitor.SelectedItem.ToString().TrimStart('(').TrimEnd(')');
                if (Settings.DisplayMonitor.Contains('\0'))
                {
                    Settings.DisplayMonitor = Settings.DisplayMonitor.Substring(0, Settings.DisplayMonitor.IndexOf('\0')).Trim();
                }
            }

            //Get the monitor to display extra information on
            if (cmboBx_monitorStage.SelectedItem.ToString() == DrareRa.Resources.Preferences.Preferences_CustomMonitor)
            {
                // The stage display follows the same rules as the main display above, using its
                // own set of text boxes.
                Settings.CustomStageDisplay = new
                    System.Drawing.Rectangle(int.Parse(txtBx_monitorLeftStage.Text),
                    int.Parse(txtBx_monitorTopStage.Text),
                    int.Parse(txtBx_monitorWidthStage.Text),
                    int.Parse(txtBx_monitorHeightStage.Text));
            }
            else
            {
                Settings.StageDisplayMonitor = cmboBx_monitorStage.SelectedItem.ToString().TrimStart('(').TrimEnd(')');
                if (Settings.StageDisplayMonitor.Contains('\0'))
                {
                    Settings.StageDisplayMonitor = Settings.StageDisplayMonitor.Substring(0, Settings.StageDisplayMonitor.IndexOf('\0')).Trim();
                }
            }

            double titleStageMargin, nextStageMargin;
            Double.TryParse(txtBx_stageTitleMargin.Text, out titleStageMargin);
            Double.TryParse(txtBx_stageNextMargin.Text, out nextStageMargin);

            Settings.StageDisplayConfiguration = new StageConfig();
            // Stage margins are typed as percentages and stored as fractions: 25 becomes 0.25, and
            // a non-numeric entry becomes 0.
            Settings.StageDisplayConfiguration.TopMargin = titleStageMargin/100.0;
            Settings.StageDisplayConfiguration.RightMargin = nextStageMargin/100.0;

            //Default styles
            Settings.DefaultSongStyle = advancedSongOptions1.GetSettings(new SongStyle());
            // Each default style starts from a fresh instance filled by its advanced options
            // control, then takes margins, background and font from the matching editors. Later
            // lines set properties on what GetSettings returns, so it must run first, and any
            // values it set for those properties are replaced.
            Settings.DefaultSongStyle.Margins = marginSettings_song.GetMargin();
            Settings.DefaultSongStyle.Background = backgroundEditor_song.GetSettings();
            Settings.DefaultSongStyle.Font = textForegroundEditor_song.GetTextSettings();

            Settings.DefaultBibleStyle = advancedBibleOptions1.GetSettings(new BibleStyle());
            Settings.DefaultBibleStyle.Margins = marginSettings_bible.GetMargin();
            Settings.DefaultBibleStyle.Background = backgroundEditor_bible.GetSettings();
            Settings.DefaultBibleStyle.Font = textForegroundEditor_bible.GetTextSettings();

            // The five note template boxes map to slots 0 to 4 of Settings.NoteTemplates by
            // position.
            Settings.NoteTemplates[0] = txtBx_noteTemplate1.Text;
            Settings.NoteTemplates[1] = txtBx_noteTemplate2.Text;
            Settings.NoteTemplates[2] = txtBx_noteTemplate3.Text;
            Settings.NoteTemplates[3] = txtBx_noteTemplate4.Text;
            Settings.NoteTemplates[4] = txtBx_noteTemplate5.Text;

            Settings.DefaultNoteStyle = advancedNoteOptions1.GetSettings(new NoteStyle());
            Settings.DefaultNoteStyle.Margins = marginSettings_note.GetMargin();
            Settings.DefaultNoteStyle.Background = backgroundEditor_note.GetSettings();
            Settings.DefaultNoteStyle.Font = textForegroundEditor_note.GetTextSettings();

            // Media
            Settings.ImageSetOrder = (ImageSetOrder)(StringEnum.GetEnumFromString(typeof(ImageSetOrder),
                cmboBx_imageSetSortOrder.SelectedItem.ToString()));

            Settings.DefaultImageStyle = advancedImageOptions1.GetSettings(new ImageStyle());
            // Image and video styles pass through two controls in turn: the advanced options fill
            // a new style, then the media foreground editor adds its values to that result, which
            // is cast back to the concrete style type.
            Settings.DefaultImageStyle = (ImageStyle)(mediaForegroundEditor1.GetSettings(Settings.DefaultImageStyle));
            Settings.DefaultImageStyle.Margins = marginSettings_image.GetMargin();
            Settings.DefaultImageStyle.Background = backgroundEditor_image.GetSettings();

            Settings.DefaultVideoStyle = advancedVideoOptions1.GetSettings(new VideoStyle());
            Settings.DefaultVideoStyle = (VideoStyle)(mediaForegroundEditor2.GetSettings(Settings.DefaultVideoStyle));
            Settings.DefaultVideoStyle.Margins = marginSettings_video.GetMargin();
            Settings.DefaultVideoStyle.Background = backgroundEditor_video.GetSettings();

            // The time style has no advanced options control, so it starts from a plain TimeStyle.
            Settings.DefaultTimeStyle = new TimeStyle();
            Settings.DefaultTimeStyle.Font = textForegroundEditor_time.GetTextSettings();
            Settings.DefaultTimeStyle.Margins = marginSettings_time.GetMargin();
            Settings.DefaultTimeStyle.Background = backgroundEditor_time.GetSettings();

            Settings.LinkSongTextStyleToLicence = ckBx_linkSongLicenceText.Checked;
            Settings.LinkSongMarginStyleToLicence = ckBx_LinkSongLicenceMargin.Checked;


            textForegroundEditor_songLicence.UnlinkFromSongStyle();
            marginSettings_songLicence.UnlinkFromSongStyle();

            // The licence style stores the values now held by the licence editors; whether they
            // follow the song style is recorded separately in the two link flags above.
            Settings.DefaultSongLicenceStyle = new TextStyle();
            Settings.DefaultSongLicenceStyle.Font = textForegroundEditor_songLicence.GetTextSettings();
            Settings.DefaultSongLicenceStyle.Margins = marginSettings_songLicence.GetMargin();

            Settings.SaveSongCopyrightToken(txtBx_licenceToken.Text);

            // The language-change message appears only when the language or the right-to-left flag
            // actually differs from the stored values.
            if (Settings.Language != (string)(cmboBx_Language.SelectedValue) || Settings.UseRTL != ckBx_RTL.Checked)
            {
                Settings.Language = (string)(cmboBx_Language.SelectedValue);
                Settings.UseRTL = ckBx_RTL.Checked;
                MessageBox.Show(MessageBoxes.MsgBx_LanguageChanged);
            }

            // If none of the three radio buttons is checked, the previous preview level is kept.
            if (radFullLiveStreamPreviews.Checked)
            {
                Settings.VideoStreamPreviewLevel = ApplicationSettings.VideoStreamPreviewLevels.Full;
            }
            else if (radPartialLiveStreamPreviews.Checked)
            {
                Settings.VideoStreamPreviewLevel = ApplicationSettings.VideoStreamPreviewLevels.Partial;
            }
            else if (radNoStreamPreviews.Checked)
            {
                Settings.VideoStreamPreviewLevel = ApplicationSettings.VideoStreamPreviewLevels.NoPreview;
            }

            Settings.DefaultStreamStyle = new StreamStyle();
            Settings.DefaultStreamStyle = (StreamStyle)(mediaForegroundEditor_streams.GetSettings(Settings.DefaultStreamStyle));
            Settings.DefaultStreamStyle.Margins = marginSettings_streams.GetMargin();
            Settings.DefaultStreamStyle.Background = backgroundEditor_streams.GetSettings();

            //Hybrid form mode
            Settings.DefaultBasherMode = (BasherModes)StringEnum.GetEnumFromString(typeof(BasherModes), cmboBx_DefaultBasher.SelectedItem.ToString());

            Settings.DefaultAlertStyle = new AlertStyle();
            Settings.DefaultAlertStyle.AlertType = (AlertTypes)StringEnum.GetEnumFromString(typeof(AlertTypes), cmboBx_AlertType.SelectedItem.ToString());
            Settings.DefaultAlertStyle.AlertColour = (AlertColours)StringEnum.GetEnumFromString(typeof(AlertColours), cmboBx_AlertColour.SelectedItem.ToString());
            // The slider value is scaled to an integer size starting at 1: 0 gives 1, and 0.6
            // gives 3 (0.6 × 4 = 2.4, truncated to 2, plus 1).
            Settings.DefaultAlertStyle.Size = (int)(slider_AlertSize.value1 * 4f) + 1;
            Settings.DefaultAlertStyle.CapitalLetters = chkbxAlertCaps.Checked;


            //Close the form
            this.DialogResult = DialogResult.OK;
            // DialogResult is set before Close so that the caller's ShowDialog returns OK.
            this.Close();

        }

        private void trkBr_fadeWindow_Scroll(object sender, EventArgs e)
        {
            // Uses the same quarter-second scaling as btn_ok_Click, so the label matches what will
            // be saved; a value of 3 shows "0.75s".
            lblFadeWindowNum.Text = ((float)(trkBr_fadeWindow.Value) / 4f).ToString() + "s";
        }

        private void trkBr_fadeToBlack_Scroll(object sender, EventArgs e)
        {
            lblFadeToBlackNum.Text = ((float)(trkBr_fadeToBlack.Value) / 4f).ToString() + "s";
        }

        /// <summary>
        /// Resets the database folder to the relative path .\Data\, pushes it to every background
        /// editor, and reloads the Bibles from it.
        /// </summary>
        private void btn_dbLocationDefault_Click(object sender, EventArgs e)
        {
            txtBx_dbLocation.Text = (@".\Data\");
            backgroundEditor_song.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_bible.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_note.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_image.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_video.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_time.DatabaseFolder = txtBx_dbLocation.Text;
            backgroundEditor_streams.DatabaseFolder = txtBx_dbLocation.Text;
            initBibles();
        }

        /// <summary>
        /// Lets the user browse for a database folder, starting at the current one. The choice is
        /// stored relative to the executable's folder and then propagated exactly as in
        /// btn_dbLocationDefault_Click.
        /// </summary>
        private void btn_changeDbLocation_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = txtBx_dbLocation.Text;
            folderBrowserDialog1.ShowNewFolderButton = true;
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtBx_dbLocation.Text = DataStructures.Helper.AbsolutePathToRelativePath(folderBrowserDialog1.SelectedPath, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                backgroundEditor_song.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_bible.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_note.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_image.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_video.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_time.DatabaseFolder = txtBx_dbLocation.Text;
                backgroundEditor_streams.DatabaseFolder = txtBx_dbLocation.Text;
                initBibles();
            }
        }

        /// <summary>
        /// Entering the licence tab reruns both link handlers, so linked licence editors pick up
        /// song font or margin edits made on other tabs.
        /// </summary>
        private void preferencesTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage selectedTab = preferencesTabControl.SelectedTab;

            if (selectedTab == tab_songs_license)
            {
                ckBx_linkSongLicenceText_CheckedChanged(this, e);
                ckBx_LinkSongLicenceMargin_CheckedChanged(this, e);
            }
        }

        /// <summary>
        /// Discards every keystroke except digits and Backspace.
        /// </summary>
        private void txtBx_licenceNumber_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(Keys.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the image picker at the current logo path, stores the chosen file relative to the
        /// executable's folder, and refreshes the preview.
        /// </summary>
        private void txtBx_LogoImage_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = txtBx_logoImage.Text;
            if (!openFileDialog1.CheckFileExists)
                openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtBx_logoImage.Text = DataStructures.Helper.AbsolutePathToRelativePath(openFileDialog1.FileName, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                updateLogoImage();
            }
        }

        /// <summary>
        /// Restores the built-in logo: the "Default" text clears the preview and the fill type
        /// returns to Scaled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            txtBx_logoImage.Text = "Default";
            cmboBx_logoStretchType.SelectedItem = StringEnum.GetStringValue(ImageFillType.Scaled);
            updateLogoImage();
        }

        /// <summary>
        /// Works like the licence number filter but also lets '.' through for decimal margins.
        /// </summary>
        private void txtBx_margin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(Keys.Back) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The first licence type takes no number, so index 0 disables the number label and box.
        /// </summary>
        private void cmboBx_licenceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbl_licenceNumber.Enabled = !(0 == cmboBx_licenceType.SelectedIndex);
            txtBx_licenceNumber.Enabled = !(0 == cmboBx_licenceType.SelectedIndex);
        }

        /// <summary>
        /// Replaces only BibleToUse in the advanced Bible options by reading their current values
        /// out first. A null selection, as with an empty list, clears the Bible there too.
        /// </summary>
        private void cmboBx_bibleSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmboBx_bibleSelect.SelectedValue != null)
            {
                BibleStyle bs = advancedBibleOptions1.GetSettings(new BibleStyle());
                bs.BibleToUse = cmboBx_bibleSelect.SelectedValue.ToString();
                advancedBibleOptions1.ApplySettings(bs);
            }
            else
            {
                BibleStyle bs = advancedBibleOptions1.GetSettings(new BibleStyle());
                bs.BibleToUse = null;
                advancedBibleOptions1.ApplySettings(bs);
            }
        }

        /// <summary>
        /// Mirrors a Bible picked inside advancedBibleOptions1 back into the combo box, completing
        /// the two-way sync with cmboBx_bibleSelect_SelectedIndexChanged.
        /// </summary>
        private void advancedBibleOptions1_BibleChanged(object sender, EventArgs e)
        {
            BibleStyle bs = advancedBibleOptions1.GetSettings(new BibleStyle());

            //Set the defaults to this Bible
            cmboBx_bibleSelect.SelectedValue = bs.BibleToUse;
        }

        /// <summary>
        /// Presets the right-to-left box from the chosen culture, for example checking it for
        /// ar-SA; the user can still change it before pressing OK.
        /// </summary>
        private void cmboBx_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmboBx_Language.SelectedValue != null)
            {
                ckBx_RTL.Checked = new CultureInfo(((CultureNames)(cmboBx_Language.SelectedItem)).CultureName).TextInfo.IsRightToLeft;
            }
        }

        /// <summary>
        /// Choosing the custom entry unlocks the four bounds boxes for manual entry. Any other
        /// entry locks them and fills them with the bounds of the screen whose NUL-trimmed device
        /// name equals the entry without its parentheses. If no screen matches, the empty rectangle
        /// leaves all four boxes at 0.
        /// </summary>
        private void cmboBx_monitor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmboBx_monitor.SelectedItem.ToString() == DrareRa.Resources.Preferences.Preferences_CustomMonitor)
            {
                panel_customMonitor.Enabled = true;
            }
            else
            {
                panel_customMonitor.Enabled = false;
                System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();
                foreach (Screen s in Screen.AllScreens)
                {
                    var deviceName = s.DeviceName;
                    if (deviceName.Contains('\0'))
                    {
                        deviceName = deviceName.Substring(0, deviceName.IndexOf('\0')).Trim();
                    }

                    if (deviceName == cmboBx_monitor.SelectedItem.ToString().TrimStart('(').TrimEnd(')'))
                    {
                        bounds = s.Bounds;
                    }
                }
                txtBx_monitorLeft.Text = bounds.Left.ToString();
                txtBx_monitorTop.Text = bounds.Top.ToString();
                txtBx_monitorWidth.Text = bounds.Width.ToString();
                txtBx_monitorHeight.Text = bounds.Height.ToString();
            }
        }

        /// <summary>
        /// Does the same as the main display handler, for the stage display's panel and text boxes.
        /// </summary>
        private void cmboBx_monitorStage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmboBx_monitorStage.SelectedItem.ToString() == DrareRa.Resources.Preferences.Preferences_CustomMonitor)
            {
                panel_customMonitorStage.Enabled = true;
            }
            else
            {
                panel_customMonitorStage.Enabled = false;
                System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();

                foreach (Screen s in Screen.AllScreens)
                {
                    var deviceName = s.DeviceName;
                    if (deviceName.Contains('\0'))
                    {
                        deviceName = deviceName.Substring(0, deviceName.IndexOf('\0')).Trim();
                    }
                    if (deviceName == cmboBx_monitorStage.SelectedItem.ToString().TrimStart('(').TrimEnd(')'))
                    {
                        bounds = s.Bounds;
                    }
                }
                txtBx_monitorLeftStage.Text = bounds.Left.ToString();
                txtBx_monitorTopStage.Text = bounds.Top.ToString();
                txtBx_monitorWidthStage.Text = bounds.Width.ToString();
                txtBx_monitorHeightStage.Text = bounds.Height.ToString();
            }
        }

        private void btn_openInExplorer_Click(object sender, EventArgs e)
        {
            // Starting a folder path through the shell opens it in the file manager; the relative
            // location is first resolved against the current directory.
            System.Diagnostics.Process.Start(System.IO.Path.GetFullPath(this.txtBx_dbLocation.Text));
        }

        /// <summary>
        /// Tree nodes are named after tab pages. A named node selects the tab page with the same
        /// name, searching only the tab control's direct children; unnamed nodes do nothing.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Name != "")
            {
                var c = preferencesTabControl.Controls.Find(e.Node.Name, false);
                if (c.Length > 0)
                    preferencesTabControl.SelectedTab = (TabPage)c[0];
            }
        }

        private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Collapsing is always cancelled, so the navigation tree stays fully expanded.
            e.Cancel = true;
        }

        private void ckBx_linkSongLicenceText_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, the licence text editor is linked to the song editor's current text
            // settings and the checkbox shows the linked icon; unchecking unlinks it and shows the
            // unlinked icon.
            if (ckBx_linkSongLicenceText.Checked)
            {
                textForegroundEditor_songLicence.LinkToSongStyle(textForegroundEditor_song.GetTextSettings());
                ckBx_linkSongLicenceText.Image = ResourcesManager.Linked;
            }
            else
            {
                textForegroundEditor_songLicence.UnlinkFromSongStyle();
                ckBx_linkSongLicenceText.Image = ResourcesManager.Unlinked;
            }
        }
        /// <summary>
        /// The margin counterpart of the text link handler above, using the song margin editor.
        /// </summary>
        private void ckBx_LinkSongLicenceMargin_CheckedChanged(object sender, EventArgs e)
        {
            if (ckBx_LinkSongLicenceMargin.Checked)
            {
                marginSettings_songLicence.LinkToSongStyle(marginSettings_song.GetMargin());
                ckBx_LinkSongLicenceMargin.Image = ResourcesManager.Linked;
            }
            else
            {
                marginSettings_songLicence.UnlinkFromSongStyle();
                ckBx_LinkSongLicenceMargin.Image = ResourcesManager.Unlinked;
            }
        }

        #region different token preview methods

        private void btn_licenceTokenDefault_Click(object sender, EventArgs e)
        {
            txtBx_licenceToken.Text = ApplicationSettings.DefaultSongCopyrightToken();
        }
        private void btn_licenceTokenHelp_Click(object sender, EventArgs e)
        {
            TokenHelp th = new TokenHelp();
            th.ShowDialog();
        }
        /// <summary>
        /// Passes the request straight to the video options control.
        /// </summary>
        internal void RemoveVLC()
        {
            advancedVideoOptions1.RemoveVLC();
        }
        #endregion

        #region About

        private void ckBx_displayLicence_CheckedChanged(object sender, EventArgs e)
        {
            // The licence, licence style and token group boxes are editable only while the licence
            // is set to display.
            grpBx_Licence.Enabled = ckBx_displayLicence.Checked;
            grpBx_licenceStyle.Enabled = ckBx_displayLicence.Checked;
            grpBx_licenceToken.Enabled = ckBx_displayLicence.Checked;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created non-visual components; they are released only
            // on explicit disposal, before the base form disposes the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
