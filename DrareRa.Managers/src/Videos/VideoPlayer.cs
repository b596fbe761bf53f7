/*
 * Abstract WPF control that concrete players extend by supplying playback, colour, thumbnails,
 * brush and disposal. It provides State, Volume, Duration and Position as dependency properties
 * whose change callbacks raise PropertyChanged. It also adds start and end trimming and volume
 * fades. A fade animates VolumeProperty and awaits an auto-reset event that the animation's
 * Completed handler sets, so SmoothPlayAsync and SmoothPauseAsync finish only after the fade.
 * Crossing EndTime while playing fades out and pauses. Leaving Loaded or Stopped rewinds to
 * StartTime unless looping.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Nito.AsyncEx;
using System.ComponentModel;
using System.Windows.Controls;
using Unosquare.FFME;
using System.Threading.Tasks;

namespace DrareRa.Managers.Videos
{
    public abstract class VideoPlayer : UserControl, IVideoPlayer, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// StateChangedCallback reads this. A looping player is not rewound to StartTime when it
        /// leaves Loaded or Stopped.
        /// </summary>
        public bool AutoLoop;
        public bool AutoPlay;

        double maxVolume;
        public abstract float Brightness { get; set; }

        public abstract float Contrast { get; set; }

        public abstract float Saturation { get; set; }

        public abstract Size VideoSize();
        /// <summary>
        /// Plays the video asynchronoously
        /// </summary>
        /// <returns></returns>
        public abstract Task Play();
        /// <summary>
        /// Pauses the video asynchronously
        /// </summary>
        /// <returns></returns>
        public abstract Task Pause();
        /// <summary>
        /// Gets a thumbnail from the video
        /// </summary>
        /// <param name="position">Position into the video to take the thumbnail from</param>
        /// <returns></returns>
        public abstract Task<System.Windows.Media.Imaging.BitmapSource?> GetThumbnailAsync(TimeSpan position);
        public abstract void Dispose();
        public abstract TileBrush CreateVideoBrush();
        public VideoState State
        {
            get => (VideoState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }
        /// <summary>
        /// Starts as Opening. Each change goes through StateChangedCallback on the instance.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register(name: "State", typeof(VideoState),
            typeof(VideoPlayer), new PropertyMetadata(VideoState.Opening, StateChangedCallbackStatic));
        private static void StateChangedCallbackStatic(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as VideoPlayer)?.StateChangedCallback(e);
        }
        /// <summary>
        /// Runs only on an actual state change. When the old state was Loaded or Stopped, looping
        /// is off and StartTime is set, Position jumps to StartTime. Example: Stopped to Playing
        /// with StartTime 5s moves Position to 5s.
        /// </summary>
        protected virtual void StateChangedCallback(DependencyPropertyChangedEventArgs e)
        {
            RaisePropertyChanged("State");
            bool previouslyAStateInWhichMediaIsLoaded = ((VideoState)e.OldValue == VideoState.Loaded ||
                (VideoState)e.OldValue == VideoState.Stopped);

            if (!this.AutoLoop && previouslyAStateInWhichMediaIsLoaded)
            {
                if (this.StartTime!= null)
                    this.Position = (TimeSpan)this.StartTime;
            }
        }

        /// <summary>
        /// Opening and any other state count as not loaded.
        /// </summary>
        public bool HasLoaded =>
            (this.State == VideoState.Loaded ||
                this.State == VideoState.Paused ||
                    this.State == VideoState.Playing ||
                        this.State == VideoState.Stopped);

        /// <summary>
        /// Lowering the cap below the current Volume clamps Volume down. Raising the cap leaves
        /// Volume unchanged. Example: with Volume 0.8, setting MaxVolume to 0 makes Volume 0.
        /// </summary>
        public double MaxVolume
        {
            get => maxVolume;
            set
            {
                maxVolume = value;
                if (Volume > MaxVolume)
                {
                    // A running animation outranks a locally set value, so the volume animation is
                    // cleared before the clamped value is assigned.
                    this.BeginAnimation(VolumeProperty, null);
                    Volume = MaxVolume; //Set the dependency property
                }
            }
        }
        public double Volume
        {
            get => (double)GetValue(VolumeProperty);
            set => SetValue(VolumeProperty, value);
        }
        /// <summary>
        /// Defaults to 0.0 until the constructor applies the requested volume.
        /// </summary>
        public static readonly DependencyProperty VolumeProperty =
            DependencyProperty.Register(name: "Volume", typeof(double), 
                typeof(VideoPlayer), new PropertyMetadata(0.0, VolumeChangedCallbackStatic));
        private static void VolumeChangedCallbackStatic(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as VideoPlayer)?.VolumeChangedCallback(e);
        }
        protected virtual void VolumeChangedCallback(DependencyPropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Volume");
        }
        public TimeSpan Duration
        {
            get => (TimeSpan)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register(name: "Duration", typeof(TimeSpan),
                    typeof(VideoPlayer), new PropertyMetadata(TimeSpan.FromSeconds(0), 
                        DurationChangedCallbackStatic));
        private static void DurationChangedCallbackStatic(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as VideoPlayer)?.DurationChangedCallback(e);
        }
        protected virtual void DurationChangedCallback(DependencyPropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Duration");
        }
        public TimeSpan Position
        {
            get => (TimeSpan)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register(
                    name: "Position",
                    typeof(TimeSpan),
                        typeof(VideoPlayer),
                        new PropertyMetadata(TimeSpan.Zero, PositionChangedCallbackStatic)
                    );

        /// <summary>
        /// Exposes the control's own dispatcher through the interface, so callers can marshal work
        /// to the thread that owns this control.
        /// </summary>
        Dispatcher IVideoPlayer.Dispatcher => base.Dispatcher;

        private static void PositionChangedCallbackStatic(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as VideoPlayer)?.PositionChangedCallback(e);
        }
        /// <summary>
        /// A pause is triggered when consecutive position updates straddle EndTime while playing.
        /// Example: EndTime 10s with Position moving from 9.96s to 10.02s starts SmoothPauseAsync.
        /// With EndTime null the lifted comparisons are false, so nothing happens. The fade task is
        /// not awaited, so the callback returns immediately.
        /// </summary>
        protected virtual void PositionChangedCallback(DependencyPropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Position");
            TimeSpan oldValue = (TimeSpan)e.OldValue;
            TimeSpan newValue = (TimeSpan)e.NewValue;

            bool passedEndRegion = oldValue < this.EndTime && newValue > this.EndTime;

            if (this.EndTime != null && passedEndRegion && State == VideoState.Playing)
            {
                SmoothPauseAsync();
            }
        }

        /// <summary>
        /// Assigning an equal value raises no PropertyChanged.
        /// </summary>
        public TimeSpan? StartTime
        {
            get => startTime;
            set
            {
                if (value == startTime)
                    return;

                startTime = value;

                RaisePropertyChanged("StartTime");
            }
        }
        public TimeSpan? EndTime
        {
            get => endTime;
            set
            {
                if (value == endTime)
                    return;

                endTime = value;

                RaisePropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// VideoMetadata defines no equality operator, so this compares references. A new object
        /// with equal fields still raises the event.
        /// </summary>
        public VideoMetadata? VideoMetadata
        {
            get => videoMetadata;
            set
            {
                if (value == videoMetadata)
                    return;
                videoMetadata = value;
                RaisePropertyChanged("VideoMetadata");
            }
        }
        public class VideoStartEndLoopChangedEventArgs : EventArgs
        {
            public TimeSpan NewStartTime;
            public TimeSpan NewEndTime;
            public bool NewLoop;
            public VideoStartEndLoopChangedEventArgs(TimeSpan start, TimeSpan end, bool loop)
            {
                NewStartTime = start;
                NewEndTime = end;
                NewLoop = loop;
            }
        }
        public class VideoStateChangedEventArgs : EventArgs
        {

            public VideoState OldState;

            public VideoState NewState;

            public VideoStateChangedEventArgs(VideoState oldState, VideoState newState)
            {
                this.OldState = oldState;
                this.NewState = newState;
            }
        }
        public class VideoPositionChangedEventArgs : EventArgs
        {
            public long NewPosition;
            public VideoPositionChangedEventArgs(long position)
            {
                NewPosition = position;
            }
        }

        public delegate void VideoPositionChangedEventHandler(object sender, VideoPositionChangedEventArgs e);
        public delegate void VideoStartEndLoopChangedEventHandler(object sender, VideoStartEndLoopChangedEventArgs e);

        public event VideoStartEndLoopChangedEventHandler StartEndLoopChanged;
        internal TimeSpan? startTime;
        internal TimeSpan? endTime;
        VideoMetadata? videoMetadata;
        /// <summary>
        /// The 500 ms fade-in's target of 1 is replaced with MaxVolume each time VolumeFadeInAsync
        /// runs.
        /// </summary>
        private DoubleAnimation volumeFadeInAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromMilliseconds(500)));
        /// <summary>
        /// Each Set releases one waiter. If no fade is waiting, the event stays set and lets the
        /// next wait through at once.
        /// </summary>
        AsyncAutoResetEvent fadeInComplete = new AsyncAutoResetEvent();
        DoubleAnimation volumeFadeOutAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(500)));
        AsyncAutoResetEvent fadeOutComplete = new AsyncAutoResetEvent();

        /// <summary>
        /// Volume is set before MaxVolume, so the MaxVolume setter finds Volume equal to the cap
        /// and does not clamp. The Completed handlers are attached once here, for the player's
        /// lifetime.
        /// </summary>
        protected VideoPlayer(VideoDisplayArgs args)
        {
            this.State = VideoState.Opening;

            this.AutoPlay = args.AutoPlay;
            this.AutoLoop = args.Loop;
            this.Volume = args.Volume;
            this.MaxVolume = args.Volume;

            volumeFadeOutAnimation.Completed += volumeFadeOutAnimation_Completed;
            volumeFadeInAnimation.Completed += volumeFadeInAnimation_Completed;
        }

        /// <summary>
        /// The base class reports 0 and ignores SetPosition. Subclasses override both to give real
        /// positions.
        /// </summary>
        public virtual long GetPosition()
        {
            return 0;
        }
        public virtual void SetPosition(long position)
        {
        }
        public event VideoPositionChangedEventHandler? PositionChanged;
        internal void RaisePositionChanged(VideoPositionChangedEventArgs e)
        {
            this.PositionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Sets To at call time so a changed cap is honoured. With no From value, the fade starts
        /// from the current Volume.
        /// </summary>
        public async Task VolumeFadeInAsync()
        {
            volumeFadeInAnimation.To = MaxVolume;
            this.BeginAnimation(VideoPlayer.VolumeProperty, volumeFadeInAnimation);
            await fadeInComplete.WaitAsync();
        }
        /// <summary>
        /// Fades to 0 over 500 ms and returns when the Completed handler sets fadeOutComplete.
        /// </summary>
        public virtual async Task VolumeFadeOutAsync()
        {
            this.BeginAnimation(VideoPlayer.VolumeProperty, volumeFadeOutAnimation);
            await fadeOutComplete.WaitAsync();
        }

        private void volumeFadeOutAnimation_Completed(object? sender, EventArgs e)
        {
            fadeOutComplete.Set();
        }
        private void volumeFadeInAnimation_Completed(object? sender, EventArgs e)
        {
            fadeInComplete.Set();
        }
        /// <summary>
        /// Playback starts before the fade-in so the volume rises while the video runs.
        /// SmoothPauseAsync reverses that order and fades out before pausing.
        /// </summary>
        public async Task SmoothPlayAsync()
        {
            await this.Play();
            await this.VolumeFadeInAsync();
        }
        public async Task SmoothPauseAsync() 
        {
            await this.VolumeFadeOutAsync();
            await this.Pause();
        }



        public event PropertyChangedEventHandler? PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
