/*
 * Represents one entry in a file browser: a file, a folder, a Windows shortcut resolved to its
 * target, or a drive. The constructors fill Name, Path and TargetPath and keep either the file
 * system entry or the drive. CanBeOpened and IsFile read from whichever one is held. The icon
 * starts as an application resource and is replaced once LoadIconAsync, run through
 * LoadIconCommand, fetches a thumbnail for Path.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using NLog;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DrareRa.ViewModel;

public class FileBrowserItemVM : BaseViewModel
{
    private static Logger logger = NLog.LogManager.GetCurrentClassLogger();
    public string Name { get; set; } = "";
    public string Path { get; private set; } = "";
    public string TargetPath { get; private set; } = "";
    readonly FileSystemInfo? fileSysInfo;
    readonly DriveInfo? driveInfo;

    public FileBrowserItemVM(FileSystemInfo info)
    {
        // For a .lnk file the shortcut's target is resolved. Name and Path keep the shortcut's own
        // name and location, TargetPath points at the target, and the target's attributes decide
        // whether it is held as a folder or a file.
        if (info.Extension == ".lnk")
        {
            var targetPath = FileSystemUtilities.GetPathFromShortcut(info.FullName);
            try
            {
                if (File.GetAttributes(targetPath).HasFlag(FileAttributes.Directory))
                {
                    this.fileSysInfo = new DirectoryInfo(targetPath);
                }
                else
                {
                    this.fileSysInfo = new FileInfo(targetPath);
                }
                this.Name = info.Name;
                this.Path = info.FullName;
                this.TargetPath = fileSysInfo.FullName;
            }
            catch (DirectoryNotFoundException ex)
            {
                // If the target is missing or unreadable, the problem is logged and the item keeps
                // empty names and no file system entry, so CanBeOpened and IsFile are both false.
                logger.Warn("Could not find directory at shortcut path", targetPath, ex);
            }
            catch (FileNotFoundException ex)
            {
                logger.Warn("Could not find file at shortcut path", targetPath, ex);
            }
            catch (IOException ex)
            {
                logger.Warn("Could not load shortcut path", targetPath, ex);
            }
            catch (ArgumentException)
            {
                // An invalid target path is logged and rethrown to the caller.
                logger.Debug("Could not load shortcut path :" + targetPath);
                throw;
            }
        }
        else
        {
            fileSysInfo = info;
            Name = fileSysInfo.Name;
            Path = fileSysInfo.FullName;
            TargetPath = Path;
        }
    }

    public FileBrowserItemVM(DriveInfo info)
    {
        driveInfo = info;
        try
        {
            // Reading VolumeLabel can throw IOException. A labelled ready drive shows as "Label
            // (C:)"; otherwise only the drive name without its trailing separator is shown.
            if (driveInfo.IsReady && !string.IsNullOrEmpty(driveInfo.VolumeLabel))
            {
                Name = driveInfo.VolumeLabel + " (" + driveInfo.Name.TrimEnd('/', '\\') + ")";
            }
            else
            {
                Name = driveInfo.Name.TrimEnd('/', '\\');
            }
        }
        catch (IOException)
        {
            Name = driveInfo.Name.TrimEnd('/', '\\');
        }
        // Trailing separators are trimmed and one backslash added, so "C:\" becomes "C:" and then
        // "C:\".
        Path = driveInfo.Name.TrimEnd('/', '\\') + "\\";
        TargetPath = Path;
    }

    /// <summary>
    /// A new command is created on each read.
    /// </summary>
    public AsyncRelayCommand LoadIconCommand => new(async () => await LoadIconAsync());

    private ImageSource icon = (BitmapImage)System.Windows.Application.Current.FindResource("Image.DefaultBrowserIcon");

    public ImageSource Icon { get => icon; set => SetProperty(ref icon, value, nameof(Icon)); }

    public bool CanBeOpened
    {
        get
        {
            // A drive opens only when ready; other items open only when they are folders, which
            // includes shortcuts to folders.
            if (driveInfo != null)
                return driveInfo.IsReady;
            return fileSysInfo is DirectoryInfo;
        }
    }

    public bool IsFile => fileSysInfo is FileInfo;

    public async Task LoadIconAsync()
    {
        // Looks up the thumbnail by Path, which for a shortcut is the .lnk file rather than its
        // target.
        Icon = await Model.ThumbnailManager.GetThumbnail(Path);
    }
}
