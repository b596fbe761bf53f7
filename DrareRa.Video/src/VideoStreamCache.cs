/*
 * Caches video capture devices, keyed by device path, for the whole process. The static
 * constructor lists every video input device and shows a ThumbnailWindow. GetStream creates one
 * VideoCaptureElement per path the first time it is asked for, and hosts it in that window. Each
 * call then returns CloneD3DRenderer of the cached element.
 */
using System.Collections.Generic;
using DirectShowLib;
using DrareRa.WPFMediaKit.DirectShow.Controls;
using System.Windows.Interop;

namespace DrareRa.Video
{
    public static class VideoStreamCache
    {
        private static Dictionary<string, DsDevice> streams;
        private static Dictionary<string, VideoCaptureElement> initialisedStreams;
        private static ThumbnailWindow window;

        static VideoStreamCache()
        {
            streams = new Dictionary<string, DsDevice>();
            initialisedStreams = new Dictionary<string, VideoCaptureElement>();
            window = new ThumbnailWindow();
            window.Visibility = System.Windows.Visibility.Visible;
            
            foreach(DsDevice dev in MultimediaUtil.VideoInputDevices)
            {
                // Add throws if two devices report the same DevicePath.
                streams.Add(dev.DevicePath, dev);
            }
        }
        
        public static D3DRenderer GetStream(string path)
        {
            if (streams.ContainsKey(path))
            {
                if(!initialisedStreams.ContainsKey(path))
                {
                    VideoCaptureElement video = new VideoCaptureElement();
                    video.BeginInit();
                    video.VideoCaptureDevice = streams[path];
                    video.EndInit();
                    window.AddContent(video);
                    initialisedStreams.Add(path, video);
                }
                // Every caller gets a renderer cloned from the one element kept for that path, so
                // players showing the same device share it.
                return initialisedStreams[path].CloneD3DRenderer();
            }
            // A path not found when the cache was built gives null.
            return null;
        }
    }
}
