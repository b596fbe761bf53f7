/*
 * FW2 passage-name choices, which BibleStyle.ToFW3 maps to the Settings enums by name.
 */
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.FW2
{
    public enum PassageNamePosition
    {
        Bottom,
        Before,
        After
    }

    public enum PassageName
    {
        Current,
        Whole,
        None
    }
}
