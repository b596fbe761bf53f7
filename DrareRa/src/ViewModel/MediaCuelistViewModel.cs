/*
 * Edits the selected media cue by wrapping an image cue editor and a video cue editor and choosing
 * between them by the kind of item shown. A source arrives either as a file picked in the embedded
 * file browser or as a URL, and it is classified as image or video. When the current item is
 * already of that kind, its data is updated in place; otherwise the model replaces it with a new
 * DTO of the other kind. Changing MediaType reruns the load from the source it names, and every
 * browser state change is written back to the settings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Utilities;
using DrareRa.Managers;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using DrareRa.Model;
using DrareRa.ServiceList;
using Ninject;
using NLog;
using NSubstitute;
using System.ComponentModel;
using System.Windows;

namespace DrareRa.ViewModel
{
    public partial class MediaCuelistViewModel : CuelistViewModel
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set from outside; the generated OnItemToDisplayChanged hands it to the child editor of
        /// the matching kind.
        /// </summary>
        [ObservableProperty] private RundownItem itemToDisplay;
        public FileBrowserViewModel FileBrowserVM { get; set; }

        private bool browserOpen;
        [ObservableProperty] private ImageCuelistViewModel imageViewModel;
        [ObservableProperty] private VideoCuelistViewModel videoViewModel;
        [ObservableProperty] private CuelistViewModel activeCuelistViewModel;

        public bool BrowserOpen
        {
            get { return browserOpen; }
            set
            {
                if (browserOpen == value)
                    return;

                browserOpen = value;
                OnPropertyChanged("BrowserOpen");
            }
        }

        private string urlPath;

        /// <summary>
        /// Setting a different URL classifies and loads it at once; assigning the same string
        /// returns early and loads nothing.
        /// </summary>
        public string URLPath
        {
            get { return urlPath; }
            set
            {
                if (urlPath == value)
                    return;

                urlPath = value;
                OnPropertyChanged("URLPath");

                loadMediaFromURL();
            }
        }

        private MediaTypes mediaType;

        /// <summary>
        /// Switching to File reloads the browser's selection, and any other value reloads the URL;
        /// each load returns early when its source is empty.
        /// </summary>
        public MediaTypes MediaType
        {
            get { return mediaType; }
            set
            {
                if (mediaType == value)
                    return;

                mediaType = value;
                OnPropertyChanged("MediaType");

                if(MediaType == MediaTypes.File)
                    loadFileFromBrowser();
                else
                    loadMediaFromURL();
            }
        }


        /// <summary>
        /// Only passes an NSubstitute IModel to the base; the child editors and the file browser
        /// are created by the other constructor.
        /// </summary>
        public MediaCuelistViewModel() : base(Substitute.For<IModel>())
        {
            
        }

        /// <summary>
        /// Ninject builds the view model through this constructor because of the Inject attribute,
        /// and both child editors share its model.
        /// </summary>
        [Inject]
        public MediaCuelistViewModel(IModel model) : base(model)
        {
            ImageViewModel = new ImageCuelistViewModel(model);
            VideoViewModel = new VideoCuelistViewModel(model);

            // The browser state starts from the MediaForeground setting, and
            // FileBrowserVM_PropertyChanged copies each later State change back into it, keeping
            // the two in step.
            FileBrowserVM = new FileBrowserViewModel(Model)
                            {
                                Filter = "Image and video files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff;*.avi;*.mp4;*.mpg;*.mpeg;*.flv;*.m4v;*.wmv;*.mov;*.3gp;*.mkv",
                                ShowFileNames = true,
                                State = Model.CurrentSettings.FileBrowserStates.MediaForeground,
                                IncludeValidFileShortcuts = true,
                            };
            FileBrowserVM.PropertyChanged += FileBrowserVM_PropertyChanged;
        }

        private void FileBrowserVM_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName ?? "";

            switch (propertyName)
            {
                // Every new selection in the browser loads that file into the current item.
                case nameof(FileBrowserVM.SelectedFile):
                    loadFileFromBrowser();
                    break;
                case nameof(FileBrowserVM.State):
                    Model.CurrentSettings.FileBrowserStates.MediaForeground = FileBrowserVM.State;
                    break;
                default:
                    break;
            }
        }

        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Model.SelectedRundownData):
                    break;
                case nameof(Model.Rundown):
                    break;
                default:
                    break;
            }
        }

        private void loadFileFromBrowser()
        {
            // Needs both a selected file and a browser path. The combined path stays
            // database-relative for storing in the item, while its absolute form is used only for
            // the type checks.
            if (string.IsNullOrEmpty(FileBrowserVM.SelectedFile) || string.IsNullOrEmpty(FileBrowserVM.BrowserPath))
                return;



            string relativeFilePath = FileSystemUtilities.PathCombine(FileBrowserVM.BrowserPath, FileBrowserVM.SelectedFile);
            string filePath = FileSystemUtilities.PathFromDatabaseRelative(relativeFilePath, Model.CurrentSettings.DatabaseLocation);


            if (ImageHelper.IsImage(filePath, true, false))
            {
                ActiveCuelistViewModel = ImageViewModel;
                // An image item gets the new index and title in place; a video item is swapped
                // through Model.ReplaceServiceItem for a new image DTO that carries only the
                // index.
                if (ItemToDisplay as ImageRundownItem is ImageRundownItem imageRundownItem)
                {
                    imageRundownItem.Data.Index = relativeFilePath;
                    imageRundownItem.Data.Title = FileBrowserVM.SelectedFile;
                }
                else if (ItemToDisplay as VideoRundownItem is VideoRundownItem videoRundownItem)
                {
                    ImageRundownItemDTO imageRundownItemDTO = new ImageRundownItemDTO()
                    {
                        Index = relativeFilePath
                    };

                    Model.ReplaceServiceItem(videoRundownItem.Data, imageRundownItemDTO);
                }
            }
            // The image and video checks are separate ifs, so a file that passes both ends with
            // the video editor active.
            if (VideoManager.IsVideo(filePath, true))
            {
                ActiveCuelistViewModel = VideoViewModel;
                // A video item keeps its place but takes the new file, and its start and end times
                // are cleared so times set for the previous source are dropped; an image item is
                // replaced by a video DTO of type File.
                if (ItemToDisplay as VideoRundownItem is VideoRundownItem videoRundownItem)
                {
                    videoRundownItem.Data.Index = relativeFilePath;
                    videoRundownItem.Data.Title = FileBrowserVM.SelectedFile;
                    videoRundownItem.MediaType = MediaTypes.File;
                    videoRundownItem.Data.StartTime = null;
                    videoRundownItem.Data.EndTime = null;
                }
                else if (ItemToDisplay as ImageRundownItem is ImageRundownItem imageRundownItem)
                {
                    VideoRundownItemDTO videoRundownItemDTO = new VideoRundownItemDTO()
                    {
                        Index = relativeFilePath,
                        MediaType = MediaTypes.File
                    };

                    Model.ReplaceServiceItem(imageRundownItem.Data, videoRundownItemDTO);
                }
            }
        }

        private void loadMediaFromURL()
        {
            if (string.IsNullOrEmpty(URLPath))
                return;

            // Any URL that ImageHelper does not accept as an image is handled as a video with
            // MediaType URL.
            if (ImageHelper.IsImageURL(URLPath))
            {
                if (ItemToDisplay as VideoRundownItem is VideoRundownItem videoRundownItem)
                {
                    ImageRundownItemDTO imageRundownItemDTO = new ImageRundownItemDTO()
                    {
                        Index = URLPath
                    };

                    Model.ReplaceServiceItem(videoRundownItem.Data, imageRundownItemDTO);
                }
                else if (ItemToDisplay as ImageRundownItem is ImageRundownItem imageRundownItem)
                {
                    // The bitmap is requested from ImageCache before the item's index points at
                    // the URL, and the preview is rebuilt after the item is updated.
                    ImageCache.GetBitmapSourceFromURL(URLPath);

                    imageRundownItem.Data.Index = URLPath;
                    imageRundownItem.Data.Title = URLPath;

                    Model.RebuildPreview();
                }
            }
            else
            {
                if (ItemToDisplay as ImageRundownItem is ImageRundownItem imageRundownItem)
                {
                    VideoRundownItemDTO videoRundownItemDTO = new VideoRundownItemDTO()
                    {
                        Index = URLPath,
                        MediaType = MediaTypes.URL
                    };

                    Model.ReplaceServiceItem(imageRundownItem.Data, videoRundownItemDTO);
                }
                else if (ItemToDisplay as VideoRundownItem is VideoRundownItem videoRundownItem)
                {
                    // Unlike the file path, a video item taking a URL gets its MediaType set
                    // before its index, title and cleared times.
                    videoRundownItem.MediaType = MediaTypes.URL;

                    videoRundownItem.Data.Index = URLPath;
                    videoRundownItem.Data.Title = URLPath;
                    videoRundownItem.Data.StartTime = null;
                    videoRundownItem.Data.EndTime = null;
                }
            }
        }

        /// <summary>
        /// Copies any text on the clipboard into URLPath, whose setter then loads it as media.
        /// </summary>
        private void pasteVideoURL()
        {
            IDataObject clipboard = Clipboard.GetDataObject();
            if (clipboard.GetDataPresent(DataFormats.Text))
            {
                URLPath = (string)clipboard.GetData(DataFormats.Text);
            }
        }

        /// <summary>
        /// Runs after ItemToDisplay changes: the item goes to the editor of its kind, and that
        /// editor becomes active. An item of neither kind leaves the active editor as it was.
        /// </summary>
        partial void OnItemToDisplayChanged(RundownItem value)
        {
            if (value as ImageRundownItem is ImageRundownItem imageRundownItem)
            {
                ImageViewModel.ItemToDisplay = imageRundownItem;
                ActiveCuelistViewModel = ImageViewModel;
            }

            if (value as VideoRundownItem is VideoRundownItem videoRundownItem)
            {
                VideoViewModel.ItemToDisplay = videoRundownItem;
                ActiveCuelistViewModel = VideoViewModel;
            }
        }
    }
}
