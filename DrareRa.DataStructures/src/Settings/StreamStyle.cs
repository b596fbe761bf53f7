/*
 * Media style for streams that adds nothing to MediaStyle; Clone uses the copy constructor so the
 * result stays a StreamStyle.
 */
using DrareRa.Core.Utilities;
using System;

namespace DrareRa.DataStructures.Settings
{
    [Serializable]
    public class StreamStyle : MediaStyle
    {
        public StreamStyle()
        {
        }

        public StreamStyle(StreamStyle style) : base(style)
        {
        }

        public override object Clone()
        {
            return new StreamStyle(this);
        }
    }
}
