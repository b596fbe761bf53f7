/*
 * Settings-side enums for the basher mode and the fields a song search can match; their members
 * carry no ResourceEnum labels.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(BasherModesConverter))]
    public enum BasherModes
    {
        Bible,
        Slide,
        Alert,
        StageAlert
    }

    [TypeConverter(typeof(SongSearchOptionsConverter))]
    public enum SongSearchOptions
    {
        Titles,
        Lyrics,
        Authors,
        Themes,
        Songbooks
    }
}
