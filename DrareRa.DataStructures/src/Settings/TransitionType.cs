/*
 * Lists transition effects for settings, each with a ResourceEnum label equal to its member name,
 * unlike the spaced labels of FW2.TransitionType.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(TransitionTypeConverter))]
    public enum TransitionType
    {
        /// <summary>
        /// None is 0, so a default TransitionType means no transition.
        /// </summary>
        [ResourceEnum("None")]
        None,
        [ResourceEnum("Fade")]
        Fade,
        [ResourceEnum("ZoomIn")]
        ZoomIn,
        [ResourceEnum("ZoomOut")]
        ZoomOut,
        [ResourceEnum("FlyLeft")]
        FlyLeft,
        [ResourceEnum("FlyRight")]
        FlyRight,
        [ResourceEnum("FlyDown")]
        FlyDown,
        [ResourceEnum("FlyUp")]
        FlyUp,
        [ResourceEnum("FlipLeft")]
        FlipLeft,
        [ResourceEnum("FlipRight")]
        FlipRight,
        [ResourceEnum("FlipDown")]
        FlipDown,
        [ResourceEnum("FlipUp")]
        FlipUp,
        [ResourceEnum("WipeLeft")]
        WipeLeft,
        [ResourceEnum("WipeRight")]
        WipeRight,
        [ResourceEnum("WipeDown")]
        WipeDown,
        [ResourceEnum("WipeUp")]
        WipeUp,
        [ResourceEnum("WipeDownLeft")]
        WipeDownLeft,
        [ResourceEnum("WipeDownRight")]
        WipeDownRight,
        [ResourceEnum("WipeUpLeft")]
        WipeUpLeft,
        [ResourceEnum("WipeUpRight")]
        WipeUpRight,
        [ResourceEnum("SplitHorizOut")]
        SplitHorizOut,
        [ResourceEnum("SplitHorizIn")]
        SplitHorizIn,
        [ResourceEnum("SplitVertOut")]
        SplitVertOut,
        [ResourceEnum("SplitVertIn")]
        SplitVertIn,
        /// <summary>
        /// The diagonal flies come after the splits as values 24 to 27, ordered DownRight before
        /// DownLeft, the reverse of the wipes. Inserting a member earlier shifts these values and
        /// breaks the cast match with FW2.TransitionType.
        /// </summary>
        [ResourceEnum("FlyDownRight")]
        FlyDownRight,
        [ResourceEnum("FlyDownLeft")]
        FlyDownLeft,
        [ResourceEnum("FlyUpRight")]
        FlyUpRight,
        [ResourceEnum("FlyUpLeft")]
        FlyUpLeft
    }
}
