using System;
using System.Windows;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Threading;
using WPFMediaKit.DirectShow.MediaPlayers;
using System.IO;

namespace DrareRa.Video
{
    /// <summary>
    /// Wraps one MediaDetector per file. The static lists below are shared by every instance, so a
    /// path's earlier result decides how later constructions treat it: rejected at once, or the
    /// test load skipped.
    /// </summary>
    public class VideoInfo
    {
        /// <summary>
        /// Error is 0, the default value, so an unset field reads as Error rather than None.
        /// </summary>
        public enum DirectXInstallLevel
        {
            Error = 0,
            None,
            DX90c,
            DX90cMar2009
        }

        /// <summary>
        /// Any failure in the constructor adds the path here, and later constructions throw at once
        /// without loading. Nothing here removes entries, so a path stays rejected for the life of
        /// the process.
        /// </summary>
        private static List<string> unsupportedFiles = new List<string>();
        /// <summary>
        /// Paths whose test load finished inside the 5 second limit; for these the extra loading
        /// thread is skipped.
        /// </summary>
        private static List<string> loadsWithinTimeout = new List<string>();
        /// <summary>
        /// Paths whose first frame has already decoded once, so the check at construction runs only
        /// once per path.
        /// </summary>
        private static List<string> canGetThumbnail = new List<string>();
        private string videoPath;
        private MediaDetector mediaDetector = new MediaDetector();
        private object mediaThreadLock = new object();

        public VideoInfo(string videoPath)
        {
            this.videoPath = videoPath;
            // This runs before any load, so a known-bad file costs no loading time.
            if (unsupportedFiles.Contains(videoPath))
            {
                throw new UnsupportedVideoException();
            }
            try
            {
                // Only try to load the file if we haven't been able to load it yet
                if (!loadsWithinTimeout.Contains(videoPath))
                {
                    // The test load runs on its own thread so that a file that hangs the loader
                    // can be abandoned instead of blocking the caller.
                    Thread loadingThread = new Thread(LoadMediaThread);
                    loadingThread.Start();
                    // Wait for this file to load, but don't wait any longer than 5 seconds
                    bool joinResult = loadingThread.Join(TimeSpan.FromSeconds(5));
                    // Join returns false on timeout. The TimeoutException thrown below is caught
                    // by the handler after this block, so a hanging file is listed as unsupported.
                    if (joinResult == false)
                    {
                        // If 5 seconds pass, this is probably a corrupted video and I don't want
                        // to crash the entire application
                        loadingThread.Abort();
                        throw new TimeoutException("Video was not loaded within alloted time");

                    }
                    // Errors inside the test load are swallowed, so a file that fails quickly is
                    // still added here. Its real error surfaces at the next LoadMedia call.
                    loadsWithinTimeout.Add(videoPath);
                }

                // This load runs on the calling thread, so its exceptions reach the catch below.
                mediaDetector.LoadMedia(videoPath);

            }
            catch (Exception exception)
            {
                unsupportedFiles.Add(videoPath);
                throw new UnsupportedVideoException();
            }
            // A file that loads but has only audio is rejected and listed the same way.
            if (!mediaDetector.HasVideo)
            {
                unsupportedFiles.Add(videoPath);
                throw new UnsupportedVideoException();
            }
            try
            {
                //Code below will generate the first frame by default to ensure that the media stream can be 
                //used. If there is a problem with the media the exception will be thrown.
                if (!canGetThumbnail.Contains(videoPath))
                {
                    // Decoding the first frame proves the stream can be read; the bitmap itself is
                    // thrown away. The path is cached only after this succeeds.
                    GetThumbnail(TimeSpan.Zero);
                    canGetThumbnail.Add(videoPath);
                }
            }
            catch (Exception exception)
            {
                unsupportedFiles.Add(videoPath);
                throw new UnsupportedVideoException();
            }

        }

        /// <summary>
        /// This only tests whether loading finishes in time. Exceptions are dropped here because
        /// the caller repeats the load on its own thread, where they can be caught.
        /// </summary>
        private void LoadMediaThread()
        {
            try
            {
                lock (mediaThreadLock)
                {
                    try
                    {
                        MediaDetector testLoad = new MediaDetector();
                        testLoad.LoadMedia(videoPath);
                    }
                    catch { } // We want to load this file in a separate thread to see if it throws an exception or not
                    // C# can't catch unhandled exceptions across threads so we need to do it in the 
                    // same thread the exception will be generated in.
                }
            }
            catch (ThreadAbortException)
            {
            } // Some videos can hang. This thread will be aborted if it takes too long to load
        }

        /// <summary>
        /// The test uses Milliseconds, the 0-999 part, not the total. For example, 10.4 s has
        /// Milliseconds 400, so the result is Ceiling(11.4) = 12 s. An exact 10.0 s returns 10 s.
        /// </summary>
        public TimeSpan GetVideoLength()
        {
            if (mediaDetector.VideoStreamLength.Milliseconds > 0)
            {
                return TimeSpan.FromSeconds(Math.Ceiling(mediaDetector.VideoStreamLength.TotalSeconds+1));
            }
            else
            {
                return TimeSpan.FromSeconds(mediaDetector.VideoStreamLength.TotalSeconds);
            }
        }

        public Bitmap GetThumbnail(TimeSpan time)
        {
            // Clamps the request to the last whole second of the stream. With a 12.7 s length,
            // requests of 20 s and of 12.5 s both become 12 s.
            if (time.TotalSeconds >= Math.Floor(mediaDetector.VideoStreamLength.TotalSeconds))
            {
                time = TimeSpan.FromSeconds(Math.Floor(mediaDetector.VideoStreamLength.TotalSeconds));
            }
            BitmapSource bitmap = mediaDetector.GetImage(time);

            BitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            using (MemoryStream outStream = new MemoryStream())
            {
                encoder.Save(outStream);
                using (System.Drawing.Bitmap streamBitmap = new Bitmap(outStream))
                    return new Bitmap(streamBitmap);
            }
        }

        public BitmapImage GetThumbnailBmpImage(TimeSpan time)
        {
            // Clamps to the full stream length, not to whole seconds as GetThumbnail does.
            if (time > mediaDetector.VideoStreamLength)
            {
                time = mediaDetector.VideoStreamLength;
            }

            BitmapSource bitmap = mediaDetector.GetImage(time);

            BitmapImage retBitmap = new BitmapImage();
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));

                encoder.Save(outStream);


                // Rewinds so the decoder reads the JPEG from its start rather than from the end
                // just written.
                outStream.Position = 0;
                retBitmap.BeginInit();
                retBitmap.StreamSource = outStream;
                // OnLoad decodes everything during EndInit, so the image keeps nothing from the
                // stream that the using block disposes.
                retBitmap.CacheOption = BitmapCacheOption.OnLoad;
                retBitmap.EndInit();
                // A frozen image can be handed to other threads.
                retBitmap.Freeze();
            }

            return retBitmap;

        }

        public System.Windows.Size GetResolution()
        {
            if (mediaDetector.HasVideo)
            {
                return mediaDetector.VideoResolution;
            }
            return new System.Windows.Size();
        }

        /// <summary>
        /// Upper-cased so comparisons such as the "DIV3" check in the player do not depend on case.
        /// </summary>
        public string GetFourCC()
        {
            if (mediaDetector.HasVideo)
            {
                return mediaDetector.FourCC.ToUpper();
            }
            return "-";
        }

        public string GetAudioCodec()
        {
            if (mediaDetector.HasAudio)
            {
                // Guid.ToString() gives lower-case hex, so the case labels must stay lower-case to
                // match. Any unknown subtype falls through to the raw GUID string.
                switch (mediaDetector.AudioSubType.ToString())
                {
                    // Source: http://msdn.microsoft.com/en-us/library/dd757532(v=VS.85).aspx
                    case "00000000-0000-0010-8000-00aa00389b71":
                        return "PCM";
                    case "00000001-0000-0010-8000-00aa00389b71":
                        return "PCM";
                    case "00000011-0000-0010-8000-00aa00389b71":
                        return "ADPCM";
                    case "00002000-0000-0010-8000-00aa00389b71":
                        return "AC-3";
                    case "00000092-0000-0010-8000-00aa00389b71": //Most likely a memory alignment problem caused by 64-bit processors
                        return "AC-3";
                    case "00000003-0cea-0010-8000-00aa00389b71":
                        return "MPEG-1";
                    case "00000004-0cea-0010-8000-00aa00389b71":
                        return "MPEG-3";
                    case "00000055-0000-0010-8000-00aa00389b71":
                        return "MPEG Audio";
                    case "00000050-0000-0010-8000-00aa00389b71": // This subtype can show up rather than 00000055 on 64-bit machines
                        return "MPEG Audio";
                    case "00000005-0cea-0010-8000-00aa00389b71":
                        return "MPEG-2";
                    case "000000ff-0000-0010-8000-00aa00389b71":
                        return "AAC";
                    case "00000006-0cea-0010-8000-00aa00389b71":
                        return "AAC";
                    case "00000008-0000-0010-8000-00aa00389b71":
                        return "DTS";
                    case "0000000a-0cea-0010-8000-00aa00389b71":
                        return "Dolby Digital Plus";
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
                    default:
                        return mediaDetector.AudioSubType.ToString();
                }
            }
            return "-";
        }
        
        public string GetAspectRatio()
        {
            if (mediaDetector.HasVideo)
            {
                // The bands below do not overlap, so their order does not change the result. For
                // example, 1920x1080 = 1.7778 falls within .005 of 1.78 and returns 16:9. 640x480
                // = 1.3333 returns 4:3, and 2560x1080 = 2.370 falls in the wider 21:9 band. A
                // ratio of 1.85 matches nothing and returns "1.85:1".
                double AspectRatio = mediaDetector.VideoResolution.Width / mediaDetector.VideoResolution.Height;
                if (Math.Abs(AspectRatio - 1.33) < .005) { return "4:3"; }
                if (Math.Abs(AspectRatio - 1.77) < .005) { return "16:9"; }
                if (Math.Abs(AspectRatio - 1.78) < .005) { return "16:9"; }
                if (Math.Abs(AspectRatio - 1.5) < .005) { return "3:2"; }
                if (Math.Abs(AspectRatio - 1.0) < .005) { return "1:1"; }
                if (Math.Abs(AspectRatio - 1.66) < .005) { return "5:3"; }
                if (Math.Abs(AspectRatio - 1.6) < .005) { return "16:10"; }
                if (Math.Abs(AspectRatio - 1.55) < .005) { return "14:9"; }
                if (Math.Abs(AspectRatio - 1.75) < .005) { return "7:4"; }
                if (Math.Abs(AspectRatio - 2.38) < .015) { return "21:9"; }

                return AspectRatio.ToString("F2") + ":1";
            }
            return ""; //Doesn't have a video aspect ratio
        }

        /// <summary>
        /// Any parse or registry failure returns Error, which is kept separate from None, meaning
        /// DirectX is absent or too old.
        /// </summary>
        public static DirectXInstallLevel RequiredDirectXExists()
        {
            try
            {
                //  Get the DirectX version
                string dxVersion = (string)Microsoft.Win32.Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DirectX\", "Version", "");

                // If there's no DirectX version at all, return None
                if (dxVersion == "" || dxVersion == null)
                {
                    // They don't have DirectX at all, so return not installed
                    return DirectXInstallLevel.None;
                }
                
                // For "4.09.00.0904", parts[1] is 9 and parts[3] is 904, which passes the test
                // below. Since && binds tighter than ||, the test reads (part 1 == 9 and part 3 >=
                // 904) or part 1 > 9. Fewer than four parts, or a non-numeric part, throws and
                // ends as Error.
                string[] dxVersionSplit = dxVersion.Split('.');

                //  Make sure this is DirectX version 9.x.  Return None otherwise.
                if (Int32.Parse(dxVersionSplit[1]) == 9 && Int32.Parse(dxVersionSplit[3]) >= 904 || Int32.Parse(dxVersionSplit[1]) > 9)
                {
                    //Check if they have the march 2009 version of DirectX 9
                    if (System.IO.File.Exists(Environment.SystemDirectory + "/D3DX9_41.dll"))
                    {
                        // The presence of this D3DX DLL is what separates the two 9.0c levels.
                        return DirectXInstallLevel.DX90cMar2009;
                    }
                    else
                    {
                        return DirectXInstallLevel.DX90c;
                    }
                }
                return DirectXInstallLevel.None; // Wrong version of DirectX installed
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }

            return DirectXInstallLevel.Error; // Something horrible happened and we couldn't even check the DX version
        }

    }

    /// <summary>
    /// Carries no message or path; the path is recorded only in the static list.
    /// </summary>
    public class UnsupportedVideoException : Exception
    {
        public UnsupportedVideoException()
        {

        }
    }
}
