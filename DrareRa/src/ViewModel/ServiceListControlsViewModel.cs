/*
 * Backs the service list panel: it exposes the model's service items and selection to the view and
 * offers commands to reorder, remove, copy, cut, paste, rename, annotate, edit and go live with
 * items. Selection is stored on the shared model, so SelectedItem and SelectedIndex read and write
 * it there, and Model_PropertyChanged passes model changes back to the view and re-checks whether
 * each command can run. Renaming takes two steps: a start command sets IsRenamingItem and
 * remembers the item in renameItem, and EndRenameItemCommand finishes it. Drag and drop either
 * reorders items within the list or turns dropped files, paths or image URLs into new items added
 * to the end.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using GongSolutions.Wpf.DragDrop;
using CommunityToolkit.Mvvm.Input;

using DrareRa.Windows;

using DrareRa.ServiceList;
using ServiceItem = DrareRa.ServiceList.ServiceItem;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System.Linq;
using System.IO;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Core.Utilities;
using System.Media;
using DrareRa.Helpers;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Model;
using DrareRa.DataStructures;


namespace DrareRa.ViewModel
{
    public class ServiceListControlsViewModel : BaseViewModel, IDropTarget
    {
        #region Properties - Extra

        /// <summary>
        /// Called after a header is added so the view can select the text of the field being
        /// edited; it must be assigned before AddHeaderCommand runs, because the command calls it
        /// directly.
        /// </summary>
        public System.Action SelectAllCurrentTextBox { get; set; }

        private bool isEdittingNote;
        /// <summary>
        /// True while the selected item's note is being edited; only EditItemNoteCommand and
        /// EndNoteEditCommand set it, and it raises a change notification only when the value
        /// actually changes.
        /// </summary>
        public bool IsEdittingNote
        {
            get { return isEdittingNote; }
            private set
            {
                if (isEdittingNote == value) return;
                isEdittingNote = value;
                OnPropertyChanged(nameof(IsEdittingNote));
            }
        }

        private bool isRenamingItem;
        /// <summary>
        /// True while an inline title edit is under way; adding a header, renaming, or editing a
        /// Bible item sets it, and EndRenameItemCommand or EndBibleEditCommand clears it.
        /// </summary>
        public bool IsRenamingItem
        {
            get { return isRenamingItem; }
            private set
            {
                if (isRenamingItem == value) return;
                isRenamingItem = value;
                OnPropertyChanged(nameof(IsRenamingItem));
            }
        }

        #endregion
        #region Properties - Main

        /// <summary>
        /// Worked out from SelectedItem by its position in the list, so it is -1 when nothing is
        /// selected; setting -1 clears the selection, and any other value must be a valid index
        /// into ServiceItems.
        /// </summary>
        public int SelectedIndex
        {
            get { return SelectedItem == null ? -1 : ServiceItems.IndexOf(SelectedItem); }
            set
            {
                if (value == -1) SelectedItem = null;
                else SelectedItem = ServiceItems[value];
            }
        }

        /// <summary>
        /// Stored on the model rather than in a field, so everything that shares the model sees the
        /// same selection; the setter refreshes both selection properties and the move commands,
        /// because whether an item can move depends on its position.
        /// </summary>
        public ServiceItem SelectedItem
        {
            get { return DrareRaApp.Model.SelectedServiceItem; }
            set
            {
                DrareRaApp.Model.SelectedServiceItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(SelectedIndex));
                MoveUpCommand.NotifyCanExecuteChanged();
                MoveDownCommand.NotifyCanExecuteChanged();
            }
        }

        public ObservableCollection<ServiceItem> ServiceItems
        {
            get
            {
                // In the designer the list is sample data built afresh on each read, so anything
                // added to it is not kept.
                if (IsInDesignMode)
                    return new ObservableCollection<ServiceItem>()
                    {
                        new HeaderServiceItem("Worship", "HeaderIndex"),
                        new SongServiceItem("Amazing Grace", "AmazingGrace.xml"),
                        new SongServiceItem("A Test Song", "TestSong.xml") { Note = "Sing bridge only" },
                        new HeaderServiceItem("Talk", "HeaderIndex"),
                        new VideoServiceItem("Praise Week Promo", "PraiseWeekPromo.avi"),
                        new PowerPointServiceItem("Talk Slides", "TalkSlides.pptx"),
                        new BibleServiceItem("Genesis 1:2-2", "gen-1:2-1:2")
                    };
                else
                    return DrareRaApp.Model.ServiceList.ServiceItems;
            }
            set
            {
                // Replacing the whole collection writes it to the model's service list and tells
                // the view to rebind.
                DrareRaApp.Model.ServiceList.ServiceItems = value;
                OnPropertyChanged(nameof(ServiceItems));
            }
        }

        public Bible BibleToUse
        {
            get
            {
                // Only a Bible item yields a Bible: the item's own style chooses it when one is
                // set, otherwise the default Bible style in settings does; for any other item, or
                // no selection, this is null.
                return (SelectedItem != null && SelectedItem.GetType() == typeof(BibleServiceItem))
                    ? DrareRaApp.Model.BibleDatabase[SelectedItem.Style != null ?
                        ((BibleStyle)SelectedItem.Style).BibleToUse
                        : DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle.BibleToUse]
                    : null;
            }
        }

        /// <summary>
        /// Read straight from the model; it is refreshed when the model reports a new service list.
        /// </summary>
        public bool ServiceListExported => DrareRaApp.Model.ServiceList.IsExported;
        #endregion

        #region Constructor

        public ServiceListControlsViewModel()
        {
            // Setup for the designer only: it makes sure a model exists and adds the song whose
            // key the sample list's first song item uses, so that item can find its song.
            if (IsInDesignMode)
            {
                if (DrareRaApp.Model == null)
                    DrareRaApp.Model = new Model.Model(false, "");
                DrareRaApp.Model.SongDatabase.Items.Add("AmazingGrace.xml", new DataStructures.Database.Songs.Song
                {
                    Titles = new System.Collections.Generic.List<DataStructures.Database.Songs.Song.Title> { new DataStructures.Database.Songs.Song.Title("Amazing Grace") },
                    Authors = new System.Collections.Generic.List<DataStructures.Database.Songs.Song.Author> { new DataStructures.Database.Songs.Song.Author("John Newton", DataStructures.Database.Songs.SongAuthorType.General) }
                });
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// A new service list refreshes the items and the export flag, and a new selection
        /// refreshes every value and command that depends on the selected item.
        /// </summary>
        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ServiceList")
            {
                OnPropertyChanged(nameof(ServiceItems));
                OnPropertyChanged(nameof(ServiceListExported));
            }
            if (e.PropertyName == "SelectedServiceItem")
            {
                OnPropertyChanged(nameof(SelectedIndex));
                OnPropertyChanged(nameof(BibleToUse));
                EditItemCommand.NotifyCanExecuteChanged();
                MoveUpCommand.NotifyCanExecuteChanged();
                MoveDownCommand.NotifyCanExecuteChanged();
                RemoveCommand.NotifyCanExecuteChanged();
                RenameItemCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region RelayCommands

        private RelayCommand editItemCommand;
        public RelayCommand EditItemCommand
        {
            get
            {
                // Editing is offered only for song and Bible items whose underlying item exists;
                // the checks compare exact types, so subclasses of these types do not match.
                return editItemCommand ?? (editItemCommand = new RelayCommand(editItem, () => SelectedItem != null && (SelectedItem.GetType() == typeof(SongServiceItem) ||
                    SelectedItem.GetType() == typeof(BibleServiceItem)) && SelectedItem.ItemExists));
            }
        }

        /// <summary>
        /// Songs open the song editor dialog on the database entry named by the item's index; Bible
        /// items switch to inline editing instead, which EndBibleEditCommand later completes.
        /// </summary>
        private void editItem()
        {
            if (SelectedItem.GetType() == typeof(SongServiceItem))
            {
                EditSongWindowViewModel vm = new EditSongWindowViewModel(DrareRaApp.Model.SongDatabase[((SongServiceItem)SelectedItem).Index]);
                ViewModelLocator.DialogService.ShowDialog<EditSongWindow>(this, vm);
            }
            else if (SelectedItem.GetType() == typeof(BibleServiceItem))
                IsRenamingItem = true;
        }

        private RelayCommand addHeaderCommand;
        public RelayCommand AddHeaderCommand
        {
            // Adds a header titled Header to the end of the list, selects it and starts renaming
            // it, then asks the view to select the title text so that typing replaces it.
            get { return addHeaderCommand ?? (addHeaderCommand = new RelayCommand(() => { 
                var headerItem = new HeaderServiceItem("Header", "");
                ServiceItems.Add(headerItem);
                SelectedItem = headerItem;
                IsRenamingItem = true;
                renameItem = headerItem;
                SelectAllCurrentTextBox(); })); }
        }

        private RelayCommand moveUpCommand;
        public RelayCommand MoveUpCommand
        {
            // Allowed from the second item onward; with three items, the items at indices 1 and 2
            // can move up.
            get { return moveUpCommand ?? (moveUpCommand = new RelayCommand(moveItemUp, () => SelectedItem != null && SelectedIndex > 0)); }
        }

        private RelayCommand moveDownCommand;
        public RelayCommand MoveDownCommand
        {
            // Allowed up to the second-to-last item; with three items, the items at indices 0 and
            // 1 can move down.
            get { return moveDownCommand ?? (moveDownCommand = new RelayCommand(moveItemDown, () => SelectedItem != null && SelectedIndex < ServiceItems.Count - 1)); }
        }

        private RelayCommand removeCommand;
        public RelayCommand RemoveCommand
        {
            get { return removeCommand ?? (removeCommand = new RelayCommand(removeItem, () => SelectedItem != null)); }
        }

        private RelayCommand copyItemCommand;
        public RelayCommand CopyItemCommand
        {
            get { return copyItemCommand ?? (copyItemCommand = new RelayCommand(copyItem)); }
        }
        private RelayCommand cutItemCommand;
        public RelayCommand CutItemCommand
        {
            get { return cutItemCommand ?? (cutItemCommand = new RelayCommand(cutItem)); }
        }
        private RelayCommand pasteItemCommand;
        public RelayCommand PasteItemCommand
        {
            get { return pasteItemCommand ?? (pasteItemCommand = new RelayCommand(pasteItem)); }
        }

        private RelayCommand editItemNoteCommand;
        public RelayCommand EditItemNoteCommand
        {
            get { return editItemNoteCommand ?? (editItemNoteCommand = new RelayCommand(() => IsEdittingNote = true)); }
        }

        private RelayCommand endNoteEditCommand;
        public RelayCommand EndNoteEditCommand => endNoteEditCommand ?? (endNoteEditCommand = new RelayCommand(()=>IsEdittingNote = false));

        private RelayCommand renameItemCommand;
        public RelayCommand RenameItemCommand
        {
            get
            {
                // Only headers and existing slide sets can be renamed; the item is remembered so
                // that finishing the rename acts on it even if the selection changes in the
                // meantime.
                return renameItemCommand ?? (renameItemCommand = new RelayCommand(() => 
                {
                    IsRenamingItem = true;
                    renameItem = SelectedItem;
                }, () => SelectedItem != null && (SelectedItem.GetType() == typeof(HeaderServiceItem) || (SelectedItem.GetType() == typeof(SlidesServiceItem) && SelectedItem.ItemExists))));
            }
        }

        private RelayCommand endRenameItemCommand;
        /// <summary>
        /// The item being renamed, set when a rename starts and cleared when it ends;
        /// EndRenameItemCommand reads it only while IsRenamingItem is true.
        /// </summary>
        private ServiceItem renameItem;
        public RelayCommand EndRenameItemCommand
        {
            get { return endRenameItemCommand ?? (endRenameItemCommand = new RelayCommand(() => {
                // The flag is saved before it is cleared, so calling the end command when no
                // rename is under way (for example a second time) does nothing more.
                var renaming = IsRenamingItem;
                IsRenamingItem = false;
                if (renaming)
                {
                    if (renameItem.GetType() == typeof(SlidesServiceItem)) // Renaming a slide set, ensure it can be renamed
                    {
                        SlidesServiceItem s = renameItem as SlidesServiceItem;
                        // A slide set's title is also its name in the database, so the rename is
                        // passed to the slide set database; if the new name is taken, the user is
                        // told and the title goes back to the stored name.
                        if (!DrareRaApp.Model.SlideSetDatabase.RenameItem(s.SlideSet.Name, s.Title))
                        {
                            MessageBox.Show("A Slide Set with that name already exists");
                            s.Title = s.SlideSet.Name;
                        }
                    }
                    renameItem = null;
                }
            })); }
        }

        private RelayCommand endBibleEditCommand;
        public RelayCommand EndBibleEditCommand
        {
            get
            {
                return endBibleEditCommand ?? (
                    endBibleEditCommand = new RelayCommand(() =>
                    {
                        IsRenamingItem = false;
                        // The item's index holds the passage reference; it is parsed against the
                        // Bible in use, and the item's title is set to the passage's display name.
                        Bible.LegacyBiblePassage passage = new Bible.LegacyBiblePassage(BibleToUse, SelectedItem.Index, "");
                        SelectedItem.Title = passage.PassageName;
                        // Assigning the same item again runs the setter, which refreshes the
                        // bindings and commands that depend on the selection.
                        SelectedItem = SelectedItem; // Update value
                    }));
            }
        }

        private RelayCommand<ServiceItem> goLiveWithServiceItemCommand;
        public RelayCommand<ServiceItem> GoLiveWithServiceItemCommand
        {
            // Selects the given item first when it differs from the current one, so going live
            // acts on the item the command was invoked with.
            get { return goLiveWithServiceItemCommand ?? (goLiveWithServiceItemCommand = new RelayCommand<ServiceItem>(item => {
                if (SelectedItem != item)
                    SelectedItem = item;
                Model.GoLive();
            })); }
        }

        #endregion

        #region Methods

        private void moveItemUp()
        {
            // Move keeps the same item object, so SelectedItem still refers to it and
            // SelectedIndex now reports the new position; the notifications are raised here
            // because SelectedItem itself did not change.
            ServiceItems.Move(SelectedIndex, SelectedIndex - 1);
            OnPropertyChanged(nameof(SelectedIndex));
            MoveUpCommand.NotifyCanExecuteChanged();
            MoveDownCommand.NotifyCanExecuteChanged();
        }

        private void moveItemDown()
        {
            ServiceItems.Move(SelectedIndex, SelectedIndex + 1);
            OnPropertyChanged(nameof(SelectedIndex));
            MoveUpCommand.NotifyCanExecuteChanged();
            MoveDownCommand.NotifyCanExecuteChanged();
        }

        // Service List
        private void removeItem()
        {
            if (SelectedItem == null) return;

            // The index is saved before removal: afterwards SelectedItem still points at the
            // removed item, which is no longer in the list, so SelectedIndex would read -1.
            int selectedIndex = SelectedIndex;

            ServiceItems.RemoveAt(selectedIndex);

            if (ServiceItems.Count > 0)
                SelectedIndex = selectedIndex.Clamp(0, ServiceItems.Count - 1);
            else SelectedIndex = -1;
        }
        private void copyItem()
        {
            // Only serializable items go to the clipboard; any other item queues an error
            // notification instead.
            if (Copying.IsSerializable(SelectedItem))
                Copying.CopyObjectToClipboard(SelectedItem);
            else
                DrareRaApp.Model.Notifier.PendingNotifications.Add(new Notification("There was a problem copying this item to the clipboard. Please contact our development team with a copy of your service list.") { Type = NotificationType.Error });
        }
        private void pasteItem()
        {
            var item = Copying.GetObjectFromClipboard<ServiceItem>();
            if (item != null)
            {
                // The item goes in right after the selection; with nothing selected, SelectedIndex
                // is -1, so it goes to the start. The pasted item is then reloaded.
                ServiceItems.Insert(SelectedIndex + 1, item);
                item.Reload();
            }
        }
        private void cutItem()
        {
            // The removal acts on the selection whether or not the copy worked.
            copyItem();
            removeItem();
        }

        #endregion

        #region Drag and Drop
        /// <summary>
        /// External drops are accepted only when the activation manager reports a pro user, and
        /// only for a file drop or for text that is a web URL or an existing path. Apart from
        /// those, only items dragged from this same list are accepted, as a move shown with an
        /// insert marker.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            // Files or URLs
            if (dropInfo.Data is DataObject dataObject && DrareRaApp.Model.ActivationManager.IsProUser)
            {
                if (dataObject.GetDataPresent(DataFormats.FileDrop))
                {
                    dropInfo.Effects = DragDropEffects.Copy;
                    dropInfo.DropTargetAdorner = typeof(UIElementDropAdorner);
                    return;
                }
                else if (dataObject.GetDataPresent("Text") && isValidURLOrPath(dataObject.GetData("Text") as string))
                {
                    dropInfo.Effects = DragDropEffects.Copy;
                    dropInfo.DropTargetAdorner = typeof(UIElementDropAdorner);
                    return;
                }
            }

            // Data that comes without drag information stops here, so only drags from this list go
            // on to the reorder check.
            if (dropInfo.DragInfo == null) return;
            if (dropInfo.DragInfo.SourceCollection == ServiceItems & dropInfo.Data is ServiceItem)
            {
                dropInfo.Effects = DragDropEffects.Move;
                dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            }
        }

        /// <summary>
        /// Follows the same rules as DragOver: external files or text become new items, while drags
        /// from within the list reorder it.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            // Files or URLs
            if (dropInfo.Data is DataObject dataObject && DrareRaApp.Model.ActivationManager.IsProUser)
            {
                if (dataObject.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] files = (string[])dataObject.GetData(DataFormats.FileDrop);
                    addServiceItemsFromFilenames(files);
                }
                else if (dataObject.GetDataPresent("Text"))
                {
                    string text = (string)dataObject.GetData("Text");
                    // Dropped text is treated as a single filename or URL; text that converts to
                    // no item is ignored.
                    addServiceItemsFromFilenames(new string[] { text });
                }
            }

            if (dropInfo.DragInfo == null) return;
            if (dropInfo.DragInfo.SourceCollection == ServiceItems & dropInfo.Data is ServiceItem)
            {
                int source = dropInfo.DragInfo.SourceIndex;
                int insert = dropInfo.InsertIndex;

                // The insert index still counts the dragged item in its old place, so a downward
                // move needs one less: dragging index 1 to insert before index 4 becomes Move(1,
                // 3), which places it just above the item that was at 4.
                if (insert > source)
                    insert--;

                ServiceItems.Move(source, insert);
            }
        }


        private bool isValidURLOrPath(string path) => path.UriIsWebBased() || File.Exists(path);
        /// <summary>
        /// Adds each file that converts to an item, in order, and skips the rest; the last item
        /// added becomes the selection, and the selection is left alone if no file converted.
        /// </summary>
        private void addServiceItemsFromFilenames(string[] files)
        {
            ServiceItem lastItem = null;

            foreach (var file in files)
            {
                ServiceItem item = convertFileToServiceItem(file);

                if (item != null)
                {
                    ServiceItems.Add(item);
                    lastItem = item;
                }
            }

            if (lastItem != null) SelectedItem = lastItem;
        }

        /// <summary>
        /// An existing file is tested in order as an image, a video and a PowerPoint, and then by
        /// its extension; otherwise a web URL that points to an image becomes an image item titled
        /// with the URL. Anything else gives null.
        /// </summary>
        private ServiceItem convertFileToServiceItem(string filename)
        {
            if (File.Exists(filename))
            {
                // Check if the file is an image, a video or a powerpoint
                if (ImageHelper.IsImage(filename, true, false))
                    return new ImageServiceItem(Path.GetFileNameWithoutExtension(filename), filename);
                if (VideoManager.IsVideo(filename, true))
                    return new VideoServiceItem(Path.GetFileNameWithoutExtension(filename), filename);
                if (PowerpointController.IsPPT(filename))
                    return new PowerPointServiceItem(Path.GetFileNameWithoutExtension(filename), filename);

                // Check for txt, or xml
                switch (Path.GetExtension(filename).ToLower())
                {
                    case ".xml":
                        // XML files are imported into the song database; a null or empty ID means
                        // the import failed, and the method goes on to return null.
                        string songID = DrareRaApp.Model.SongDatabase.ImportSong(filename);
                        if (!string.IsNullOrEmpty(songID))
                            return new SongServiceItem(DrareRaApp.Model.SongDatabase[songID].Name, songID);
                        break;
                    case ".txt":
                        // Text files become a new slide set named after the file, with one slide
                        // per block of text separated by a blank line; for example "A\n\nB" gives
                        // two slides. set.Name is read after the rename, so the item uses whatever
                        // name the database kept.
                        string[] slides = File.ReadAllText(filename).Split(new[] { "\r\n\r\n", "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
                        SlideSet set = DrareRaApp.Model.SlideSetDatabase.CreateNewItem();
                        DrareRaApp.Model.SlideSetDatabase.RenameItem(set.Name, Path.GetFileNameWithoutExtension(filename));
                        foreach (var slide in slides)
                            set.Slides.Add(DrareRaApp.Model.SlidesItemController.GenerateNewSlide(slide));
                        return new SlidesServiceItem(set.Name, set.Name);
                }
            }
            else if (filename.UriIsWebBased()) // Probably a URL pointing directly to an image
            {
                if (ImageHelper.IsImageURL(filename))
                {
                    return new ImageServiceItem(filename, filename);
                }
            }

            return null;
        }
        #endregion
    }



}
