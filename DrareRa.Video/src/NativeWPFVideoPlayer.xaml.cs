/*
 * Plays one video file through the XAML-declared videoElement, driven by the videoTimeline media
 * timeline. The constructor puts the element in manual mode and points the timeline at the file.
 * SetStartEndLoop then sets the timeline's repeat, begin time and duration. Volume reads and
 * writes the element on its dispatcher through a fifth-power curve. A playback failure adds the
 * file's path to a static list that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;
using DrareRa.Logging;

namespace DrareRa.Video
{
    /// <summary>
    /// Interaction logic for NativeWPFVideoPlayer.xaml
    /// </summary>
    public partial class NativeWPFVideoPlayer : VideoPlayer
    {
        string videoPath;

        /// <summary>
        /// Shared by all instances. Each failure appends the path again, so the same path can be
        /// listed more than once.
        /// </summary>
        public static List<string> UnsupportedVideos = new List<string>();

        public override void SetStartEndLoop(TimeSpan startTime, TimeSpan endTime, bool loop)
        {
            // Looping ignores startTime and endTime and plays the whole file forever.
            if(loop)
            {
                videoTimeline.RepeatBehavior = RepeatBehavior.Forever;
                videoTimeline.BeginTime = TimeSpan.Zero;
                videoTimeline.Duration = Duration.Automatic;
            }
            else
            {
                videoTimeline.RepeatBehavior = new RepeatBehavior(1);
                // A negative BeginTime makes the timeline begin already that far in, so startTime
                // 10s gives -10s and playback opens at the 10 second mark.
                videoTimeline.BeginTime = -startTime;
                // TimeSpan.MaxValue marks "no end time", so the media's own length is used.
                if (endTime == TimeSpan.MaxValue)
                {
                    videoTimeline.Duration = Duration.Automatic;
                }
                else 
                {
                    // endTime is used directly as the timeline's duration.
                    videoTimeline.Duration = endTime;
                }
            }
        }
        public override int Volume
        {
            get
            {
                // The element holds volume in 0..1, and this reports it as its fifth power times
                // 100. A stored 0.87 gives about 50.
                int value = (int)videoElement.Dispatcher.Invoke(new Func<int>(() => { return (int)(Math.Pow(videoElement.Volume, 5) * 100); }));
                return value;
            }
            set
            {
                // Inverse of the getter: 50 becomes 0.5 to the power 1/5, about 0.87. Invoke lets
                // the setter be called from any thread.
                videoElement.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() => videoElement.Volume = Math.Pow(value / 100.0, 1.0 / 5)));
            }
        }
        public NativeWPFVideoPlayer(string videoPath)
        {
            this.videoPath = videoPath;
            
            InitializeComponent();
            
            // BeginInit and EndInit group the property changes below into one initialisation.
            videoElement.BeginInit();

            //Manual behaviour has to be used for the LoadedBehavior such that we can specify the 
            //time that the video starts
            videoElement.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
            videoElement.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            videoElement.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            //Set the source to the given video path
            videoTimeline.Source = new Uri(videoPath);
            videoElement.EndInit();
        }

        public override void SetVideoFill(Stretch fillType)
        {
            videoElement.Stretch = fillType;
        }
        public override Size VideoSize()
        {
            // NaturalVideoWidth and NaturalVideoHeight are zero until the media has opened.
            return new Size(videoElement.NaturalVideoWidth, videoElement.NaturalVideoHeight);
        }

        public override void Dispose()
        {
            videoElement.Stop();
            videoElement.Close();
        }
        private void videoElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            Logger.WriteLog(Logger.LogLevel.Error, "Video failed to play in native WPF video player");
            UnsupportedVideos.Add(videoPath);
        }
    }
}
