/*
 * Describes a transition as a basic effect kind plus a direction, each enum with its own type
 * converter; None is 0 in both, so defaults mean no effect and no direction.
 */
using DrareRa.Core;
using System;
using System.ComponentModel;

namespace DrareRa.DataStructures
{
    [TypeConverter(typeof(BasicTransitionTypeConverter))]
    public enum BasicTransitionType
    {
        None,
        Fade,
        Wipe,
        Push,
        Flip,
        Split,
        Cover,
        Uncover,
        Zoom,
        Random,
        Custom
    }
    [TypeConverter(typeof(TransitionDirectionConverter))]
    public enum TransitionDirection
    {
        None,
        Left,
        Right,
        Up,
        Down,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        In,
        Out,
        HorizontalIn,
        HorizontalOut,
        VerticalIn,
        VerticalOut,
        Crossfade,
        Seperate
    }
}
