/*
 * Serves a thumbnail for each video path and falls back to VLC snapshots in the background.
 * getThumbnail first looks in ImageCache, then in the finished VLC snapshots, then asks VideoInfo
 * for the middle frame. If VideoInfo cannot read the format, it returns a placeholder and starts a
 * thread. That thread drives the one shared VLC player through load, play, seek to the middle,
 * pause and snapshot into a temp file, then raises ThumbnailGenerated. The static constructor
 * builds the host window, the player when VLC exists, and the placeholder image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DrareRa.Images;
using DrareRa.Resources;

namespace DrareRa.Video
{
    public static class VideoThumbnailCache
    {
        const int THUMBNAILWIDTH = 500;

        /// <summary>
        /// Maps a video path to the temp file holding its VLC snapshot; only the generation thread
        /// adds entries, and none are removed here.
        /// </summary>
        private static Dictionary<string, string> thumbnailsVLC = new Dictionary<string, string>();

        // This method will generate the thumbnail, and then raise an event notifying the app that the thumbnail is ready
        public delegate void ThumbnailGeneratedHandler(string videoPath);
        /// <summary>
        /// Raised with the video path once a snapshot is recorded; it runs on the generation thread
        /// while threadLock is held, so handlers touching WPF objects must go through their
        /// dispatcher.
        /// </summary>
        public static event ThumbnailGeneratedHandler ThumbnailGenerated;

        // This will contain all reference to all the threads
        private static List<Thread> threads = new List<Thread>();

        private static VlcVideoPlayer vlc;
        private static ThumbnailWindow window;
        /// <summary>
        /// Serializes generation threads, since every one of them drives the single shared vlc
        /// player.
        /// </summary>
        private static object threadLock = new object();

        /// <summary>
        /// Placeholder returned while a VLC snapshot is pending or when VLC is missing.
        /// </summary>
        private static BitmapImage tempThumbnail;

        static VideoThumbnailCache()
        {
            window = new ThumbnailWindow();
            if (VlcVideoPlayer.VlcExists())
            {
                vlc = new VlcVideoPlayer();

                window.AddContent(vlc);
            }

            Bitmap file = new System.Drawing.Bitmap(THUMBNAILWIDTH, THUMBNAILWIDTH);

            // Embellish image
            Graphics g = Graphics.FromImage(file);
            GraphicsUnit unit = System.Drawing.GraphicsUnit.Pixel;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            if (VlcVideoPlayer.VlcExists())
            {
                g.DrawString(Videos.Video_MakeThumb, new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20), System.Drawing.Brushes.White, file.GetBounds(ref unit), sf);
            }
            else
            {
                g.DrawString(String.Format(Videos.Video_Requirement,"VLC x86 2.0.0"), new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20), System.Drawing.Brushes.White, file.GetBounds(ref unit), sf);
            }
            tempThumbnail = ImageCache.ConvertBmpToBmpImage(file);
        }
        public static void addThumbnail(string videoPath)
        {
            // Only finished snapshots are caught here; a request still queued is checked again
            // inside generateThumbnailVLC.
            if (thumbnailsVLC.Keys.Contains(videoPath))
                return;

            if (VlcVideoPlayer.VlcExists())
            {
                System.Threading.Thread thread = new System.Threading.Thread(generateThumbnailVLC);
                thread.Name = "Generate thumbnail for " + System.IO.Path.GetFileName(videoPath);
                vlc.Volume = 0;
                thread.Start(new VideoThumbnailParameters(videoPath));

                // Add to the list of threads
                lock (threads)
                    threads.Add(thread);
            }
        }

        private delegate bool SetVideoDelegate(String videoPath);

        private static void generateThumbnailVLC(object param)
        {
            // The whole load-to-stop sequence runs under threadLock, so the player holds one video
            // at a time; waiting threads enter in no set order.
            lock (threadLock)
            {
                string videoPath = ((VideoThumbnailParameters)param).videoPath;

                if (thumbnailsVLC.Keys.Contains(videoPath))
                    return;

                // guaranteedSetVideo runs through the control's Dispatcher, blocking this thread
                // until it reports true, which it does only for the Playing state.
                bool result = (bool)vlc.Dispatcher.Invoke(new SetVideoDelegate(vlc.guaranteedSetVideo), videoPath);
                if (!result)
                {
                    vlc.guaranteedClearSingleMedia();
                    vlc.guaranteedStop();
                    return;
                }

                // Go to the middle
                vlc.guaranteedPlay();
                // Position is a fraction of the length, so 0.5 is the midpoint; the call waits for
                // both a position and a time change event.
                vlc.guaranteedSetPosition(.5f);
                vlc.guaranteedPause();

                // Save image to a temp file.
                string tmpfilename = System.IO.Path.GetTempFileName();
                // The vlc.TakeSnapshot() will not assure the program to take the picture in the middle of file

                vlc.guaranteedTakeSnapshot(tmpfilename, THUMBNAILWIDTH);

                if (!thumbnailsVLC.Keys.Contains(videoPath))
                    thumbnailsVLC.Add(videoPath, tmpfilename);

                vlc.guaranteedStop();
                vlc.guaranteedClearSingleMedia();

                if (ThumbnailGenerated != null)
                {
                    ThumbnailGenerated(videoPath);
                }
            }

            lock (threads)
                threads.Remove(Thread.CurrentThread);
            return;
        }


        public static BitmapImage getThumbnail(string videoPath)
        {
            // Lookup order: an image cached under the video path, then a finished VLC snapshot,
            // then a frame decoded by VideoInfo.
            if (ImageCache.ContainImage(videoPath))
            {
                return ImageCache.GetBitmapImage(videoPath);
            }
            else if (thumbnailsVLC.ContainsKey(videoPath))
            {
                return ImageCache.GetBitmapImage(thumbnailsVLC[videoPath]);
            }
            else
            {
                try
                {
                    VideoInfo info = new VideoInfo(videoPath);
                    // Takes the frame at half the reported length, 45 seconds into a 90-second
                    // video for example, and caches it under the video path.
                    BitmapImage thumbnail = info.GetThumbnailBmpImage(TimeSpan.FromSeconds(info.GetVideoLength().TotalSeconds / 2));
                    ImageCache.AddBitmapImage(thumbnail, videoPath);
                    return thumbnail;
                }
                catch (UnsupportedVideoException)
                {
                    // Formats VideoInfo cannot read go to VLC in the background; the caller gets
                    // the placeholder now and can ask again after ThumbnailGenerated.
                    addThumbnail(videoPath);
                }
                return tempThumbnail;
            }
        }

        public static void CloseAllThreads()
        {
            lock (threads)
            {
                foreach (Thread t in threads)
                {
                    t.Abort();
                }
            }
        }
    }
}
