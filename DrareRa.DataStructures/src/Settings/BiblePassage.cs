/*
 * Chooses whether a Bible passage name is shown (none, whole or current) and where: before, after
 * or bottom.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(PassageNameConverter))]
    public enum PassageName
    {
        None,
        Whole,
        Current
    }

    [TypeConverter(typeof(PassageNamePositionConverter))]
    public enum PassageNamePosition
    {
        Before,
        After,
        Bottom
    }
}
