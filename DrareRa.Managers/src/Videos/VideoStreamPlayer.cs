/*
 * Abstract WPF control for stream players, offering a Stretch dependency property and stream width
 * and height queries. Subclasses handle stretch changes and release resources in Dispose, which
 * the finalizer also calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrareRa.Managers.Videos
{
    public abstract class VideoStreamPlayer : UserControl, IDisposable
    {
        /// <summary>
        /// Registered with WPFVideoStreamPlayer as the owner type, and defaults to Fill. The change
        /// callback forwards to OnStretchChanged when the instance is a WPFVideoStreamPlayer.
        /// </summary>
        public static DependencyProperty StretchProperty =
            DependencyProperty.Register(name: "Stretch", typeof(Stretch), typeof(WPFVideoStreamPlayer),
                new PropertyMetadata(Stretch.Fill, onStretchChanged));

        private static void onStretchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var videoPlayer = d as WPFVideoStreamPlayer;
            if (videoPlayer != null)
                videoPlayer.OnStretchChanged(e);
        }

        protected abstract void OnStretchChanged(DependencyPropertyChangedEventArgs e);
        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }
        public abstract double GetStreamWidth();
        public abstract double GetStreamHeight();
        /// <summary>
        /// The finalizer calls Dispose on the finalizer thread. Dispose implementations must
        /// therefore tolerate that thread and a second call after an explicit Dispose.
        /// </summary>
        ~VideoStreamPlayer()
        {
            Dispose();
        }
        public abstract void Dispose();
        
    }
}
