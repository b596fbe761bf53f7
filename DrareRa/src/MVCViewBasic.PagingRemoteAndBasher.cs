/*
 * Drives the main form's paging through the service list, the remote display menu, video option
 * edits and the bible basher overlay. doPageDown puts the selected part of the current item live
 * through that item type's display control, then moves the service list selection forward past
 * items whose ItemExists is false. SelectPreviousItemLastPart does the reverse and selects the
 * last parts of the item it lands on. Remote display updates and disconnects are marshalled onto
 * the UI thread before their menu item is found by IP address. Basher passages and notes go live
 * directly after the live window's settings are saved in Model.CurrentDisplaySettings, so
 * retracting the basher can restore them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;

using DrareRa;
using DrareRa.Backgrounds;
using DrareRa.Controllers;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Bible;
using DrareRa.FormControls;
using DrareRa.ImportExport;
using DrareRa.ImportExport.SongImport;
using DrareRa.Logging;

using DrareRa.PowerPoint;
using DrareRa.Resources;
using DrareRa.Video;
using DrareRa.RemoteDisplayController;
    


namespace DrareRa
{
    public partial class MVCViewBasic : Form
    {
        /// <summary>
        /// Refreshes both WPF windows synchronously through their Dispatchers, then posts work to
        /// the video controls' thread, which reloads the video only when the current item is a
        /// video whose Index matches the path that got a thumbnail.
        /// </summary>
        public void onVideoThumbnailCache_ThumbnailGenerated(string videoPath) 
        {
            previewWindow.Dispatcher.Invoke(new genericBlankDelegate(previewWindow.RefreshDisplay));
            liveWindow.Dispatcher.Invoke(new genericBlankDelegate(liveWindow.RefreshDisplay));

            // BeginInvoke does not wait, so currentItem is read when the posted action runs, not
            // when the event fires.
            videoControls.BeginInvoke(new Action(() =>
            {
                if (currentItem != null && currentItem.Type == ServiceItemTypes.Video && currentItem.Index == videoPath)
                {
                    videoControls.SetVideo(currentItem);
                }
            }));
        }

        /// <summary>
        /// Adapts the song manager's event signature to createNewSong; the sender and event data
        /// are ignored.
        /// </summary>
        private void manageSongsNewWrapper(object sender, SongEventArgs e)
        {
            createNewSong();
        }

        /// <summary>
        /// Confirmation is asked only when the song is both in the service list and in the song
        /// database; answering No leaves everything untouched. A song not in the service list is
        /// deleted from the database without a prompt.
        /// </summary>
        public void manageSongsDelete(object sender, SongEventArgs e)
        {
            if (Model.serviceList != null && Model.serviceList.Contains(e.SongIndex) && Model.songDatabase.songList.ContainsKey(e.SongIndex))
            {
                if (System.Windows.MessageBox.Show(
                    string.Format(MessageBoxes.MsgBx_DeleteSong, Model.songDatabase[e.SongIndex].Name),
                    BasicView.AltText_DeleteSong, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
                {
                    return;
                }
                // The service list entries are removed before the database deletion.
                Model.serviceList.Remove(ServiceItemTypes.Lyrics, e.SongIndex);
            }
            Model.songDatabase.DeleteSong(e.SongIndex);
        }


        /// <summary>
        /// Dispatches on the current item's type to ask its display control whether the first part
        /// is live; currentItem must not be null, and any type not listed reports false.
        /// </summary>
        bool firstIsLive()
        {
            switch (currentItem.Type)
            {
                case ServiceItemTypes.Lyrics:
                    return lyricsList1.FirstIsLive();

                case ServiceItemTypes.Scripture:
                    return bibleVerseDisplay1.FirstIsLive();

                case ServiceItemTypes.Images:
                    return imagesDisplayList1.FirstIsLive();

                case ServiceItemTypes.Notes:
                    return quickNoteDisplay1.IsLive();

                case ServiceItemTypes.Video:
                    return videoControls.IsLive;

                case ServiceItemTypes.Time:
                    return timeDisplay1.IsLive();

                case ServiceItemTypes.VideoStream:
                    return videoStreamDisplay.IsLive;

                case ServiceItemTypes.Slides:
                    return slidesDisplay1.FirstIsLive();

                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the four multi-part types (lyrics, images, scripture, slides) have a selection to
        /// move; every other type does nothing.
        /// </summary>
        void selectBeforeLive()
        {
            switch (currentItem.Type)
            {
                case ServiceItemTypes.Lyrics:
                    lyricsList1.SelectBeforeLive();
                    break;

                case ServiceItemTypes.Images:
                    imagesDisplayList1.SelectBeforeLive();
                    break;

                case ServiceItemTypes.Scripture:
                    bibleVerseDisplay1.SelectBeforeLive();
                    break;

                case ServiceItemTypes.Slides:
                    slidesDisplay1.SelectBeforeLive();
                    break;
            }
        }


        /// <summary>
        /// onPreviewApplyTriggered runs before any part goes live. Lyrics, scripture, images and
        /// slides put the selected part live and only move to the next service item once their last
        /// part is live. Notes, video, time and video stream go live and move on at once.
        /// </summary>
        private void doPageDown()
        {
            if (currentItem != null)
            {
                onPreviewApplyTriggered();
                switch (currentItem.Type)
                {
                    case ServiceItemTypes.Lyrics:
                        lyricsList1.SetSelectedItemAsLive(true);
                        if (lyricsList1.LastIsLive())
                        {
                            // The do-while always steps at least once and keeps stepping while the
                            // item now selected is missing. Example: five items, index 1 selected,
                            // items 2 and 3 missing, so it stops at 4. If every later item is
                            // missing it stops at index Count - 1 anyway.
                            do
                            {
                                serviceListBox.SelectNext();
                            } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        }
                        break;

                    case ServiceItemTypes.Scripture:
                        // go to the next passage
                        bibleVerseDisplay1.SetSelectedItemAsLive(true);
                        if (bibleVerseDisplay1.LastIsLive())
                        {
                            do
                            {
                                serviceListBox.SelectNext();
                            } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        }
                        break;

                    case ServiceItemTypes.Notes:
                        // go to next note item
                        quickNoteDisplay1.SetLive();
                        // A note has a single part, so it goes live and the selection always
                        // advances.
                        do
                        {
                            serviceListBox.SelectNext();
                        } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        break;

                    case ServiceItemTypes.Images:
                        // go to the next item
                        imagesDisplayList1.GoLiveWithSelected();
                        if (imagesDisplayList1.LastIsLive())
                        {
                            do
                            {
                                serviceListBox.SelectNext();
                            } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        }
                        break;

                    case ServiceItemTypes.Video:
                        // go to the next item
                        videoControls.SetLive();
                        // A video is one part, so it goes live and the selection moves on straight
                        // away.
                        do
                        {
                            serviceListBox.SelectNext();
                        } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        break;

                    case ServiceItemTypes.Time:
                        // go to the next item
                        timeDisplay1.SetLive();
                        do
                        {
                            serviceListBox.SelectNext();
                        } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        break;

                    case ServiceItemTypes.VideoStream:
                        // go to the next item
                        videoStreamDisplay.SetLive();
                        do
                        {
                            serviceListBox.SelectNext();
                        } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        break;

                    case ServiceItemTypes.Slides:
                        // go to the next slide
                        slidesDisplay1.GoLiveWithSelected();
                        if (slidesDisplay1.LastIsLive())
                        {
                            do
                            {
                                serviceListBox.SelectNext();
                            } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        }
                        break;

                    // An announcement screen has no live step here; paging only moves the
                    // selection on.
                    case ServiceItemTypes.AnnouncementScreen:
                        do
                        {
                            serviceListBox.SelectNext();
                        } while (!currentItem.ItemExists && serviceListBox.SelectedIndex < Model.serviceList.Count - 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Steps back past missing items but stops at index 0, then for multi-part types selects
        /// the last parts so backward paging continues from the item's end.
        /// </summary>
        private void SelectPreviousItemLastPart()
        {
            do
            {
                serviceListBox.SelectPrevious();
            } while (!currentItem.ItemExists && serviceListBox.SelectedIndex > 0);

            switch (currentItem.Type)
            {
                case ServiceItemTypes.Lyrics:
                    lyricsList1.SelectLastItems();
                    break;

                case ServiceItemTypes.Scripture:
                    bibleVerseDisplay1.SelectLastItems();
                    break;

                case ServiceItemTypes.Images:
                    imagesDisplayList1.SelectLastItems();
                    break;

                case ServiceItemTypes.Slides:
                    slidesDisplay1.SelectLastItems();
                    break;
            }
        }

        #region serviceItem add/edit/remove event handling

        private void tabCtl_AddItems_Selecting(object sender, TabControlCancelEventArgs e)
        {

        }
        #endregion

        #region Video

        /// <summary>
        /// Copies loop, start, end and volume from the controls into the current item; muting
        /// stores volume 0, so the unmuted level is not kept on the item. The preview is rebuilt
        /// afterwards so it reflects the new options.
        /// </summary>
        private void videoControls_VideoOptionsChanged(object sender, EventArgs e)
        {
            currentItem.VideoOptions.Loop = videoControls.Loop;
            currentItem.VideoOptions.StartTime = videoControls.StartTime;
            currentItem.VideoOptions.EndTime = videoControls.EndTime;
            if (videoControls.Mute)
            {
                currentItem.VideoOptions.Volume = 0;
            }
            else
            {
                currentItem.VideoOptions.Volume = videoControls.Volume;
            }
            RebuildPreviewDisplaySettings(this, new EventArgs());
        }
        #endregion

        #region SplitContains Panel2
        /// <summary>
        /// Makes splitContainer2 fill Panel2; layout is suspended so the width and height changes
        /// are applied in one layout pass.
        /// </summary>
        private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
        {
            SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer2.Width = splitContainer1.Panel2.Width;
            splitContainer2.Height = splitContainer1.Panel2.Height;
            splitContainer2.ResumeLayout();
            ResumeLayout();
        }
        #endregion

        /// <summary>
        /// Checks the DirectX level again and stores the same result in both the model and the
        /// projection window so they agree.
        /// </summary>
        private void videoControls_DirectXChanged(object sender, EventArgs e)
        {
            VideoInfo.DirectXInstallLevel newDirectXState = VideoInfo.RequiredDirectXExists();
            Model.DirectXState = newDirectXState;
            Model.projectionWindow.DirectXState = newDirectXState;
        }

        /// <summary>
        /// The error report menu entry is visible only while the logger reports errors.
        /// </summary>
        public void onReportErrorStatusChanged(object sender, EventArgs e)
        {
            menu_reportErrors.Visible = Logger.CheckForErrors();
        }

        /// <summary>
        /// A menu item is added only when the dialog returns OK and the model accepts the display.
        /// </summary>
        private void menu_connectRemoteDisplay_Click(object sender, EventArgs e)
        {
            ConfigRemoteDisplay remoteDisplayDialog = new ConfigRemoteDisplay();

            if (remoteDisplayDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (Model.AddRemoteDisplay(remoteDisplayDialog.Display, remoteDisplayDialog.Type))
                {
                    DisplayMenuItem menuItem = new DisplayMenuItem(remoteDisplayDialog.Display);
                    menuItem.Width = menu_extendedDisplays.DropDown.Width;
                    menuItem.DisplayDisconnectRequest += new EventHandler(DisconnectDisplay_Click);
                    // Inserted ahead of the last three dropdown entries; with five entries it goes
                    // at index 2.
                    menu_extendedDisplays.DropDownItems.Insert(menu_extendedDisplays.DropDown.Items.Count - 3, menuItem);
                }
            }
        }

        /// <summary>
        /// The sender is cast to DisplayInfoMessage and its IP address is passed to the model; the
        /// menu item itself is not removed here.
        /// </summary>
        private void DisconnectDisplay_Click(object sender, EventArgs e)
        {
            Model.RemoveRemoteDisplay(((DisplayInfoMessage)sender).IpAddress);
        }

        /// <summary>
        /// May be raised off the UI thread; it then re-runs itself synchronously through Invoke and
        /// returns.
        /// </summary>
        private void Model_DisplayInfoChanged(object sender, DisplayInfoEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => 
                {
                    Model_DisplayInfoChanged(sender, e);
                }));
                return;
            }

            // The sender is a boxed IP address, so unboxing needs it to be exactly a long.
            long ip = (long)sender;
            for (int i = 0; i < menu_extendedDisplays.DropDownItems.Count; i++)
            {
                // The exact type check skips separators, other entries and any subclass of
                // DisplayMenuItem; only the first item with a matching IP is updated.
                if (menu_extendedDisplays.DropDownItems[i].GetType() == typeof(DisplayMenuItem))
                {
                    DisplayMenuItem menuItem = (DisplayMenuItem)menu_extendedDisplays.DropDownItems[i];
                    if (menuItem.DisplayInfo.IpAddress == ip)
                    {
                        menuItem.UpdateDisplayInfo(e.DisplayInfo);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same marshalling and search as Model_DisplayInfoChanged, but the matching item is
        /// removed.
        /// </summary>
        private void RemoteDisplayDisconnected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => 
                {
                    RemoteDisplayDisconnected(sender, e);
                }));
                return;
            }

            long ip = (long)sender;
            for (int i = 0; i < menu_extendedDisplays.DropDownItems.Count; i++)
            {
                if (menu_extendedDisplays.DropDownItems[i].GetType() == typeof(DisplayMenuItem))
                {
                    DisplayMenuItem menuItem = (DisplayMenuItem)menu_extendedDisplays.DropDownItems[i];
                    if (menuItem.DisplayInfo.IpAddress == ip)
                    {
                        // The break stops the loop right after removing, so it never goes on over
                        // the shifted indices.
                        menu_extendedDisplays.DropDownItems.Remove(menuItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the path and device name from the stream display, invalidates the service list so
        /// the new title is drawn, then copies loop, times and volume from videoControls, not from
        /// the stream display.
        /// </summary>
        private void videoStreamDisplay_VideoOptionsChanged(object sender, EventArgs e)
        {
            currentItem.Index = videoStreamDisplay.Path;
            currentItem.Title.Content = videoStreamDisplay.DeviceName;
            serviceListBox.Invalidate(true);
            
            currentItem.VideoOptions.Loop = videoControls.Loop;
            currentItem.VideoOptions.StartTime = videoControls.StartTime;
            currentItem.VideoOptions.EndTime = videoControls.EndTime;
            if (videoControls.Mute)
            {
                currentItem.VideoOptions.Volume = 0;
            }
            else
            {
                currentItem.VideoOptions.Volume = videoControls.Volume;
            }
            RebuildPreviewDisplaySettings(this, new EventArgs());
        }

        private void tab_formatForeground_Resize(object sender, EventArgs e)
        {
            // The margin control gets 30 percent of the tab width, such as 150 pixels for a 500
            // pixel tab; its height is kept.
            marginSettings_foreStyle.Size = new Size((int)(tab_formatForeground.Width * 0.3), marginSettings_foreStyle.Height);
        }

        private void splitContainer2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SetFocusToCenter();
        }

        private void pptController_ReturnFocus(object sender, EventArgs e)
        {
            Activate();
        }

        void pptController_OnSlideChanged(object sender, DrareRa.PowerPoint.PowerpointController.SlideEventArgs e)
        {
            slidesDisplay1.SlideChanged(e);
        }

        /// <summary>
        /// Builds a one-off display from the chosen verse: passage text with verse numbers set by
        /// the default bible style, an optional passage name placed by NamePosition, then the text
        /// layer and background, and sends it live.
        /// </summary>
        private void bibleBasher1_PassageChosen(object sender, PassageChosenEventArgs e)
        {
            DisplaySettings displaySetting = new DisplaySettings();
            BibleStyle style = Model.CurrentSettings.DefaultBibleStyle;
            BiblePassage bPassage = new BiblePassage(bibleBasher1.GetBible(), e.Verse, "");
            string text = bPassage.GetWholePassage().ToString(style.VerseNums);
            // Example: with DisplayBibleName on and WholePassage, the template becomes
            // "[bible-wholepassage] [bible-name]" before tokens are filled in. For any other Name
            // only the bible-name part, or nothing, is left.
            string passageName = (style.DisplayBibleName) ? " [bible-name]" : "";
            switch (style.Name)
            {
                case PassageName.WholePassage:
                    passageName = "[bible-wholepassage]" + passageName;
                    break;
                case PassageName.JustThisPart:
                    passageName = "[bible-passage]" + passageName;
                    break;
            }
            passageName = TokenManager.FormatForBiblePassage(passageName, bPassage);
            if (passageName != "")
            {
                switch (style.NamePosition)
                {
                    case PassageNamePosition.Top:
                        text = passageName + "\r\n" + text;
                        break;
                    case PassageNamePosition.Bottom:
                        text = text + "\r\n" + passageName;
                        break;
                    // Overlay puts the name in its own layer, aligned right and bottom at size 12
                    // with a 2 percent margin, instead of inside the passage text.
                    case PassageNamePosition.Overlay:
                        FontSettings passageNameFont = new FontSettings(style.Font);
                        passageNameFont.FontAlignment = "Right";
                        passageNameFont.FontSize = 12;
                        passageNameFont.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        TextLayerSettings passageNameLayer = new TextLayerSettings(passageName, passageNameFont);
                        passageNameLayer.Level = LayerLevel.Overlay;
                        passageNameLayer.Margin = new MarginsPercentage(2);
                        displaySetting.Layers.Add(passageNameLayer);
                        break;
                }
            }

            // The text layer is added after any overlay layer, so the overlay comes first in the
            // layer list.
            displaySetting.AddTextLayer(text, style);
            displaySetting.Title = displaySetting.Title + " - " + bPassage.PassageName;
            displaySetting.SubTitle = bPassage.FirstVerse;
            displaySetting.AddBackgroundLayer(style.Background);
            // The live settings are saved only on the first bash, so later bashes do not overwrite
            // the pre-bash display with a basher one.
            if (!Model.BibleBashing)
            {
                Model.CurrentDisplaySettings = liveWindow.GetDisplaySettings();
                Model.BibleBashing = true;
            }
            goLive(displaySetting);
        }

        /// <summary>
        /// Same flow as a chosen passage, but with the default note style, a fixed title and no
        /// passage name.
        /// </summary>
        private void bibleBasher1_NoteChosen(object sender, string text)
        {
            DisplaySettings displaySetting = new DisplaySettings();
            TextStyle style = Model.CurrentSettings.DefaultNoteStyle;
            displaySetting.AddTextLayer(text, style);
            displaySetting.Title = "Note Basher Note";
            displaySetting.AddBackgroundLayer(style.Background);
            if (!Model.BibleBashing)
            {
                Model.CurrentDisplaySettings = liveWindow.GetDisplaySettings();
                Model.BibleBashing = true;
            }
            goLive(displaySetting);
        }

        /// <summary>
        /// Restores the saved live display only if bashing is active and something was saved, then
        /// always clears the flag, resets the button and returns focus.
        /// </summary>
        private void bibleBasher1_Retracted(object obj)
        {
            if (Model.BibleBashing && Model.CurrentDisplaySettings != null)
            {
                goLive(Model.CurrentDisplaySettings);
            }
            Model.BibleBashing = false;
            btn_bibleBasherExtend.Text = "+";
            SetFocusToCenter();
        }

        /// <summary>
        /// Toggles the basher; when it opens it takes focus and the button shows "-".
        /// </summary>
        private void btn_bibleBasherExtend_Click(object sender, EventArgs e)
        {
            bibleBasher1.Extended = !bibleBasher1.Extended;
            if (bibleBasher1.Extended)
            {
                btn_bibleBasherExtend.Text = "-";
                bibleBasher1.Focus();
            }
            else
            {
                btn_bibleBasherExtend.Text = "+";
            }
        }

        /// <summary>
        /// Shows the text as an alert using the default alert style.
        /// </summary>
        private void bibleBasher1_AlertChosen(object sender, string text)
        {
            Model.DisplayAlert(DisplayType.Alert, new AlertSettings(text, Model.CurrentSettings.DefaultAlertStyle));
        }

        /// <summary>
        /// A stage alert takes colour, capitals and size from the default alert style but always
        /// uses StageScroll; other AlertStyle properties keep their defaults.
        /// </summary>
        private void bibleBasher1_StageAlertChosen(object sender, string text)
        {
            Model.DisplayAlert(DisplayType.Stage, 
                new AlertSettings(
                    text, 
                    new AlertStyle() 
                        { 
                            AlertColour = Model.CurrentSettings.DefaultAlertStyle.AlertColour, 
                            AlertType = AlertTypes.StageScroll, 
                            CapitalLetters = Model.CurrentSettings.DefaultAlertStyle.CapitalLetters,
                            Size = Model.CurrentSettings.DefaultAlertStyle.Size,
                        }
                )
            );
        }



        /// <summary>
        /// Disposes the designer's components only when called with disposing true, then lets the
        /// base form release its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
