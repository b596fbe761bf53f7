/*
 * Media style for video that clones through its copy constructor and defines its own equality and
 * hashing.
 */
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Languages;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    [Serializable]
    public class VideoStyle : MediaStyle
    {
        public VideoStyle()
        {
        }

        public VideoStyle(VideoStyle style) : base(style)
        {
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone stays a VideoStyle.
        /// </summary>
        public override object Clone()
        {
            return new VideoStyle(this);
        }

        /// <summary>
        /// Equal only to another VideoStyle that also passes base.Equals and matches on Margins,
        /// FillType and Rotation.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return obj is VideoStyle style &&
                   base.Equals(obj) &&
                   EqualityComparer<MarginsPercentage>.Default.Equals(Margins, style.Margins) &&
                   FillType == style.FillType &&
                   Rotation == style.Rotation;
        }

        public override int GetHashCode()
        {
            // The base hash is combined with the same three fields used in Equals, so equal
            // instances hash alike.
            return HashCode.Combine(base.GetHashCode(), Margins, FillType, Rotation);
        }
    }
}
