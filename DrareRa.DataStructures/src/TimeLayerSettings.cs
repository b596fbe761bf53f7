/*
 * Describes a data-contract text layer that shows either a clock or a timer, with start and end
 * times and a display format. The constructor sets up a clock with format h:mm:ss and zero times.
 * EscapeFormat rebuilds Format from caller text, and Equals layers the time fields on top of
 * baseEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace DrareRa.DataStructures
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class TimeLayerSettings : TextLayerSettings
    {
        [DataMember]
        public TimeType TimeType;
        [DataMember]
        public TimeSpan StartTime;
        [DataMember]
        public TimeSpan EndTime;
        [DataMember]
        public string Format;

        public TimeLayerSettings()
        {
            Type = LayerType.Time;
            TimeType = TimeType.Clock;
            Format = "h:mm:ss";
            StartTime = TimeSpan.Zero;
            EndTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Format is cleared first, so its old value is discarded. A character outside the set gets
        /// a backslash in front unless the previous input character was a backslash. For example,
        /// h:mm becomes h\:mm, and a\b becomes \a\b.
        /// </summary>
        public void EscapeFormat(string format)
        {
            Format = "";
            char[] exceptChars = new char[] { 'h', 'm', 's', 'd', 'f', '\\' };

            char lastLetter = ' ';
            foreach (char letter in format)
            {
                if (!exceptChars.Contains(letter))
                {
                    if (lastLetter != '\\')
                    {
                        Format += '\\';
                    }
                }
                Format += letter;
                lastLetter = letter;
            }
        }

        #region Helper Functions

        public override LayerSettings Clone()
        {
            // MemberwiseClone makes a shallow copy, so the Format string is shared with the copy
            // and the TimeSpan values are copied.
            TimeLayerSettings c = (TimeLayerSettings)MemberwiseClone();
            return c;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj))
            {
                return false;
            }

            TimeLayerSettings settings = (TimeLayerSettings)obj;
            if (settings.TimeType != TimeType)
            {
                return false;
            }
            // A clock compares only the font, so differing StartTime, EndTime or Format values are
            // ignored; a timer compares all of them.
            if (TimeType == TimeType.Clock)
            {
                if (!settings.TextFont.Equals(TextFont))
                {
                    return false;
                }
            }
            else
            {
                if (!settings.TextFont.Equals(TextFont) || settings.StartTime != StartTime
                    || settings.EndTime != EndTime || settings.Format != Format)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
