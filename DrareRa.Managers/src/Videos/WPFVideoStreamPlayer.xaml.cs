/*
 * Displays a shared video renderer that StreamManager supplies for the stream named by Uri. The
 * renderer is fetched and placed in ContentGrid when the control loads, or when Uri changes while
 * the control is loaded. It is removed and its reference dropped when the control unloads or Uri
 * changes, so StreamManager can tell which players still hold each stream. Stretch changes are
 * passed on to the renderer, and the stream's width and height are read from StreamManager.
 */
using DrareRa.Managers.Images;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DrareRa.Managers.Videos
{
    public partial class WPFVideoStreamPlayer : VideoStreamPlayer
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The metadata callback has to be static, so it forwards to the instance handler.
        /// </summary>
        public static DependencyProperty UriProperty = DependencyProperty.Register("Uri", typeof(String), typeof(WPFVideoStreamPlayer),
                                                                                            new PropertyMetadata(onUriChanged));
        public string Uri
        {
            get => (String)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }
        private static void onUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WPFVideoStreamPlayer player)
                player.onUriChanged(e);
        }

        private void onUriChanged(DependencyPropertyChangedEventArgs e)
        {
            // Remove current video
            if (videoElement != null)
            {
                ContentGrid.Children.Remove(videoElement);
                // e.OldValue is the Uri the current renderer was taken for, because the property
                // already holds the new value.
                StreamManager.DropReference((string)e.OldValue, this);
            }
            // When the control is not loaded, the Loaded handler attaches the new stream later
            // instead.
            if (IsLoaded)
                setVideoElement();
        }

        protected override void OnStretchChanged(DependencyPropertyChangedEventArgs e)
        {
            if (videoElement is not null) videoElement.Stretch = (System.Windows.Media.Stretch)e.NewValue;
        }

        public WPFVideoStreamPlayer()
        {
            InitializeComponent();

            this.Loaded += WPFVideoStreamPlayer_Loaded;
            this.Unloaded += WPFVideoStreamPlayer_Unloaded;
        }

        public WPFVideoStreamPlayer(String uri) : this()
        {
            this.Uri = uri;
        }

        WPFMediaKit.DirectShow.Controls.D3DRenderer videoElement;

        public override double GetStreamWidth() => StreamManager.GetStreamSize(Uri).Width;

        public override double GetStreamHeight() => StreamManager.GetStreamSize(Uri).Height;

        public override void Dispose()
        {
        }

        private void WPFVideoStreamPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            setVideoElement();
        }

        /// <summary>
        /// Drops the reference held for the current Uri and clears the field, so the next Loaded
        /// fetches the stream again.
        /// </summary>
        private void WPFVideoStreamPlayer_Unloaded(object sender, RoutedEventArgs e)
        {
            // Remove current video
            if (videoElement != null)
            {
                ContentGrid.Children.Remove(videoElement);
                StreamManager.DropReference(this.Uri, this);
            }
            videoElement = null;
        }

        // set video element to whatever is in the background manager
        private void setVideoElement()
        {
            if (Uri == null) return;
            // GetStream registers this player as a holder of the stream. A null result leaves the
            // grid empty.
            videoElement = StreamManager.GetStream(Uri, this);
            if (videoElement == null) return;
            videoElement.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            videoElement.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // The renderer takes the player's current Stretch here, since OnStretchChanged only
            // sees later changes.
            videoElement.Stretch = Stretch; 
            ContentGrid.Children.Add(videoElement);
        }
    }
}
