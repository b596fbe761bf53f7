/*
 * Shows the images of one service item's image set as a thumbnail list with a toolbar, and keeps
 * three things in step: the ImageSet on disk, the items of imageSlideList1, and the live and
 * auto-loop state. SetServiceItem loads a set from the Images\Sets folder under the database
 * location and points a FileSystemWatcher at that folder, so files changed, created, deleted or
 * renamed outside the program show up in the list. The add, remove, move, update, paste and drop
 * handlers turn the watcher off before writing and back on afterwards, so the control's own file
 * writes are not handled a second time. autoLoopTimer drives the auto loop. While the looped set
 * is the one on screen, each tick goes live with the selected item; otherwise the tick steps
 * through loopImageSet, raises LoopApplyTriggered, and the GetSelectedImage* methods report the
 * looped image instead of the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DrareRa.DataStructures;
using DrareRa.Images;
using System.Net;
using DrareRa.Logging;
using DrareRa.FormControls;
using System.Drawing;
using System.Threading;

namespace DrareRa
{
    public class ImagesDisplayList : UserControl
    {
        #region Variables
        /// <summary>
        /// Built in code rather than by the designer; its Value1 becomes imageSlideList1.ImageScale
        /// whenever it changes.
        /// </summary>
        private DrareRa.FormControls.ZoomSlider zoomSlider;
        private ToolStripControlHost toolStripControlHost;
        /// <summary>
        /// The item whose set is shown; loop-speed edits are written into its
        /// ImageOptions.LoopTime. IsSelectedTabChanged(false) sets it to null, which stops those
        /// writes until the next SetServiceItem.
        /// </summary>
        private DrareRa.DataStructures.ServiceItem imageServiceItem;
        /// <summary>
        /// Position inside loopImageSet of the image the loop last reached; the tick wraps it
        /// modulo the set's image count.
        /// </summary>
        private int loopIndex = 0;
        /// <summary>
        /// Path and name reported by GetSelectedImagePath/Name when the shown set is not the looped
        /// one: either the image the loop on another set reached, or the selection recorded by
        /// onItemChosenChanged.
        /// </summary>
        private string loopImagePath;
        private string loopImageName;
        /// <summary>
        /// The set currently displayed; null until the first SetServiceItem, and most handlers
        /// below dereference it.
        /// </summary>
        private ImageSet imageSet = null;
        /// <summary>
        /// The set being auto-looped or holding the live item; null when no loop is running.
        /// </summary>
        private ImageSet loopImageSet = null;
        /// <summary>
        /// Follows the shown set's folder; its path and EnableRaisingEvents are only set in
        /// SetServiceItem.
        /// </summary>
        private FileSystemWatcher watchFiles;
        #endregion

        #region Designer Variables
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip tlStrp_imageDisplay;
        private System.Windows.Forms.ToolStripButton tlStrpImage_addImage;
        private System.Windows.Forms.ToolStripButton tlStrpImage_removeImage;
        private System.Windows.Forms.ToolStripButton tlStrpImage_moveUp;
        private System.Windows.Forms.ToolStripButton tlStrpImage_moveDown;
        private DrareRa.FormControls.ImageSlideList imageSlideList1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox tlStrpImage_LoopSpeed;
        private System.Windows.Forms.ToolStripButton tlStrpImage_autoLoop;
        private System.Windows.Forms.Timer autoLoopTimer;
        private System.Windows.Forms.ContextMenuStrip imageListContextStrip;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_updateImage;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_renameImage;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_removeImage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_CopyImage;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_PasteImageAfter;
        #endregion

        #region Events
        public event Action PreviewApplyTriggered;
        public event EventHandler LoopApplyTriggered;
        public event EventHandler ItemChosenChanged;
        #endregion
        #region Public Functions / Properties
        /// <summary>
        /// These members forward straight to imageSlideList1 with no state of their own.
        /// </summary>
        public bool GetSelected(int index)
        {
            return imageSlideList1.GetSelected(index);
        }

        public bool LastIsLive()
        {
            return imageSlideList1.LastIsLive();
        }

        public bool FirstIsLive()
        {
            return imageSlideList1.FirstIsLive();
        }

        public bool IsLive { get { return imageSlideList1.IsLive; } }
        public void SelectLastItems()
        {
            imageSlideList1.SelectLastItems();
        }

        public void SelectBeforeLive()
        {
            imageSlideList1.SelectBeforeLive();
        }

        public int ItemCount
        {
            get
            {
                return imageSlideList1.Items.Count;
            }
        }
        #endregion

        #region Basic Functions

        public ImagesDisplayList()
        {
            // Must run first: it creates tlStrp_imageDisplay and imageSlideList1, which the
            // following lines use.
            InitializeComponent();
            zoomSlider = new ZoomSlider();

            // Hosts the slider as a toolbar item pinned to the right end of the strip.
            toolStripControlHost = new ToolStripControlHost(zoomSlider);
            tlStrp_imageDisplay.Items.Add(toolStripControlHost);
            toolStripControlHost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripControlHost.Name = "toolStripControlHost";
            toolStripControlHost.Size = new System.Drawing.Size(120, 22);

            zoomSlider.Slider.SliderImg1 = ResourcesManager.PointerTopWhite;
            zoomSlider.Slider.SingleSlider = true;
            // Starts at 0.5, matching the ImageScale the designer gives the list, and copies that
            // value to the list right away.
            zoomSlider.Slider.Value1 = .5f;
            zoomSlider.ValuesChanged += new EventHandler(doubleSlider_Changed);
            zoomSlider.Slider.BackColor = Color.Transparent;
            zoomSlider.BackColor = Color.Transparent;
            imageSlideList1.ImageScale = zoomSlider.Slider.Value1;
            // Runs the speed validation once on the designer's "5"; with no service item yet and
            // the loop button unchecked, it only checks the text.
            tlStrpImage_LoopSpeed_TextChanged(this, new EventArgs());

            this.watchFiles = new FileSystemWatcher();
            // Marshals watcher events onto this control's UI thread so the handlers can touch the
            // list directly.
            this.watchFiles.SynchronizingObject = this;
            // LastWrite catches edits to image contents; FileName catches creation, deletion and
            // renaming of files.
            this.watchFiles.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;
            this.watchFiles.Changed += new FileSystemEventHandler(OnFileChanged);
            this.watchFiles.Created += new FileSystemEventHandler(OnFileChanged);
            this.watchFiles.Deleted += new FileSystemEventHandler(OnFileChanged);
            this.watchFiles.Renamed += new RenamedEventHandler(OnFileRenamed);

            // Replaces the designer's English captions with localized resource strings.
            tlStrp_imageDisplay.Text = DrareRa.Resources.BasicView.ImageDisplay_ImageSettings;
            tlStrpImage_addImage.Text = string.Format(DrareRa.Resources.BasicView.AltText_AddObject, DrareRa.Resources.LangStrings.Word_Image);
            tlStrpImage_removeImage.Text = DrareRa.Resources.BasicView.AltText_RemoveImage;
            tlStrpImage_moveUp.Text = DrareRa.Resources.BasicView.AltText_Service_MoveUp;
            tlStrpImage_moveDown.Text = DrareRa.Resources.BasicView.AltText_Service_MoveDown;
            tlStrpImage_autoLoop.Text = DrareRa.Resources.BasicView.ImageDisplay_ToggleLoop;
            tlStrp_updateImage.Text = DrareRa.Resources.BasicView.AltText_UpdateImage;
            tlStrp_renameImage.Text = DrareRa.Resources.BasicView.AltText_RenameImage;
            tlStrp_removeImage.Text = DrareRa.Resources.BasicView.AltText_RemoveImage;
            tlStrp_PasteImageAfter.Text = DrareRa.Resources.BasicView.AltText_PasteImage;
            tlStrp_CopyImage.Text = DrareRa.Resources.BasicView.AltText_CopyImage;
    }

        #endregion

        public void SetServiceItem(ServiceItem item, string databaseLocation)
        {
            // Off while the list is rebuilt, because the folder being watched is about to change.
            this.watchFiles.EnableRaisingEvents = false;

            this.SuspendLayout();
            this.imageSlideList1.SuspendLayout();

            // Switching to a different item unchecks the loop button, but the timer and
            // loopImageSet stay as they are, so a loop on another set keeps ticking.
            if (item != imageServiceItem)
                tlStrpImage_autoLoop.Checked = false;

            // Clears the old entries and cached thumbnails before the new set is loaded.
            imageSlideList1.ClearImages();
            ImageCache.ClearThumbnails();
            imageServiceItem = item;

            // For a database location "D:\Db" the set is read from under "D:\Db\Images\Sets\".
            imageSet = new ImageSet(item, databaseLocation + "\\Images\\Sets\\", true);
            imageSlideList1.AddImages(imageSet.ImagesList);

            if (imageSlideList1.Items.Count > 0)
            {
                imageSlideList1.SelectedIndex = 0;

                // Returning to the set that is being looped: the button is checked again, the
                // looped image is found by its path (index 0 if it is gone), and it goes live.
                // loopImageSet is pointed at the freshly loaded set so later comparisons and ticks
                // use this list.
                if (imageSet.Equals(loopImageSet))
                {
                    tlStrpImage_autoLoop.Checked = true;
                    loopImageSet = imageSet;
                    var locationResults = imageSet.IndexOf(loopImagePath);
                    imageSlideList1.SelectedIndex = (locationResults.Item != null) ? locationResults.Index : 0;
                    GoLiveWithSelected();
                }
            }

            imageSlideList1.SetCurrentItemIndex(imageSet.FolderName, false);
            // Setting Text fires the TextChanged handler, which writes the value back into item
            // (imageServiceItem is already item) and validates it: a stored LoopTime of 0 shows
            // "0", is replaced by "1", and the item's LoopTime becomes 1.
            tlStrpImage_LoopSpeed.Text = item.ImageOptions.LoopTime.ToString();

            this.imageSlideList1.ResumeLayout();
            this.ResumeLayout();

            // The watcher is only re-armed after the list fully matches the folder.
            this.watchFiles.Path = databaseLocation + "\\Images\\Sets\\" + imageSet.FolderName;
            this.watchFiles.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Finds the entry by its old path and swaps in fresh ImageData for the new path, moving
        /// the cached image to the new key and repainting the row. Renames of files not in the set
        /// are ignored.
        /// </summary>
        private void OnFileRenamed(object sender, RenamedEventArgs e)
        {
            var locationResults = imageSet.IndexOf(e.OldFullPath);

            if (locationResults.Item != null)
            {
                imageSet.ImagesList[locationResults.Index] = new ImageSet.ImageData(e.FullPath);
                ImageCache.RenamedImage(e.OldFullPath, e.FullPath);
                imageSlideList1.Invalidate(imageSlideList1.GetItemRectangle(locationResults.Index));
                imageSlideList1.Items[locationResults.Index] = imageSet.ImagesList[locationResults.Index];
            }
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            // Skips Windows Explorer's thumbnail cache file, which lives in the same folder and is
            // rewritten on its own.
            if (e.Name == "Thumbs.db")
                return;

            ImageSet.ItemLocationResults locationResults;

            switch (e.ChangeType)
            {
                // Content edit: the cached image is reloaded, and the row is repainted when the
                // path belongs to the set.
                case WatcherChangeTypes.Changed:
                    ImageCache.RefreshImage(e.FullPath);
                    locationResults = imageSet.IndexOf(e.FullPath);
                    if (locationResults.Index != -1 && imageSlideList1.Items.Count >= locationResults.Index)
                        imageSlideList1.Invalidate(imageSlideList1.GetItemRectangle(locationResults.Index));

                    break;
                case WatcherChangeTypes.Created:
                    // The Index that IndexOf returns for the new path is used as the insertion
                    // point in both the set and the list, so the two keep the same order.
                    locationResults = imageSet.IndexOf(e.FullPath);

                    imageSet.ImagesList.Insert(locationResults.Index, new ImageSet.ImageData(e.FullPath));
                    imageSlideList1.Items.Insert(locationResults.Index, imageSet.ImagesList[locationResults.Index]);
                    break;
                case WatcherChangeTypes.Deleted:
                    // When the path is not in the set, Item is null: the selection is only cleared
                    // if nothing was selected anyway, and the removal is skipped.
                    locationResults = imageSet.IndexOf(e.FullPath);
                    if (imageSlideList1.SelectedItem == locationResults.Item)
                        imageSlideList1.SelectedIndex = -1;

                    if (locationResults.Item != null)
                    {
                        imageSet.Saving = false;
                        imageSet.RemoveImage(locationResults.Item);
                        imageSlideList1.Items.Remove(locationResults.Item);
                        imageSet.Saving = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns the list's selection only when the looped set is on screen; in every other case,
        /// including no loop at all, it returns loopImagePath, which onItemChosenChanged keeps up
        /// to date.
        /// </summary>
        public string GetSelectedImagePath()
        {
            if (imageSet.Equals(loopImageSet) && this.Visible)
                return imageSlideList1.GetSelectedImagePath();

            return loopImagePath;
        }

        public string GetSelectedImageName()
        {
            if (imageSet.Equals(loopImageSet) && this.Visible)
                return imageSlideList1.GetSelectedImageName();

            return loopImageName;
        }

        #region Control Event Handlers
        /// <summary>
        /// Records the selection as the reported image unless the shown set is the one being
        /// looped, where the loop owns loopImagePath and loopImageName. Then raises
        /// ItemChosenChanged.
        /// </summary>
        private void onItemChosenChanged(object sender, EventArgs e)
        {
            if (imageSet != null && !imageSet.Equals(loopImageSet))
            {
                loopImagePath = imageSlideList1.GetSelectedImagePath();
                loopImageName = imageSlideList1.GetSelectedImageName();
            }

            if (ItemChosenChanged != null)
                ItemChosenChanged(this, new EventArgs());
        }

        private void tlStrpImage_addImage_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            this.openFileDialog1.Title = string.Format(DrareRa.Resources.BasicView.BackgroundEdit_Choose, DrareRa.Resources.LangStrings.Word_Image);
            // The first filter entry offers jpg, bmp and png; the second offers all files.
            this.openFileDialog1.Filter = string.Format(DrareRa.Resources.BasicView.BackgroundEdit_AllFiles, DrareRa.Resources.LangStrings.Word_Image) + " (*.jpg, *.bmp, *.png)|*.jpg;*.bmp;*.png|All files (*.*)|*.*";
            this.openFileDialog1.Multiselect = true;

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<ImageSet.ImageData> imageDatas = new List<ImageSet.ImageData>();

                // Each file is added to the set in the dialog's order, and the returned entries
                // are appended to the list in one call before the last ones are selected.
                foreach (string file in this.openFileDialog1.FileNames)
                    imageDatas.Add(imageSet.AddImage(file));

                imageSlideList1.AddImages(imageDatas);
                imageSlideList1.SelectLastItems();
            }

            // Runs even when the dialog is cancelled.
            imageSlideList1.SetCurrentItemIndex(imageSet.FolderName, true);

            this.watchFiles.EnableRaisingEvents = true;
        }

        internal void GoLiveWithSelected()
        {
            // Going live from a set that is not being looped stops any loop running on another
            // set.
            if (!imageSet.Equals(loopImageSet))
            {
                autoLoopTimer.Enabled = false;
                tlStrpImage_autoLoop.Checked = false;
                loopImageSet = null;
            }

            imageSlideList1.SetSelectedItemAsLive(true);
        }

        internal void ClearLive()
        {
            // Clears the live mark and stops any loop, whichever set it was on.
            imageSlideList1.ClearLive();
            autoLoopTimer.Enabled = false;
            tlStrpImage_autoLoop.Checked = false;
            loopImageSet = null;
        }

        private void ImagesDisplayList_Load(object sender, EventArgs e)
        {
            // The list's events are hooked at Load, so none are forwarded before the control
            // loads.
            imageSlideList1.itemChosenChanged += new EventHandler(onItemChosenChanged);
            imageSlideList1.previewApplyTriggered += new Action(onPreviewApplyTriggered);
        }

        private void onPreviewApplyTriggered()
        {
            // Same rule as GoLiveWithSelected: a preview applied from a non-looped set ends the
            // loop.
            if (!imageSet.Equals(loopImageSet))
            {
                autoLoopTimer.Enabled = false;
                tlStrpImage_autoLoop.Checked = false;
                loopImageSet = null;
            }

            if (PreviewApplyTriggered != null)
                PreviewApplyTriggered();
        }

        /// <summary>
        /// The toolbar button, the context-menu entry and the Delete key all land here. With no
        /// selection nothing is removed.
        /// </summary>
        private void tlStrpImage_removeImage_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            if (imageSlideList1.SelectedIndex != -1)
            {
                imageSet.RemoveImage((ImageSet.ImageData)imageSlideList1.SelectedItem);
                imageSlideList1.RemoveSelectedItem();
            }

            this.watchFiles.EnableRaisingEvents = true;
        }

        private void imageSlideList1_DeleteKeyPressed(object sender, EventArgs e)
        {
            this.tlStrpImage_removeImage_Click(sender, e);
        }

        private void tlStrpImage_moveUp_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            // The set is reordered first and the list second, with the same selected entry, so
            // both keep matching positions.
            imageSet.MoveUp((ImageSet.ImageData)imageSlideList1.SelectedItem);
            imageSlideList1.MoveItemUp();

            this.watchFiles.EnableRaisingEvents = true;
        }

        private void tlStrpImage_moveDown_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            imageSet.MoveDown((ImageSet.ImageData)imageSlideList1.SelectedItem);
            imageSlideList1.MoveItemDown();
            
            this.watchFiles.EnableRaisingEvents = true;
        }

        private void ImagesDisplayList_Enter(object sender, EventArgs e)
        {
            imageSlideList1.Focus();
        }

        /// <summary>
        /// CheckOnClick is set on the button, so Checked already holds the new state here. Text
        /// "2.5" gives an interval of 2500 ms.
        /// </summary>
        private void tlStrpImage_autoLoop_Click(object sender, EventArgs e)
        {
            autoLoopTimer.Interval = (int)(1000 * float.Parse(tlStrpImage_LoopSpeed.Text));
            autoLoopTimer.Enabled = tlStrpImage_autoLoop.Checked;
            loopImageSet = imageSet;
            // The loop starts from the currently selected index.
            loopIndex = imageSlideList1.SelectedIndex;
            if (tlStrpImage_autoLoop.Checked)
            {
                this.PreviewApplyTriggered();
                imageSlideList1.SetSelectedItemAsLive(true);
            }
            else
                loopImageSet = null;
        }

        private void autoLoopTimer_Tick(object sender, EventArgs e)
        {
            if (autoLoopTimer.Enabled)
            {
                // Looped set visible: the list's selection decides what goes live, and loopIndex
                // only records it so a switch to another set continues from there.
                if (loopImageSet.Equals(imageSet) && this.Visible)
                {
                    loopIndex = imageSlideList1.SelectedIndex;

                    if(PreviewApplyTriggered != null)
                        PreviewApplyTriggered();
                    
                    GoLiveWithSelected();
                }
                else
                {
                    // Looped set not shown: with 4 images and loopIndex 3, the next index is
                    // (3+1)%4 = 0, wrapping to the first image, whose path and name are published
                    // through LoopApplyTriggered.
                    loopIndex = (loopIndex + 1) % loopImageSet.ImagesList.Count;
                    loopImagePath = loopImageSet.ImagesList[loopIndex].FilePath;
                    loopImageName = loopImageSet.ImagesList[loopIndex].Name;
                    if (LoopApplyTriggered != null)
                        LoopApplyTriggered(this, new EventArgs());
                }
            }
        }
        private void tlStrpImage_LoopSpeed_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, Backspace and '.' are typed; text that still cannot be read is caught
            // in TextChanged.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(Keys.Back) && e.KeyChar != '.')
                e.Handled = true;
        }

        void tlStrpImage_LoopSpeed_TextChanged(object sender, EventArgs e)
        {
            // An empty, unreadable (such as a lone ".") or zero interval becomes "1". Setting Text
            // re-enters this handler once with the new value, and SelectAll lets the next
            // keystroke replace it.
            if (!float.TryParse(tlStrpImage_LoopSpeed.Text, out float loopSeconds) || loopSeconds == 0)
            {
                tlStrpImage_LoopSpeed.Text = "1";
                tlStrpImage_LoopSpeed.SelectAll();
            }

            // Retimes the timer only while the loop is on; "0.5" gives 500 ms.
            if (tlStrpImage_autoLoop.Checked)
                autoLoopTimer.Interval = (int)(1000 * float.Parse(tlStrpImage_LoopSpeed.Text));

            // Stored as whole seconds by truncation, so "2.5" is saved as 2 while the timer runs
            // at 2500 ms.
            if (imageServiceItem != null)
                imageServiceItem.ImageOptions.LoopTime = (int)float.Parse(tlStrpImage_LoopSpeed.Text);
        }

        public void IsSelectedTabChanged(bool isSelectedTab)
        {
            // Forgets the item when its tab is left, so speed edits made meanwhile are not written
            // into it.
            if (!isSelectedTab)
                imageServiceItem = null;
        }
        #endregion

        private void tlStrp_renameImage_Click(object sender, EventArgs e)
        {
            this.imageSlideList1.StartEditImageName();
        }

        private void imageSlideList1_MouseDown(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the point is not over an item.
            var index = imageSlideList1.IndexFromPoint(new Point(e.X, e.Y));

            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking an item selects it and enables the item actions; on empty space
                // only Paste stays enabled.
                if (index != -1 && index < imageSlideList1.Items.Count)
                {
                    this.imageSlideList1.SelectedIndex = index;
                    this.tlStrp_CopyImage.Enabled = true;
                    this.tlStrp_removeImage.Enabled = true;
                    this.tlStrp_updateImage.Enabled = true;
                    this.tlStrp_renameImage.Enabled = true;
                }
                else
                {
                    this.tlStrp_CopyImage.Enabled = false;
                    this.tlStrp_removeImage.Enabled = false;
                    this.tlStrp_updateImage.Enabled = false;
                    this.tlStrp_renameImage.Enabled = false;
                }

                imageListContextStrip.Show(imageSlideList1, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Replaces the file of the selected image with the chosen one, repaints its row, and
        /// re-runs onItemChosenChanged so the recorded path and listeners see the new image.
        /// </summary>
        private void tlStrp_updateImage_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            this.openFileDialog1.Title = string.Format(DrareRa.Resources.BasicView.BackgroundEdit_Choose, DrareRa.Resources.LangStrings.Word_Image);
            this.openFileDialog1.Filter = string.Format(DrareRa.Resources.BasicView.BackgroundEdit_AllFiles, DrareRa.Resources.LangStrings.Word_Image) + " (*.jpg, *.bmp, *.png)|*.jpg;*.bmp;*.png|All files (*.*)|*.*";
            // The dialog is shared with Add Image, which turns Multiselect on, so each handler
            // sets it itself.
            this.openFileDialog1.Multiselect = false;

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                imageSet.ChangeImage(imageSlideList1.SelectedIndex, openFileDialog1.FileName);
                imageSlideList1.Invalidate(imageSlideList1.GetItemRectangle(imageSlideList1.SelectedIndex));
                this.onItemChosenChanged(this, new EventArgs());
            }

            this.watchFiles.EnableRaisingEvents = true;
        }

        public bool RenameImageSet(ServiceItem item, string newName)
        {
            // The old folder name and the live check are captured before Rename, because the list
            // needs both names afterwards.
            var oldFolder = imageSet.FolderName;

            bool isCurrentLiveSet = false;
            if (imageSet.Equals(loopImageSet))
                isCurrentLiveSet = true;

            // On failure nothing else changes and false is returned. On success the item's title,
            // index and loop time are updated, and if this set was being looped, the loop's path
            // and name are re-read at loopIndex from the renamed set.
            if (imageSet.Rename(newName, false))
            {
                item.Title.Content = newName;
                item.Index = imageSet.BuildServiceItemIndex();
                item.ImageOptions.LoopTime = (int)float.Parse(tlStrpImage_LoopSpeed.Text);

                imageSlideList1.RenameImageSet(oldFolder, imageSet.FolderName);
                if (isCurrentLiveSet)
                {
                    loopImageSet = imageSet;
                    loopImagePath = loopImageSet.ImagesList[loopIndex].FilePath;
                    loopImageName = loopImageSet.ImagesList[loopIndex].Name;
                }

                return true;
            }

            return false;
        }

        private void imageSlideList1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The list has already moved the entry by dragging; this mirrors the move in the set.
        /// </summary>
        private void imageSlideList1_OnMoveItem(object sender, DragDropListBox.MoveItemEventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            imageSet.MoveItem(e.OldIndex, e.NewIndex);

            this.watchFiles.EnableRaisingEvents = true;
        }

        void doubleSlider_Changed(object sender, EventArgs e)
        {
            imageSlideList1.ImageScale = zoomSlider.Slider.Value1;
            // Switching DrawMode away and back makes the list box recreate its handle and measure
            // every item again at the new scale.
            imageSlideList1.DrawMode = System.Windows.Forms.DrawMode.Normal;
            imageSlideList1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        }

        private void tlStrp_PasteImageAfter_Click(object sender, EventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            // Clipboard formats are tried in order: text, then a bitmap, then a file list.
            if (System.Windows.Forms.Clipboard.ContainsText())
            {
                // Splitting on quotes and '|' with empty entries removed turns
                // "\"C:\a.png\"|\"C:\b.png\"" into two paths.
                var lines = System.Windows.Forms.Clipboard.GetText().Split(new char[] { '\"', '|' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var line in lines)
                {

                    // Each insert goes after the selection, and pasteImage selects what it
                    // inserted, so items keep their order. With selection 2, the first lands at 3
                    // and the next at 4; with nothing selected (-1), the first lands at 0.
                    if (System.IO.File.Exists(line))
                        pasteImage(line, imageSlideList1.SelectedIndex + 1, false);
                    else if (!string.IsNullOrEmpty(line))
                    {
                        // Text that is not an existing file is treated as a URL and downloaded to
                        // a temp file. The file is inserted under the "pasted image" name,
                        // failures are logged, and the temp file is deleted in every case.
                        var tempFile = System.IO.Path.GetTempFileName();
                        try
                        {
                            using (WebClient wc = new WebClient())
                                wc.DownloadFile(line, tempFile);

                            pasteImage(tempFile, imageSlideList1.SelectedIndex + 1, true);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLog(Logger.LogLevel.ERROR, "Error downloading file from URL\n" + ex.Message);
                        }
                        finally
                        {
                            File.Delete(tempFile);
                        }

                    }
                } //foreach line
            }
            else if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                // http://support.microsoft.com/kb/814675
                string tempName = System.IO.Path.GetTempFileName();
                // GetTempFileName creates a .tmp file; it is deleted and the name is reused with a
                // .png ending for the saved bitmap, which is deleted again after insertion.
                Image image = System.Windows.Forms.Clipboard.GetImage();

                File.Delete(tempName);
                tempName = tempName.Remove(tempName.Length - 3) + ".png";

                image.Save(tempName);
                pasteImage(tempName, imageSlideList1.SelectedIndex + 1, true);
                File.Delete(tempName);
            }
            else if (System.Windows.Forms.Clipboard.ContainsFileDropList())
            {
                System.Collections.Specialized.StringCollection fileNames = System.Windows.Forms.Clipboard.GetFileDropList();

                foreach (var fileName in fileNames)
                {
                    try
                    {
                        // A file that fails is logged and the rest of the list is still pasted.
                        pasteImage(fileName, imageSlideList1.SelectedIndex + 1, false);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLog(Logger.LogLevel.ERROR, "Error copy file from clipboard\n" + ex.Message);
                    }
                }
            }

            // Runs whatever the clipboard held.
            imageSlideList1.SetCurrentItemIndex(imageSet.FolderName, true);

            this.watchFiles.EnableRaisingEvents = true;
        }

        private void tlStrp_CopyImage_Click(object sender, EventArgs e)
        {
            // Puts the path on the clipboard as text, which the text branch of paste reads back as
            // an existing file.
            Clipboard.SetText(imageSlideList1.GetSelectedImagePath());
        }

        /// <summary>
        /// Nothing happens when InsertImage returns null. Otherwise the entry goes into the list at
        /// the same index and is selected. rename replaces the temp-file name with the localized
        /// pasted-image name.
        /// </summary>
        private void pasteImage(string filename, int index, bool rename)
        {
            var imageList = new List<ImageSet.ImageData>();

            var imageData = imageSet.InsertImage(filename, index);
            if (imageData != null)
            {
                imageList.Add(imageData);
                if (rename)
                    imageList[0].Rename(Resources.BasicView.Images_PastedImage);

                imageSlideList1.AddImages(imageList, index);
                imageSlideList1.SelectedIndex = index;
            }
        }

        #region Drag and Drop

        private void imageSlideList1_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered only for files, bitmaps or text; any other data leaves the effect at
            // None and the drop is refused.
            if ((e.Data.GetDataPresent(DataFormats.FileDrop))
                 || (e.Data.GetDataPresent(DataFormats.Bitmap))
                 || (e.Data.GetDataPresent(DataFormats.Text)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Same sources as paste, but each item is appended at the end of the set, and text is
        /// taken as one path or URL without splitting.
        /// </summary>
        private void imageSlideList1_DragDrop(object sender, DragEventArgs e)
        {
            this.watchFiles.EnableRaisingEvents = false;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (var fileName in fileList)
                    pasteImage(fileName, imageSet.ImagesList.Count, false);
            }
            else if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                // http://support.microsoft.com/kb/814675
                string tempName = Path.GetTempFileName();
                Image image = (Image)e.Data.GetData(DataFormats.Bitmap);

                File.Delete(tempName);
                tempName = tempName.Remove(tempName.Length - 3) + ".png";

                image.Save(tempName);

                pasteImage(tempName, imageSet.ImagesList.Count, true);
                File.Delete(tempName);
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                var fileName = (string)e.Data.GetData(DataFormats.Text);

                if (System.IO.File.Exists(fileName))
                    pasteImage(fileName, imageSet.ImagesList.Count, false);
                else
                {
                    var tempFile = System.IO.Path.GetTempFileName();
                    try
                    {
                        using (WebClient wc = new WebClient())
                            wc.DownloadFile(fileName, tempFile);

                        pasteImage(tempFile, imageSet.ImagesList.Count, true);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLog(Logger.LogLevel.ERROR, "Error downloading file from URL\n" + ex.Message);
                    }
                    finally
                    {
                        File.Delete(tempFile);
                    }
                }
                
            }

            this.watchFiles.EnableRaisingEvents = true;
        }

        #endregion

        #region Key Events

        private void imageSlideList1_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+C and Ctrl+V in the list run the context-menu Copy and Paste handlers.
            if (e.Control && e.KeyCode == Keys.C)
                this.tlStrp_CopyImage_Click(sender, new EventArgs());
            else if (e.Control && e.KeyCode == Keys.V)
                this.tlStrp_PasteImageAfter_Click(sender, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Forwarded to imageSlideList1, which holds the value.
        /// </summary>
        public bool AutoApply
        {
            get
            {
                return this.imageSlideList1.AutoApply;
            }
            set
            {
                this.imageSlideList1.AutoApply = value;
            }
        }

        public bool SelectNext
        {
            get
            {
                return this.imageSlideList1.SelectNext;
            }
            set
            {
                this.imageSlideList1.SelectNext = value;
            }
        }

        #region Designer

        /// <summary>
        /// Disposes the designer container, which owns the timer and the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: it also wires Load, Enter and the list's delete, move, drag, key and
        /// mouse events, and sets the default loop speed "5" and ImageScale 0.5.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlStrp_imageDisplay = new System.Windows.Forms.ToolStrip();
            this.tlStrpImage_addImage = new System.Windows.Forms.ToolStripButton();
            this.tlStrpImage_removeImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpImage_moveUp = new System.Windows.Forms.ToolStripButton();
            this.tlStrpImage_moveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrpImage_LoopSpeed = new System.Windows.Forms.ToolStripTextBox();
            this.tlStrpImage_autoLoop = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.autoLoopTimer = new System.Windows.Forms.Timer(this.components);
            this.imageListContextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrp_updateImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_renameImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_removeImage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrp_CopyImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_PasteImageAfter = new System.Windows.Forms.ToolStripMenuItem();
            this.imageSlideList1 = new DrareRa.FormControls.ImageSlideList();
            this.tlStrp_imageDisplay.SuspendLayout();
            this.imageListContextStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlStrp_imageDisplay
            // 
            this.tlStrp_imageDisplay.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlStrp_imageDisplay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpImage_addImage,
            this.tlStrpImage_removeImage,
            this.toolStripSeparator1,
            this.tlStrpImage_moveUp,
            this.tlStrpImage_moveDown,
            this.toolStripSeparator2,
            this.tlStrpImage_LoopSpeed,
            this.tlStrpImage_autoLoop});
            this.tlStrp_imageDisplay.Location = new System.Drawing.Point(0, 0);
            this.tlStrp_imageDisplay.Name = "tlStrp_imageDisplay";
            this.tlStrp_imageDisplay.Size = new System.Drawing.Size(386, 25);
            this.tlStrp_imageDisplay.TabIndex = 3;
            this.tlStrp_imageDisplay.Text = "Image Set Settings";
            // 
            // tlStrpImage_addImage
            // 
            this.tlStrpImage_addImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpImage_addImage.Image = ResourcesManager.AddImageIcon;
            this.tlStrpImage_addImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpImage_addImage.Name = "tlStrpImage_addImage";
            this.tlStrpImage_addImage.Size = new System.Drawing.Size(23, 22);
            this.tlStrpImage_addImage.Text = "Add Image";
            this.tlStrpImage_addImage.Click += new System.EventHandler(this.tlStrpImage_addImage_Click);
            // 
            // tlStrpImage_removeImage
            // 
            this.tlStrpImage_removeImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpImage_removeImage.Image = ResourcesManager.RemovePlayListIcon;
            this.tlStrpImage_removeImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpImage_removeImage.Name = "tlStrpImage_removeImage";
            this.tlStrpImage_removeImage.Size = new System.Drawing.Size(23, 22);
            this.tlStrpImage_removeImage.Text = "Remove Image";
            this.tlStrpImage_removeImage.Click += new System.EventHandler(this.tlStrpImage_removeImage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpImage_moveUp
            // 
            this.tlStrpImage_moveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpImage_moveUp.Image = ResourcesManager.moveUpIcon;
            this.tlStrpImage_moveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpImage_moveUp.Name = "tlStrpImage_moveUp";
            this.tlStrpImage_moveUp.Size = new System.Drawing.Size(23, 22);
            this.tlStrpImage_moveUp.Text = "Move Up";
            this.tlStrpImage_moveUp.Click += new System.EventHandler(this.tlStrpImage_moveUp_Click);
            // 
            // tlStrpImage_moveDown
            // 
            this.tlStrpImage_moveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpImage_moveDown.Image = ResourcesManager.moveDownIcon;
            this.tlStrpImage_moveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpImage_moveDown.Name = "tlStrpImage_moveDown";
            this.tlStrpImage_moveDown.Size = new System.Drawing.Size(23, 22);
            this.tlStrpImage_moveDown.Text = "Move Down";
            this.tlStrpImage_moveDown.Click += new System.EventHandler(this.tlStrpImage_moveDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tlStrpImage_LoopSpeed
            // 
            this.tlStrpImage_LoopSpeed.Name = "tlStrpImage_LoopSpeed";
            this.tlStrpImage_LoopSpeed.Size = new System.Drawing.Size(50, 25);
            this.tlStrpImage_LoopSpeed.Text = "5";
            this.tlStrpImage_LoopSpeed.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tlStrpImage_LoopSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tlStrpImage_LoopSpeed_KeyPress);
            this.tlStrpImage_LoopSpeed.TextChanged += new System.EventHandler(this.tlStrpImage_LoopSpeed_TextChanged);
            // 
            // tlStrpImage_autoLoop
            // 
            this.tlStrpImage_autoLoop.CheckOnClick = true;
            this.tlStrpImage_autoLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpImage_autoLoop.Image = ResourcesManager.LoopVideo;
            this.tlStrpImage_autoLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrpImage_autoLoop.Name = "tlStrpImage_autoLoop";
            this.tlStrpImage_autoLoop.Size = new System.Drawing.Size(23, 22);
            this.tlStrpImage_autoLoop.Text = "Toggle Auto Loop";
            this.tlStrpImage_autoLoop.Click += new System.EventHandler(this.tlStrpImage_autoLoop_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // autoLoopTimer
            // 
            this.autoLoopTimer.Tick += new System.EventHandler(this.autoLoopTimer_Tick);
            // 
            // imageListContextStrip
            // 
            this.imageListContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrp_updateImage,
            this.tlStrp_renameImage,
            this.tlStrp_removeImage,
            this.toolStripMenuItem1,
            this.tlStrp_CopyImage,
            this.tlStrp_PasteImageAfter});
            this.imageListContextStrip.Name = "imageListContextStrip";
            this.imageListContextStrip.Size = new System.Drawing.Size(168, 120);
            // 
            // tlStrp_updateImage
            // 
            this.tlStrp_updateImage.Name = "tlStrp_updateImage";
            this.tlStrp_updateImage.Size = new System.Drawing.Size(167, 22);
            this.tlStrp_updateImage.Text = "Update Image";
            this.tlStrp_updateImage.Click += new System.EventHandler(this.tlStrp_updateImage_Click);
            // 
            // tlStrp_renameImage
            // 
            this.tlStrp_renameImage.Name = "tlStrp_renameImage";
            this.tlStrp_renameImage.Size = new System.Drawing.Size(167, 22);
            this.tlStrp_renameImage.Text = "Rename Image";
            this.tlStrp_renameImage.Click += new System.EventHandler(this.tlStrp_renameImage_Click);
            // 
            // tlStrp_removeImage
            // 
            this.tlStrp_removeImage.Name = "tlStrp_removeImage";
            this.tlStrp_removeImage.Size = new System.Drawing.Size(167, 22);
            this.tlStrp_removeImage.Text = "Remove Image";
            this.tlStrp_removeImage.Click += new System.EventHandler(this.tlStrpImage_removeImage_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(164, 6);
            // 
            // tlStrp_CopyImage
            // 
            this.tlStrp_CopyImage.Name = "tlStrp_CopyImage";
            this.tlStrp_CopyImage.Size = new System.Drawing.Size(167, 22);
            this.tlStrp_CopyImage.Text = "Copy Image Path";
            this.tlStrp_CopyImage.Click += new System.EventHandler(this.tlStrp_CopyImage_Click);
            // 
            // tlStrp_PasteImageAfter
            // 
            this.tlStrp_PasteImageAfter.Name = "tlStrp_PasteImageAfter";
            this.tlStrp_PasteImageAfter.Size = new System.Drawing.Size(167, 22);
            this.tlStrp_PasteImageAfter.Text = "Paste Image After";
            this.tlStrp_PasteImageAfter.Click += new System.EventHandler(this.tlStrp_PasteImageAfter_Click);
            // 
            // imageSlideList1
            // 
            this.imageSlideList1.AllowDrop = true;
            this.imageSlideList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageSlideList1.DragDropReorderingEnabled = true;
            this.imageSlideList1.ImageScale = 0.5;
            this.imageSlideList1.Location = new System.Drawing.Point(0, 25);
            this.imageSlideList1.Name = "imageSlideList1";
            this.imageSlideList1.Size = new System.Drawing.Size(386, 335);
            this.imageSlideList1.TabIndex = 4;
            this.imageSlideList1.DeleteKeyPressed += new System.EventHandler(this.imageSlideList1_DeleteKeyPressed);
            this.imageSlideList1.OnMoveItem += new DrareRa.FormControls.DragDropListBox.MoveItemEvent(this.imageSlideList1_OnMoveItem);
            this.imageSlideList1.DragDrop += new System.Windows.Forms.DragEventHandler(this.imageSlideList1_DragDrop);
            this.imageSlideList1.DragEnter += new System.Windows.Forms.DragEventHandler(this.imageSlideList1_DragEnter);
            this.imageSlideList1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.imageSlideList1_KeyUp);
            this.imageSlideList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imageSlideList1_MouseDown);
            // 
            // ImagesDisplayList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imageSlideList1);
            this.Controls.Add(this.tlStrp_imageDisplay);
            this.Name = "ImagesDisplayList";
            this.Size = new System.Drawing.Size(386, 360);
            this.Load += new System.EventHandler(this.ImagesDisplayList_Load);
            this.Enter += new System.EventHandler(this.ImagesDisplayList_Enter);
            this.tlStrp_imageDisplay.ResumeLayout(false);
            this.tlStrp_imageDisplay.PerformLayout();
            this.imageListContextStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
