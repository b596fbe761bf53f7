/*
 * Plays a video file through an FFME media element and maps that element's events onto the base
 * VideoPlayer's state, position, duration and metadata. Contrast, brightness and saturation are
 * stored in ffmpeg eq-filter units and exposed through Lerp/InverseLerp as positions between each
 * default and maximum. The constructor subscribes to the events before calling Open so that none
 * are missed. The filter can only be written into the MediaOptions captured in MediaOpening, so
 * adjustments made before then take effect at the next Manual or Play state change.
 */
using DrareRa.Core.Utilities;
using DrareRa.Managers.Images;
using DrareRa.Managers.Utilities;
using NLog;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Unosquare.FFME.Common;

namespace DrareRa.Managers.Videos
{

    public partial class FFMPEGVideoPlayer : VideoPlayer
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stays null until MediaOpening supplies the options; until then applyColourAdjustments
        /// does nothing.
        /// </summary>
        MediaOptions? mediaOptions;
        /// <summary>
        /// Left at 0f, so brightness spans 0 to brightnessMax (0.5) in eq units.
        /// </summary>
        private float brightnessDefault;
        private float brightnessMax = 0.5f;
        private float contrast = 1.0f;
        private float contrastMax = 2.0f;
        private float contrastDefault = 1.0f;
        private float brightness;
        private float saturationMax = 2.0f;
        private float saturationDefault = 1.0f;
        public override float Contrast
        {
            // The getter converts the stored eq value back to a position between contrastDefault
            // (1.0) and contrastMax (2.0). The setter converts the other way, rewrites the filter
            // and raises the change notification.
            get => DrareRa.Managers.Utilities.MathsUtilities.InverseLerp(contrastDefault, contrastMax, contrast); set
            {
                contrast = DrareRa.Managers.Utilities.MathsUtilities.Lerp(contrastDefault, contrastMax, value);
                applyColourAdjustments();
                this.RaisePropertyChanged(nameof(Contrast));
            }
        }
        public override float Brightness { get => MathsUtilities.InverseLerp(brightnessDefault, brightnessMax, brightness); set { brightness = MathsUtilities.Lerp(brightnessDefault, brightnessMax, value); applyColourAdjustments(); this.RaisePropertyChanged(nameof(Brightness)); } }
        public override float Saturation { get => MathsUtilities.InverseLerp(saturationDefault, saturationMax, saturation); set { saturation = MathsUtilities.Lerp(saturationDefault, saturationMax, value); applyColourAdjustments(); this.RaisePropertyChanged(nameof(Saturation)); } }

        private float saturation = 1f;
        /// <summary>
        /// Guards against reporting the loaded state twice when the control reaches Play without
        /// first passing through Manual.
        /// </summary>
        private bool loadedReported;

        /// <summary>
        /// Marks the video as loaded and fills VideoMetadata from the control's natural size and
        /// codec names, which are only meaningful once the media has opened.
        /// </summary>
        private void reportLoaded()
        {
            loadedReported = true;
            State = VideoState.Loaded;
            VideoMetadata = new VideoMetadata
            {
                Width = videoControl!.NaturalVideoWidth,
                Height = videoControl.NaturalVideoHeight,
                AudioCodec = videoControl.AudioCodec,
                VideoCodec = videoControl.VideoCodec,
            };
        }

        public FFMPEGVideoPlayer(string videoPath, VideoDisplayArgs videoArgs) : base(videoArgs)
        {

            try
            {
                InitializeComponent();

                videoControl.PropertyChanged += VideoControl_PropertyChanged;
                videoControl.MediaStateChanged += VideoControl_MediaStateChanged;
                videoControl.PositionChanged += VideoControl_PositionChanged;
                videoControl.MediaOpening += VideoControl_MediaOpening;
                videoControl.MediaChanging += VideoControl_MediaChanging;
                videoControl.MediaFailed += VideoControl_MediaFailed;

                if (videoArgs.AutoPlay)
                {
                    // With this set, FFME starts playback as soon as the media opens; otherwise
                    // the behaviour is left as it is.
                    videoControl.LoadedBehavior = MediaPlaybackState.Play;
                }

                if (videoArgs.Loop)
                {
                    // Makes the control play again from the start when it reaches the end.
                    videoControl.LoopingBehavior = MediaPlaybackState.Play;

                }
                // The times are set before Open, so they are in place when the media starts.
                EndTime = videoArgs.EndTime;
                StartTime = videoArgs.StartTime;
                // Any exception here or earlier in the constructor is logged as a warning and
                // swallowed, which leaves a player with no media rather than a failed
                // construction.
                videoControl.Open(new Uri(videoPath));
            }
            catch (Exception exception)
            {
                logger.Warn(exception, "Failed to play video using FFMPEG");
               
            }

        }

        private void VideoControl_MediaOpening(object? sender, MediaOpeningEventArgs e)
        {
            // Keeps a reference to the live options so that later colour changes can rewrite
            // VideoFilter.
            mediaOptions = e.Options;
         
        }



        private void VideoControl_MediaFailed(object? sender, MediaFailedEventArgs e)
        {

        }

        private void VideoControl_MediaChanging(object? sender, MediaOpeningEventArgs e)
        {

        }

        private void VideoControl_PositionChanged(object? sender, PositionChangedEventArgs e)
        {
            // Forwards the position as a tick count.
            RaisePositionChanged(new VideoPositionChangedEventArgs(e.Position.Ticks));
        }

        private void VideoControl_MediaStateChanged(object? sender, MediaStateChangedEventArgs e)
        {
            // Reads the control's current MediaState rather than the event args. Manual means the
            // media is open but not playing, so it counts as loaded. Stop and Close both map to
            // Stopped.
            switch (videoControl?.MediaState)
            {
                case MediaPlaybackState.Manual:
                    reportLoaded();
                    applyColourAdjustments();
                    break;
                case MediaPlaybackState.Pause:
                    State = VideoState.Paused;
                    break;
                case MediaPlaybackState.Play:
                    if (!loadedReported)
                    {
                        reportLoaded();
                    }
                    State = VideoState.Playing;
                    // Reapplies the filter on every Play, so colour values set while mediaOptions
                    // was still null take effect at this point.
                    applyColourAdjustments();
                    break;
                case MediaPlaybackState.Stop:
                    State = VideoState.Stopped;
                    break;
                case MediaPlaybackState.Close:
                    State = VideoState.Stopped;
                    break;
                default:
                    break;
            }
        }

        private void VideoControl_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NaturalDuration")
            {
                // Before a duration is known, or for media without one, the value falls back to
                // zero.
                Duration = videoControl.NaturalDuration ?? TimeSpan.Zero;
            }
        }

        public override void Dispose()
        {
            // Closes the media in the control.
            videoControl.Close();
        }

        public override async Task Play()
        {
            await videoControl.Play();
            await Task.CompletedTask;
        }

        public override async Task Pause()
        {
            await videoControl.Pause();
            await Task.CompletedTask;
        }

        private void applyColourAdjustments()
        {
            if (mediaOptions is not null)
            {
                // Builds an eq filter in which each value has a forced sign and three decimals,
                // using the invariant culture so the decimal point is always '.'. For example,
                // contrast 1.5, brightness 0 and saturation 1 give
                // "eq=contrast=+1.500:brightness=+0.000:saturation=+1.000".
                mediaOptions.VideoFilter = FormattableString.Invariant($"eq=contrast={contrast:+0.000;-0.000}:brightness={brightness:+0.000;-0.000}:saturation={saturation:+0.000;-0.000}");
            }
        }

        public override async Task<BitmapSource?> GetThumbnailAsync(TimeSpan position)
        {
            // Seeks the shared control, so taking a thumbnail moves the player's own position to
            // the given point before the frame is captured.
            await videoControl.Seek(position);
            var bitmap = await videoControl.CaptureBitmapAsync();
            if (bitmap is null)
            {
                return null;
            }
            return ImageHelper.ConvertBitmapToBitmapSource(bitmap);
        }

        public override Size VideoSize()
        {
            // Returns a 0×0 size when there is no control.
            if (videoControl is null)
            {
                return new Size();
            }
            return new Size(videoControl.NaturalVideoWidth, videoControl.NaturalVideoHeight);
        }

        public string GetVideoCodec()
        {
            return this.videoControl.VideoCodec;
        }

        public string GetAudioCodec()
        {
            return this.videoControl.AudioCodec;
        }

        public string GetTitle()
        {
            // Takes the value of the first metadata entry, whatever its key, as the title.
            string? title = this.videoControl.Metadata.FirstOrDefault().Value?.ToString();
            if (string.IsNullOrEmpty(title))
            {
                return Path.GetFileName("");
            }
            return title!;
        }

        public override TileBrush CreateVideoBrush()
        {
            // The VisualBrush paints this control's live rendering, so anything filled with it
            // mirrors the video as it plays.
            return new VisualBrush(this);
        }
    }
}
