/*
 * Shows a capture device's stream by taking a cloned renderer from VideoStreamCache for the given
 * path. The renderer is centred, stretched to fill, and placed in ContentGrid. The media event
 * handlers only write to the console.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.WPFMediaKit.DirectShow.Controls;
using DrareRa.WPFMediaKit.DirectShow.MediaPlayers;

namespace DrareRa.Video
{
    /// <summary>
    /// Interaction logic for WPFVideoStreamPlayer.xaml
    /// </summary>
    public partial class WPFVideoStreamPlayer : VideoStreamPlayer
    {
        D3DRenderer videoElement;

        public WPFVideoStreamPlayer(string uri)
        {
            InitializeComponent();
            // Null when the path is not a known capture device. ContentGrid then stays empty.
            videoElement = VideoStreamCache.GetStream(uri);
            if (videoElement != null)
            {
                videoElement.HorizontalAlignment = HorizontalAlignment.Center;
                videoElement.VerticalAlignment = VerticalAlignment.Center;
                videoElement.Stretch = Stretch.Fill;
                ContentGrid.Children.Add(videoElement);
            }
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// This handler and the ones below only write a message to the console.
        /// </summary>
        private void videoElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Media opened");
        }

        private void videoElement_MediaStarted(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Media started");
        }

        private void videoElement_MediaFailed(object sender, MediaFailedEventArgs e)
        {
            Console.WriteLine("Media Failed");
        }

        private void videoElement_Loaded(object sender, RoutedEventArgs e)
        {
            Console.Write("Media object loaded");
        }

        void Element_MediaFailed(object sender, MediaFailedEventArgs e)
        {
        }

    }
}
