/*
 * Holds enums that mirror ones in Settings, DisplaySettings and Database; none has a type
 * converter, and only TransitionType has ResourceEnum labels. AlertTypes, TimeType, PassageName
 * and PassageNamePosition match their Settings counterparts member for member, and ImageSetOrder
 * matches SlideSetOrder, so those convert by cast.
 */
using DrareRa.Core;

namespace DrareRa.DataStructures.FW2
{
    /// <summary>
    /// These enums share names with those in DrareRa.DataStructures.Settings but differ in members
    /// and numeric values. This BasherModes has Note and Default where that one has Slide, so they
    /// do not convert by casting.
    /// </summary>
    public enum BasherModes
    {
        Bible,
        Note,
        Alert,
        StageAlert,
        Default
    }
    public enum AlertTypes
    {
        NewsTicker,
        Banner,
        Toaster,
        Flag,
    }

    public enum BackgroundType
    {
        Solid,
        Gradient,
        Image,
        Video
    }

    /// <summary>
    /// Without Solid, Linear is 0 and Radial 1, one lower than in DisplaySettings.GradientType.
    /// </summary>
    public enum GradientType
    {
        Linear,
        Radial
    }


    public enum ImageSetOrder
    {
        Alphabetical,
        LastCreated,
        LastModified
    }
    public enum ImageFillType
    {
        ScaleToFit,
        CropToFill,
        StretchToFill,
        Center
    }


    /// <summary>
    /// Has no Custom member, unlike Settings.LicenceType; None and CCLI are 0 and 1 in both.
    /// </summary>
    public enum LicenceType { 
        None,
        CCLI
    }

    public enum TimeType
    {
        Clock,
        Timer
    }


    public enum PassageName
    {
        None,
        Whole,
        Current
    }
    public enum PassageNamePosition
    {
        Before,
        After,
        Bottom
    }

    /// <summary>
    /// The first member is named BlueBuletin, not BlueBulletin as in Settings.AlertColours, so
    /// conversion by name does not pair them. Values 0 to 3 line up, and there is no Transparent.
    /// </summary>
    public enum AlertColours
    {
        BlueBuletin,
        MorningSunrise,
        BlackTie,
        RedLetter,
    }


    #region Transitions
    /// <summary>
    /// Members and order match Settings.TransitionType, so values convert by cast, but the labels
    /// here are spaced words such as "Zoom In" where that enum uses "ZoomIn".
    /// </summary>
    public enum TransitionType
    {
        [ResourceEnum("None")]
        None,
        [ResourceEnum("Fade")]
        Fade,
        [ResourceEnum("Zoom In")]
        ZoomIn,
        [ResourceEnum("Zoom Out")]
        ZoomOut,
        [ResourceEnum("Fly Left")]
        FlyLeft,
        [ResourceEnum("Fly Right")]
        FlyRight,
        [ResourceEnum("Fly Down")]
        FlyDown,
        [ResourceEnum("Fly Up")]
        FlyUp,
        [ResourceEnum("Flip Left")]
        FlipLeft,
        [ResourceEnum("Flip Right")]
        FlipRight,
        [ResourceEnum("Flip Down")]
        FlipDown,
        [ResourceEnum("Flip Up")]
        FlipUp,
        [ResourceEnum("Wipe Left")]
        WipeLeft,
        [ResourceEnum("Wipe Right")]
        WipeRight,
        [ResourceEnum("Wipe Down")]
        WipeDown,
        [ResourceEnum("Wipe Up")]
        WipeUp,
        [ResourceEnum("Wipe Down Left")]
        WipeDownLeft,
        [ResourceEnum("Wipe Down Right")]
        WipeDownRight,
        [ResourceEnum("Wipe Up Left")]
        WipeUpLeft,
        [ResourceEnum("Wipe Up Right")]
        WipeUpRight,
        [ResourceEnum("Split Horiz Out")]
        SplitHorizOut,
        [ResourceEnum("Split Horiz In")]
        SplitHorizIn,
        [ResourceEnum("Split Vert Out")]
        SplitVertOut,
        [ResourceEnum("Split Vert In")]
        SplitVertIn,
        [ResourceEnum("Fly Down Right")]
        FlyDownRight,
        [ResourceEnum("Fly Down Left")]
        FlyDownLeft,
        [ResourceEnum("Fly Up Right")]
        FlyUpRight,
        [ResourceEnum("Fly Up Left")]
        FlyUpLeft,
    }
    #endregion
}
