/*
 * Two file-browser entries, one for a drive and one for a file, both derived from
 * FileBrowserItemVM and both handing it the thumbnail manager. Each constructor fills Name, Path
 * and TargetPath once, and nothing here changes them afterwards. A drive's Path is its root with a
 * single trailing backslash. A file's TargetPath is the resolved target when the file is a .lnk
 * shortcut. The capability properties tell callers whether an entry can be opened and whether it
 * counts as a file.
 */
using DrareRa.Managers.Images;
using System;
using System.IO;

namespace DrareRa.ViewModel {
    /// <summary>
    /// ViewModel for a single drive
    /// </summary>
    public class FileBrowserDriveVM : FileBrowserItemVM {
        private readonly DriveInfo driveInfo;

        public FileBrowserDriveVM(IThumbnailManager thumbnailManager, DriveInfo info) : base(thumbnailManager) {
            driveInfo = info;

            try {
                // The volume label is read only when the drive is ready, and reading it can still
                // throw IOException, which falls back to the bare name; for example, name "C:\"
                // with label "System" gives "System (C:)".
                if (driveInfo.IsReady && !String.IsNullOrEmpty(driveInfo.VolumeLabel)) {
                    this.Name = driveInfo.VolumeLabel + " (" + driveInfo.Name.TrimEnd('/', '\\') + ")";
                } else {
                    this.Name = driveInfo.Name.TrimEnd('/', '\\');
                }
            } catch (IOException) {
                this.Name = driveInfo.Name.TrimEnd('/', '\\');
            }
            // Trailing separators are trimmed before one backslash is appended, so "C:\" and "C:/"
            // both give "C:\".
            this.Path = driveInfo.Name.TrimEnd('/', '\\') + "\\";
            this.TargetPath = this.Path;
        }

        #region capability properties

        public override bool CanBeOpened {
            get {
                // Read again on each access, so a drive that becomes ready later reports it here.
                return driveInfo.IsReady;
            }
        }
        public override bool IsFile {
            get {
                return false;
            }
        }

        #endregion

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// ViewModel for a single file
    /// </summary>
    public class FileBrowserFileVM : FileBrowserItemVM {
        private readonly FileSystemInfo fileSysInfo;

        /// <summary>
        /// Create a new ViewModel for the file specified in FileSystemInfo
        /// </summary>
        /// <param name="info">File info object with the file being referenced</param>
        public FileBrowserFileVM(IThumbnailManager thumbnailManager, FileSystemInfo info) : base(thumbnailManager) {
            //if a file is a shortcut, try and load it as a shortcut (may fail if permissions or things change)
            if (info.Extension == ".lnk") {
                // Called outside the try, so any exception from resolving the shortcut is not
                // caught by the handlers below.
                string shortcutPath = DrareRa.Core.Utilities.FileSystemUtilities.GetPathFromShortcut(info.FullName);
                try {
                    // Name, Path and TargetPath are assigned only after the attributes are read,
                    // so when a caught exception is logged below this constructor assigns none of
                    // them.
                    FileAttributes attr = File.GetAttributes(shortcutPath);
                    if (attr.HasFlag(FileAttributes.Directory))
                        fileSysInfo = new DirectoryInfo(shortcutPath);
                    else
                        fileSysInfo = new FileInfo(shortcutPath);
                    // Name and Path keep the .lnk's own values, while TargetPath holds the
                    // resolved target.
                    this.Name = info.Name;
                    this.Path = info.FullName;
                    this.TargetPath = fileSysInfo.FullName;
                } catch (DirectoryNotFoundException ex) {
                    // The DirectoryNotFoundException and FileNotFoundException handlers come
                    // before the IOException handler because both types derive from IOException.
                    logger.Warn("Could not find directory at shortcut path", shortcutPath, ex);
                } catch (FileNotFoundException ex) {
                    logger.Warn("Could not find file at shortcut path", shortcutPath, ex);
                } catch (IOException ex) {
                    logger.Warn("Could not load shortcut path", shortcutPath, ex);
                } catch (ArgumentException) {
                    // Unlike the IOException cases, this one is rethrown after logging, so
                    // construction fails.
                    logger.Debug("Could not load shortcut path :" + shortcutPath);
                    throw;
                }
            } else {
                // A plain file uses one path for both Path and TargetPath.
                fileSysInfo = info;
                this.Name = fileSysInfo.Name;
                this.Path = fileSysInfo.FullName;
                this.TargetPath = this.Path;
            }
        }

        #region capability properties

        public override bool CanBeOpened {
            get {
                // True for every file entry, including a shortcut whose target is a directory.
                return true;
            }
        }
        public override bool IsFile {
            get {
                return true;
            }
        }

        #endregion

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
