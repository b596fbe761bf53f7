/*
 * Shows the time as text refreshed every second: either the wall clock in the configured format,
 * or a timer counting up, counting down, or counting down to a time of day. The constructor sets
 * the direction, resets the LoadTime baseline and writes the first text. It starts the one-second
 * DispatcherTimer itself only in Clock mode; Timer mode waits for StartTimer. Each tick stores the
 * present in Now, and SetTextContents derives the shown value from Now, LoadTime and the settings.
 */
using DrareRa.DataStructures.DisplaySettings;
using System;
using System.Windows.Threading;

namespace DrareRa.ScreenController
{
    class DigitalTimeLayer : TextLayer, ITimeLayer
    {
        DispatcherTimer updateTimer;
        private DateTime LoadTime;
        private DateTime Now;
        private bool up;
        private bool init;

        public DigitalTimeLayer(TimeLayerSettings settings)
            : base(settings)
        {
            // Counts up only when StartTime is below EndTime and target mode is off; target mode
            // always counts down to EndTime.
            up = settings.StartTime < settings.EndTime && !settings.TargetTimeEnabled;
            this.ResetTimer();
            init = true;
            SetTextContents();

            updateTimer = new DispatcherTimer()
            {
                IsEnabled = false,
                Interval = new TimeSpan(0, 0, 0, 1),
            };

            updateTimer.Tick += updateTimerElapsed;

            if (settings.TargetTimeEnabled)
            {
                // An EndTime already past today moves a day on, e.g. 08:00 at 22:00 becomes 32:00,
                // leaving 10 hours.
                if ((settings.EndTime - Now.TimeOfDay).TotalSeconds < 0)
                {
                    settings.EndTime += new TimeSpan(24, 0, 0);
                }
            }

            // A timer stays at its first value until StartTimer is called.
            if (settings.TimeType == TimeType.Clock)
            {
                StartTimer();
            }
        }

        /// <summary>
        /// Only Now changes; the value is recomputed from LoadTime each time, so late ticks don't
        /// accumulate error.
        /// </summary>
        void updateTimerElapsed(object sender, EventArgs e)
        {
            Now = DateTime.Now;

            SetTextContents();
        }

        private void SetTextContents()
        {
            if (!init)
                return;

            TimeLayerSettings settings = (TimeLayerSettings)Settings;

            switch (settings.TimeType)
            {
                case TimeType.Clock:

                    textBlock.Text = Now.ToString(settings.Format);

                    break;
                case TimeType.Timer:
                    
                    TimeSpan time;

                    if (up)
                    {
                        // E.g. StartTime 0 and EndTime 5 minutes: after 6 minutes the raw 6:00 is
                        // held at 5:00.
                        time = settings.StartTime + (Now - LoadTime);

                        if ((time - settings.EndTime).TotalSeconds > 0)
                        {
                            time = settings.EndTime;
                        }
                    }
                    else if(settings.TargetTimeEnabled)
                    {
                        // Remaining time to EndTime as a time of day, held at zero once passed.
                        time = settings.EndTime - Now.TimeOfDay;

                        if (time.TotalSeconds < 0)
                        {
                            time = TimeSpan.Zero;
                        }
                    }
                    else
                    {
                        // E.g. StartTime 10 minutes and EndTime 2 minutes: after 9 minutes the raw
                        // 1:00 is held at 2:00.
                        time = settings.StartTime - (Now - LoadTime);

                        if ((time - settings.EndTime).TotalSeconds < 0)
                        {
                            time = settings.EndTime;
                        }
                    }

                    // Shortest format that fits: 45 s shows as 45, 5 min 7 s as 5:07, and 1 h 5
                    // min 7 s as 1:05:07.
                    string format = @"%s";

                    if (time.Minutes > 0)
                        format = @"m\:ss";
                    
                    if (time.Hours > 0)
                        format = @"h\:mm\:ss";

                    textBlock.Text = time.ToString(format);

                    break;
            }
        }

        /// <summary>
        /// Restarts elapsed time from this call, enables ticks and writes the text at once.
        /// </summary>
        public void StartTimer()
        {
            ResetTimer();
            updateTimer.IsEnabled = true;
            SetTextContents();
        }

        public void ResetTimer()
        {
            TimeLayerSettings settings = (TimeLayerSettings)Settings;

            LoadTime = DateTime.Now;

            if (settings.TimeType == TimeType.Timer)
            {
                // Shifts the baseline 0.9 s, so a tick about one second later measures about 1.9 s
                // when counting up (shown as 1) or about 0.1 s when counting down.
                LoadTime = up ? LoadTime.AddMilliseconds(-900) : LoadTime.AddMilliseconds(900);
            }

            Now = LoadTime;
        }

        /// <summary>
        /// The copy restarts its own timing from construction.
        /// </summary>
        public override Layer Clone()
        {
            return new DigitalTimeLayer((TimeLayerSettings)this.Settings.Clone());
        }

        /// <summary>
        /// Stops ticks so the timer no longer calls SetTextContents after disposal.
        /// </summary>
        public override void Dispose()
        {
            updateTimer.IsEnabled = false;
            updateTimer.Stop();

            base.Dispose();
        }

    }
}
