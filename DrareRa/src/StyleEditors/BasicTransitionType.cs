/*
 * Lists the transition choices offered by TransitionEditor, each tagged with two strings through
 * StringValue. The editor shows these strings in its list and parses a selection back to the enum,
 * and it depends on this declaration order, with None first and Random last.
 */
using System;
using DrareRa.DataStructures;

namespace DrareRa.StyleEditors
{
    /// <summary>
    /// Different transition types available in the Transition Controller
    /// </summary>
    public enum BasicTransitionType
    {
        [StringValue("None", "BasicTransitionType_None")] None,
        [StringValue("Fade", "BasicTransitionType_Fade")] Fade,
        [StringValue("Wipe", "BasicTransitionType_Wipe")] Wipe,
        [StringValue("Push", "BasicTransitionType_Push")] Push,
        [StringValue("Flip", "BasicTransitionType_Flip")] Flip,
        [StringValue("Split", "BasicTransitionType_Split")] Split,
        [StringValue("Cover", "BasicTransitionType_Cover")] Cover,
        [StringValue("Uncover", "BasicTransitionType_Uncover")] Uncover,
        [StringValue("Zoom", "BasicTransitionType_Zoom")] Zoom,
        /// <summary>
        /// Must stay last: the random pick in TransitionEditor draws indices 1 to Length - 2, which
        /// skips None and this entry.
        /// </summary>
        [StringValue("Random", "BasicTransitionType_Random")] Random,
    };
};
