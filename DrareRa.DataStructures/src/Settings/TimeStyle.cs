using System;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Represents the style for Time Displays
    /// </summary>
    [Serializable]
    public class TimeStyle : TextStyle
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TimeStyle()
        { }

        /// <summary>
        /// Creates a copy of an existing TimeStyle
        /// </summary>
        /// <param name="style">The TimeStyle to copy</param>
        public TimeStyle(TimeStyle style) : base(style)
        { }

        /// <summary>
        /// Without this override, TextStyle.Clone would return a plain TextStyle instead of a
        /// TimeStyle.
        /// </summary>
        public override object Clone()
        {
            return new TimeStyle(this);
        }
    }
}
