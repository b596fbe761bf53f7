/*
 * Holds serializable clock or timer options. Start and end times live in two long tick fields. The
 * Ticks properties expose those fields for XML serialization, while the XmlIgnore TimeSpan
 * properties convert to and from ticks over the same fields. Defaults are a clock, zero times and
 * format h:mm:ss.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures
{
    [Serializable()]
    public class TimeOptions : Options
    {
        private long startTime;
        private long endTime;

        public TimeType TimeType { get; set; }
        public long StartTimeTicks
        {
            get { return startTime; }
            set { startTime = value; }
        }
        public long EndTimeTicks
        {
            get { return endTime; }
            set { endTime = value; }
        }
        [XmlIgnore]
        public TimeSpan StartTime
        {
            get { return new TimeSpan(startTime); }
            set { startTime = value.Ticks; }
        }
        [XmlIgnore]
        public TimeSpan EndTime
        {
            get { return new TimeSpan(endTime); }
            set { endTime = value.Ticks; }
        }
        public string Format { get; set; }

        public TimeOptions()
        {
            TimeType = TimeType.Clock;
            StartTime = TimeSpan.Zero;
            EndTime = TimeSpan.Zero;
            Format = "h:mm:ss";
        }
    }
}
