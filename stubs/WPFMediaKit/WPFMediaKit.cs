// Stand-in for WPFMediaKit: DirectShow capture devices, renderer and media detector, with only the
// members DrareRa calls. There are no devices here: the lists are empty and nothing renders.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DirectShowLib;

namespace WPFMediaKit.DirectShow.Controls
{
    public class D3DRenderer : FrameworkElement
    {
        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }

    public class VideoCaptureElement : D3DRenderer
    {
        public string VideoCaptureSource { get; set; }
        public DsDevice VideoCaptureDevice { get; set; }
        public int DesiredPixelWidth { get; set; }
        public int DesiredPixelHeight { get; set; }
        public int NaturalVideoWidth { get; }
        public int NaturalVideoHeight { get; }
        public void ShowPropertyPage() { }
        public D3DRenderer CloneD3DRenderer() => new D3DRenderer { Stretch = Stretch };
    }

    public static class MultimediaUtil
    {
        public static DsDevice[] VideoInputDevices => new DsDevice[0];
    }
}

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    public class MediaDetector : IDisposable
    {
        /// <summary>
        /// Reads nothing: HasVideo and HasAudio stay false, and GetImage gives null.
        /// </summary>
        public void LoadMedia(string filename) { }
        public bool HasVideo { get; }
        public bool HasAudio { get; }
        public TimeSpan VideoStreamLength { get; }
        public Size VideoResolution { get; }
        public string FourCC { get; } = string.Empty;
        public Guid AudioSubType { get; }
        public BitmapSource GetImage(TimeSpan position) => null;
        public void Dispose() { }
    }
}
