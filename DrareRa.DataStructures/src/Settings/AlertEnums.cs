/*
 * Alert colour schemes and alert layouts with their converters; Transparent, the last colour, and
 * every AlertTypes member have no ResourceEnum label.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(AlertColoursConverter))]
    public enum AlertColours
    {
        [ResourceEnum("Blue Bulletin")]
        BlueBulletin,
        [ResourceEnum("Morning Sunrise")]
        MorningSunrise,
        [ResourceEnum("Black Tie")]
        BlackTie,
        [ResourceEnum("Red Letter")]
        RedLetter,
        Transparent
    }

    [TypeConverter(typeof(AlertTypesConverter))]
    public enum AlertTypes
    {
        NewsTicker,
        Banner,
        Toaster,
        Flag,
    }
}
