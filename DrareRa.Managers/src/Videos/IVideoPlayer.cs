/*
 * Contract for a video player: picture adjustments, volume with a maximum and fades, a start/end
 * loop window, position and duration, play and pause with smooth variants, and thumbnails taken at
 * a given position. Players raise property-change notifications plus position and loop-window
 * events, and expose the Dispatcher they belong to.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DrareRa.Managers.Videos
{
    public interface IVideoPlayer : INotifyPropertyChanged
    {
        #region Events
        event VideoPlayer.VideoPositionChangedEventHandler? PositionChanged;

        event VideoPlayer.VideoStartEndLoopChangedEventHandler? StartEndLoopChanged;
        #endregion

        #region Public Properties
        float Brightness { get; set; }
        float Contrast { get; set; }
        float Saturation { get; set; }
        double Volume { get; set; }
        #endregion

        #region Dependency Properties

        VideoMetadata? VideoMetadata { get; }
        #endregion

        #region Methods

        void Dispose();
        Size VideoSize();
        TileBrush CreateVideoBrush();
        #endregion

        #region Public Properties
        Dispatcher Dispatcher { get; }
        VideoState State { get; }
        bool HasLoaded { get; }

        double MaxVolume { get; set; }

        TimeSpan Duration { get; }
        TimeSpan Position { get; set; }
        /// <summary>
        /// Nullable, so either loop bound can be left unset.
        /// </summary>
        TimeSpan? StartTime { get; set; }
        TimeSpan? EndTime { get; set; }
        #endregion

        #region Methods
        public Task Play();
        public Task Pause();
        public Task SmoothPlayAsync();
        public Task SmoothPauseAsync();

        public Task VolumeFadeInAsync();
        public Task VolumeFadeOutAsync();
        public Task<BitmapSource> GetThumbnailAsync(TimeSpan position);
        #endregion
    }






    public interface IVideoPlayerFactory
    {
        /// <summary>
        /// Builds a player for one video path from its display arguments.
        /// </summary>
        IVideoPlayer CreateVideoPlayer(string videoPath, VideoDisplayArgs videoArgs);
    }

}
