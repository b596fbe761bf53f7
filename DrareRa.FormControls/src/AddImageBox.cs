/*
 * Lists each subfolder of a database folder as a browser item and raises ImageSetSelected when the
 * user creates a new set or double-clicks an existing one. AddDirectories must run first: it sets
 * the folder, fills the list and starts two FileSystemWatchers. The watchers' events add, reload,
 * remove or reposition items as folders change on disk. imageSets and the flow panel's child order
 * are kept in the same sorted order. SelectedIndex points into imageSets, and every insert or
 * removal shifts it so it stays on the same item, or sets it to -1 when that item is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.FormControls
{
    public partial class AddImageBox : UserControl
    {
        /// <summary>
        /// Carries an Image ServiceItem whose title and value are both the set's folder name. When
        /// no handler is attached, the add button creates no folder.
        /// </summary>
        public event ItemEventHandler ImageSetSelected;
        private string databaseDirectory;
        /// <summary>
        /// Sorted ascending by String.Compare of FolderName and matching the panel's child order;
        /// the early exit in GetItemFromControlList relies on this order.
        /// </summary>
        private List<ImageSetBrowserItem> imageSets;

        /// <summary>
        /// Index into imageSets of the selected item, or -1 when none is selected.
        /// </summary>
        public int SelectedIndex;

        /// <summary>
        /// Both watchers are replaced on every AddDirectories call; watchFolders reports subfolder
        /// names, and watchFiles is acted on only when the changed path is itself a directory.
        /// </summary>
        private FileSystemWatcher watchFolders;
        private FileSystemWatcher watchFiles;

        public override bool Focused
        {
            // The whole composite counts as focused when the control, the panel, the toolbar or
            // any browser item has focus.
            get { return base.Focused || flowLayoutPanel1.Focused || toolStrip1.Focused || imageSets.FindAll(p => p.Focused).Count > 0; }
        }

        /// <summary>
        /// Class allowing multiple Seperate calls for image sets to be selected and handled 
        /// </summary>
        public AddImageBox()
        {
            InitializeComponent();
            // Starts with no selection, because no items exist until AddDirectories runs.
            SelectedIndex = -1;
            imageSets = new List<ImageSetBrowserItem>();

            // The localized texts override the English texts set by the designer.
            tlStrp_addSet.Text = BasicView.AltText_AddImages;
            tlStrp_addSet.ToolTipText = BasicView.AltText_AddImages;
            tlStrp_delete.Text = BasicView.AltText_DeleteImages;
            tlStrp_delete.ToolTipText = BasicView.AltText_DeleteImages;
            tlStrp_importPPT.Text = BasicView.AltText_ImportPPTImageSet;
            tlStrp_importPPT.ToolTipText = BasicView.AltText_ImportPPTImageSet;
        }


        private void btn_Add_Click(object sender, EventArgs e)
        {
            RenameImageSet dlg_Rename = new RenameImageSet();
            // Clears the title so the dialog opens blank.
            dlg_Rename.Title = "";
            DialogResult dlg_result = dlg_Rename.ShowDialog();

            if (dlg_result == DialogResult.OK)
            {
                // The duplicate check runs on the title as typed, before invalid characters are
                // removed.
                if (!ImageSet.CheckExists(dlg_Rename.Title, databaseDirectory))
                {
                    // Check for illegal characters
                    foreach (char c in Path.GetInvalidFileNameChars())
                    {
                        // Each invalid file-name character is removed, so "Easter?" becomes
                        // "Easter".
                        dlg_Rename.Title = dlg_Rename.Title.Replace(c.ToString(), string.Empty);
                    }

                    if (ImageSetSelected != null)
                    {
                        // Go ahead and make the directory now, then add directly to service
                        Directory.CreateDirectory(databaseDirectory + "\\" + dlg_Rename.Title);
                        // Creating the folder also fires watchFolders' Created event, and that
                        // event adds the browser item through UpdateSet; this handler does not
                        // touch the list.
                        ImageSetSelected(this, new ServiceItemEventArgs(new ServiceItem(ServiceItemTypes.Image, new ServiceItemTitle(dlg_Rename.Title), dlg_Rename.Title)));
                    }
                }
                else// Directory already exists.
                {
                    // Alert user they just tried to make a duplicate
                    MessageBox.Show(MessageBoxes.MsgBx_NameTaken);
                }
            }
        }

        /// <summary>
        /// Give this widget a directory to work on
        /// </summary>
        /// <param name="databaseFolder"></param>
        public void AddDirectories(string databaseFolder)
        {
            databaseDirectory = databaseFolder;
            this.flowLayoutPanel1.Controls.Clear();
            // Both lists are emptied so the new folder's sets replace the old ones.
            imageSets.Clear();

            if (Directory.Exists(databaseDirectory))
            {
                // Get the folders in the directory
                DirectoryInfo dir = new DirectoryInfo(databaseFolder);
                // GetDirectories order does not matter, because UpdateSet inserts each item at its
                // sorted position.
                foreach (DirectoryInfo folder in dir.GetDirectories())
                {
                    UpdateSet(folder.Name);
                }
            }
            else
            {
                // The folder must exist because setting FileSystemWatcher.Path to a missing
                // directory throws.
                Directory.CreateDirectory(databaseDirectory);
            }

            // Start Watching for Directory Changes
            watchFolders = new FileSystemWatcher();
            watchFolders.Path = databaseDirectory;
            // Events are raised on the control's UI thread, so the handlers can change controls
            // and the list without locking.
            watchFolders.SynchronizingObject = this;
            watchFolders.NotifyFilter = NotifyFilters.DirectoryName;    // Set file watching parameters
            watchFolders.Changed += new FileSystemEventHandler(OnFolderSetChanged); // ChangedEventHandler
            watchFolders.Created += new FileSystemEventHandler(OnFolderSetChanged); // CreatedEventHandler
            watchFolders.Deleted += new FileSystemEventHandler(OnFolderSetChanged); // DeletedEventHandler
            watchFolders.Renamed += new RenamedEventHandler(OnFolderSetRenamed);    // RenamedEventHandler

            // Events start only after every handler is attached.
            watchFolders.EnableRaisingEvents = true;


            // Start Watching for File Changes
            watchFiles = new FileSystemWatcher();
            watchFiles.Path = databaseDirectory;
            watchFiles.SynchronizingObject = this;
            watchFiles.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;                       // Set file watching parameters
            watchFiles.Changed += new FileSystemEventHandler(OnFileSetChanged); // ChangedEventHandler
            watchFiles.Created += new FileSystemEventHandler(OnFileSetChanged); // CreatedEventHandler
            watchFiles.Deleted += new FileSystemEventHandler(OnFileSetChanged); // DeletedEventHandler
            watchFiles.Renamed += new RenamedEventHandler(OnFileSetRenamed);    // RenamedEventHandler

            watchFiles.EnableRaisingEvents = true;
        }

        /// <summary>
        /// bItem is null when no match is found; index is either the match's position or the
        /// position where that name would be inserted.
        /// </summary>
        struct ItemLocationResults
        {
            public ImageSetBrowserItem bItem;
            public int index;
        }

        /// <summary>
        /// Scans forward and stops at the first name that is equal or greater. For
        /// ["Alpha","Gamma"] and "Beta", "Gamma" compares greater at index 1, so the result is
        /// index 1 with a null item. A name past the end gives index == Count.
        /// </summary>
        private ItemLocationResults GetItemFromControlList(string setName)
        {
            ItemLocationResults result = new ItemLocationResults();
            result.index = 0;

            for (; result.index < imageSets.Count; result.index++)
            {
                // A case-sensitive, culture-aware compare; the list must be built with this same
                // ordering for the early break to be correct.
                int rslt = String.Compare(imageSets[result.index].Set.FolderName, setName, false);
                if (rslt == 0)
                {
                    result.bItem = imageSets[result.index];
                    break;
                }
                else if (rslt > 0)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// UpdatingImages blocks reentry while an update runs, and a nested call only sets
        /// ReUpdateImages, which makes the running loop repeat once more.
        /// </summary>
        private bool UpdatingImages;
        private bool ReUpdateImages;
        /// <summary>
        /// Adds an item at its sorted position when the name is new, or otherwise reloads the
        /// existing item's ImageSet.
        /// </summary>
        private void UpdateSet(string setName)
        {
            if (!UpdatingImages)
            {
                do
                {
                    ReUpdateImages = false;
                    UpdatingImages = true;

                    ItemLocationResults itemResult = GetItemFromControlList(setName);

                    if (itemResult.bItem == null)
                    {
                        itemResult.bItem = new ImageSetBrowserItem(new ImageSet(setName, databaseDirectory, false));
                        itemResult.bItem.MouseDown += new MouseEventHandler(onImageSetItemClicked);
                        itemResult.bItem.MouseDoubleClick += new MouseEventHandler(onImageSetItemDoubleClicked);
                        imageSets.Insert(itemResult.index, itemResult.bItem);
                        // Insertion at or before the selection shifts it down. Example: with
                        // selection 2, inserting at 1 gives 3, and inserting at 3 leaves it at 2.
                        if (SelectedIndex >= itemResult.index)
                        {
                            SelectedIndex++;
                        }
                        // Controls.Add appends to the end, so SetChildIndex then moves the item to
                        // the same position it has in imageSets.
                        this.flowLayoutPanel1.Controls.Add(itemResult.bItem);
                        this.flowLayoutPanel1.Controls.SetChildIndex(itemResult.bItem, itemResult.index);
                    }
                    else
                    {
                        // A freshly loaded ImageSet picks up changed contents, and Invalidate
                        // queues the repaint.
                        itemResult.bItem.Set = new ImageSet(setName, databaseDirectory, false);
                        itemResult.bItem.Invalidate();
                    }

                    UpdatingImages = false;
                } while (ReUpdateImages);
            }
            else
            {
                ReUpdateImages = true;
            }
        }

        private void onImageSetChanged(object sender, System.EventArgs e)
        {
            ItemLocationResults itemResult = GetItemFromControlList(((ImageSet)sender).FolderName);

            if (itemResult.bItem != null)
            {
                itemResult.bItem.Set = new ImageSet(itemResult.bItem.Set.FolderName, databaseDirectory, false);
                itemResult.bItem.Refresh();
            }
        }

        /// <summary>
        /// Calls DeleteSet on the set, then removes the item from both the list and the panel and
        /// disposes it. Both the watcher's Deleted event and the delete button reach this method.
        /// </summary>
        private void RemoveSet(string setName)
        {
            ItemLocationResults itemResult = GetItemFromControlList(setName);

            if (itemResult.bItem != null)
            {
                itemResult.bItem.Set.DeleteSet();
                imageSets.Remove(itemResult.bItem);
                this.flowLayoutPanel1.Controls.Remove(itemResult.bItem);
                itemResult.bItem.Dispose();

                // Removing the selected item clears the selection, and removing an earlier item
                // shifts it up. Example: with selection 3, removing index 1 gives 2.
                if (itemResult.index == SelectedIndex)
                {
                    SelectedIndex = -1;
                }
                else if (itemResult.index < SelectedIndex)
                {
                    SelectedIndex--;
                }
            }
        }

        /// <summary>
        /// Renames the set and moves its item to the sorted position of the new name. The selected
        /// item is tracked by reference so the selection stays on it.
        /// </summary>
        private void RenameSet(string newName, string oldName)
        {
            ItemLocationResults itemOldResult = GetItemFromControlList(oldName);
            ItemLocationResults itemNewResult = GetItemFromControlList(newName);

            if (itemOldResult.bItem != null)
            {
                itemOldResult.bItem.Set.Rename(newName, true);
                // The selection is captured before RemoveAt, because removing an item shifts the
                // indexes.
                ImageSetBrowserItem selectedItem = SelectedIndex != -1 ? imageSets[SelectedIndex] : null;
                imageSets.RemoveAt(itemOldResult.index);
                // The lookup repeats after removal so the insertion index matches the shortened
                // list. For ["A","B","C"], renaming A to "D" removes it, finds index 2 and gives
                // ["B","C","D"].
                itemNewResult = GetItemFromControlList(newName);
                imageSets.Insert(itemNewResult.index, itemOldResult.bItem);
                if (selectedItem != null)
                {
                    SelectedIndex = imageSets.IndexOf(selectedItem);
                }

                this.flowLayoutPanel1.Controls.SetChildIndex(itemOldResult.bItem, itemNewResult.index);
                itemOldResult.bItem.Refresh();
            }
        }

        // Define the event handlers.
        private void OnFolderSetChanged(object source, FileSystemEventArgs e)
        {
            // Created and Changed both go to UpdateSet, which either adds or reloads the item;
            // renames go to a separate handler, and other change types are ignored.
            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Created:
                case WatcherChangeTypes.Changed:
                    UpdateSet(e.Name);
                    break;
                case WatcherChangeTypes.Deleted:
                    RemoveSet(e.Name);
                    break;

                default:
                    break;
            }
        }

        // Define the event handlers.
        private void OnFolderSetRenamed(object source, RenamedEventArgs e)
        {
            RenameSet(e.Name, e.OldName);
        }

        // Define the event handlers.
        private void OnFileSetChanged(object sender, FileSystemEventArgs e)
        {
            // The last path segment is the entry's name, so "C:\db\Easter" splits into
            // ["C","db","Easter"] and gives "Easter". Plain files and deleted paths fail the
            // Directory.Exists check and are ignored.
            string[] changedPath = e.FullPath.Split(new char[] { '/', '\\', ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (Directory.Exists(e.FullPath))
            {
                UpdateSet(changedPath[changedPath.Length - 1]);
            }
        }

        // Define the event handlers.
        private void OnFileSetRenamed(object sender, RenamedEventArgs e)
        {
            // Uses the new path, so the set is looked up and reloaded under its new name.
            string[] changedPath = e.FullPath.Split(new char[] { '/', '\\', ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (Directory.Exists(e.FullPath))
            {
                UpdateSet(changedPath[changedPath.Length - 1]);
            }
        }

        /// <summary>
        /// When a user clicks on an image set, we will update which set in the list is being edited
        /// </summary>
        /// <param name="sender">The widget that was clicked</param>
        /// <param name="e">Mouse button that was clicked</param>
        private void onImageSetItemClicked(object sender, MouseEventArgs e)
        {
            // Ensure selected index is correct
            int newIndex = imageSets.LastIndexOf((ImageSetBrowserItem)sender);

            // Do we need to make a change
            if (newIndex != SelectedIndex)
            {
                // Save our place, and disable our drawing backlog (if selected index is different)
                this.SuspendLayout();

                // Update selected index
                SelectedIndex = newIndex;

                // Resume layout of panel
                this.ResumeLayout();
            }
        }

        private void onImageSetItemDoubleClicked(object sender, MouseEventArgs e)
        {
            if (ImageSetSelected != null)
            {
                ImageSetBrowserItem image = (ImageSetBrowserItem)sender;
                // Sends the same shape of item as creating a new set, using the clicked item's
                // folder name.
                ImageSetSelected(this, new ServiceItemEventArgs(new ServiceItem(ServiceItemTypes.Image, new ServiceItemTitle(image.Set.FolderName), image.Set.FolderName)));
            }
        }

        private void tlStrp_delete_Click(object sender, EventArgs e)
        {
            // Does nothing when no item is selected.
            if (SelectedIndex != -1)
            {
                RemoveSet(imageSets[SelectedIndex].Set.FolderName);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            // When the control gains focus, an item that already has focus keeps it.
            List<ImageSetBrowserItem> selectedList = imageSets.FindAll(p => p.Focused);

            if (selectedList.Count == 0)
            {
                if (imageSets.Count > 0)
                {
                    if (SelectedIndex == -1)
                    {
                        // A simulated click selects the first item, so SelectedIndex is valid on
                        // the next line.
                        onImageSetItemClicked(imageSets[0], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    }
                    imageSets[SelectedIndex].Focus();
                    imageSets[SelectedIndex].Invalidate();
                }
                else
                {
                    // With no items, focus goes to the empty panel.
                    flowLayoutPanel1.Focus();
                }
            }
            else
            {
                selectedList[0].Focus();
                selectedList[0].Invalidate();
            }
        }

        private void tlStrp_importPPT_Click(object sender, EventArgs e)
        {

        }
    }
}
