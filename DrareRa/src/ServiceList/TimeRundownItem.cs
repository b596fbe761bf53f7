/*
 * Holds the settings for a clock or timer item shown through a single default cue, with each
 * setting in a property that notifies on change. The tick properties are the stored form:
 * StartTime and EndTime only convert to and from ticks, and are XmlIgnore'd so XML serialisation
 * keeps only the ticks. RefreshCuelist resets every setting to a fixed default and marks the item
 * as existing. BuildDisplaySettings copies the current values into one time layer, uses the
 * default time style from preferences for the font, sizing, margins and wrapping, and then adds a
 * background.
 */
using System;
using System.Xml.Serialization;
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.Database;
using DrareRa.Core.Utilities;

namespace DrareRa.ServiceList
{
    [Serializable]
    public class TimeRundownItem : RundownItemDefaultCue<TimeRundownItemDTO, TimeStyle>
    {
        /// <summary>
        /// The setter also raises StartTime, so bindings to the TimeSpan wrapper refresh when only
        /// the ticks change.
        /// </summary>
        private long startTimeTicks;
        public long StartTimeTicks
        {
            get { return startTimeTicks; }
            set
            {
                if (startTimeTicks == value) return;
                startTimeTicks = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(StartTime));
            }
        }

        /// <summary>
        /// Like StartTimeTicks, it raises EndTime as well.
        /// </summary>
        private long endTimeTicks;
        public long EndTimeTicks
        {
            get { return endTimeTicks; }
            set
            {
                if (endTimeTicks == value) return;
                endTimeTicks = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(EndTime));
            }
        }

        [XmlIgnore]
        public TimeSpan StartTime
        {
            get
            {
                return new TimeSpan(StartTimeTicks);
            }
            set
            {
                // TimeSpan ticks are 100 ns. Example: one minute becomes 600,000,000 ticks.
                StartTimeTicks = value.Ticks;
            }
        }

        [XmlIgnore]
        public TimeSpan EndTime
        {
            get
            {
                return new TimeSpan(EndTimeTicks);
            }
            set
            {
                EndTimeTicks = value.Ticks;
            }
        }

        private ClockFaceType clockFaceType;
        public ClockFaceType ClockFaceType
        {
            get { return clockFaceType; }
            set
            {
                if (clockFaceType == value) return;
                clockFaceType = value;
                OnPropertyChanged();
            }
        }

        private TimeType timeType;
        public TimeType TimeType
        {
            get { return timeType; }
            set
            {
                if (timeType == value) return;
                timeType = value;
                OnPropertyChanged();
            }
        }

        public TimeRundownItem(TimeRundownItemDTO data, IDatabase database, Preferences preferences) : base(data, database, preferences)
        {
        }

        private bool targetTimeEnabled;
        public bool TargetTimeEnabled
        {
            get { return targetTimeEnabled; }
            set
            {
                if (targetTimeEnabled == value) return;
                targetTimeEnabled = value;
                OnPropertyChanged();
            }
        }

        public override void RefreshCuelist()
        {
            // Overwrites any values set earlier with a digital clock, counting from start, a start
            // of one minute, an end of zero and target time off. Each changed value raises its
            // notification.
            ClockFaceType = ClockFaceType.Digital;
            TimeType = TimeType.TimeFromStart;
            StartTime = TimeSpan.FromMinutes(1);
            EndTime = TimeSpan.Zero;
            TargetTimeEnabled = false;
            ItemExists = true;
        }

        public override DisplaySettings BuildDisplaySettings(DefaultCue cue)
        {
            TimeStyle timeLayerSettings = preferences.DefaultTimeStyle;

            DisplaySettings settings = new DisplaySettings()
            {
                Title = Data.Title,
                Layers =
                {
                    new TimeLayerSettings
                    {
                        // One level above the background, so the clock draws over the background
                        // layer added below.
                        Level = LayerLevel.Background + 1,
                        ClockFaceType = ClockFaceType,
                        TimeType = TimeType,
                        TargetTimeEnabled = TargetTimeEnabled,
                        StartTime = StartTime,
                        EndTime = EndTime,
                        TextFont = timeLayerSettings,
                        AutoSize = timeLayerSettings.AutoSize.Value,
                        Margin = timeLayerSettings.Margins,
                        Wrap = timeLayerSettings.Wrap.Value,
                    }
                }
            };

            // The item's own background wins over the default time background.
            settings.AddBackgroundLayer(Data.Background ?? preferences.DefaultTimeBackground, preferences.DatabaseLocation);

            return settings;
        }
    }
}
