/*
 * Describes a clock or timer text layer: clock face, time type, start and end times, a target flag
 * and a format string. EscapeFormat turns free text into a custom time format. Equals adds the
 * time fields to the text-layer checks but ignores the timer fields for a Clock.
 */
using System.Runtime.Serialization;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class TimeLayerSettings : TextLayerSettings
    {
        #region Properties

        [DataMember]
        public ClockFaceType ClockFaceType;

        [DataMember]
        public TimeType TimeType;

        [DataMember]
        public TimeSpan StartTime;

        [DataMember]
        public TimeSpan EndTime;

        [DataMember]
        public bool TargetTimeEnabled;

        [DataMember]
        public String Format;

        #endregion Properties

        public TimeLayerSettings() : base()
        {
            Type = LayerType.Time;
            ClockFaceType = ClockFaceType.Digital;
            TimeType = TimeType.Clock;
            TargetTimeEnabled = false;
            Format = "H:mm:ss";
            StartTime = new TimeSpan();
            EndTime = new TimeSpan();
        }

        /// <summary>
        /// Escapes all format specifiers correctly.
        /// </summary>
        /// <param name="format"></param>
        public void EscapeFormat(string format)
        {
            // Characters other than h, H, m, s, d, f and backslash get a preceding backslash,
            // which makes them literal, unless the previous character is already a backslash. For
            // "H:mm" the colon is escaped, giving H\:mm.
            Format = "";
            var formatControlChars = new[] { 'h', 'H', 'm', 's', 'd', 'f', '\\' };
            char previousChar = ' ';
            foreach (char c in format)
            {
                if (!formatControlChars.Contains(c)) { if (previousChar != '\\') { Format += @"\"; } }
                Format += c;
                previousChar = c;
            }

            // A single-character format would be read as a standard format, so % marks it as
            // custom: "s" becomes "%s".
            if (Format.Length == 1) { Format = "%" + Format; }
        }

        public override LayerSettings Clone()
        {
            return (TimeLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            // Hashing is inherited from TextLayerSettings and skips the time fields, which keeps
            // equal layers hashing alike.
            if (!base.Equals(obj)) { return false; }
            var res = (TimeLayerSettings)obj;
            // Timer layers also compare their start, end, target and format.
            return res.ClockFaceType == ClockFaceType &&
                   res.TimeType == TimeType &&
                   (TimeType == TimeType.Clock ||
                    (res.StartTime == StartTime && res.EndTime == EndTime &&
                     res.TargetTimeEnabled == TargetTimeEnabled && res.Format == Format)) &&
                   res.TextFont.Equals(TextFont);
        }
    }

    public class TimeTypeConverter : ResourceEnumConverter
    {
        public TimeTypeConverter() : base(typeof(TimeType), Enums.ResourceManager)
        {

        }
    }
}
