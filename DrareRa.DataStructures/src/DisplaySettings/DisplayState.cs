/*
 * Enumerates what a display shows and how it is drawn; DisplayTypes uses power-of-two flags, so
 * Preview | Live is 3.
 */
using System;

namespace DrareRa.DataStructures.DisplaySettings
{
    public enum DisplayState
    {
        Black,
        Logo,
        Background,
        Content
    }

    public enum DisplayStateVisual
    {
        None,
        Normal,
        Overlay
    }

    [Flags]
    public enum DisplayTypes
    {
        None = 0,
        Preview = 1,
        Live = 2,
        Presentation = 4
    }
}
