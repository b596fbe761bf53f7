// Stand-in for Unosquare FFME (ffme.win): the FFmpeg media element, with only the members
// DrareRa calls. It plays nothing; it reports state changes so the callers run.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using Unosquare.FFME.Common;

namespace FFmpeg.AutoGen
{
    public static class FFmpegLoadMode
    {
        public static int FullFeatures { get; } = -1;
    }
}

namespace Unosquare.FFME.Common
{
    public enum MediaPlaybackState { Manual, Play, Close, Pause, Stop }

    public class MediaOptions
    {
        public string VideoFilter { get; set; } = string.Empty;
    }

    public class MediaStateChangedEventArgs : EventArgs
    {
        public MediaStateChangedEventArgs(MediaPlaybackState newState) { MediaState = newState; }
        public MediaPlaybackState MediaState { get; }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position) { Position = position; }
        public TimeSpan Position { get; }
    }

    public class MediaOpeningEventArgs : EventArgs
    {
        public MediaOpeningEventArgs(MediaOptions options) { Options = options; }
        public MediaOptions Options { get; }
    }

    public class MediaFailedEventArgs : EventArgs
    {
    }
}

namespace Unosquare.FFME
{
    public static class Library
    {
        public static string FFmpegDirectory { get; set; } = string.Empty;
        public static int FFmpegLoadModeFlags { get; set; }
        public static bool EnableWpfMultiThreadedVideo { get; set; }
        /// <summary>
        /// Always completes with false here. The real call loads the FFmpeg libraries and reports
        /// whether that worked.
        /// </summary>
        public static Task<bool> LoadFFmpegAsync() => Task.FromResult(false);
    }

    public class MediaElement : FrameworkElement, INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged, PositionChanged, MediaChanging and MediaFailed are never raised in this
        /// stub. The real element raises them as playback proceeds, the media changes or a failure
        /// happens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<MediaStateChangedEventArgs> MediaStateChanged;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;
        public event EventHandler<MediaOpeningEventArgs> MediaOpening;
        public event EventHandler<MediaOpeningEventArgs> MediaChanging;
        public event EventHandler<MediaFailedEventArgs> MediaFailed;

        public MediaPlaybackState LoadedBehavior { get; set; } = MediaPlaybackState.Manual;
        public MediaPlaybackState LoopingBehavior { get; set; } = MediaPlaybackState.Pause;
        public MediaPlaybackState MediaState { get; private set; } = MediaPlaybackState.Close;
        public int NaturalVideoWidth { get; }
        public int NaturalVideoHeight { get; }
        public string AudioCodec { get; } = string.Empty;
        public string VideoCodec { get; } = string.Empty;
        public TimeSpan? NaturalDuration { get; }
        public TimeSpan Position { get; set; }
        public IReadOnlyDictionary<string, string> Metadata { get; } = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());

        public Task<bool> Open(Uri uri)
        {
            MediaOpening?.Invoke(this, new MediaOpeningEventArgs(new MediaOptions()));
            setState(LoadedBehavior == MediaPlaybackState.Play ? MediaPlaybackState.Play : MediaPlaybackState.Manual);
            return Task.FromResult(true);
        }
        public Task<bool> Play() { setState(MediaPlaybackState.Play); return Task.FromResult(true); }
        public Task<bool> Pause() { setState(MediaPlaybackState.Pause); return Task.FromResult(true); }
        public Task<bool> Close() { setState(MediaPlaybackState.Close); return Task.FromResult(true); }
        /// <summary>
        /// Sets Position at once and raises no event.
        /// </summary>
        public Task<bool> Seek(TimeSpan position) { Position = position; return Task.FromResult(true); }
        // Nothing is drawn, so the frame is blank, at the media's size (at least one pixel).
        public Task<System.Drawing.Bitmap> CaptureBitmapAsync() => Task.FromResult(new System.Drawing.Bitmap(Math.Max(1, NaturalVideoWidth), Math.Max(1, NaturalVideoHeight)));

        private void setState(MediaPlaybackState state)
        {
            MediaState = state;
            MediaStateChanged?.Invoke(this, new MediaStateChangedEventArgs(state));
        }
    }
}
