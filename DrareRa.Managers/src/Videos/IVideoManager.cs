/*
 * Declares a video service whose players are keyed by VideoKey, a path plus a purpose, so one file
 * can hold a separate player per purpose; running players sit in an observable concurrent
 * dictionary.
 */
using DrareRa.Managers.Images;
using System.Collections.Concurrent;
using System.Windows.Media;

#nullable enable

namespace DrareRa.Managers.Videos {
    public interface IVideoManager {
        /// <summary>
        /// Nullable, so callers can't assume a factory is set before players are created.
        /// </summary>
        IVideoPlayerFactory? VideoPlayerFactory { get; set; }
        ObservableConcurrentDictionary<VideoKey, IVideoPlayer> RunningVideos { get; }

        VideoMetadata GetVideoMetadata(VideoKey key);
        IVideoPlayer GetVideoPlayer(VideoDisplayArgs args, VideoPurpose Purpose);
        IVideoPlayer GetVideoPlayer(VideoKey key);
        VideoState GetVideoState(VideoKey key);
        void Initialise();
        void CreateAndAddVideoPlayer(VideoDisplayArgs info, VideoPurpose purpose);
        Brush? TryGetVideoBrush(VideoKey key, ImageFillType fillType);
        void UpdateColourAdjustment(VideoKey key, float brightness, float contrast);
        void CleanUpVideos(IEnumerable<VideoKey> permissableVideos);
        bool IsRunning(string file);
        void CloseAllVideos();
    }
}
