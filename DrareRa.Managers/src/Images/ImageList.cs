/*
 * Enums for system image list sizes and for flags that mirror the Win32 image list draw,
 * draw-state and shell icon state constants.
 */
using DrareRa.Libraries;
using DrareRa.Managers.Images;
using NLog;
using System;
using System.Windows;

namespace DrareRa.Managers.Images
{
    public enum SysImageListSize
    {
        LargeIcons,
        SmallIcons,
        ExtraLargeIcons,
        /// <summary>
        /// Jumbo is pinned to 4 rather than following on as 3.
        /// </summary>
        Jumbo = 4
    }

    #region Enums
    /// <summary>
    /// Flags enum: values combine by bitwise OR, and ILD_NORMAL, being zero, means no flag set.
    /// </summary>
    [Flags]
    public enum ImageListDrawItemConstants
    {
        ILD_NORMAL = 0x0,
        ILD_TRANSPARENT = 0x1,
        ILD_BLEND25 = 0x2,
        ILD_SELECTED = 0x4,
        ILD_MASK = 0x00000010,
        ILD_IMAGE = 0x00000020,
        ILD_ROP = 0x00000040,
        ILD_PRESERVEALPHA = 0x00001000,
        ILD_SCALE = 0x00002000,
        ILD_DPISCALE = 0x00004000
    }

    [Flags]
    public enum ImageListDrawStateConstants
    {
        ILS_NORMAL = 0x00000000,
        ILS_GLOW = 0x00000001,
        ILS_SHADOW = 0x00000002,
        ILS_SATURATE = 0x00000004,
        ILS_ALPHA = 0x00000008
    }
    [Flags]
    public enum ShellIconStateConstants
    {
        ShellIconStateNormal = 0x0,
        ShellIconStateLinkOverlay = 0x00008000,
        ShellIconStateSelected = 0x00010000,
        ShellIconStateOpen = 0x00000002,
        ShellIconAddOverlays = 0x00000020
    }
    #endregion // Enums
}
