/*
 * Keeps one video player per pair of video location and purpose, and hosts each player's brush in
 * a Grid inside an invisible window. Players come from a replaceable factory, and their key is
 * recorded in RunningVideos. Callers create a player with CreateAndAddVideoPlayer, then read its
 * brush, metadata, state or colour settings by the same key. Lookups on an unknown key return
 * null, empty metadata or Stopped, and colour updates on one are ignored. CleanUpVideos disposes
 * players whose key is not in a permitted set and removes them from both the dictionary and the
 * window. Initialise points the media library at its FFmpeg folder and starts loading it in the
 * background.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.Managers.Images;
using Nito.AsyncEx;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Unosquare.FFME;
using Unosquare.FFME.Common;

namespace DrareRa.Managers.Videos
{
    public class VideoManager
    {
        /// <summary>
        /// IsVideo checks membership with a substring search on this string. A lowercased ".mp4"
        /// matches through "*.mp4".
        /// </summary>
        public const string VideoFilterExtensions = "*.avi;*.mp4;*.mpg;*.mpeg;*.flv;*.m4v;*.wmv;*.mov;*.3gp;*.mkv";
        /// <summary>
        /// Uses the description|patterns form that file dialog filters expect.
        /// </summary>
        public const string VideoFilter = "Video files|" + VideoFilterExtensions;
        /// <summary>
        /// Every player added is also hosted as a brush-filled Grid inside this window, tagged with
        /// its key.
        /// </summary>
        private InvisibleWindow invisibleWindow = new InvisibleWindow();

        /// <summary>
        /// The key includes the purpose, so one file can run as several independent players, for
        /// example a muted thumbnail and an audible presentation.
        /// </summary>
        public ObservableConcurrentDictionary<(string videoLocation, VideoPurpose purpose), IVideoPlayer> RunningVideos = new();

        /// <summary>
        /// The purpose matters when a player is created: only Presentation keeps the requested
        /// volume, and every other purpose gets a volume cap of 0.
        /// </summary>
        public enum VideoPurpose
        {
            None,
            Thumbnail,
            Background,
            Preview,
            Presentation
        }

        /// <summary>
        /// createVideoPlayer reads this at call time, so a factory assigned later affects only
        /// players created after that.
        /// </summary>
        public IVideoPlayerFactory VideoPlayerFactory { get; set; } = new VideoPlayerFactory();

        public VideoManager(string currentFWDirectory = "")
        {
        }

        public void Initialise()
        {
            InitialiseFFMPEG();
        }

        public delegate void ThumbnailLoadEventHandler(string requestId, BitmapSource thumbnail);


        /// <summary>
        /// The static Library settings are assigned before the load starts. The load runs on a
        /// thread-pool task, so Initialise returns before FFmpeg is ready.
        /// </summary>
        private void InitialiseFFMPEG()
        {
            // BaseDirectory normally ends with a separator, so the result is
            // "<base>Lib\ffmpeg-win64".
            Library.FFmpegDirectory = $"{AppDomain.CurrentDomain.BaseDirectory}Lib\\ffmpeg-win64";
            Library.FFmpegLoadModeFlags = FFmpeg.AutoGen.FFmpegLoadMode.FullFeatures;
            Library.EnableWpfMultiThreadedVideo = false;
            // The task is not awaited. A load failure is caught inside the task and only logged as
            // a warning, so it never reaches the caller.
            Task.Run(async () =>
            {
                try
                {
                    // Manually pre-load FFmpeg libraries
                    await Library.LoadFFmpegAsync();
                }
                catch (Exception ex)
                {
                    logger.Warn($"Unable to Load FFmpeg Libraries from path:\r\n" +
                        $"    {Library.FFmpegDirectory}\r\n" +
                        $"Make sure the above folder contains FFmpeg shared binaries (dll files) for the " +
                        $"applicantion's architecture ({(Environment.Is64BitProcess ? "64-bit" : "32-bit")})" +
                        $"\r\nTIP: You can download builds from https://ffmpeg.zeranoe.com/builds/" +
                        $"\r\n{ex.GetType().Name}: {ex.Message}\r\n\r\nApplication will exit.");
                }
            });
        }

        /// <summary>
        /// This is a virtual hook so subclasses can replace the video test. By default it defers to
        /// the static IsVideo.
        /// </summary>
        protected virtual bool isVideo(string filename, bool allowShortcuts)
        {
            return IsVideo(filename, allowShortcuts);
        }

        /// <summary>
        /// Returns false for an invalid path. A shortcut is first resolved to its target when
        /// allowShortcuts is set. Then the extension must be non-empty, appear in
        /// VideoFilterExtensions, and the file must exist. Example: "Clip.MP4" gives ".mp4", which
        /// is found in the list, so the result is true if the file is on disk.
        /// </summary>
        public static bool IsVideo(string fileName, bool allowShortcuts = true)
        {
            if (!DrareRa.Core.Utilities.FileSystemUtilities.IsValidPath(fileName))
                return false;

            if (allowShortcuts)
            {
                if (DrareRa.Core.Utilities.FileSystemUtilities.PathIsShortcut(fileName))
                {
                    fileName = DrareRa.Core.Utilities.FileSystemUtilities.GetPathFromShortcut(fileName);
                }
            }


            // The list is lowercase, so lowercasing the extension makes the match
            // case-insensitive.
            string ext = Path.GetExtension(fileName).ToLower();
            if (ext == "")
                return false;

            return VideoFilterExtensions.Contains(ext) && File.Exists(fileName);
        }

        /// <summary>
        /// A duplicate key is ignored, which keeps the window content and RunningVideos in step.
        /// The Grid is tagged with the key so CleanUpVideos can find it later.
        /// </summary>
        private void addVideoPlayer((string videoLocation, VideoPurpose purpose) key, IVideoPlayer videoPlayer)
        {
            if (!RunningVideos.ContainsKey(key))
            {
                // The brush is created from the player and painted by a Grid in the invisible
                // window.
                this.invisibleWindow.AddContent(new Grid() { Background = videoPlayer.CreateVideoBrush(), Tag = key });
                RunningVideos.Add(key, videoPlayer);
            }
        }

        /// <summary>
        /// Returns null for an unknown key. Otherwise each call gets a fresh brush from
        /// createVideoBrush, stretched for the requested fill type.
        /// </summary>
        public Brush? TryGetVideoBrush((string videoLocation, VideoPurpose purpose) key, ImageFillType fillType)
        {
            if (!RunningVideos.ContainsKey(key))
                return null;

            return createVideoBrush(key, fillType);

        }


        /// <summary>
        /// Center and ScaleToFit both map to Uniform, CropToFill to UniformToFill, and
        /// StretchToFill and Custom to Fill. Any other fill type keeps the brush's own stretch. The
        /// dictionary indexer needs an existing key, so callers check for the key first.
        /// </summary>
        protected virtual Brush? createVideoBrush((string videoLocation, VideoPurpose purpose) key, ImageFillType fillType)
        {
            // Just use the video in a brush
            TileBrush videoBrush = RunningVideos[key].CreateVideoBrush();
            switch (fillType)
            {
                case ImageFillType.Center:
                    videoBrush.Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.CropToFill:
                    videoBrush.Stretch = Stretch.UniformToFill;
                    break;
                case ImageFillType.ScaleToFit:
                    videoBrush.Stretch = Stretch.Uniform;
                    break;
                case ImageFillType.StretchToFill:
                case ImageFillType.Custom:
                    videoBrush.Stretch = Stretch.Fill;
                    break;
            }
            return videoBrush;
        }

        public void CreateAndAddVideoPlayer((string videoLocation, VideoPurpose purpose) key)
        {
            // Builds VideoDisplayArgs from the location alone, so the player gets whatever
            // brightness, volume and looping those args default to.
            CreateAndAddVideoPlayer(new VideoDisplayArgs(key.videoLocation), key.purpose);
        }
        public void CreateAndAddVideoPlayer(VideoDisplayArgs info, VideoPurpose purpose)
        {
            (string videoLocation, VideoPurpose purpose) key = (info.VideoLocation, purpose);
            // A second request for the same key reuses the running player instead of creating a
            // new one.
            if (!RunningVideos.ContainsKey(key))
            {
                var player = createVideoPlayer(info, purpose);
                addVideoPlayer(key, player);
            }
        }
        /// <summary>
        /// Copies the colour settings from the args. Only a Presentation player keeps the requested
        /// volume.
        /// </summary>
        protected virtual IVideoPlayer? createVideoPlayer(VideoDisplayArgs info, VideoPurpose purpose)
        {
            logger.Info("Creating vew {purpose} video player for {video} ", purpose, info.VideoLocation);
            var player = this.VideoPlayerFactory.CreateVideoPlayer(info.VideoLocation, info);

            player.Brightness = info.Brightness;
            player.Contrast = info.Contrast;
            player.Saturation = info.Saturation;
            // Setting MaxVolume to 0 also pulls the current Volume down to 0 through the MaxVolume
            // setter, so non-presentation players are silent.
            if (purpose == VideoPurpose.Presentation)
                player.MaxVolume = info.Volume;
            else player.MaxVolume = 0;

            return player;
        }

        /// <summary>
        /// An unknown key yields a new empty VideoMetadata instead of null. A known player's own
        /// metadata may still be null.
        /// </summary>
        public VideoMetadata? GetVideoMetadata((string, VideoPurpose) key) 
        {
            if (!isValidVideoKey(key))
                return new VideoMetadata();

            return RunningVideos[key].VideoMetadata;
        }

        public IVideoPlayer? GetVideoPlayer((string, VideoPurpose) key)
        {
            if (!RunningVideos.TryGetValue(key, out var videoPlayer))
                return null;

            return videoPlayer;
        }
        /// <summary>
        /// An unknown key is reported as Stopped.
        /// </summary>
        public VideoState GetVideoState((string, VideoPurpose) key)
        {
            if (!isValidVideoKey(key))
                return VideoState.Stopped;

            return RunningVideos[key].State;
        }

        public void UpdateColourAdjustment((string, VideoPurpose) key, 
        float brightness, float contrast, float saturation) 
        {
            // An unknown key is ignored silently.
            if (!isValidVideoKey(key))
                return;

            RunningVideos[key].Brightness = brightness;
            RunningVideos[key].Contrast = contrast;
            RunningVideos[key].Saturation = saturation;
        }

        private bool isValidVideoKey((string, VideoPurpose) key)
        {
            return RunningVideos.ContainsKey(key);
        }

        /// <summary>
        /// Disposes every player but leaves their entries in RunningVideos and their Grids in the
        /// window. CleanUpVideos removes both.
        /// </summary>
        public void CloseAllVideos()
        {
            foreach (var v in RunningVideos.Values)
                v.Dispose();
        }

        //This does not account for the video purpose:
        public bool IsRunning(string file)
        {
            return RunningVideos.Keys.Any((k) => k.videoLocation == file);
        }

        /// <summary>
        /// Any running key missing from permissableVideos is torn down. Example: with (a.mp4,
        /// Thumbnail) and (a.mp4, Presentation) running and only the Presentation key permitted,
        /// the Thumbnail player is disposed.
        /// </summary>
        public void CleanUpVideos(IEnumerable<(string videoLocation, VideoPurpose purpose)> permissableVideos)
        {
            foreach (var key in RunningVideos.Keys)
            {
                if (!permissableVideos.Contains(key))
                {
                    logger.Debug("Disposing video {videoKey}", key);
                    var jl = RunningVideos[key];
                    // Removed before disposing, so a lookup cannot return a player that is being
                    // torn down. Its hosting Grid leaves the invisible window with it.
                    RunningVideos.Remove(key);
                    // First expects exactly the Grid that addVideoPlayer tagged with this key. A
                    // key without a matching Grid would throw here.
                    invisibleWindow.RemoveContent(invisibleWindow.ContentGrid.Children.OfType<Grid>().First(g => key.Equals(g.Tag)));
                    jl.Dispose();
                }
            }
        }

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
