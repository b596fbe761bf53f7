/*
 * Names the selectable video players; VideoPlayersConverter handles their type conversion.
 */
using System.ComponentModel;

namespace DrareRa.Managers.Videos
{
    [TypeConverter(typeof(VideoPlayersConverter))]
    public enum VideoPlayers
    {
        Auto,
        EVR,
        VMR9,
        VLC,
        NativeWPF,
    }
}
