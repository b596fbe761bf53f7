/*
 * Shows a folder's contents in a WPF ListView, or a root view listing the database folder, the
 * user profile and every drive when CurrentPath is empty. Changing CurrentPath or Filter starts
 * loadItemsAsync, which cancels the previous load, waits on a shared wait handle until that load
 * has finished, clears the list and refills it on a worker thread, passing each insert through the
 * Dispatcher. After a load, a FileSystemWatcher on the open folder and a WMI device-change watcher
 * keep the list current. Cut, copy, paste, delete, keyboard navigation and drag-and-drop all work
 * on SelectedValues, which mirrors the current selection as full paths.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.Dialogs;
using DrareRa.Languages;
using DrareRa.Model;
using DrareRa.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.Controls
{
    /// <summary>
    /// Tells styling tools that ItemContainerStyle targets FileBrowserItem, the container type that
    /// GetContainerForItemOverride creates for each row.
    /// </summary>
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(FileBrowserItem))]
    public class FileBrowserControl : ListView
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Current Path

        /// <summary>
        /// The default "" is the root view. Every change runs currentPathChanged, which reloads the
        /// list.
        /// </summary>
        public static DependencyProperty CurrentPathProperty = DependencyProperty.Register(
            "CurrentPath",
            typeof(string),
            typeof(FileBrowserControl),
            new PropertyMetadata("", currentPathChanged)
        );

        public string CurrentPath
        {
            get { return (string)GetValue(CurrentPathProperty); }
            set {
                // Values set through this CLR setter are stored in database-relative form.
                // Bindings and direct SetValue calls skip this conversion and the command refresh
                // below.
                SetValue(CurrentPathProperty, FileSystemUtilities.PathToDatabaseRelative(value, DatabasePath));
                // Cut, copy, paste and delete all test CurrentPath in CanExecute, so their enabled
                // state is re-queried after every path change.
                CopyCommand.NotifyCanExecuteChanged();
                CutCommand.NotifyCanExecuteChanged();
                PasteCommand.NotifyCanExecuteChanged();
                DeleteCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reloads the list for the new path. If access is denied, it restores the old path, which
        /// runs this callback again and reloads the previous folder.
        /// </summary>
        private static void currentPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as FileBrowserControl;
            try
            {
                // No selection is kept, because the folder has changed.
                me.loadItemsAsync();
            }
            catch (UnauthorizedAccessException ex)
            {
                logger.Warn("Could not access folder in browser", "path", e.NewValue, ex);
                me.CurrentPath = (string)e.OldValue;
            }
        }

        #endregion Current Path

        #region Filter

        /// <summary>
        /// The filter narrows the listed files only. Folders are always listed.
        /// </summary>
        public static DependencyProperty FilterProperty = DependencyProperty.Register(
            "Filter",
            typeof(string),
            typeof(FileBrowserControl),
            new PropertyMetadata("", onFilterChanged)
        );

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        private static void onFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as FileBrowserControl;
            // The folder is the same, so the previous selected value is restored once the reload
            // is done.
            me.loadItemsAsync(true);
        }

        #endregion Filter

        #region Database Path

        /// <summary>
        /// While this is null, loadItemsAsync returns without loading anything.
        /// </summary>
        public static DependencyProperty DatabasePathProperty = DependencyProperty.Register(
            "DatabasePath",
            typeof(string),
            typeof(FileBrowserControl),
            new PropertyMetadata(null, onDatabasePathChanged)
        );

        public string DatabasePath
        {
            get { return (string)GetValue(DatabasePathProperty); }
            set { SetValue(DatabasePathProperty, value); }
        }

        private static void onDatabasePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as FileBrowserControl;
            try
            {
                if (e.OldValue != e.NewValue)
                {
                    // Only the root view and paths beginning with "..." are reloaded. Any other
                    // current path is left as it is shown.
                    if (string.IsNullOrEmpty(me.CurrentPath) || me.CurrentPath.StartsWith("..."))
                    {
                        me.loadItemsAsync();
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                logger.Warn(ex, "Could not access folder in browser " + me.CurrentPath);
            }
        }

        #endregion Database Path

        #region Selected Values (Files Selector)

        /// <summary>
        /// Holds the full paths of the selected items and is replaced with a new list on each
        /// selection change. The empty default lets the CanExecute checks read Count before
        /// anything is selected.
        /// </summary>
        public static DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            "SelectedValues",
            typeof(List<string>),
            typeof(FileBrowserControl),
            new PropertyMetadata(new List<string>())
        );

        public List<string> SelectedValues
        {
            get { return (List<string>)GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

        #endregion Selected Values (Files Selector)
        #region Include Valid File Shortcuts

        /// <summary>
        /// Passed to GetFilesMatchingFilter. It is read once when a load starts, so changing it has
        /// no effect until the next reload.
        /// </summary>
        public static DependencyProperty IncludeValidFileShortcutsProperty = DependencyProperty.Register(
            "IncludeValidFileShortcuts",
            typeof(bool),
            typeof(FileBrowserControl),
            new PropertyMetadata(false)
        );

        public bool IncludeValidFileShortcuts
        {
            get { return (bool)GetValue(IncludeValidFileShortcutsProperty); }
            set { SetValue(IncludeValidFileShortcutsProperty, value); }
        }

        #endregion Include Valid File Shortcuts

        #region Load Progress

        /// <summary>
        /// Set by updateProgress as a percentage from 0 to 100 while files are being inserted.
        /// </summary>
        public static DependencyProperty LoadProgressProperty = DependencyProperty.Register(
            "LoadProgress",
            typeof(double),
            typeof(FileBrowserControl),
            new PropertyMetadata(1.0)
        );

        public double LoadProgress
        {
            get { return (double)GetValue(LoadProgressProperty); }
            set { SetValue(LoadProgressProperty, value); }
        }

        #endregion Load Progress
        #region VideoManager

        /// <summary>
        /// Its metadata has no default, so the value starts as null.
        /// </summary>
        public static DependencyProperty VideoManagerProperty = DependencyProperty.Register(
            "VideoManager",
            typeof(DrareRa.Managers.Videos.VideoManager),
            typeof(FileBrowserControl)
        );

        public DrareRa.Managers.Videos.VideoManager VideoManager
        {
            get { return (DrareRa.Managers.Videos.VideoManager)GetValue(VideoManagerProperty); }
            set { SetValue(VideoManagerProperty, value); }
        }

        #endregion VideoManager

        /// <summary>
        /// Pointed at each folder that is opened. Its events are switched off in the root view and
        /// for folders that do not exist.
        /// </summary>
        private FileSystemWatcher fileWatcher = new FileSystemWatcher();
        /// <summary>
        /// Runs only between the Loaded and Unloaded events, so device changes refresh the drive
        /// list only while the control is in the visual tree.
        /// </summary>
        private ManagementEventWatcher deviceChangedWatcher = new ManagementEventWatcher();

        /// <summary>
        /// Belongs to the most recent load. Cancelling it stops that load at its next check between
        /// items.
        /// </summary>
        private CancellationTokenSource loadItemsCancelToken;
        /// <summary>
        /// Starts signalled and auto-resets. Each load's WaitOne takes the signal, and the Set at
        /// the end of loadItemsAsync hands it to the next queued load, so only one load body runs
        /// at a time.
        /// </summary>
        private EventWaitHandle loadingItemsWaiter = new EventWaitHandle(true, EventResetMode.AutoReset);

        public FileBrowserControl()
        {
            // Every helper casts ItemsSource back to this collection type. Assigning a source of
            // another type would give them null.
            ItemsSource = new System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>();
            ScrollViewer.SetVerticalScrollBarVisibility(this, ScrollBarVisibility.Visible);
            // Keeps SelectedValues and the command states in step with the ListView selection.
            SelectionChanged += FileBrowser_SelectionChanged;

            AllowDrop = true;
            // FileSystemWatcher raises its events on thread-pool threads. Each handler therefore
            // moves its work to the UI thread with Dispatcher.Invoke.
            fileWatcher.Renamed += FileWatcher_Renamed;
            fileWatcher.Deleted += FileWatcher_Deleted;
            fileWatcher.Created += FileWatcher_Created;
            fileWatcher.Changed += FileWatcher_Changed;

            // Win32_DeviceChangeEvent fires when the system's device configuration changes, for
            // example when a drive is attached or removed.
            var deviceChangedQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");
            deviceChangedWatcher.EventArrived += deviceChangedWatcher_EventArrived;
            deviceChangedWatcher.Query = deviceChangedQuery;

            // Each menu item is bound to its command, so items turn on and off with the commands'
            // CanExecute.
            ContextMenu = new ContextMenu();
            
            var cutMenuIcon = new Image();
            cutMenuIcon.SetResourceReference(Image.SourceProperty, "Image.CutIcon");
            var cutItem = new MenuItem
            {
                Header = LangStrings.TextContextMenu_Cut,
                Icon = cutMenuIcon,
                InputGestureText = "Ctrl+X",
                Command = CutCommand,
            };
            ContextMenu.Items.Add(cutItem);
            
            var copyMenuIcon = new Image();
            copyMenuIcon.SetResourceReference(Image.SourceProperty, "Image.CopyIcon");
            var copyItem = new MenuItem
            {
                Header = LangStrings.TextContextMenu_Copy,
                Icon = copyMenuIcon,
                InputGestureText = "Ctrl+C",
                Command = CopyCommand
            };
            ContextMenu.Items.Add(copyItem);

            var pasteMenuIcon = new Image();
            pasteMenuIcon.SetResourceReference(Image.SourceProperty, "Image.PasteIcon");
            var pasteItem = new MenuItem
            {
                Header = LangStrings.TextContextMenu_Paste,
                Icon = pasteMenuIcon,
                InputGestureText = "Ctrl+V",
                Command = PasteCommand
            };
            ContextMenu.Items.Add(pasteItem);

            var deleteItem = new MenuItem
            {
                Header = LangStrings.TextContextMenu_Delete,
                Command = DeleteCommand
            };
            ContextMenu.Items.Add(deleteItem);

            // Ties the WMI watcher to the control's visual lifetime.
            Loaded += FileBrowserControl_Loaded;
            Unloaded += FileBrowserControl_Unloaded;
        }

        private void FileBrowserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stops WMI delivery before detaching the handler. FileBrowserControl_Loaded adds the
            // handler again.
            deviceChangedWatcher.Stop();
            deviceChangedWatcher.EventArrived -= deviceChangedWatcher_EventArrived;
        }

        private void FileBrowserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unloaded removed this handler, so it is added again each time the control loads.
            deviceChangedWatcher.EventArrived += deviceChangedWatcher_EventArrived;
            deviceChangedWatcher.Start();
        }

        private void deviceChangedWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // WMI events arrive on a background thread. Reading CurrentPath needs the UI thread.
            Dispatcher.Invoke(() =>
            {
                // Drives appear only in the root view, so other views ignore device changes.
                if (string.IsNullOrEmpty(CurrentPath))
                {
                    loadItemsAsync(true);
                }
            });
        }

        private void FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Invoke<Task> starts the async lambda on the UI thread and returns its task once the
            // lambda first awaits. FireAndForget takes that task, so the watcher thread does not
            // wait for icons to load.
            DrareRa.Core.Extensions.TaskExtensions.FireAndForget(Dispatcher.Invoke<Task>(async () =>
            {
                // The watcher watches a single folder, so e.Name is a plain entry name and matches
                // item Name values directly.
                var item = (ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>)?.Where(i => i.Name == e.Name);
                if (item != null)
                {
                    foreach (var i in item)
                    {
                        await i.LoadIconAsync();
                    }
                }
            }));
        }

        private void FileWatcher_Created(object sender, FileSystemEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                try
                {
                    // Skips names that are already listed. A drop, for example, inserts its items
                    // through insertItems and then raises Created for the same files.
                    if ((ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>)?.Any(i => i.Name == e.Name) != true)
                    {
                        // insertItem places folders and files by sort order and leaves out files
                        // that fail Filter.
                        insertItem(e.FullPath);
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn("File browser could not insert created item" + Environment.NewLine + ex?.ToString());
                }
            });
        }

        private void FileWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                try
                {
                    // Removes every listed item with this name.
                    removeFileOrFolder(e.Name);
                }
                catch (Exception ex)
                {
                    logger.Warn("File browser could not delete item" + Environment.NewLine + ex?.ToString());
                }
            });
        }

        private void FileWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                try
                {
                    // A rename is handled as a remove followed by an insert, so the new name is
                    // sorted into place. If the new name fails Filter, the item simply drops out
                    // of the list.
                    removeFileOrFolder(e.OldName);
                    insertItem(e.FullPath);
                }
                catch (Exception ex)
                {
                    logger.Warn("File browser could not rename item" + Environment.NewLine + ex?.ToString());
                }
            });
        }

        /// <summary>
        /// Rebuilds SelectedValues as a fresh list of paths and ignores anything that is not a
        /// FileBrowserItemVM. Paste is not re-queried here because its CanExecute depends only on
        /// CurrentPath.
        /// </summary>
        private void FileBrowser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedValues = new List<string>();
            foreach (var item in SelectedItems)
            {
                if (item is FileBrowserItemVM vm)
                {
                    selectedValues.Add(vm.Path);
                }
            }
            SelectedValues = selectedValues;
            CopyCommand.NotifyCanExecuteChanged();
            CutCommand.NotifyCanExecuteChanged();
            DeleteCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Reloads the list for CurrentPath. When retainSelected is true, the SelectedValue
        /// captured at the start is assigned again after the load.
        /// </summary>
        private async void loadItemsAsync(bool retainSelected = false)
        {
            // Cancel existing load task
            if (loadItemsCancelToken != null)
            {
                // Signals the previous load to stop. That load returns at its next check and then
                // sets the wait handle this load is waiting on.
                loadItemsCancelToken.Cancel();
            }
            
            logger.Debug("Opening folder '" + CurrentPath + "' in file browser");

            // Dependency properties can only be read on the UI thread, so their values are
            // captured here before the work moves to Task.Run.
            var tempSelectedValue = SelectedValue;
            var databasePath = DatabasePath;
            var currentPath = CurrentPath;
            var filter = Filter;
            var includeValidFileShortcuts = IncludeValidFileShortcuts;
            
            // Returns before a new token is created. Any earlier load has still been cancelled
            // above, so the list keeps whatever that load had added.
            if (ItemsSource is not System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM> items || databasePath == null) { return; }
            
            loadItemsCancelToken = new CancellationTokenSource();

            try
            {
                await Task.Run(() =>
                {
                    // Checked before each item is inserted. An early return leaves the list partly
                    // filled.
                    var cancelToken = loadItemsCancelToken.Token;
                    
                    // Wait until last task is cancelled
                    loadingItemsWaiter.WaitOne();
                    // A load that was superseded while it waited returns without touching the
                    // list.
                    if (cancelToken.IsCancellationRequested) { return; }

                    // The collection is bound to the UI, so every change to it goes through the
                    // Dispatcher.
                    Dispatcher.Invoke(() => items.Clear());
                    updateProgress(0);
                    
                    if (string.IsNullOrEmpty(currentPath))
                    {
                        // The root view is not one folder, so no file events are wanted.
                        fileWatcher.EnableRaisingEvents = false;
                        // Shows the localized word for "Database" in place of the folder's own
                        // name.
                        var databaseItem = new FileBrowserItemVM(new DirectoryInfo(databasePath)) {
                            Name = LangStrings.Word_Database
                        };
                        Dispatcher.Invoke(() => items.Add(databaseItem));

                        var userProfileItem = new FileBrowserItemVM(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)));
                        Dispatcher.Invoke(() => items.Add(userProfileItem));
                        foreach (var drive in DriveInfo.GetDrives())
                        {
                            var tempDrive = new FileBrowserItemVM(drive);
                            if (cancelToken.IsCancellationRequested) { return; }
                            Dispatcher.Invoke(() => items.Add(tempDrive));
                        }
                    }
                    else
                    {
                        // A trailing backslash is added before the path is resolved. For a
                        // drive-only path such as "D:" this gives the drive root "D:\", because
                        // "D:" alone means that drive's current directory.
                        var dir = new DirectoryInfo(FileSystemUtilities.PathFromDatabaseRelative(currentPath + "\\", databasePath));
                        // Events are off before the watcher is moved. If the folder is missing,
                        // the load ends with an empty list and LoadProgress at 0.
                        fileWatcher.EnableRaisingEvents = false;
                        if (!dir.Exists) { return; }
                        fileWatcher.Path = dir.FullName;
                        fileWatcher.EnableRaisingEvents = true;
                        // Lists folders first and skips hidden ones. insertFolder keeps them
                        // sorted ahead of files.
                        foreach (var file in dir.EnumerateDirectories().Where(d => !d.Attributes.HasFlag(FileAttributes.Hidden)))
                        {
                            if (cancelToken.IsCancellationRequested) { return; }
                            insertFolder(file);
                        }

                        // Only files that match the captured filter and are not hidden are listed.
                        var dirFiles = FileSystemUtilities.GetFilesMatchingFilter(dir.FullName, filter, enforceMinLengthForFilter: true, includeValidFileShortcuts)
                            .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden));
                        // The total is the denominator for progress. With 4 files, LoadProgress
                        // goes 25, 50, 75 and 100. With 0 files the loop body never runs, so
                        // nothing is divided.
                        var count = dirFiles.Count();
                        int curCount = 0;
                        foreach (var file in dirFiles)
                        {
                            curCount++;
                            updateProgress((double)curCount / (double)count);
                            if (cancelToken.IsCancellationRequested) { return; }
                            insertFile(file);
                        }
                    }
                    // Marks the load as finished, which shows as 100.
                    updateProgress(1);
                }, loadItemsCancelToken.Token);
                
                // Runs back on the UI thread after the await, so the selection can be assigned
                // here.
                if (retainSelected)
                {
                    SelectedValue = tempSelectedValue;
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // Any other failure is logged. The list keeps the items that were inserted before
                // the failure.
                logger.Warn(ex, "Could not load folder in browser " + currentPath);
            }
            
            // Runs after success, cancellation or failure, so the next queued load is released in
            // every case.
            loadingItemsWaiter.Set();
        }

        /// <summary>
        /// Insert file into items
        /// </summary>
        /// <param name="file"></param>
        private FileBrowserItemVM insertFile(FileInfo file)
        {
            // The view model is built on the calling thread, which is the worker during a load.
            // Only the list change is moved to the UI thread.
            var item = new FileBrowserItemVM(file);
            // Dispatcher.Invoke blocks until the lambda has run and passes its return value back.
            return Dispatcher.Invoke(() =>
            {
                var items = ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>;
                for (int i = 0; i < items.Count; i++)
                {
                    // Folders are passed over because only files are compared, so files always
                    // come after folders. For example, with files "a.mp4" and "c.mp4", the file
                    // "b.mp4" is inserted at the index of "c.mp4".
                    if (items[i].IsFile && string.Compare(items[i].Name, file.Name) > 0)
                    {
                        items.Insert(i, item);
                        return item;
                    }
                }
                // The item goes at the end when no file sorts after it.
                items.Add(item);
                return item;
            });
        }

        private FileBrowserItemVM insertFolder(DirectoryInfo dir)
        {
            var item = new FileBrowserItemVM(dir);
            return Dispatcher.Invoke(() =>
            {
                var items = ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>;
                for (int i = 0; i < items.Count; i++)
                {
                    // Stops at the first file or at the first folder whose name sorts after this
                    // one, so folders stay in order ahead of all files. With folders "A", "C" and
                    // then files, "B" lands before "C".
                    if (items[i].IsFile || string.Compare(items[i].Name, dir.Name) > 0)
                    {
                        items.Insert(i, item);
                        return item;
                    }
                }
                items.Add(item);
                return item;
            });
        }

        /// <summary>
        /// Called on the UI thread by the watcher handlers.
        /// </summary>
        private void removeFileOrFolder(string name)
        {
            var items = ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Name == name)
                {
                    items.RemoveAt(i);
                    // Stepping the index back after a removal means the next item, which has moved
                    // into slot i, is still checked. This lets every entry with the name be
                    // removed.
                    i--;
                }
            }
        }

        /// <summary>
        /// Provide a list of files matching extensions
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="extensions"></param>
        /// <returns></returns>
        public static IEnumerable<FileInfo> GetFilesByExtensions(DirectoryInfo dir, string[] extensions)
        {
            // A null array is rejected, while an empty array means no filter.
            if (extensions == null)
            {
                throw new ArgumentNullException("extensions");
            }
            IEnumerable<FileInfo> files = dir.EnumerateFiles();
            if (extensions.Length == 0)
            { // if there is no extension filter, include everything
                return files;
            }
            // FileInfo.Extension includes the leading dot, so entries must look like ".mp4".
            // Matching ignores case.
            return files.Where(f => extensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase));
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // The items are FileBrowserItemVM view models, so each one gets a FileBrowserItem
            // container.
            return item is FileBrowserItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FileBrowserItem();
        }

        /// <summary>
        /// Selects exactly the items that a drop added. Selecting them raises SelectionChanged,
        /// which updates SelectedValues.
        /// </summary>
        private void insertItems(List<string> addedItems)
        {
            // Items Source is used, in order to select the new items in the ListView, 
            // we have to clear all the selection first.
            if (addedItems.Count > 0)
            {
                // An empty list returns before this point, so the current selection is kept when
                // nothing was added.
                SelectedItems.Clear();

                // Insert items into file browser
                foreach (var item in addedItems)
                {
                    var newItem = insertItem(item);
                    // Null means the path was filtered out or no longer exists, so it cannot be
                    // selected.
                    if (newItem != null)
                    {
                        SelectedItems.Add(newItem);
                    }
                }
            }
        }

        private FileBrowserItemVM insertItem(string path)
        {
            try
            {
                // Folders are always inserted, but files only if they pass Filter.
                if (File.GetAttributes(path).HasFlag(FileAttributes.Directory))
                {
                    return insertFolder(new DirectoryInfo(path));
                }
                else if (FileSystemUtilities.DoesFileMatchFilter(path, Filter))
                {
                    return insertFile(new FileInfo(path));
                }
                else
                {
                    return null;
                }
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        private void updateProgress(double progress)
        {
            // Turns a fraction into a percentage, so 0.5 shows as 50. The Invoke blocks the worker
            // until the UI thread applies the value.
            Dispatcher.Invoke(() => LoadProgress = progress * 100);
        }

        #region Commands

        private RelayCommand cutCommand;
        private RelayCommand copyCommand;
        private RelayCommand pasteCommand;
        private RelayCommand deleteCommand;

        public RelayCommand CutCommand
        {
            get
            {
                // Created on first access. The constructor reads each command, so they exist
                // before the menu items bind to them. Cut, copy and delete need a selection and a
                // non-root view.
                cutCommand ??= new RelayCommand(() =>
                             {
                                 Copying.CopyFilesToClipboard(SelectedValues, cut: true);        
                             }, () => SelectedValues.Count > 0 && !string.IsNullOrEmpty(CurrentPath));
                return cutCommand;
            }
        }

        public RelayCommand CopyCommand
        {
            get
            {
                copyCommand ??= new RelayCommand(() =>
                              {
                                  Copying.CopyFilesToClipboard(SelectedValues, cut: false);
                              }, () => SelectedValues.Count > 0 && !string.IsNullOrEmpty(CurrentPath));
                return copyCommand;
            }
        }

        public RelayCommand PasteCommand
        {
            get
            {
                pasteCommand ??= new RelayCommand(() =>
                              {
                                  // Resolves CurrentPath to a full folder path before pasting. New
                                  // entries written into the watched folder reach the list through
                                  // the Created handler.
                                  Copying.PasteFilesFromClipboard(FileSystemUtilities.PathFromDatabaseRelative(CurrentPath, DatabasePath));
                              }, () => !string.IsNullOrEmpty(CurrentPath));
                return pasteCommand;
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                deleteCommand ??= new RelayCommand(() =>
                              {
                                  // Each path gets its own confirmation. A path that is neither a
                                  // folder nor a file is skipped without a message.
                                  foreach (var file in SelectedValues)
                                  {
                                      try
                                      {
                                          var curFullPath = file;
                                          if (Directory.Exists(curFullPath))
                                          {
                                              var result = ViewModelLocator.DialogService.ShowMessageBox(this, string.Format(MessageBoxes.MsgBx_DeleteDirectory, Path.GetFileName(curFullPath)), MessageBoxes.MsgBx_DeleteDirectoryTitle, MessageBoxButtons.YesNo, DrareRa.Dialogs.MessageBoxImage.None);
                                              if (result == DrareRa.Dialogs.MessageBoxResult.Yes)
                                              {
                                                  // Deletes recursively. The list entry is removed
                                                  // later by the watcher's Deleted handler.
                                                  Directory.Delete(curFullPath, true);
                                              }
                                          }
                                          else if (File.Exists(curFullPath))
                                          {
                                              var result = ViewModelLocator.DialogService.ShowMessageBox(this, string.Format(MessageBoxes.MsgBx_DeleteFile, Path.GetFileName(curFullPath)), MessageBoxes.MsgBx_DeleteFileTitle, MessageBoxButtons.YesNo, DrareRa.Dialogs.MessageBoxImage.None);
                                              if (result == DrareRa.Dialogs.MessageBoxResult.Yes)
                                              {
                                                  File.Delete(curFullPath);
                                              }
                                          }
                                      }
                                      catch (UnauthorizedAccessException)
                                      {
                                          // Access failures are reported to the user. The
                                          // loop then goes on with the next entry.
                                          logger.Info("Do not have authorized access to delete '" + file + "'");
                                          DrareRaApp.Model.Notifier.PendingNotifications.Add(new Notification("Unuthorized access to '" + file + "'. It could not be deleted."));
                                      }
                                      catch (IOException ex)
                                      {
                                          // Covers failures such as a file in use. The loop goes
                                          // on to the next path.
                                          logger.Info(ex, "Could not delete '" + file + "'");
                                          DrareRaApp.Model.Notifier.PendingNotifications.Add(new Notification("'" + file + "' could not be deleted."));
                                      }
                                  }
                              }, () => SelectedValues.Count > 0 && !string.IsNullOrEmpty(CurrentPath));
                return deleteCommand;
            }
        }

        /// <summary>
        /// Searches only the selected items and removes the first one whose path matches from both
        /// the selection and the list.
        /// </summary>
        private void removeItem(string filename)
        {
            var items = ItemsSource as System.Collections.ObjectModel.ObservableCollection<FileBrowserItemVM>;
            for (int i = 0; i < SelectedItems.Count; i++)
            {
                if (SelectedItems[i] is FileBrowserItemVM item)
                {
                    if (item.Path == filename)
                    {
                        SelectedItems.Remove(item);
                        items.Remove(item);
                        break;
                    }
                }
            }
        }


        #endregion Commands

        #region Navigate

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Lets the ListView handle the key first. Handled then stops further routing of
            // Backspace and Enter.
            base.OnKeyDown(e);
            switch (e.Key)
            {
                case Key.Back:
                    OpenParentItem();
                    e.Handled = true;
                    break;
                case Key.Enter:
                    // Opens the selected item. Items that cannot be opened are ignored.
                    openItem(SelectedItem);
                    e.Handled = true;
                    break;
            }
        }

        internal void openItem(object item)
        {
            if (item is FileBrowserItemVM vm)
            {
                if (vm.CanBeOpened)
                {
                    // Goes through the CurrentPath setter, so the target is stored in
                    // database-relative form.
                    CurrentPath = vm.TargetPath;
                }
            }
        }

        public void OpenParentItem()
        {
            // A path of "..." with or without a trailing backslash is treated as the top level,
            // and going up from it returns to the root view.
            if (CurrentPath == "...\\" || CurrentPath == "...")
            {
                CurrentPath = "";
                return;
            }
            var actualPath = FileSystemUtilities.PathFromDatabaseRelative(CurrentPath, DatabasePath);
            // A drive path such as "D:" has length 2 and becomes "D:\". Its DirectoryInfo has no
            // Parent, so the next step returns to the root view.
            if (actualPath.Length > 3)
            {
                actualPath.TrimEnd(new []{'/', '\\'});
            }
            else
            {
                actualPath += '\\';
            }
            var dir = new DirectoryInfo(actualPath);
            // For example, "D:\Videos" goes to "D:\", which is turned back into database-relative
            // form. A path with no parent gives "" (the root view).
            CurrentPath = dir.Parent != null ? FileSystemUtilities.PathToDatabaseRelative(dir.Parent.FullName, DatabasePath) : "";
        }

        #endregion Navigate

        #region Drag/Drop

        protected override void OnDragOver(DragEventArgs e)
        {
            // Accepts dropped files, bitmaps and text as a copy. For other data the effect is left
            // unchanged.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || 
                e.Data.GetDataPresent(DataFormats.Bitmap) ||
                e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effects = DragDropEffects.Copy;
            }
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            var currentPath = FileSystemUtilities.PathFromDatabaseRelative(CurrentPath, DatabasePath);
            // Writes the dropped data into the open folder and returns the paths it added.
            // insertItems then lists those paths and selects them.
            var addedItems = Copying.PasteFilesFromDataObject(e.Data, currentPath);
            insertItems(addedItems);
        }

        #endregion Drag/Drop
    }
}
