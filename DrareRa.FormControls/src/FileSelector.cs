/*
 * A WinForms user control that browses folders and drives in a large-icon list, shows media files
 * with thumbnails that fill in in the background, and reports the file the user picks through
 * SelectedFileChanged. OpenDirectory rebuilds the list and a fresh ImageList for each folder, or
 * builds a root view of database, profile and drives when given an empty path. addFile gives each
 * compatible file a placeholder image and queues it, and a BackgroundWorker drains that queue,
 * building thumbnails off the UI thread and swapping them into the image list through Invoke.
 * CurrentDirectory, DatabaseFolder, the thumbnail queue and currentActiveItem are shared by the
 * click, key, draw, drag-drop and context menu handlers. Drag-drop and paste copy files, bitmaps
 * or downloaded URLs into the current folder through pasteImage, which then adds and selects the
 * new file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using DrareRa.DataStructures;
using DrareRa.Images;
using DrareRa.Logging;
using DrareRa.Resources;
using Microsoft.WindowsAPICodePack.Shell;

namespace DrareRa.FormControls
{
    public class FileSelector : UserControl
    {
        /// <summary>
        /// Extensions that addFile accepts as previewable media; addFile lowercases a file's
        /// extension before checking it against this list, so the entries must stay lowercase and
        /// keep their leading dot.
        /// </summary>
        static readonly string[] COMPATIBLEFILES = new string[]{".jpg",".jpeg",".png",".tif",".gif",".bmp",".mpg",".mpeg",".avi",".flv",".mp4",".mpg",".mkv",".wmv",".mov"};
        
        /// <summary>
        /// Raised with a SelectedFileChangedEventArgs that carries the full path of the chosen
        /// file, so handlers must cast the EventArgs to read FileLocation.
        /// </summary>
        public event EventHandler SelectedFileChanged;
        /// <summary>
        /// Forwarded from the options button's Click, with the button itself as sender.
        /// </summary>
        public event EventHandler OptionsButtonClicked;

        /// <summary>
        /// Currently showing directory
        /// </summary>
        public DirectoryInfo CurrentDirectory { get; private set; }

        /// <summary>
        /// One queued thumbnail job, built by addFile and consumed by the worker thread.
        /// </summary>
        struct LoadThumbnailInfo
        {
            /// <summary>
            /// Slot in FileDisplay.LargeImageList that holds the placeholder to be replaced by the
            /// thumbnail.
            /// </summary>
            public int ImageIndex;
            /// <summary>
            /// Position of the matching ListViewItem, used to redraw just that item once its
            /// thumbnail arrives.
            /// </summary>
            public int Index;
            public string Filepath;
        }

        /// <summary>
        /// Initializes a new instance of the FileSelector class
        /// </summary>
        public FileSelector()
        {
            // Must run first, because every line below uses the controls it creates.
            InitializeComponent();

            // set up button
            btnUp.Text     = "";
            btnUp.Image    = DrareRa.Resources.Images.moveBackIcon;
            btn_options.Image = DrareRa.Resources.Images.OptionsIcon;

            // Sets 60 pixels horizontal and 80 pixels vertical icon spacing; reading
            // listview.Handle inside forces the list view's window to be created here.
            ListViewItem_SetSpacing(FileDisplay, 60, 80);

            // Default base folder for the database-relative path conversions; callers can
            // overwrite the public field after construction.
            DatabaseFolder = ".\\";

            // Async loading stuff
            thumbnailsToLoad = Queue.Synchronized(new Queue());
            // Cancellation is enabled because OpenDirectory cancels pending loads whenever the
            // view changes; progress reports aren't used, since DoWork marshals each update
            // itself.
            loadThumbnailsWorker = new BackgroundWorker();
            loadThumbnailsWorker.WorkerSupportsCancellation = true;
            loadThumbnailsWorker.WorkerReportsProgress = false;
            loadThumbnailsWorker.DoWork += loadThumbnailsWorker_DoWork;
            // The completion handler restarts the worker if jobs arrived while it was finishing,
            // because addFile only starts it when it is idle.
            loadThumbnailsWorker.RunWorkerCompleted += loadThumbnailsWorker_RunWorkerCompleted;

            // set up our custom icons
            if (Environment.OSVersion.Version.Major > 5)
            {
                // On OS major versions above 5 the shell stock icon is encoded to PNG in memory
                // and read back as a GDI+ Image. Copying it into a new Bitmap lets the stream and
                // the temporary Image be disposed, since an Image made with FromStream needs its
                // stream to stay open.
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add( BitmapFrame.Create(new StockIcon(StockIconIdentifier.Folder).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) folderImg = new Bitmap(img);
                }
            }
            else
            {
                // Older systems fall back to the icon from ThumbnailCreator.
                folderImg = ThumbnailCreator.GetFolderIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add( BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveFixed).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) driveImg = new Bitmap(img);
                }
            }
            else
            {
                // On the older path every drive type below reuses this same drive icon.
                driveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveRemovable).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) removableDriveImg = new Bitmap(img);
                }
            }
            else
            {
                removableDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveCD).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) CDDriveImg = new Bitmap(img);
                }
            }
            else
            {
                CDDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveDvd).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) DVDDriveImg = new Bitmap(img);
                }
            }
            else
            {
                DVDDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveNetwork).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) networkDriveImg = new Bitmap(img);
                }
            }
            else
            {
                networkDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveUnknown).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) unknownDriveImg = new Bitmap(img);
                }
            }
            else
            {
                unknownDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }

            if (Environment.OSVersion.Version.Major > 5)
            {
                using (var stream = new MemoryStream())
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(new StockIcon(StockIconIdentifier.DriveRam).BitmapSource));
                    encoder.Save(stream);

                    using (var img = Image.FromStream(stream)) ramDriveImg = new Bitmap(img);
                }
            }
            else
            {
                ramDriveImg = ThumbnailCreator.GetDriveIcon().ToBitmap();
            }
        }

        /// <summary>
        /// Return the path to the currently shown folder
        /// </summary>
        /// <param name="save">Unused</param>
        /// <returns>The current folder path as a database relative path, or an empty string if no folder is open</returns>
        public string LastFolder(bool save = false)
        {
            // Before any folder has been opened, or while the root view is shown, CurrentDirectory
            // is null and the empty string is returned.
            if (CurrentDirectory != null)
            {
                return CurrentDirectory.FullName.PathToDatabaseRelative(DatabaseFolder);
            }

            return "";
        }

        /// <summary>
        /// Change the view to the given directory
        /// </summary>
        /// <param name="directory">
        /// The directory to view
        /// </param>
        /// <remarks>
        /// Shows everything in the directory in the image selector
        /// The path given can be database relative
        /// </remarks>
        public void OpenDirectory(string directory)
        {
            // The path is first resolved from its database-relative form, so the comparisons below
            // use the absolute path; an empty string stays the request for the root view.
            directory = directory.PathFromDatabaseRelative(DatabaseFolder);

            //Only change if its requested
            if ((CurrentDirectory != null && directory == CurrentDirectory.FullName) || (CurrentDirectory == null && directory == "")) { return; }

            //Change to main display directory
            if (directory == "")
            {
                // A null CurrentDirectory marks the root view; LastFolder, btnUp and pasteImage
                // all check for it.
                CurrentDirectory = null;

                txtDirectory.Text = "";
                txtDirectory.BackColor = System.Drawing.Color.White;

                // Pending thumbnail jobs point at items of the list about to be cleared, so the
                // queue is emptied and the running worker is asked to stop before the list is
                // rebuilt.
                thumbnailsToLoad.Clear();
                loadThumbnailsWorker.CancelAsync();

                var imgList = new ImageList();
                imgList.ImageSize = new System.Drawing.Size(50, 50);
                imgList.ColorDepth = ColorDepth.Depth24Bit;
                FileDisplay.LargeImageList = imgList;

                int imgIndex = 0;

                FileDisplay.Items.Clear();

                {
                    // The eight shared icons are added in a fixed order, which gives indices 0 to
                    // 7; the ImageIndex values set below refer to these positions, and 7 is the
                    // folder icon.
                    FileDisplay.LargeImageList.Images.Add(driveImg);
                    FileDisplay.LargeImageList.Images.Add(removableDriveImg);
                    FileDisplay.LargeImageList.Images.Add(CDDriveImg);
                    FileDisplay.LargeImageList.Images.Add(DVDDriveImg);
                    FileDisplay.LargeImageList.Images.Add(networkDriveImg);
                    FileDisplay.LargeImageList.Images.Add(ramDriveImg);
                    FileDisplay.LargeImageList.Images.Add(unknownDriveImg);
                    FileDisplay.LargeImageList.Images.Add(folderImg);

                    var lvi = new ListViewItem(LangStrings.Word_Database);
                    // Each item's Name holds the path it leads to; FileDisplay_ItemActivate opens
                    // whatever path an item's Name holds.
                    lvi.Name = "...\\";
                    lvi.ImageIndex = 7;
                    FileDisplay.Items.Add(lvi);
                    imgIndex++;

                    lvi = new ListViewItem(LangStrings.Folder_Documents);
                    lvi.Name = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    lvi.ImageIndex = 7;
                    FileDisplay.Items.Add(lvi);
                    imgIndex++;

                    foreach (var drive in DriveInfo.GetDrives())
                    {
                        lvi = new ListViewItem(drive.Name);
                        lvi.Name = drive.RootDirectory.FullName;
                        // Chooses an index among the icons added above according to the drive
                        // type; every DriveType value has a case here.
                        switch (drive.DriveType)
                        {
                            case DriveType.Fixed:
                                lvi.ImageIndex = 0;
                                break;
                            case DriveType.Removable:
                                lvi.ImageIndex = 1;
                                break;
                            case DriveType.CDRom:
                                lvi.ImageIndex = 2;
                                break;
                            case DriveType.Network:
                                lvi.ImageIndex = 3;
                                break;
                            case DriveType.NoRootDirectory:
                                lvi.ImageIndex = 0;
                                break;
                            case DriveType.Unknown:
                                lvi.ImageIndex = 4;
                                break;
                            case DriveType.Ram:
                                lvi.ImageIndex = 5;
                                break;
                        }

                        FileDisplay.Items.Add(lvi);
                        imgIndex++;
                    }
                }
                return;
            }
            
            DirectoryInfo dirInfo = null;

            // GetFiles is called only to probe the folder, so a bad path, missing rights or a
            // missing folder shows up here as an exception rather than later in the rebuild.
            try
            {
                dirInfo = new DirectoryInfo(directory);
                dirInfo.GetFiles();
            }
            catch (ArgumentException ex)
            {
                Logger.WriteLog(Logger.LogLevel.Warning, "The directory path '" + directory + "' could not be opened in the media selector as it is invalid" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                dirInfo = null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.WriteLog(Logger.LogLevel.Warning, "The directory path '" + directory + "' could not be opened in the media selector as you do not have the right privileges" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                dirInfo = null;
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.WriteLog(Logger.LogLevel.Warning, "The directory path '" + directory + "' could not be opened in the media selector as it does not exist" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                dirInfo = null;
            }

            // Any failure above, or a path that doesn't exist, falls back to the user profile
            // folder.
            if (dirInfo == null || !dirInfo.Exists)
            {
                Logger.WriteLog(Logger.LogLevel.Warning, "The directory path '" + directory + "' is invalid or non-existent. Will attempt to use %USERPROFILE% instead");
                if (Directory.Exists(Environment.ExpandEnvironmentVariables("%USERPROFILE%")))
                {
                    dirInfo = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%USERPROFILE%"));
                }
                else
                {
                    Logger.WriteLog(Logger.LogLevel.Warning, "%USERPROFILE% directory does not exist. I give up. A blank media selector will be shown");
                    // Returning here leaves CurrentDirectory and the list showing whatever was
                    // there before.
                    return;
                }
            }

            CurrentDirectory = dirInfo;
            // The text box shows the folder in its database-relative form.
            txtDirectory.Text = LastFolder();
            txtDirectory.BackColor = System.Drawing.Color.White;

            FileSystemInfo[] directoryFiles = CurrentDirectory.GetFiles();
            FileSystemInfo[] subDirectories = CurrentDirectory.GetDirectories();

            thumbnailsToLoad.Clear();
            loadThumbnailsWorker.CancelAsync();

            // Index 0 of the new image list is the folder icon; addFile appends one placeholder
            // per file after it, so each file's image index equals its position in this list.
            var directoryImageList = new ImageList();
            directoryImageList.ImageSize = new System.Drawing.Size(50, 50);
            directoryImageList.ColorDepth = ColorDepth.Depth24Bit;
            directoryImageList.Images.Add(folderImg);
            FileDisplay.LargeImageList = directoryImageList;

            int itemCount = 0;

            FileDisplay.Items.Clear();

            foreach (var folder in subDirectories)
            {
                var lvi = new ListViewItem(folder.Name);
                lvi.Name       = folder.FullName;
                lvi.ImageIndex = 0; //folderImg
                FileDisplay.Items.Add(lvi);
                itemCount++;
            }

            // beforeFiles holds the number of folder items, which is also the list index of the
            // first file item, because files are added after folders.
            int beforeFiles = itemCount;
            itemCount = 0;
            
            foreach (var file in directoryFiles)
            {
                if (addFile(file))
                {
                    itemCount++;
                }
            }

            // itemCount now counts only added files. With 3 folders and 5 media files, 5 > 3, so
            // if nothing or the first item is selected, index 3, the first file, is selected.
            if (itemCount > beforeFiles)
            {
                if (FileDisplay.SelectedIndices.Count == 0 || FileDisplay.SelectedIndices[0] == 0)
                {
                    FileDisplay.SelectedIndices.Clear();
                    FileDisplay.SelectedIndices.Add(beforeFiles);
                }
            }
        }

        /// <summary>
        /// Adds a list item for a file whose extension is in COMPATIBLEFILES and queues its
        /// thumbnail; returns false, adding nothing, for any other file.
        /// </summary>
        private bool addFile(FileSystemInfo file)
        {
            if (COMPATIBLEFILES.Contains(file.Extension.ToLower()))
            {
                // A generic placeholder goes in first, so the item has an image at once; the
                // worker later overwrites this slot with the real thumbnail.
                FileDisplay.LargeImageList.Images.Add(DrareRa.Resources.Images.GenericImageFile);

                var lvi = new ListViewItem("");
                lvi.Name       = file.FullName;
                lvi.ImageIndex = FileDisplay.LargeImageList.Images.Count - 1;  // GenericImageFile;
                lvi.ToolTipText = file.Name;

                FileDisplay.Items.Add(lvi);

                // The job records both the image slot and the item position just created, which
                // are the last entries of each list at this point.
                thumbnailsToLoad.Enqueue(new LoadThumbnailInfo() { Filepath = file.FullName, ImageIndex = lvi.ImageIndex, Index = FileDisplay.Items.Count - 1});

                // Starts the worker only when it is idle. If it is busy, the job is picked up by
                // the running loop or by the restart in loadThumbnailsWorker_RunWorkerCompleted.
                if (!loadThumbnailsWorker.IsBusy)
                {
                    loadThumbnailsWorker.RunWorkerAsync();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a thumbnail by trying the shell thumbnail first on OS major versions above 5,
        /// then ThumbnailCreator; returns null if both fail, and each failure is only logged.
        /// </summary>
        private Bitmap getThumbnail(string filepath)
        {
            // load thumbnail
            var t = new ThumbnailCreator(new Size(40, 40));
            Bitmap thumb = null;
            if (Environment.OSVersion.Version.Major > 5)
            {
                try
					{
						var file = ShellFile.FromFilePath(filepath);
						// The shell thumbnail is resized to 50 by 50, the ImageSize of the list's
						// image lists.
						thumb = ImageCache.ResizeImage((Bitmap)file.Thumbnail.MediumBitmap, 50, 50);
					}
					catch (Exception ex)
					{
						Logger.WriteLog(Logger.LogLevel.Warning, "Error loading (Win 7 style) thumbnail for " + filepath+Environment.NewLine + ex.Message);
					}
			}

			// Reached on older systems, or when the shell path threw or gave nothing.
			if (thumb == null)
            {
                try
					{
						thumb = t.GetThumbnail(filepath);
					}
					catch (Exception ex)
					{
						Logger.WriteLog(Logger.LogLevel.Warning, "Error loading (XP style) thumbnail for " + filepath+Environment.NewLine + ex.Message);
					}
			}

            return thumb;
        }

        /// <summary>
        /// Runs on a worker thread and drains thumbnailsToLoad until it is empty or cancellation is
        /// requested.
        /// </summary>
        private void loadThumbnailsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bw = sender as BackgroundWorker;

            while (thumbnailsToLoad.Count > 0)
            {
                LoadThumbnailInfo thumbInfo;
                // The Count check and the Dequeue are done under one lock, so an OpenDirectory
                // Clear on the UI thread between them can't make Dequeue fail on an empty queue.
                lock (thumbnailsToLoad.SyncRoot)
                {
                    if (thumbnailsToLoad.Count == 0)
                    {
                        break;
                    }
                    thumbInfo = (LoadThumbnailInfo)thumbnailsToLoad.Dequeue();
                }

                // The slow load runs outside the lock, so the UI thread can keep enqueuing
                // meanwhile.
                var thumbnail = getThumbnail(thumbInfo.Filepath);

                // Cancellation is checked after the load, so a thumbnail for a folder that is no
                // longer shown is dropped and not written into the new list.
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (thumbnail != null)
                {
                    // ImageList and ListView may only be changed on the UI thread; Invoke runs the
                    // update there and waits for it to finish.
                    if (FileDisplay.InvokeRequired)
                    {
                        this.FileDisplay.Invoke(new Action(delegate()
                        {
                            // The bounds checks skip an update whose slot or item no longer
                            // exists, for example after the list was cleared.
                            if (FileDisplay.LargeImageList.Images.Count > thumbInfo.ImageIndex)
                            {
                                FileDisplay.LargeImageList.Images[thumbInfo.ImageIndex] = thumbnail;
                            }
                            if (FileDisplay.Items.Count > thumbInfo.Index)
                            {
                                FileDisplay.RedrawItems(thumbInfo.Index, thumbInfo.Index, false);
                            }
                        }));
                    }
                    else
                    {
                        if (FileDisplay.LargeImageList.Images.Count > thumbInfo.ImageIndex)
                        {
                            FileDisplay.LargeImageList.Images[thumbInfo.ImageIndex] = thumbnail;
                        }
                        if (FileDisplay.Items.Count > thumbInfo.Index)
                        {
                            FileDisplay.RedrawItems(thumbInfo.Index, thumbInfo.Index, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after DoWork ends, normally, by error or by cancel; errors are logged at Info level
        /// rather than rethrown.
        /// </summary>
        private void loadThumbnailsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.WriteLog(Logger.LogLevel.Info, e.Error);
            }

            // Restarts the worker for jobs queued while it was finishing or after a cancel, such
            // as those from the folder OpenDirectory has just loaded.
            if (thumbnailsToLoad.Count > 0)
            {
                loadThumbnailsWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Load the specified file, if its a know file type
        /// </summary>
        /// <param name="fileLocation">The file to load</param>
        public void OpenFile(string fileLocation)
        {
            // A null or empty path is ignored.
            if (string.IsNullOrEmpty(fileLocation))
            {
                return;
            }

            var file = new FileInfo(fileLocation);

            // Opens the file's folder, then selects the file's item if the list has an item named
            // by its full path. Nothing happens if the folder doesn't exist, and no item is
            // selected if the file is missing or has an extension addFile doesn't accept.
            if (Directory.Exists(file.DirectoryName))
            {
                this.OpenDirectory(file.DirectoryName); //This function already checks if this dir is already open
                if (FileDisplay.Items.ContainsKey(Path.GetFullPath(fileLocation)))
                {
                    // Find with false searches only top-level items by Name, which addFile set to
                    // the full path.
                    var lvi = FileDisplay.Items.Find(Path.GetFullPath(fileLocation), false)[0];
                    lvi.Selected = true;
                }
            }
        }

        /// <summary>
        /// Win32 SendMessage, used here only to send the list view its icon-spacing message.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Packs two 16-bit values into one int, low word first: lowPart 60 and highPart 80 give 60
        /// | (80 &lt;&lt; 16) = 5242940.
        /// </summary>
        public int MakeLong(short lowPart, short highPart)
        {
            return (int)(((ushort)lowPart) | (uint)(highPart << 16));
        }
        
        public void ListViewItem_SetSpacing(ListView listview, short leftPadding, short topPadding)
        {
            // 0x1000 + 53 is LVM_FIRST + 53, LVM_SETICONSPACING; its lParam carries the horizontal
            // spacing in the low word and the vertical spacing in the high word.
            SendMessage(listview.Handle, 0x1000 + 53, IntPtr.Zero, (IntPtr)MakeLong(leftPadding, topPadding));
        }  

        /// <summary>
        /// Icons built once in the constructor and added to every image list OpenDirectory creates.
        /// </summary>
        Image folderImg, driveImg, removableDriveImg, CDDriveImg, DVDDriveImg, networkDriveImg, unknownDriveImg, ramDriveImg;
        /// <summary>
        /// Handles double-click or Enter on an item: a folder item opens that folder, and a file
        /// item becomes the active item and raises SelectedFileChanged.
        /// </summary>
        private void FileDisplay_ItemActivate(object sender, EventArgs e)
        {
            if (FileDisplay.SelectedItems.Count > 0)
            {
                // open directory
                if (Directory.Exists(FileDisplay.SelectedItems[0].Name))
                {
                    try
                    {
                        // The folder is probed before it is opened. An UnauthorizedAccessException
                        // from the probe or from OpenDirectory tints the item pink and dark red
                        // instead of changing the view.
                        Directory.EnumerateFiles(FileDisplay.SelectedItems[0].Name);

                        this.OpenDirectory(FileDisplay.SelectedItems[0].Name);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Logger.WriteLog(Logger.LogLevel.Warning, "The directory path '" + FileDisplay.SelectedItems[0].Name + "' could not be opened in the media selector as you do not have the right privileges" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);

                        FileDisplay.SelectedItems[0].BackColor = System.Drawing.Color.Pink;
                        FileDisplay.SelectedItems[0].ForeColor = System.Drawing.Color.DarkRed;
                    }
                }
                // open file to preview
                else if (File.Exists(FileDisplay.SelectedItems[0].Name))
                {
                    // Repainting the old active item's area lets DrawItem draw it again without
                    // the highlight fill.
                    if (currentActiveItem != null)
                    {
                        // Force a redraw on the previously selected item, to show it as NOT being the selected one
                        this.FileDisplay.Invalidate(currentActiveItem.Bounds);
                    }

                    currentActiveItem = FileDisplay.SelectedItems[0];

                    // The event is raised only when it has subscribers, because invoking a null
                    // delegate would throw.
                    if (SelectedFileChanged != null)
                    {
                        SelectedFileChangedEventArgs fileEvent = new SelectedFileChangedEventArgs(
                            FileDisplay.SelectedItems[0].Name);

                        SelectedFileChanged(this, fileEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Set by key presses in the list and cleared by mouse presses; while set, a change of
        /// selection doesn't preview the file, and the user must activate the item to choose it.
        /// </summary>
        bool usingKeyboard = false;
        /// <summary>
        /// The item painted with the highlight fill by FileDisplay_DrawItem; set when a file is
        /// chosen by click or activation.
        /// </summary>
        System.Windows.Forms.ListViewItem currentActiveItem;
        private void FileDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // open file to preview
            if (FileDisplay.SelectedItems.Count > 0 && !usingKeyboard)
            {
                if (File.Exists(FileDisplay.SelectedItems[0].Name))
                {
                    if (currentActiveItem != null)
                    {
                        // Force a redraw on the previously selected item, to show it as NOT being the selected one
                        this.FileDisplay.Invalidate(currentActiveItem.Bounds);
                    }

                    currentActiveItem = FileDisplay.SelectedItems[0];

                    if (SelectedFileChanged != null)
                    {
                        SelectedFileChangedEventArgs fileEvent = new SelectedFileChangedEventArgs(
                            FileDisplay.SelectedItems[0].Name);

                        SelectedFileChanged(this, fileEvent);
                    }
                }

                // The delete, copy and rename handlers index SelectedItems[0], so they stay
                // enabled only while a mouse-made selection exists.
                tlStrp_Copy.Enabled = true;
                tlStrp_delete.Enabled = true;
                tlStrp_rename.Enabled = true;
            }
            else
            {
                tlStrp_Copy.Enabled = false;
                tlStrp_delete.Enabled = false;
                tlStrp_rename.Enabled = false;
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (CurrentDirectory != null)
            {
                // Moves to the parent folder unless the current folder is the drive root or is the
                // database folder itself, whose relative form is "...\"; in those cases the root
                // view is shown.
                if ((CurrentDirectory.Parent != null) && (CurrentDirectory.FullName.PathToDatabaseRelative(DatabaseFolder) != @"...\"))
                {
                    this.OpenDirectory(CurrentDirectory.Parent.FullName);
                }
                else
                {
                    this.OpenDirectory(""); //open as database relative
                }
            }
            // Focus goes back to the list so Backspace keeps going up a level through
            // FileDisplay_KeyDown.
            this.FileDisplay.Focus();
        }

        private void FileDisplay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            usingKeyboard = false;

            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens at the mouse position, given in FileDisplay's client
                // coordinates.
                fileSelectorContextStrip.Show(this.FileDisplay, new Point(e.X, e.Y));
            }
        }

        private void FileDisplay_KeyDown(object sender, KeyEventArgs e)
        {
            usingKeyboard = true;
            
            if (e.KeyCode == Keys.Back)
            {
                // Backspace acts like the up button.
                btnUp_Click(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// FileDisplay is owner-drawn; the active item gets a highlight-colored fill, then
        /// DrawDefault hands the rest of the drawing back to the list view on top of that fill.
        /// </summary>
        private void FileDisplay_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item == currentActiveItem)
            {
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.SystemColors.Highlight), e.Bounds);
            }
            e.DrawDefault = true;
        }

        private void txtDirectory_KeyDown(object sender, KeyEventArgs e)
        {
            // On Enter the typed path is resolved from its database-relative form, and depending
            // on what it points to opens a folder, the root view or a file, or the box turns pink.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                string dir = txtDirectory.Text.PathFromDatabaseRelative(DatabaseFolder);

                // A path still beginning with "." after resolution is rejected and the box is
                // marked pink.
                if (dir.StartsWith("."))
                {
                    txtDirectory.BackColor = System.Drawing.Color.Pink;
                }
                else if (Directory.Exists(dir) || dir == "")
                {
                    this.OpenDirectory(dir);
                    e.Handled = true;
                }
                else if (File.Exists(dir) && COMPATIBLEFILES.Contains(new FileInfo(dir).Extension))
                {
                    this.OpenFile(dir);
                    e.Handled = true;
                }
                else
                {
                    txtDirectory.BackColor = System.Drawing.Color.Pink;
                }
            }
        }

        private void txtDirectory_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Runs after KeyDown for the same Enter key: when KeyDown did not mark the box pink,
            // the Enter character is swallowed here.
            if (e.KeyChar == '\r' || e.KeyChar == (char)Keys.Return)
            {
                if (txtDirectory.BackColor != System.Drawing.Color.Pink)
                {
                    e.Handled = true;
                }
            }
        }

        private void btn_options_Click(object sender, EventArgs e)
        {
            if (this.OptionsButtonClicked != null)
            {
                this.OptionsButtonClicked(sender, e);
            }
        }

        #region filedisplay Drag/Drop handling

        /// <summary>
        /// this displays the "can drop here" icon
        /// </summary>
        private void FileDisplay_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only file drops, bitmaps and text are offered a Copy effect; other data leaves the
            // effect unset, so it can't be dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
                e.Data.GetDataPresent(DataFormats.Bitmap) ||
                e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// they've released the item to be dropped, get the graphic and save it into the current
        ///  directory
        /// </summary>
        private void FileDisplay_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The three formats are tried in order, and only the first one present is used.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string filename in s)
                {
                    pasteImage(filename);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                // GetTempFileName creates an empty ".tmp" file; it is deleted and its name reused
                // with the last three letters changed, so "tmpXYZ.tmp" becomes "tmpXYZ.png",
                // giving addFile an extension it accepts.
                var imageFilename = System.IO.Path.GetTempFileName();
                var image = (System.Drawing.Image)e.Data.GetData(System.Windows.Forms.DataFormats.Bitmap);
                System.IO.File.Delete(imageFilename);
                imageFilename = imageFilename.Remove(imageFilename.Length - 3) + "png";
                image.Save(imageFilename);
                pasteImage(imageFilename);
                // The temporary PNG is deleted once pasteImage has copied it into the current
                // folder.
                System.IO.File.Delete(imageFilename);
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                var imageFilename = (string)e.Data.GetData(System.Windows.Forms.DataFormats.Text);
                if (System.IO.File.Exists(imageFilename))
                {
                    pasteImage(imageFilename);
                }
                else
                {
                    Uri uri;
                    // Text that is neither an existing file nor an absolute URI is ignored without
                    // a log entry.
                    if (!Uri.TryCreate(imageFilename, UriKind.Absolute, out uri))
                    {
                        return;
                    }
                    // The download is saved in the temp folder under the last segment of the URI
                    // path.
                    var tempFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(uri.LocalPath);
                    try
                    {
                        using (var wc = new WebClient())
                        {
                            wc.DownloadFile(imageFilename, tempFileName);
                            // The file is renamed to an extension chosen from the response's
                            // Content-Type, so it can match COMPATIBLEFILES even when the URL has
                            // no useful extension.
                            var newFilename = Path.ChangeExtension(tempFileName, Helper.GetExtensionByContentType(wc.ResponseHeaders["Content-Type"]));
                            File.Move(tempFileName, newFilename);
                            tempFileName = newFilename;
                        }
                        pasteImage(tempFileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLog(Logger.LogLevel.Error, "Error downloading file from URL\n" + ex.Message);
                    }
                    finally
                    {
                        // The finally block deletes the temp file whether the download, the rename
                        // or the paste succeeded or failed.
                        File.Delete(tempFileName);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a file into the folder being shown, adds it to the list and selects it; does
        /// nothing in the root view, where CurrentDirectory is null.
        /// </summary>
        private void pasteImage(string filename)
        {
            if (CurrentDirectory == null)
            {
                return;
            }

            System.IO.FileInfo fInfo = new System.IO.FileInfo(filename);

            // The copy keeps the source file's name and lands directly inside the current folder.
            string destination = CurrentDirectory.FullName + @"\" + fInfo.Name;

            FileManager.CopyTo(fInfo, destination, false);

            // addFile adds an item only for an accepted extension. OpenFile then finds the current
            // folder already open, so the list is kept, and selects the new item by its full path.
            addFile(new System.IO.FileInfo(destination));

            OpenFile(destination);
        }

        #endregion

        private void tlStrp_rename_Click(object sender, EventArgs e)
        {
            // Like the other menu handlers, this one reads SelectedItems[0] and so assumes an item
            // is selected.
            FileDisplay.SelectedItems[0].BeginEdit();
        }

        private void tlStrp_delete_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(FileDisplay.SelectedItems[0].Name))
            {
                // A folder is deleted only after a Yes answer, and with recursive true its whole
                // contents go with it; the item is then removed from the list.
                if (MessageBox.Show(string.Format(MessageBoxes.MsgBx_DeleteDirectory, FileDisplay.SelectedItems[0].Name), MessageBoxes.MsgBx_DeleteDirectoryTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    Directory.Delete(FileDisplay.SelectedItems[0].Name, true);
                    FileDisplay.Items.Remove(FileDisplay.SelectedItems[0]);
                }
            }
            else if (File.Exists(FileDisplay.SelectedItems[0].Name))
            {
                if (MessageBox.Show(string.Format(MessageBoxes.MsgBx_DeleteFile, Path.GetFileName(FileDisplay.SelectedItems[0].Name)), MessageBoxes.MsgBx_DeleteFileTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    File.Delete(FileDisplay.SelectedItems[0].Name);
                    FileDisplay.Items.Remove(FileDisplay.SelectedItems[0]);
                }
            }
        }

        private void tlStrp_Copy_Click(object sender, EventArgs e)
        {
            // Copies the selected item's full path, stored in its Name, to the clipboard as text.
            Clipboard.SetText(FileDisplay.SelectedItems[0].Name);
        }

        private void tlStrp_paste_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                // Splitting on quotes and '|' with empty entries removed turns quoted or
                // pipe-separated lists into plain paths: "\"a.jpg\"|\"b.png\"" gives a.jpg and
                // b.png.
                string[] paths = Clipboard.GetText().Split(new char[]{'"', '|'}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var path in paths)
                {
                    if (File.Exists(path))
                    {
                        pasteImage(path);
                    }
                    else
                    {
                        // Any entry that isn't an existing file is treated as a URL and downloaded
                        // into a fresh temp file; a failure is logged and the loop goes on to the
                        // next entry.
                        var tempFileName = System.IO.Path.GetTempFileName();
                        try
                        {
                            using (var wc = new WebClient())
                            {
                                wc.DownloadFile(path, tempFileName);
                                var newFilename = Path.ChangeExtension(tempFileName, Helper.GetExtensionByContentType(wc.ResponseHeaders["Content-Type"]));
                                File.Move(tempFileName, newFilename);
                                tempFileName = newFilename;
                            }
                            pasteImage(tempFileName);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLog(Logger.LogLevel.Error, "Error downloading file from URL\n" + ex.Message);
                        }
                        finally
                        {
                            File.Delete(tempFileName);
                        }
                    }
                }
            }
            else if (Clipboard.ContainsImage())
            {
                // The clipboard image goes through a temporary PNG, in the same way as a dropped
                // bitmap in FileDisplay_DragDrop.
                var imageFilename = System.IO.Path.GetTempFileName();
                var image = Clipboard.GetImage();
                System.IO.File.Delete(imageFilename);
                imageFilename = imageFilename.Remove(imageFilename.Length - 3) + "png";
                image.Save(imageFilename);
                pasteImage(imageFilename);
                System.IO.File.Delete(imageFilename);
            }
            else if (Clipboard.ContainsFileDropList())
            {
                var files = Clipboard.GetFileDropList();
                foreach (var file in files)
                {
                    // Each file is pasted in its own try, so one failed copy is logged and the
                    // rest are still pasted.
                    try
                    {
                        pasteImage(file);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLog(Logger.LogLevel.Error, "Error copy file from clipboard\n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer's components container, which holds the context menu
            // strip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FileDisplay = new System.Windows.Forms.ListView();
            this.txtDirectory = new DrareRa.FormControls.FWTextBox();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.btn_options = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.fileSelectorContextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrp_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrp_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mainPanel.SuspendLayout();
            this.fileSelectorContextStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // FileDisplay
            // 
            this.FileDisplay.AllowDrop = true;
            this.FileDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FileDisplay.Location = new System.Drawing.Point(0, 22);
            this.FileDisplay.MultiSelect = false;
            this.FileDisplay.Name = "FileDisplay";
            this.FileDisplay.OwnerDraw = true;
            this.FileDisplay.ShowItemToolTips = true;
            this.FileDisplay.Size = new System.Drawing.Size(343, 60);
            this.FileDisplay.TabIndex = 1;
            this.FileDisplay.TileSize = new System.Drawing.Size(50, 50);
            this.FileDisplay.UseCompatibleStateImageBehavior = false;
            this.FileDisplay.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.FileDisplay_DrawItem);
            this.FileDisplay.ItemActivate += new System.EventHandler(this.FileDisplay_ItemActivate);
            this.FileDisplay.SelectedIndexChanged += new System.EventHandler(this.FileDisplay_SelectedIndexChanged);
            this.FileDisplay.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileDisplay_DragDrop);
            this.FileDisplay.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileDisplay_DragEnter);
            this.FileDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileDisplay_KeyDown);
            this.FileDisplay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FileDisplay_MouseDown);
            // 
            // txtDirectory
            // 
            this.txtDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirectory.Location = new System.Drawing.Point(29, 1);
            this.txtDirectory.Name = "txtDirectory";
            this.txtDirectory.Size = new System.Drawing.Size(285, 20);
            this.txtDirectory.TabIndex = 2;
            this.txtDirectory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDirectory_KeyDown);
            this.txtDirectory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDirectory_KeyPress);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.txtDirectory);
            this.mainPanel.Controls.Add(this.btn_options);
            this.mainPanel.Controls.Add(this.btnUp);
            this.mainPanel.Controls.Add(this.FileDisplay);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(343, 82);
            this.mainPanel.TabIndex = 3;
            // 
            // btn_options
            // 
            this.btn_options.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_options.Location = new System.Drawing.Point(313, 0);
            this.btn_options.Name = "btn_options";
            this.btn_options.Size = new System.Drawing.Size(30, 22);
            this.btn_options.TabIndex = 4;
            this.btn_options.UseVisualStyleBackColor = true;
            this.btn_options.Click += new System.EventHandler(this.btn_options_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(30, 22);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // fileSelectorContextStrip
            // 
            this.fileSelectorContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrp_rename,
            this.tlStrp_delete,
            this.toolStripMenuItem1,
            this.tlStrp_Copy,
            this.tlStrp_paste});
            this.fileSelectorContextStrip.Name = "imageListContextStrip";
            this.fileSelectorContextStrip.Size = new System.Drawing.Size(153, 120);
            // 
            // tlStrp_rename
            // 
            this.tlStrp_rename.Name = "tlStrp_rename";
            this.tlStrp_rename.Size = new System.Drawing.Size(152, 22);
            this.tlStrp_rename.Text = "Rename";
            this.tlStrp_rename.Visible = false;
            this.tlStrp_rename.Click += new System.EventHandler(this.tlStrp_rename_Click);
            // 
            // tlStrp_delete
            // 
            this.tlStrp_delete.Name = "tlStrp_delete";
            this.tlStrp_delete.Size = new System.Drawing.Size(152, 22);
            this.tlStrp_delete.Text = "Delete";
            this.tlStrp_delete.Click += new System.EventHandler(this.tlStrp_delete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // tlStrp_Copy
            // 
            this.tlStrp_Copy.Name = "tlStrp_Copy";
            this.tlStrp_Copy.Size = new System.Drawing.Size(152, 22);
            this.tlStrp_Copy.Text = "Copy Path";
            this.tlStrp_Copy.Click += new System.EventHandler(this.tlStrp_Copy_Click);
            // 
            // tlStrp_paste
            // 
            this.tlStrp_paste.Name = "tlStrp_paste";
            this.tlStrp_paste.Size = new System.Drawing.Size(152, 22);
            this.tlStrp_paste.Text = "Paste";
            this.tlStrp_paste.Click += new System.EventHandler(this.tlStrp_paste_Click);
            // 
            // FileSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "FileSelector";
            this.Size = new System.Drawing.Size(343, 82);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.fileSelectorContextStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView FileDisplay;
        private FWTextBox txtDirectory;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btn_options;

        private System.Windows.Forms.ContextMenuStrip fileSelectorContextStrip;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_rename;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_delete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_Copy;
        private System.Windows.Forms.ToolStripMenuItem tlStrp_paste;

        /// <summary>
        /// Shared between threads: the UI thread enqueues and clears it and the worker dequeues, so
        /// it is a synchronized wrapper and the worker also locks SyncRoot.
        /// </summary>
        private Queue thumbnailsToLoad;
        private BackgroundWorker loadThumbnailsWorker;

        /// <summary>
        /// Base folder for the database-relative path conversions in LastFolder, OpenDirectory,
        /// btnUp_Click and txtDirectory_KeyDown; set to ".\\" by the constructor.
        /// </summary>
        public string DatabaseFolder;

        /// <summary>
        /// Event args passed when the user selects a file in the select file popup
        /// </summary>
        public class SelectedFileChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The full path to the selected file
            /// </summary>
            public string FileLocation { get; private set; }

            /// <summary>
            /// Initializes a new instance of the SelectedFileChangedEventArgs class
            /// </summary>
            /// <param name="fileLocation">The full path to the selected file</param>
            public SelectedFileChangedEventArgs(string fileLocation)
            {
                // Set once here; the private setter keeps handlers from changing the path.
                this.FileLocation = fileLocation;
            }
        }
    }
}
