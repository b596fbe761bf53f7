/*
 * Holds the state of a file browser view: the current folder, selection, filter, zoom and display
 * options. Each setter raises a change notification only when the value really changes.
 * BrowserPath and Zoom together form a FileBrowserState snapshot, so assigning State sets both
 * through their own setters. When the model's CurrentSettings change, the path bindings are
 * refreshed. ParentDirectoryCommand moves one folder up by turning the database-relative path into
 * a real path and back.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Videos;

namespace DrareRa.ViewModel;

public class FileBrowserViewModel : BaseViewModel
{
    private string browserPath;
    private string selectedFile;
    private string filter;
    private List<string> selectedFiles = new();
    private bool showFileNames;
    private bool includeValidFileShortcuts;
    private ICommand parentDirectoryCommand;
    private double zoom = 75;
        public FileBrowserViewModel()
        {
            // In the designer no model exists yet, so one is built from false and an empty string;
            // DefaultBrowserPath and VideoManager read DrareRaApp.Model and need an object there.
            if(IsInDesignMode && DrareRaApp.Model == null)
                DrareRaApp.Model = new Model.Model(false, "");
        }

        public string BrowserPath { get => browserPath;
            set
            {
                if(browserPath == value)
                    return;
                browserPath = value;
                OnPropertyChanged(nameof(BrowserPath));
                // State is built from BrowserPath and Zoom, so it is announced whenever either one
                // changes.
                OnPropertyChanged(nameof(State));
            }
        }
        
        public string SelectedFile {
            get => selectedFile;
            set
            {
                if(selectedFile == value) return;
                selectedFile = value;
                OnPropertyChanged();
            }
        }

        public List<string> SelectedFiles
        {
            get => selectedFiles;
            set
            {
                // This compares references only, so changing the contents of the same list raises
                // no notification.
                if(selectedFiles == value) return;
                selectedFiles = value;
                OnPropertyChanged();
            }
        }
        
        public string Filter { get => filter;
            set
            {
                if(filter == value)
                    return;
                filter = value;
                OnPropertyChanged();
            }
        }

        public double Zoom
        {
            get => zoom;
            set
            {
                if (zoom == value)
                    return;
                zoom = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(State));
            }
        }

        public string DefaultBrowserPath => DrareRaApp.Model.CurrentSettings.DatabaseLocation;

        public bool ShowFileNames
        {
            get => showFileNames;
            set
            {
                if (showFileNames == value)
                    return;
                showFileNames = value;
                OnPropertyChanged();
            }
        }

        public FileBrowserState State
        {
            // Each read builds a new snapshot, so bindings always get the current pair of values.
            get => new (BrowserPath,Zoom);
            set
            {
                // Both assignments go through the setters, so each raises its own notifications
                // and State is announced up to twice.
                BrowserPath = value.Folder;
                Zoom = value.Zoom;
            }
        }

        public bool IncludeValidFileShortcuts
        {
            get => includeValidFileShortcuts;
            set
            {
                if (includeValidFileShortcuts == value)
                    return;
                includeValidFileShortcuts = value;
                OnPropertyChanged();
            }
        }

        public VideoManager VideoManager => DrareRaApp.Model.VideoManager;

        protected override void Model_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(DrareRa.Model.Model.CurrentSettings))
            {
                OnPropertyChanged(nameof(DefaultBrowserPath));
                // BrowserPath is announced again because the parent command resolves it against
                // DatabaseLocation, which may have changed.
                OnPropertyChanged(nameof(BrowserPath));
            }
        }

        /// <summary>
        /// Represents the command associated with a left double-click action on a file.
        /// </summary>
        public RelayCommand LeftDoubleClickFileCommand { get; set; }

        public ICommand ParentDirectoryCommand => parentDirectoryCommand ?? (parentDirectoryCommand = new RelayCommand(() =>
        {
            // A path of "..." counts as sitting just below the top, so going up from it clears the
            // path.
            if(BrowserPath == "...\\" || BrowserPath == "...")
            {
                BrowserPath = "";
                return;
            }
            var realPath = FileSystemUtilities.PathFromDatabaseRelative(BrowserPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            // "C:\Videos\Clips\" is trimmed to "C:\Videos\Clips" so its Parent is "C:\Videos". A
            // short root such as "C:" becomes "C:\", the drive root rather than the drive's
            // current directory.
            if(realPath.Length > 3)
                realPath = realPath.TrimEnd('/', '\\');
            else
                realPath += "\\";
            var parent = new DirectoryInfo(realPath);
            // A root has no Parent, so the path becomes empty. Otherwise the parent is stored in
            // database-relative form again.
            BrowserPath = parent.Parent != null ? 
                FileSystemUtilities.PathToDatabaseRelative(parent.Parent.FullName, DrareRaApp.Model.CurrentSettings.DatabaseLocation) : 
                "";
        }));
}
