using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;
using System.Windows.Threading;


using DrareRa.Logging;

using DrareRa.DataStructures;
using DrareRa.RemoteDisplayController;
using DrareRa.PowerPoint;
using DrareRa.Video;
using DrareRa.Properties;
using DrareRa.FormControls;
using DrareRa.WPFMediaKit.DirectShow.MediaPlayers;
using System.Windows;
using DrareRa.Resources;


namespace DrareRa
{
    public partial class MVCViewBasic : Form
    {
        #region Items Menu

        /// <summary>
        /// Launch the getting started guide
        /// </summary>
        private void menu_gettingStarted_Click(object sender, EventArgs e)
        {
            searchBox1.CloseResults();
            
            string helpFile = Path.Combine(Directory.GetCurrentDirectory(), @".\Help\DrareRa_-_Getting_Started_Guide.pdf");
            Process.Start(helpFile);
        }

        // Shows the preferences menu
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            changePreferences();
        }

        /// <summary>
        /// Marshals to show the preferences dialog
        /// </summary>
        /// <param name="section">The section of the dialog to focus on loading, default is none</param>
        private void changePreferences(Preferences.PreferencesLoadSection section = Preferences.PreferencesLoadSection.None)
        {
            // Save the cursor type
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Pull any pending edits from the style widgets into the settings first, so the dialog
            // opens with current values and applySettingsToView below does not discard them.
            saveSettingsFromView();

            Preferences pref = new Preferences(Model.CurrentSettings, section);

            if (!Model.EnableVLCVideo)
            {
                pref.RemoveVLC();
            }
            searchBox1.CloseResults();

            // Captured before the dialog opens, so the database is reloaded only when the location
            // actually changed. Reopening the same path is skipped.
            string prevDatabasePath = Model.CurrentSettings.DatabaseLocation;

            Cursor.Current = cur;

            // Display the dialog
            pref.ShowDialog();

            // The dialog's settings are taken back whatever way it closed. This line sets the
            // model's settings; everything below only re-applies the model's settings to the view
            // and the displays.
            Model.CurrentSettings = pref.Settings;
            
            // Only reset the song database, if the database has been moved or deleted
            if (prevDatabasePath != pref.Settings.DatabaseLocation)
            {
                Model.setDatabase();
            }

            Model.SetLogo(Model.CurrentSettings.LogoPath, Model.CurrentSettings.logoFillType);
            Model.SetScreenMargins(Model.CurrentSettings.ScreenMargins);

            Model.ConfigureStageDisplay();

            // Each step below reads from Model.CurrentSettings, so they must run after it has been
            // replaced.
            menu_updateResolution_Click(this, new EventArgs());

            UpdateDisplayMenu();
            RebuildPreviewDisplaySettings(this, new EventArgs());

            applySettingsToView();

            // Restore the selected song
            if (currentItem != null)
                selectItemFromService(this, new ServiceItemEventArgs(currentItem));

            setBibleRefs();
            videoStreamDisplay.PreveiwLevel = Model.CurrentSettings.VideoStreamPreviewLevel;
            previewWindow.videoStreamPreviewLevel = Model.CurrentSettings.VideoStreamPreviewLevel;
            liveWindow.videoStreamPreviewLevel = Model.CurrentSettings.VideoStreamPreviewLevel;
        }

        /// <summary>
        /// Move to the next search box
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If the active tab's search box already has focus, move on to the next tab. The
            // modulo wraps the last tab back to the first: with 3 tabs, index 2 goes to (2 + 1) %
            // 3 = 0.
            if (tabCtl_AddItems.SelectedTab.Controls[0].Focused)
            {
                tabCtl_AddItems.SelectedIndex = (tabCtl_AddItems.SelectedIndex + 1) % tabCtl_AddItems.TabCount;
            }

            tabCtl_AddItems.SelectedTab.Controls[0].Focus();
        }

        /// <summary>
        /// Opens the form to send an error log report
        /// </summary>
        private void menu_reportErrors_Click(object sender, EventArgs e)
        {
            // Display the form to send a report
            SendLog send = new SendLog();
            send.SelectLog(Logger.LastLog);
            send.ShowDialog();
            // After the report dialog closes, the menu entry stays visible only while the logger
            // still reports errors.
            menu_reportErrors.Visible = Logger.CheckForErrors();
        }

        /// <summary>
        /// Will show or hide the stage display based on the enabled state
        /// </summary>
        private void menu_showStageDisplay_Click(object sender, EventArgs e)
        {
            // A click while the entry is unchecked and enabled opens the stage display. Any other
            // state, including disabled, hides it.
            if (menu_showStageDisplay.Checked == false && menu_showStageDisplay.Enabled == true)
            {
                ShowStageDisplay();
            }
            else
            {
                HideStageDisplay();
            }

            // Ensure Keyboard control is not lost
            SetFocusToCenter();
        }

        /// <summary>
        /// Launch Facebook for DrareRa
        /// </summary>
        private void menu_facebook_Click(object sender, EventArgs e)
        {
            Process.Start(Helper.GetDefaultBrowserPath(), "http://www.facebook.com/examplechurchapp");
        }

        /// <summary>
        /// Launch twitter for DrareRa
        /// </summary>
        private void menu_twitter_Click(object sender, EventArgs e)
        {
            Process.Start(Helper.GetDefaultBrowserPath(), "http://www.twitter.com/examplechurchapp");
        }

        /// <summary>
        /// Launch YouTube for DrareRa
        /// </summary>
        private void menu_youTube_Click(object sender, EventArgs e)
        {
            Process.Start(Helper.GetDefaultBrowserPath(), "http://www.youtube.com/examplechurchapp");
        }

        /// <summary>
        /// Handles the select song base functionality creates a service item with the specified song and sets the lyrics to the
        /// proper location
        /// </summary>
        private void onSongSelected(object sender, SearchBox.SearchCompleteEventArgs e)
        {
            // Add the song to the displaylist
            serviceListBox.AddServiceItem(new ServiceItem((ServiceItemTypes.song), Model.songDatabase[e.Filename].Titles[e.TitleIndex], e.Filename));

            // StartVerse may be past the end of the loaded lyrics. In that case the current
            // selection is left as it is, avoiding an out-of-range index.
            if (lyricsList1.Items.Count > e.StartVerse)
            {
                lyricsList1.SelectedIndex = e.StartVerse;
            }
        }

        // Function called when a verse has been chosen to add to the service list
        private void onBibleVerseAdded(object sender, SearchEventArgs e)
        {
            // Eliminates exceptions on exit by checking for the NULL case
            Bible bible = bibleSelector2.GetBible();

            // GetBible can return null, as it does during exit. In that case no item is added.
            if (bible != null)
            {
                serviceListBox.AddServiceItem(
                    new ServiceItem(
                        ServiceItemTypes.bible,
                        new ServiceItemTitle(new Bible.BiblePassage(bible, e.Verse, "").PassageName),
                        e.Verse
                    )
                );
            }
        }

        /// <summary>
        /// Add service item to the service and handle the corresponding view updates.
        /// </summary>
        private void onItemAdded(object sender, ServiceItemEventArgs e)
        {
            if (e.Item.Type == ServiceItemTypes.video)
            {
                // For a video item, Index holds the file path. A thumbnail is cached before the
                // item reaches the list.
                VideoThumbnailCache.addThumbnail((string)e.Item.Index);
            }
            serviceListBox.AddServiceItem(e.Item);
        }

        /// <summary>
        /// This is used to resize the search box as the form is resized
        /// </summary>
        private void tabAddItem_SearchSong_Resize(object sender, EventArgs e)
        {
            // Keeps an 11 pixel gap between the search box and the tab's edge as the form resizes.
            searchBox1.Width = tabAddItem_SearchSong.Width - 11;
        }

        /// <summary>
        /// Changes the style widgets to display the selected song service item's settings
        /// </summary>
        private void selectItemFromService(object sender, ServiceItemEventArgs e)
        {
            // Stored first so the methods called at the end, SetFocusToCenter and the preview
            // rebuild, see the new item.
            currentItem = e.Item;
            bool missingItem = false;

            // Assume the item can be styled. The powerpoint and missing-item branches below turn
            // these widgets off again.
            btnChangeStyle.Enabled = true;
            marginSettings_foreStyle.Visible = true;
            backgroundEditor_style.Visible = true;

            switch (e.Item.Type)
            {
                case ServiceItemTypes.song:

                    Song currSong = null;
                    // An exported service reads the song from the export's own Data folder.
                    // Otherwise the song must already be in the database, or it is treated as
                    // missing.
                    if (Model.serviceList.Exported)
                    {
                        currSong = new Song();
                        currSong.Read(Model.serviceList.ExportedDirectory + "\\Data\\Songs\\", (string)e.Item.Index);
                    }
                    else if (Model.songDatabase.songList.ContainsKey((string) e.Item.Index))
                    {
                        currSong = Model.songDatabase[(string) e.Item.Index];
                    }

                    if (currSong != null)
                    {
                        lyricsList1.SetSong(currSong);

                        if (e.Item.Style != null)
                        {
                            textForegroundEditor_text.ApplySettings(((SongStyle)e.Item.Style).Font);
                            marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                            backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                            advancedSongOptions1.SetSettings((SongStyle)e.Item.Style);
                        }
                        else
                        {
                            textForegroundEditor_text.ApplySettings(Model.CurrentSettings.DefaultSongStyle.Font);
                            marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultSongStyle.Margins);
                            backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultSongStyle.Background);
                            advancedSongOptions1.SetSettings(Model.CurrentSettings.DefaultSongStyle);
                        }


                        // Set the song title of the displayed song
                        grpBx_SongDisplay.Text = currSong.TitlesAsString(" // ");

                        tabCtrl_displayArea.SelectedTab = tabDisplay_song;
                        tabCtrl_FormatFore.SelectedTab = tabFormatFore_text;
                        tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_song;

                    }
                    else
                    {
                        missingItem = true;
                        grpBx_SongDisplay.Text = e.Item.Title.Content;
                    }
                    break;
                case ServiceItemTypes.bible:

                    // Shown only when at least one Bible is installed or the service is exported.
                    // Otherwise the item is marked missing.
                    if (Model.bibleDatabase.BibleList.Count > 0 || Model.serviceList.Exported)
                    {
                        if (e.Item.Style != null)
                        {
                            textForegroundEditor_text.ApplySettings(((BibleStyle)e.Item.Style).Font);
                            marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                            backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                            advancedBibleOptions1.ApplySettings((BibleStyle)e.Item.Style);
                        }
                        else
                        {
                            textForegroundEditor_text.ApplySettings(Model.CurrentSettings.DefaultBibleStyle.Font);
                            marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultBibleStyle.Margins);
                            backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultBibleStyle.Background);
                            advancedBibleOptions1.ApplySettings(Model.CurrentSettings.DefaultBibleStyle);
                        }

                        if (Model.serviceList.Exported)
                        {
                            // This path casts Style without a null check. It relies on exported
                            // Bible items always carrying a BibleStyle.
                            Bible bible = Bible.Read(Model.serviceList.ExportedDirectory + "\\Data\\Bibles\\",
                                ((BibleStyle)e.Item.Style).BibleToUse);
                            // A new BibleStyle is passed so that only the verse-number option is
                            // read from the advanced options widget.
                            bibleVerseDisplay1.SetBiblePassage(bible, (Bible.BiblePassage)e.Item.Index, 
                                advancedBibleOptions1.GetSettings(new BibleStyle()).VerseNums);
                        }
                        else
                        {
                            // Update the view to show which verse is being displayed
                            bibleVerseDisplay1.SetBiblePassage(Model.bibleDatabase[advancedBibleOptions1.GetBibleIndex()],
                                (Bible.BiblePassage)e.Item.Index, advancedBibleOptions1.GetSettings(new BibleStyle()).VerseNums);
                        }

                        tabCtrl_FormatFore.SelectedTab = tabFormatFore_text;
                        tabCtrl_displayArea.SelectedTab = tabDisplay_bible;
                        tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_bible;
                    }
                    else
                    {
                        missingItem = true;
                    }

                    grpBx_BibleDisplay.Text = e.Item.Name;
                    break;

                case ServiceItemTypes.note:

                    // Update the text and formatting
                    quickNoteDisplay1.LinkText(e.Item);

                    if (e.Item.Style != null)
                    {
                        textForegroundEditor_text.ApplySettings(((NoteStyle)e.Item.Style).Font);
                        marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                        backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                        advancedNoteOptions1.SetSettings((NoteStyle)e.Item.Style);
                    }
                    else
                    {
                        textForegroundEditor_text.ApplySettings(Model.CurrentSettings.DefaultNoteStyle.Font);
                        marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultNoteStyle.Margins);
                        backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultNoteStyle.Background);
                        advancedNoteOptions1.SetSettings(Model.CurrentSettings.DefaultNoteStyle);
                    }
                    

                    grpBx_NoteDisplay.Text = e.Item.Name;
                    tabCtrl_FormatFore.SelectedTab = tabFormatFore_text;
                    tabCtrl_displayArea.SelectedTab = tabDisplay_note;
                    tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_note;

                    break;
                case ServiceItemTypes.video:

                    if (System.IO.File.Exists((string)e.Item.Index))
                    {
                        videoControls.SetVideo(e.Item);

                        if (e.Item.Style != null)
                        {
                            marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                            backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                            mediaForegroundEditor.SetSettings((MediaStyle)e.Item.Style);

                            advancedVideoOptions1.SetSettings((VideoStyle)e.Item.Style);
                        }
                        else
                        {
                            marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultVideoStyle.Margins);
                            backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultVideoStyle.Background);
                            mediaForegroundEditor.SetSettings(Model.CurrentSettings.DefaultVideoStyle);
                            advancedVideoOptions1.SetSettings(Model.CurrentSettings.DefaultVideoStyle);
                        }

                        tabCtrl_FormatFore.SelectedTab = tabFormatFore_media;
                        tabCtrl_displayArea.SelectedTab = tabDisplay_video;
                        tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_video;
                    }
                    else
                    {
                        missingItem = true;
                    }

                    grpBx_videoDisplay.Text = e.Item.Name;

                    break;

                case ServiceItemTypes.videoStream:

                    videoStreamDisplay.Path = (string)e.Item.Index;

                    if (e.Item.Style != null)
                    {
                        marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                        backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                        mediaForegroundEditor.SetSettings((MediaStyle)e.Item.Style);
                    }
                    else
                    {
                        marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultStreamStyle.Margins);
                        backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultStreamStyle.Background);
                        mediaForegroundEditor.SetSettings(Model.CurrentSettings.DefaultStreamStyle);
                    }

                    tabCtrl_displayArea.SelectedTab = tabDisplay_videoStream;
                    tabCtrl_FormatFore.SelectedTab = tabFormatFore_media;
                    tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_blank;
                    break;
                // A blank item has nothing to show, so it goes through the missing-item path and
                // its widgets are hidden.
                case ServiceItemTypes.blank:
                    missingItem = true;
                    break;
                case ServiceItemTypes.clock:

                    // Update the display to sync with the item
                    timeDisplay1.LinkItem(currentItem);

                    if (e.Item.Style != null)
                    {
                        textForegroundEditor_text.ApplySettings(((TextStyle)e.Item.Style).Font);

                        marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                        backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                    }
                    else
                    {
                        textForegroundEditor_text.ApplySettings(Model.CurrentSettings.DefaultTimeStyle.Font);
                        marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultTimeStyle.Margins);
                        backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultTimeStyle.Background);
                    }

                    // Switch the Format view
                    tabCtrl_FormatFore.SelectedTab = tabFormatFore_text;
                    tabCtrl_displayArea.SelectedTab = tabDisplay_time;
                    tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_blank;

                    break;

                case ServiceItemTypes.powerpoint:

                    // Slides need both the file and PowerPoint automation. If either is absent,
                    // the item is shown as missing.
                    if (System.IO.File.Exists((string)e.Item.Index)
                        && PowerpointController.CheckPowerPointAutomation())
                    {
                        // Get the slides initialized if they are not already
                        slidesDisplay1.LinkItem(e.Item);

                        tabCtrl_FormatFore.SelectedTab = tabFormatFore_blank;
                        tabCtrl_displayArea.SelectedTab = tabDisplay_slides;
                        tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_blank;
                        btnChangeStyle.Enabled = false;
                        marginSettings_foreStyle.Visible = false;
                        backgroundEditor_style.Visible = false;

                        // Resets the hidden background editor to a plain solid background, so
                        // values from the previously selected item are not carried over.
                        backgroundEditor_style.ApplySettings(new SolidBackgroundSettings());
                    }
                    else
                    {
                        missingItem = true;
                    }

                    grpBx_displaySlides.Text = e.Item.Name;
                    break;

                case ServiceItemTypes.images:
                    // Update the text and formatting
                    tabCtrl_displayArea.SelectedTab = tabDisplay_blank;

                    bool display = false;

                    if (Model.serviceList.Exported)
                    {
                        // Exported services look for the set under the export's Data folder, while
                        // normal services look under the database location. The base path passed
                        // on differs to match.
                        if (ImageSet.CheckExists((string)e.Item.Index, Model.serviceList.ExportedDirectory + "\\Data\\Images\\Sets\\"))
                        {
                            imagesDisplayList1.SetServiceItem(e.Item, Model.serviceList.ExportedDirectory + "\\Data");
                            display = true;
                        }
                    }
                    else
                    {
                        if (ImageSet.CheckExists((string)e.Item.Index, Model.CurrentSettings.DatabaseLocation + "\\Images\\Sets\\"))
                        {
                            imagesDisplayList1.SetServiceItem(e.Item, Model.CurrentSettings.DatabaseLocation);
                            display = true;
                        }
                    }

                    if (display)
                    {
                        if (e.Item.Style != null)
                        {
                            marginSettings_foreStyle.SetMargin(e.Item.Style.Margins);
                            backgroundEditor_style.ApplySettings(e.Item.Style.Background);
                            mediaForegroundEditor.SetSettings((ImageStyle)e.Item.Style);
                            advancedImageOptions1.SetSettings((ImageStyle)e.Item.Style);
                        }
                        else
                        {
                            marginSettings_foreStyle.SetMargin(Model.CurrentSettings.DefaultImageStyle.Margins);
                            backgroundEditor_style.ApplySettings(Model.CurrentSettings.DefaultImageStyle.Background);
                            mediaForegroundEditor.SetSettings(Model.CurrentSettings.DefaultImageStyle);
                            advancedImageOptions1.SetSettings(Model.CurrentSettings.DefaultImageStyle);
                        }

                        // Update the text and formatting
                        tabCtrl_displayArea.SelectedTab = tabDisplay_images;
                        tabCtrl_FormatFore.SelectedTab = tabFormatFore_media;
                        tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_image;
                    }
                    else
                    {
                        missingItem = true;
                    }

                    grpBx_displayImages.Text = e.Item.Name;

                    break;
                default:
                    break;
            }

            // Each branch above sets this flag when its content cannot be found. In that case all
            // styling is disabled and the "not exists" tab is shown, whatever tabs the branch
            // chose.
            if (missingItem)
            {
                serviceListBox.SetMissingItem();

                marginSettings_foreStyle.Visible=false;
                backgroundEditor_style.Visible = false;
                btnChangeStyle.Enabled = false;

                tabCtrl_displayArea.SelectedTab = tabDisplay_notExists;
                tabCtrl_FormatFore.SelectedTab = tabFormatFore_blank;
                tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_blank;
            }
            else
            {
                // If selecting the item updates the item mark as such
                Model.serviceList[Model.serviceList.IndexOf(e.Item)].ItemExists = true;
            }

            // Ensure Keyboard control is not lost due to mouse click
            SetFocusToCenter();

            // Change the preview to match the style
            RebuildPreviewDisplaySettings(this, new EventArgs());
        }

        /// <summary>
        /// Sets the focus to the center object in the current tab based on some logic.
        /// </summary>
        public void SetFocusToCenter()
        {
            // Items that do not exist or are not selected give focus back to the search box of the
            // active add tab.
            if (currentItem != null && currentItem.ItemExists)
            {
                switch (currentItem.Type)
                {
                    case ServiceItemTypes.song:

                        lyricsList1.Focus();

                        break;
                    case ServiceItemTypes.bible:

                        // Focus the current verse display so keyboard events are routed properly
                        bibleVerseDisplay1.Focus();

                        break;
                    case ServiceItemTypes.note:
                        quickNoteDisplay1.Focus();

                        break;
                    case ServiceItemTypes.video:
                        videoControls.Focus();

                        break;
                    case ServiceItemTypes.images:
                        imagesDisplayList1.Focus();
                        break;
                    case ServiceItemTypes.clock:

                        timeDisplay1.Focus();

                        break;
                    case ServiceItemTypes.videoStream:

                        videoStreamDisplay.Focus();

                        break;
                    case ServiceItemTypes.powerpoint:

                        slidesDisplay1.Focus();

                        break;
                }
            }
            else
            {
                tabCtl_AddItems.SelectedTab.Controls[0].Focus();
            }
        }

        /// <summary>
        /// Selects blank item for viewing and unselects the service item
        /// </summary>
        public void SelectNoItem(object sender, EventArgs e)
        {
            tabCtrl_displayArea.SelectedTab = tabDisplay_blank;
            tabCtrl_FormatFore.SelectedTab = tabFormatFore_blank;
            tabCtrl_styleAdvanced.SelectedTab = tabStyleAdvanced_blank;
            btnChangeStyle.Enabled = false;
            marginSettings_foreStyle.Visible = false;
            backgroundEditor_style.Visible = false;
            currentItem = null;

            RebuildPreviewDisplaySettings(sender, e);
        }

        private void serviceListBox_ItemRemoved(object sender, ServiceItemEventArgs e)
        {
            // Closing a presentation is skipped while any remaining service item still uses the
            // same file. Index values are compared with ==, so a match depends on how the object
            // comparison treats Index.
            if (e.Item != null)
            {
                switch (e.Item.Type)
                {
                    case ServiceItemTypes.powerpoint:

                        for (int i = 0; i < Model.serviceList.Count; i++)
                        {
                            if (Model.serviceList[i].Index == e.Item.Index)
                            {
                                return;
                            }
                        }
                        PowerpointController.ClosePresentation((string)e.Item.Index);

                        break;
                }
            }
        }

        /// <summary>
        /// Changing tab selection runs searchToolStripMenuItem_Click. Because the new tab's search
        /// box is not focused yet, that call only focuses it and does not advance the tab again.
        /// </summary>
        private void tabCtl_AddItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shortcut always points to the next search box
            searchToolStripMenuItem_Click(sender, e);
        }

        // Called when the qurick add control is used to edit a song
        private void editSongFromService(object sender, SongEventArgs e)
        {
            // Songs not in the database, such as those from an exported service, cannot be edited
            // from here.
            if (Model.songDatabase.songList.ContainsKey(e.SongIndex))
            {
                // Edit the song
                Model.EditSong(this, e);

                // Update the service list
                Model.serviceList.UpdateTitle(e.SongIndex, ServiceItemTypes.song, Model.songDatabase[e.SongIndex].Titles[0]);
            }
        }

        /// <summary>
        /// Creates a song from scrath by bringing the edit box up and adding the song to the song database.
        /// </summary>
        /// <returns>The filename of the song if one was entered. Null if the song was not created.</returns>
        private string createNewSong()
        {
            Song song = new Song();

            EditSongForm ESF = new EditSongForm();

            ESF.Directory = Model.CurrentSettings.DatabaseLocation + "\\Songs\\";

            ESF.SetSong(song);

            ESF.Type = EditSongForm.FormType.New;

            // Show the edit song interface
            ESF.ShowDialog();

            // Add the song to the song database
            if (ESF.DialogResult == DialogResult.OK
                && !Model.songDatabase.AddSong(song.Filename)) // Song was not created successfully
            {
                return null;
            }

            return song.Filename;
        }

        /// <summary>
        /// Check to see if the service list has been modified and recommend save changes.
        /// </summary>
        /// <returns>True if the serivce list has not been modified, or if the service list has been modified and the user
        /// selected to not save changes. If save changes is selected a save will first be attempted.</returns>
        public bool CheckModifiedServiceList()
        {
            // Returns false only when the user picks Cancel. Yes saves and then continues, No
            // continues without saving.
            if (Model.serviceList.IsModified)
            {
                var result = System.Windows.MessageBox.Show(MessageBoxes.MsgBx_SaveChanges, MessageBoxes.MsgBx_SaveChangesTitle, System.Windows.MessageBoxButton.YesNoCancel);
                switch (result)
                {
                    case System.Windows.MessageBoxResult.Yes:
                        menu_saveService_Click(this, new EventArgs());
                        return true;
                    case System.Windows.MessageBoxResult.No:
                        return true;
                    case System.Windows.MessageBoxResult.Cancel:
                        return false;
                }
            }
            return true; // always return true as this is a passthrough method
        }
        // Called when the quick add control needs to create a new song
        private void createNewSongFromService(object sender, SongEventArgs e)
        {
            // Create a basic song structure
            e.SongIndex = createNewSong();

            // Add the item if we have a valid song
            if (e.SongIndex != null)
            {
                // Database lookup by the new filename. This relies on createNewSong having added
                // the song.
                serviceListBox.AddServiceItem(new ServiceItem(ServiceItemTypes.song, Model.songDatabase[e.SongIndex].Titles[0], e.SongIndex));
            }
        }

        /// <summary>
        /// Save the modified song, if enabled to do so.
        /// </summary>
        private void onQuickEditMadeToSong(object sender, EventArgs e)
        {
            // Saving writes to the database Songs folder, even when the song was loaded from an
            // exported service.
            if (Model.CurrentSettings.SaveSongOnQuickEdit)
            {
                // Save the song to file, since it was modified
                lyricsList1.SongToDisplay.Save(Model.CurrentSettings.DatabaseLocation + "/Songs/", lyricsList1.SongToDisplay.Filename);
            }
        }

        private void editImageSetFromService(object sender, ServiceItemEventArgs e)
        {
            RenameItem RI = new RenameItem(ServiceItemTypes.images, true);
            ServiceItem curServiceItem = e.Item;

            RI.Title = curServiceItem.Title.Content;

            DialogResult result = RI.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Update the images
                if (imagesDisplayList1.RenameImageSet(curServiceItem, RI.Title))
                {
                    serviceListBox.UpdateDisplay();
                    serviceListBox.ReselectItem();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(MessageBoxes.MsgBx_NameTaken);
                }
            }
        }

        #endregion

        #region Automations
        /// <summary>
        /// Updates the title window of the application to include the filename, if the filenmae is set.
        /// </summary>
        private void updateViewTitle()
        {
            if (Model.serviceList != null)
            {
                // Exported services show their title without the modified marker. Otherwise an
                // asterisk marks unsaved changes, and services without a filename show the "new
                // service" text.
                if (Model.serviceList.Exported)
                {
                    Text = "DrareRa - " + Model.serviceList.Title + " (" + LangStrings.Word_Exported + ")";
                }
                else if (Model.serviceList.Filename != "" && Model.serviceList.Filename != null)
                {
                    Text = "DrareRa - " + (Model.serviceList.IsModified ? "*" : "") + Model.serviceList.Title;
                }
                else
                {
                    Text = "DrareRa - " + (Model.serviceList.IsModified ? "*" : "") + BasicView.AltText_NewService;
                }
            }
            else
            {
                Text = "DrareRa";
            }
        }

        /// <summary>
        /// This event handler hit when the service list modified state is changed. It updates the title bar.
        /// </summary>
        private void onServiceListModifiedChanged(object sender, EventArgs e)
        {
            
            // Only update the text if the event if from the service list.
            // If the songDatabase is the sender, it might trigger the modified state, but not the serviceList.
            if (sender.Equals(Model.serviceList))
            {
                updateViewTitle();
            }
        }

        /// <summary>
        /// The automated back up trigger.
        /// 
        /// This handler checks to see if the service list matches the sender and actually triggers a back up when the modified
        /// flag is set.
        /// </summary>
        private void onServiceListModified(object sender, EventArgs e)
        {
            // Only back up if sender is the serviceList and the service list has been modified. The senders used are time
            // dependent i.e. only the call once for each state change.
            if (sender.Equals(Model.serviceList) && Model.serviceList.IsModified)
            {
                // Every modification of the service list overwrites the same backup file.
                Model.serviceList.Save("auto_backup_service.fws", false, true);
            }
        }

        #endregion

        private void btn_styleCollapse_Click(object sender, EventArgs e)
        {
            // Any panel taller than 50 pixels counts as expanded and is collapsed fully. Otherwise
            // the panel reopens at 154 pixels scaled by the current factor, plus a 4 pixel gap. At
            // a scale of 1.5 that is 231 + 4 = 235 pixels from the bottom.
            if(splitContainer3.Panel2.Height > 50)
            {
                toolTip1.SetToolTip(btn_styleCollapse, BasicView.View_Panel_TransisiontEdit_Show_TT);
                splitContainer3.SplitterDistance = splitContainer3.Height ;
                btn_styleCollapse.Image = ResourcesManager.ArrowUp;
                
            }
            else
            {
                toolTip1.SetToolTip(btn_styleCollapse, BasicView.View_Panel_TransisiontEdit_Hide_TT);
                splitContainer3.SplitterDistance = splitContainer3.Height - 4 - (int)(154 * currentScaleFactor.Height) ;
                btn_styleCollapse.Image = ResourcesManager.ArrowDown;
            }
            SetFocusToCenter();
        }

        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            // When the menu would run past the bottom of the primary screen's working area, it
            // opens upward instead. For right-to-left layouts it is anchored at the button's right
            // edge.
            if (btnChangeStyle.PointToScreen(new System.Drawing.Point(btnChangeStyle.Left, btnChangeStyle.Bottom)).Y + changeStyle_dropDown.Size.Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                changeStyle_dropDown.Show(btnChangeStyle, 
                    new System.Drawing.Point(this.RightToLeft == RightToLeft.Yes ? btnChangeStyle.Width : 0, -changeStyle_dropDown.Size.Height));
            }
            else
            {
                changeStyle_dropDown.Show(btnChangeStyle,
                    new System.Drawing.Point(this.RightToLeft == RightToLeft.Yes ? btnChangeStyle.Width : 0, btnChangeStyle.Height));
            }

        }
    }
}
