/*
 * Reads metadata and frame grabs from a video through a MediaDetector that lives on its own
 * background thread with a WPF dispatcher. The constructor starts that thread and waits up to five
 * seconds for the media to load. It then checks for a video stream and for a frame at time zero.
 * Any failure records the path in a static list, so later attempts on that path throw
 * UnsupportedVideoException at once. Frame requests are marshalled to the detector thread with
 * Dispatcher.Invoke, frozen there, and re-encoded for the caller, and Dispose shuts the dispatcher
 * down so the thread can end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NLog;
using WPFMediaKit.DirectShow.MediaPlayers;
using Microsoft.Win32;
using System;
using System.IO;

namespace DrareRa.Managers.Videos
{
    public class WPFVideoInfo : IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Shared by all instances: the paths that failed once. The shown code never clears it, so
        /// a rejected path stays rejected.
        /// </summary>
        private static List<String> unsupportedFiles = new List<string>();
        /// <summary>
        /// Paths whose time-zero frame has already been grabbed successfully, so the constructor
        /// skips that test for them.
        /// </summary>
        private static List<String> canGetThumbnail = new List<string>();

        private MediaDetector mediaDetector;
        private Thread mediaDetectorThread;
        private Dispatcher mediaDetectorThreadDispatcher;
        private string videoPath;
        /// <summary>
        /// Set by the detector thread once loading has finished or failed, which releases the
        /// waiting constructor.
        /// </summary>
        private AutoResetEvent mediaDetectorThreadSignal = new AutoResetEvent(false);

        private delegate BitmapSource getImageDelegate(TimeSpan time);

        public WPFVideoInfo(string videoPath)
        {
            this.videoPath = videoPath;
            if (unsupportedFiles.Contains(videoPath))
                throw new UnsupportedVideoException();

            // The detector is created and loaded on this thread, so the thread owns it. The
            // dispatcher is captured only on success, and the signal is raised before
            // Dispatcher.Run. Run then blocks the thread, pumping Invoke calls until
            // InvokeShutdown, while on failure the thread just ends.
            mediaDetectorThread = new Thread(() =>
            {
                try
                {
                    mediaDetector = new MediaDetector();
                    mediaDetector.LoadMedia(videoPath);
                }
                catch
                {
                    mediaDetector = null;
                }
                if (mediaDetector != null)
                    mediaDetectorThreadDispatcher = Dispatcher.CurrentDispatcher;
                mediaDetectorThreadSignal.Set();
                if (mediaDetector != null)
                {
                    Dispatcher.Run();
                }
            })
            { Name = "Media detector thread for " + videoPath, IsBackground = true };

            mediaDetectorThread.Start();
            // Waits 5000 ms. A timeout and a failed load both mark the path as unsupported.
            if (mediaDetectorThreadSignal.WaitOne(5000))
            {
                if (mediaDetector == null)
                {
                    unsupportedFiles.Add(videoPath);
                    throw new UnsupportedVideoException();
                }
            }
            else
            {
                unsupportedFiles.Add(videoPath);
                throw new UnsupportedVideoException("Video was not loaded within alloted time");
            }

            // A file with no video stream is rejected, and the detector thread is shut down before
            // throwing.
            if (!mediaDetector.HasVideo)
            {
                unsupportedFiles.Add(videoPath);
                Dispose();
                throw new UnsupportedVideoException();
            }

            // Check we can get a thumbnail of the video
            try
            {
                // Any exception in this block, including the one thrown in the else branch, is
                // caught below and replaced by a new UnsupportedVideoException. The path is then
                // added again, and the List accepts the duplicate.
                if (!canGetThumbnail.Contains(videoPath))
                {
                    if (GetThumbnail(TimeSpan.Zero) is not null)
                        canGetThumbnail.Add(videoPath);
                    else
                    {
                        unsupportedFiles.Add(videoPath);
                        Dispose();
                        throw new UnsupportedVideoException();
                    }
                }
            }
            catch (Exception ex)
            {
                unsupportedFiles.Add(videoPath);
                Dispose();
                throw new UnsupportedVideoException();
            }
        }

        public TimeSpan GetVideoLength()
        {
            return mediaDetector.VideoStreamLength;
        }

        /// <summary>
        /// Grabs the frame at time as a GDI+ Bitmap. There is no null check on the detector, so the
        /// instance must not have been disposed. With a 12.7 s stream, the floor is 12, so any
        /// request of 12 s or more becomes 12 s.
        /// </summary>
        public Bitmap GetThumbnail(TimeSpan time)
        {
            // Handle time longer than stream length. Stream length is occasionally wrong after video has been accessed
            // so set time to max int seconds it's slightly longer than the video
            if (time.TotalSeconds >= Math.Floor(mediaDetector.VideoStreamLength.TotalSeconds))
                time = TimeSpan.FromSeconds(Math.Floor(mediaDetector.VideoStreamLength.TotalSeconds));

            getImageDelegate conversion = getThreadsafeThumbnail;
            // Invoke runs the grab synchronously on the detector thread and blocks until it
            // returns.
            BitmapSource image = (BitmapSource)mediaDetectorThreadDispatcher.Invoke(conversion, new object[] { time });

            if (image == null)
                return null;

            Bitmap thumbnail;
            using (MemoryStream outstream = new MemoryStream())
            {
                BmpBitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(image));
                enc.Save(outstream);

                // A GDI+ Bitmap built from a stream keeps relying on that stream, which is why the
                // pixels are copied into an independent Bitmap.
                using (Bitmap streamBitmap = new Bitmap(outstream))
                    thumbnail = new Bitmap(streamBitmap);
            }
            // This stream can be closed once the thumbnail is copied from it
            return thumbnail;
        }

        /// <summary>
        /// Returns null after Dispose instead of throwing. It clamps to the exact stream length,
        /// without the whole-second rounding that GetThumbnail uses.
        /// </summary>
        public BitmapImage GetThumbnailBmpImage(TimeSpan time)
        {
            if (mediaDetector == null || mediaDetectorThreadDispatcher == null)
                return null;

            // Handle time longer than stream length. Stream length is occasionally wrong after video has been accessed
            if (time > mediaDetector.VideoStreamLength)
                time = mediaDetector.VideoStreamLength;

            getImageDelegate conversion = getThreadsafeThumbnail;
            BitmapSource image = mediaDetectorThreadDispatcher.Invoke(conversion, new object[] { time }) as BitmapSource;

            if (image == null)
                return null;

            BitmapImage thumbnail = new BitmapImage();
            using (MemoryStream outstream = new MemoryStream())
            {
                JpegBitmapEncoder enc = new JpegBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(image));
                enc.Save(outstream);
                // Rewinds the stream so decoding starts at the beginning. OnLoad reads it fully
                // before the using block disposes it.
                outstream.Position = 0;
                thumbnail.BeginInit();
                thumbnail.StreamSource = outstream;
                thumbnail.CacheOption = BitmapCacheOption.OnLoad;
                thumbnail.EndInit();
                thumbnail.Freeze();
            }
            return thumbnail;

        }

        /// <summary>
        /// Runs on the detector thread. Freezing is what lets the caller's thread read the frame
        /// returned through Invoke.
        /// </summary>
        private BitmapSource getThreadsafeThumbnail(TimeSpan time)
        {
            BitmapSource image = mediaDetector.GetImage(time);
            if (image != null)
            {
                image.Freeze();
                return image;
            }
            return null;
        }

        /// <summary>
        /// Returns an empty 0 × 0 Size when there is no video stream.
        /// </summary>
        public System.Windows.Size GetResolution()
        {
            if (!mediaDetector.HasVideo)
                return new System.Windows.Size();
            else
                return mediaDetector.VideoResolution;
        }

        public string GetFourCC()
        {
            if (!mediaDetector.HasVideo)
                return "-";
            else
                return mediaDetector.FourCC.ToUpper();
        }

        /// <summary>
        /// Maps the audio subtype identifiers listed below to codec names. Any other identifier is
        /// returned as its own string, and "-" means there is no audio stream.
        /// </summary>
        public string GetAudioCodec()
        {
            if (mediaDetector.HasAudio)
            {
                // Source: https://learn.microsoft.com/en-us/windows/win32/medfound/audio-subtypes
                switch (mediaDetector.AudioSubType.ToString())
                {
                    case "00000001-0000-0010-8000-00aa00389b71":
                    case "00000000-0000-0010-8000-00aa00389b71":
                        return "PCM";
                    case "00000011-0000-0010-8000-00aa00389b71":
                        return "ADPCM";
                    case "00002000-0000-0010-8000-00aa00389b71":
                    case "00000092-0000-0010-8000-00aa00389b71":
                        return "AC-3";
                    case "00000003-0cea-0010-8000-00aa00389b71":
                        return "MPEG-1";
                    case "00000004-0cea-0010-8000-00aa00389b71":
                        return "MPEG-3";
                    case "00000050-0000-0010-8000-00aa00389b71":
                    case "00000055-0000-0010-8000-00aa00389b71":
                        return "MPEG Audio";
                    case "00000005-0cea-0010-8000-00aa00389b71":
                        return "MPEG-2";
                    case "000000ff-0000-0010-8000-00aa00389b71":
                    case "00000006-0cea-0010-8000-00aa00389b71":
                        return "AAC";
                    case "00000038-0000-0010-8000-00aa00389b71":
                        return "AMR";
                    case "00000160-0000-0010-8000-00aa00389b71":
                        return "WMA";
                    case "00000161-0000-0010-8000-00aa00389b71":
                        return "WMA2";
                    case "00000162-0000-0010-8000-00aa00389b71":
                        return "WMA9";
                    case "00000163-0000-0010-8000-00aa00389b71":
                        return "WMA Lossless";
                    case "00000008-0000-0010-8000-00aa00389b71":
                        return "DTS";
                    case "0000000a-0cea-0010-8000-00aa00389b71":
                        return "Dolby Digital Plus";
                    default:
                        return mediaDetector.AudioSubType.ToString();
                }
            }
            else
                return "-";
        }

        public string GetAspectRatio()
        {
            if (!mediaDetector.HasVideo)
                return "";
            // The ratio is matched against common ratios in order, within 0.005 (0.015 for 21:9),
            // and the first match wins. For example, 1920 / 1080 = 1.7778 is 0.0078 from 1.77 and
            // misses, but it is 0.0022 from 1.78, giving "16:9". An unmatched ratio is shown with
            // two decimals, e.g. 2.0 gives "2.00:1".
            double ratio = mediaDetector.VideoResolution.Width / mediaDetector.VideoResolution.Height;
            // Ratios taken from https://en.wikipedia.org/wiki/Aspect_ratio_(image)
            if (Math.Abs(ratio - 1.33) < 0.005)
                return "4:3";
            else if (Math.Abs(ratio - 1.77) < 0.005)
                return "16:9";
            else if (Math.Abs(ratio - 1.78) < 0.005)
                return "16:9";
            else if (Math.Abs(ratio - 1.5) < 0.005)
                return "3:2";
            else if (Math.Abs(ratio - 1.0) < 0.005)
                return "1:1";
            else if (Math.Abs(ratio - 1.66) < 0.005)
                return "5:3";
            else if (Math.Abs(ratio - 1.6) < 0.005)
                return "16:10";
            else if (Math.Abs(ratio - 1.55) < 0.005)
                return "14:9";
            else if (Math.Abs(ratio - 1.75) < 0.005)
                return "7:4";
            else if (Math.Abs(ratio - 2.38) < 0.015)
                return "21:9";
            else
                return ratio.ToString("F2") + ":1";
        }

        /// <summary>
        /// None when the registry value is missing or too old. DX90c when the version is met.
        /// DX90cMar2009 when D3DX9_41.dll also exists. Error on any exception, such as fewer than four
        /// dot-separated parts. Example: "4.09.00.0904" parses to 9 and 904, which passes.
        /// </summary>
        public static DirectXInstallLevel RequiredDirectXExists()
        {
            try
            {
                // The default "" comes back when the value is missing, and GetValue returns null
                // when the key itself is missing. IsNullOrEmpty covers both.
                string currentVersion = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\DirectX\\", "Version", "");

                if (string.IsNullOrEmpty(currentVersion))
                    return DirectXInstallLevel.None;

                // Only the second and fourth parts are read. A second part above 9 passes whatever
                // the fourth part is.
                string[] versionParts = currentVersion.Split('.');
                // 4.9.00.904 is the DX9.0c version currently used
                if ((int.Parse(versionParts[1]) == 9 && int.Parse(versionParts[3]) >= 904) || int.Parse(versionParts[1]) > 9)
                    return (System.IO.File.Exists(Environment.SystemDirectory + "/D3DX9_41.dll") ? DirectXInstallLevel.DX90cMar2009 : DirectXInstallLevel.DX90c);

                return DirectXInstallLevel.None;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Could not check current DX version");
            }

            return DirectXInstallLevel.Error;
        }


        /// <summary>
        /// InvokeShutdown ends Dispatcher.Run on the detector thread so that thread can exit. The
        /// fields are cleared, so a second call does nothing more, and GetThumbnailBmpImage returns
        /// null afterwards.
        /// </summary>
        public void Dispose()
        {
            if (mediaDetectorThreadDispatcher != null)
                mediaDetectorThreadDispatcher.InvokeShutdown();

            mediaDetectorThreadDispatcher = null;
            mediaDetectorThread = null;
            mediaDetector = null;
        }
    }

    /// <summary>
    /// The constructor throws this for each rejected file. The form that takes a message is used
    /// only for the load timeout.
    /// </summary>
    public class UnsupportedVideoException : Exception
    {
        public UnsupportedVideoException(String message) : base(message) { }
        public UnsupportedVideoException() : base() { }
    }
}
