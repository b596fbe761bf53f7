/*
 * Edits a video rundown item. When an item is shown, its database-relative path is resolved and
 * two players are created: a muted, auto-playing preview used to mark in and out points and show
 * picture adjustments, and a paused thumbnail player that captures still frames at the start and
 * end times. Changes to the item's data are sorted by property name: a new path reloads both
 * players, a time change asks for a throttled thumbnail refresh, and colour values go to the
 * preview player. Thumbnails are first drawn once the thumbnail player reports Loaded. The margin
 * control follows the display aspect ratio through the displays controller's change events.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers;
using DrareRa.Managers.Videos;
using DrareRa.Model;
using DrareRa.Properties;
using DrareRa.ServiceList;
using DrareRa.ViewModel.GalleryItems;
using NLog;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ThrottleDebounce;

namespace DrareRa.ViewModel
{
    public partial class VideoCuelistViewModel : GenericCuelistViewModel<VideoRundownItemDTO, VideoRundownItem, DefaultCue, DefaultCue, VideoStyle>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Throttled wrappers, so a run of quick start or end time changes captures frames at most
        /// about once per 200 ms instead of once per change.
        /// </summary>
        private readonly RateLimitedAction updateStartThumbnail;
        private readonly RateLimitedAction updateEndThumbnail;

        [ObservableProperty]
        private MediaTypes mediaType;
        [ObservableProperty]
        private MarginControlViewModel marginControlVM;
        [ObservableProperty]
        private BitmapSource? videoStartImage;
        [ObservableProperty]
        private BitmapSource? videoEndImage;
        /// <summary>
        /// Every change of the preview player rechecks whether the four player commands can run,
        /// since each one needs a non-null player.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(PlayPauseToggleCommand))]
        [NotifyCanExecuteChangedFor(nameof(MarkInTimeCommand))]
        [NotifyCanExecuteChangedFor(nameof(MarkOutTimeCommand))]
        [NotifyCanExecuteChangedFor(nameof(RestartVideoCommand))]
        private IVideoPlayer? previewVideoPlayer;
        [ObservableProperty]
        private IVideoPlayer? thumbnailVideoPlayer;

        public double AspectRatio => Model.DisplaysController.ScreenRatio;

        private VideoState oldState;
        private bool IsPreviewVideoPlayerNotNull => PreviewVideoPlayer is not null;
        /// <summary>
        /// With no stored end time this reads the video length, so an unset end point shows as the
        /// full duration.
        /// </summary>
        public TimeSpan? EndTime
        {
            get => ItemToDisplay.Data.EndTime ?? ThumbnailVideoPlayer?.Duration;
            // A lifted comparison with a null duration is false, so any value, or a null value, is
            // stored as null while no duration is known; on a 0:40 video, 0:30 is kept but 0:50
            // clears the end time.
            set => ItemToDisplay.Data.EndTime = (value <= ThumbnailVideoPlayer?.Duration) ? value : null;
        }

        /// <summary>
        /// Builds the view model over a substitute IModel, so it can be created without a real
        /// model.
        /// </summary>
        public VideoCuelistViewModel() : this(NSubstitute.Substitute.For<IModel>())
        {
        }
        public VideoCuelistViewModel(IModel model) : base(model)
        {
            // Edit boxes are hidden, snapping is on and the bounds are -45 on each side; the
            // aspect ratio is kept current by DisplaysController_PropertyChanged.
            MarginControlVM = new MarginControlViewModel(Model)
            {
                ShowEditBoxes = false,
                BoundsPercentage = new(-45, -45, -45, -45),
                AspectRatio = Model.DisplaysController.ScreenRatio,
                SnapEnabled = true,
            };
            Model.DisplaysController.PropertyChanged += DisplaysController_PropertyChanged;
            // The two true flags have the throttler run the action at the start of a burst and
            // once more at its end, so the final time value still gets a thumbnail.
            updateStartThumbnail = Throttler.Throttle(UpdateStartThumbnail,
                TimeSpan.FromMilliseconds(200), true, true);
            updateEndThumbnail = Throttler.Throttle(UpdateEndThumbnail,
                TimeSpan.FromMilliseconds(200), true, true);
        }

        protected override void PropagateNewItemValues(VideoRundownItem newItem)
        {
            loadVideo();
        }
        protected override void viewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.viewModel_PropertyChanged(sender, e);
            // A new item is loaded through loadVideo, which applies the database-relative
            // resolution and video check.
            if (e.PropertyName == nameof(ItemToDisplay))
            {
                loadVideo();
            }
        }
        protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {

        }

        protected override void ItemToDisplay_DataPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Index holds the item's video path, so a new value means a different file and
                // both players must be rebuilt.
                case nameof(VideoRundownItemDTO.Index):
                    loadVideo();
                    break;
                case nameof(VideoRundownItemDTO.StartTime):
                    updateStartThumbnail.Invoke();
                    break;
                case nameof(VideoRundownItemDTO.EndTime):
                    updateEndThumbnail.Invoke();
                    break;
                // The `when` guards drop colour changes while there is no preview; the thumbnail
                // player never gets these values.
                case nameof(VideoRundownItemDTO.Brightness) when PreviewVideoPlayer is not null:
                    PreviewVideoPlayer.Brightness = ItemToDisplay.Data.Brightness;
                    break;
                case nameof(VideoRundownItemDTO.Contrast) when PreviewVideoPlayer is not null:
                    PreviewVideoPlayer.Contrast = ItemToDisplay.Data.Contrast;
                    break;
                case nameof(VideoRundownItemDTO.Saturation) when PreviewVideoPlayer is not null:
                    PreviewVideoPlayer.Saturation = ItemToDisplay.Data.Saturation;
                    break;
            }
        }

        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IModel.SelectedRundownData):
                    break;
            }
        }
        private void DisplaysController_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Model.DisplaysController.ScreenRatio))
            {
                MarginControlVM.AspectRatio = Model.DisplaysController.ScreenRatio;
                // AspectRatio only forwards the display's ratio and has no notification of its
                // own, so it is raised here by hand.
                OnPropertyChanged(nameof(AspectRatio));
            }
        }
        /// <summary>
        /// The work runs on the thumbnail player's dispatcher, and the checks repeat inside because
        /// the item or player can change or unload between queueing and running; a player with no
        /// dispatcher turns into a completed task.
        /// </summary>
        private async void UpdateStartThumbnail()
        {
            if (ThumbnailVideoPlayer is not null)
                await (ThumbnailVideoPlayer?.Dispatcher?.InvokeAsync(async () =>
                {
                    if (ItemToDisplay is null || ThumbnailVideoPlayer is null || ThumbnailVideoPlayer.State == VideoState.Unloaded)
                        return;
                    // With no start time set, the frame at zero is captured.
                    VideoStartImage = await ThumbnailVideoPlayer.GetThumbnailAsync(ItemToDisplay?.Data.StartTime ?? TimeSpan.Zero);
                })?.Task ?? Task.CompletedTask);
        }
        private async void UpdateEndThumbnail()
        {
            if (ThumbnailVideoPlayer is not null)
                await (ThumbnailVideoPlayer?.Dispatcher?.InvokeAsync(async () =>
                {
                    if (ItemToDisplay is null || ThumbnailVideoPlayer is null || ThumbnailVideoPlayer.State == VideoState.Unloaded)
                        return;
                    // The end frame falls back to the duration, in line with the EndTime getter.
                    VideoEndImage = await ThumbnailVideoPlayer.GetThumbnailAsync(ItemToDisplay?.Data.EndTime ?? ThumbnailVideoPlayer.Duration);
                })?.Task ?? Task.CompletedTask);
        }

        /// <summary>
        /// On an early return the players already loaded stay as they are, so the previous video
        /// remains in view.
        /// </summary>
        private void loadVideo()
        {
            if (ItemToDisplay is null)
                return;
            var path = FileSystemUtilities.PathFromDatabaseRelative(ItemToDisplay.Data.Index, Model.CurrentSettings.DatabaseLocation);
            // A file that VideoManager.IsVideo rejects is still loaded when MediaType is anything
            // other than None.
            if (string.IsNullOrEmpty(path) || (!VideoManager.IsVideo(path, true) && MediaType == MediaTypes.None))
            {
                return;
            }
            loadPreviewVideo(path);
            loadThumbnailVideo(path);
        }
        private void loadPreviewVideo(string videoPath)
        {
            // A shortcut is swapped for its target before it reaches the player;
            // loadThumbnailVideo repeats the same step.
            if (FileSystemUtilities.PathIsShortcut(videoPath))
                videoPath = FileSystemUtilities.GetPathFromShortcut(videoPath)!;

            VideoDisplayArgs args = new(videoPath)
            {
                AutoPlay = true,
                Loop = ItemToDisplay.Data.Loop,
                Volume = 0,
                Type = MediaType,
            };
            PreviewVideoPlayer = Model.VideoManager.GetVideoPlayer(args, VideoPurpose.Preview);
        }
        private void loadThumbnailVideo(string videoPath)
        {
            if (FileSystemUtilities.PathIsShortcut(videoPath))
                videoPath = FileSystemUtilities.GetPathFromShortcut(videoPath)!;

            VideoDisplayArgs args = new(videoPath)
            {
                AutoPlay = false,
                Volume = 0,
                Type = MediaType
            };

            // The thumbnail captures depend on the Loaded event handled below, because both update
            // methods return early while this player is Unloaded.
            ThumbnailVideoPlayer = Model.VideoManager.GetVideoPlayer(args, VideoPurpose.Thumbnail);
            if (ThumbnailVideoPlayer is not null)
                ThumbnailVideoPlayer.StateChanged += ThumbnailVideoPlayer_StateChanged;
        }

        private void ThumbnailVideoPlayer_StateChanged(object? sender, VideoPlayer.VideoStateChangedEventArgs e)
        {
            if (e.NewState == VideoState.Loaded)
            {
                // The duration is only known once the video is loaded, so EndTime is raised again
                // here to show the fallback value.
                OnPropertyChanged(nameof(EndTime));
                updateStartThumbnail.Invoke();
                updateEndThumbnail.Invoke();
            }
        }

        [RelayCommand(CanExecute = nameof(IsPreviewVideoPlayerNotNull))]
        public async Task PlayPauseToggle()
        {
            // Pauses only while playing; from any other state, such as paused or stopped, this
            // starts playback.
            if (PreviewVideoPlayer.State == VideoState.Playing)
                await PreviewVideoPlayer.PauseAsync();
            else
                await PreviewVideoPlayer.PlayAsync();
        }

        [RelayCommand(CanExecute = nameof(IsPreviewVideoPlayerNotNull))]
        private async Task RestartVideoAsync()
        {
            // Pausing before the seek leaves the preview paused on the first frame.
            await PreviewVideoPlayer?.PauseAsync();
            PreviewVideoPlayer.Position = TimeSpan.Zero;
        }

        [RelayCommand(CanExecute = nameof(IsPreviewVideoPlayerNotNull))]
        private void MarkInTime()
        {
            // The new StartTime comes back through the data change handler above and requests a
            // throttled start thumbnail.
            if (PreviewVideoPlayer is not null)
                ItemToDisplay.Data.StartTime = PreviewVideoPlayer.Position;
        }

        [RelayCommand(CanExecute = nameof(IsPreviewVideoPlayerNotNull))]
        private void MarkOutTime()
        {
            // This writes the data directly and skips the duration check in the EndTime setter.
            if (PreviewVideoPlayer is not null)
                ItemToDisplay.Data.EndTime = PreviewVideoPlayer.Position;
        }
    }
}
