/*
 * Declares clock face styles, alert content kinds and the clock-or-timer choice; only
 * AlertContentType has no type converter.
 */
using DrareRa.Core;
using DrareRa.DataStructures.Settings;
using System.ComponentModel;

namespace DrareRa.DataStructures.DisplaySettings
{
    [TypeConverter(typeof(ClockFaceTypeConverter))]
    public enum ClockFaceType
    {
        [ResourceEnum("Digital")]
        Digital,
        [ResourceEnum("Analog")]
        Analog
    }

    public enum AlertContentType
    {
        Normal,
        Quick,
        Tweet,
        SMS
    }

    [TypeConverter(typeof(TimeTypeConverter))]
    public enum TimeType
    {
        Clock,
        Timer
    }
}
