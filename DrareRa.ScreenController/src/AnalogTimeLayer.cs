/*
 * Draws an analog clock face with hour, minute and second hands and turns them every second,
 * either to the wall-clock time or to a timer value mapped onto the dial. The constructor sets the
 * counting direction, resets the timing baseline and builds the hands. It starts the one-second
 * DispatcherTimer itself only in Clock mode; in Timer mode the caller starts it through
 * StartTimer. Each tick stores the present in Now, and setHandsPosition turns Now, LoadTime and
 * the settings into a DateTime whose hour, minute and second give the hand angles.
 * Layer_SizeChanged rescales the hands so they keep pivoting at the dial's centre.
 */
using DrareRa.DataStructures.DisplaySettings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace DrareRa.ScreenController
{
    class AnalogTimeLayer : Layer, ITimeLayer
    {
        /// <summary>
        /// Created disabled, so a timer stays frozen at its first position until StartTimer enables
        /// it.
        /// </summary>
        DispatcherTimer updateTimer;
        /// <summary>
        /// Baseline for elapsed time; the timer modes compute Now - LoadTime.
        /// </summary>
        private DateTime LoadTime;
        private DateTime Now;
        /// <summary>
        /// True only when StartTime is below EndTime and target mode is off; the timer then counts
        /// up, otherwise it counts down.
        /// </summary>
        private bool up;
        /// <summary>
        /// Set by the constructor after ResetTimer; setHandsPosition does nothing while it is
        /// false.
        /// </summary>
        private bool init;

        /// <summary>
        /// Reference instant for timer display: elapsed or remaining time is added to or subtracted
        /// from noon, so a zero value puts every hand at twelve.
        /// </summary>
        public static readonly DateTime Midday = new DateTime(2015, 1, 1, 12, 0, 0, DateTimeKind.Local);

        Rectangle hours;
        Rectangle minutes;
        Rectangle seconds;
        Image clockFace;

        public AnalogTimeLayer(TimeLayerSettings settings)
            :base(settings)
        {
            up = settings.StartTime < settings.EndTime && !settings.TargetTimeEnabled;
            this.ResetTimer();
            init = true;
            // Fixed starting sizes; Layer_SizeChanged replaces the hand margins, heights and
            // pivots once the layer has a size.
            clockFace = new Image()
            {
                Source = new BitmapImage(new Uri(@"pack://application:,,,/DrareRa.ScreenController;component/Images/clockFace.png")),
                Margin = new Thickness(20),
            };

            //  Hours
            hours = new Rectangle()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(0, 30, 0, 0),
                Fill = Brushes.Black,
                Height = 50,
                Width = 4,
                RenderTransform = new RotateTransform()
                {
                    CenterX = 2,
                    CenterY = 50,
                    Angle = 0,
                }
            };

            //  Minutes
            minutes = new Rectangle()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment =  System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(0, 0, 0, 0),
                Fill = Brushes.Black,
                Height = 80,
                Width = 4,
                RenderTransform = new RotateTransform()
                {
                    CenterX = 2,
                    CenterY = 80,
                    Angle = 0,
                }
            };

            //  Seconds
            seconds = new Rectangle()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(0, 0, 0, 0),
                Fill = Brushes.Red,
                Height = 80,
                Width = 1,
                RenderTransform = new RotateTransform()
                {
                    CenterX = .5,
                    CenterY = 80,
                    Angle = 0,
                }
            };

            // Added in this order so the face lies beneath the hands and the second hand is drawn
            // on top.
            ContentGrid.Children.Add(clockFace);
            ContentGrid.Children.Add(hours);
            ContentGrid.Children.Add(minutes);
            ContentGrid.Children.Add(seconds);

            this.setHandsPosition();

            updateTimer = new DispatcherTimer()
            {
                IsEnabled = false,
                Interval = new TimeSpan(0, 0, 0, 1),
            };

            updateTimer.Tick += updateTimerElapsed;

            if (settings.TargetTimeEnabled)
            {
                // In target mode EndTime is a time of day; if it has already passed today it moves
                // 24 hours on, e.g. EndTime 08:00 at 22:00 gives -14 h, so EndTime becomes 32:00
                // and 10 hours remain.
                if ((settings.EndTime - Now.TimeOfDay).TotalSeconds < 0)
                {
                    settings.EndTime += new TimeSpan(24, 0, 0);
                }
            }

            // A clock runs from construction; a timer waits for an external StartTimer call.
            if (settings.TimeType == TimeType.Clock)
            {
                StartTimer();
            }
        }

        /// <summary>
        /// Picks the DateTime to show, then sets the angles in degrees clockwise from twelve, e.g.
        /// 15:30:00 gives hours 15*30+30*.5 = 465, which draws the same as 105, and minutes 30*6 =
        /// 180.
        /// </summary>
        void setHandsPosition()
        {
            if (!init)
                return;

            TimeLayerSettings timeSettings = (TimeLayerSettings)Settings;

            // Midday stays in place for any TimeType other than the two handled below.
            DateTime now = Midday;

            switch (timeSettings.TimeType)
            {
                case TimeType.Clock:
                    now = this.Now;
                    break;
                case TimeType.Timer:

                    if (up)
                    {
                        // Counting up: StartTime 0 and 5 minutes elapsed give 12:05, so the minute
                        // hand stands at 30 degrees; past EndTime the hands stop at EndTime.
                        now = Midday + (timeSettings.StartTime + (this.Now - LoadTime));

                        if (now > Midday + timeSettings.EndTime)
                        {
                            now = Midday + timeSettings.EndTime;
                        }
                    }
                    else if(timeSettings.TargetTimeEnabled)
                    {
                        // Remaining time is subtracted from noon, e.g. 5 minutes left shows 11:55;
                        // after EndTime the result would lie past noon, so it is held at twelve.
                        now = Midday - (timeSettings.EndTime - Now.TimeOfDay);
                        
                        if (now > Midday)
                        {
                            now = Midday;
                        }
                    }
                    else
                    {
                        // Counting down: StartTime 10 minutes and 9 elapsed give 11:59, which lies
                        // after Midday - EndTime when EndTime is 2 minutes, so the hands stop at
                        // 11:58.
                        now = Midday - (timeSettings.StartTime - (this.Now - LoadTime));

                        if (now > Midday - timeSettings.EndTime)
                        {
                            now = Midday - timeSettings.EndTime;
                        }
                    }

                    break;
            }


            ((RotateTransform)hours.RenderTransform).Angle = now.Hour * 30 + now.Minute * .5;
            ((RotateTransform)minutes.RenderTransform).Angle = now.Minute * 6 + now.Second * .1;
            ((RotateTransform)seconds.RenderTransform).Angle = now.Second * 6;
        }

        /// <summary>
        /// Sizes the clock from the smaller dimension: center is half of it, and each hand is
        /// top-aligned with top margin plus height equal to center, pivoting on its bottom end; a
        /// 400 by 300 layer gives center 150, so the hour hand is 52.5 high and starts 97.5 down.
        /// </summary>
        protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.Layer_SizeChanged(sender, e);

            double center = ((ActualHeight < ActualWidth)? ActualHeight : ActualWidth) / 2;

            this.clockFace.Margin = new Thickness(center * .2);

            //  Hours
            hours.Height = center * .35;
            hours.Margin = new Thickness(0, center * .65, 0, 0);
            ((RotateTransform)hours.RenderTransform).CenterY = center * .35;

            //  Minutes
            minutes.Height = center * .55;
            minutes.Margin = new Thickness(0, center * .45, 0, 0);
            ((RotateTransform)minutes.RenderTransform).CenterY = center * .55;

            //  Seconds
            seconds.Height = center * .6;
            seconds.Margin = new Thickness(0, center * .4, 0, 0);
            ((RotateTransform)seconds.RenderTransform).CenterY = center * .6;
        }

        /// <summary>
        /// Only Now changes; the timer value is recomputed from LoadTime each time, so late or
        /// missed ticks don't accumulate error.
        /// </summary>
        void updateTimerElapsed(object sender, EventArgs e)
        {
            Now = DateTime.Now;

            setHandsPosition();
        }

        #region ITimeLayer Members

        /// <summary>
        /// Resets the baseline before enabling ticks so elapsed time starts at this call, then
        /// draws at once instead of waiting a second.
        /// </summary>
        public void StartTimer()
        {
            ResetTimer();
            updateTimer.IsEnabled = true;
            setHandsPosition();
        }

        /// <summary>
        /// Only moves the baseline; it neither enables nor stops updateTimer.
        /// </summary>
        public void ResetTimer()
        {
            TimeLayerSettings settings = (TimeLayerSettings)Settings;

            LoadTime = DateTime.Now;

            if (settings.TimeType == TimeType.Timer)
            {
                // Counting up, LoadTime sits 0.9 s earlier, so a tick about one second later
                // measures about 1.9 s and the truncated second shown is 1 even if the tick is
                // slightly early; counting down, the same tick measures about 0.1 s.
                LoadTime = up ? LoadTime.AddMilliseconds(-900) : LoadTime.AddMilliseconds(900);
            }

            // With Now equal to LoadTime, elapsed time reads zero until the first tick.
            Now = LoadTime;
        }
        #endregion

        /// <summary>
        /// The copy gets its own settings and timer, and its timing restarts at construction.
        /// </summary>
        public override Layer Clone()
        {
            return new AnalogTimeLayer((TimeLayerSettings)this.Settings.Clone());
        }

        /// <summary>
        /// Disables ticks before base disposal so no update reaches the hands afterwards.
        /// </summary>
        public override void Dispose()
        {
            updateTimer.IsEnabled = false;
            updateTimer.Stop();
            base.Dispose();
        }
    }
}
