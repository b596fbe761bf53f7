using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Languages;
using DrareRa.Managers.Images;
using DrareRa.Managers.Textures;
using DrareRa.Managers.Videos;
using DrareRa.Managers.Videos.Graphing;
using DrareRa.PluginAPI;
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

        public override bool Equals(object? obj)
        {
            // Accepts VideoStyle or a subclass, and also requires base equality plus matching
            // margins, fill type and rotation.
            return obj is VideoStyle style &&
                   base.Equals(obj) &&
                   EqualityComparer<MarginsPercentage>.Default.Equals(Margins, style.Margins) &&
                   FillType == style.FillType &&
                   Rotation == style.Rotation;
        }

        public override int GetHashCode()
        {
            // Combines the same fields Equals compares, so equal styles hash alike.
            return HashCode.Combine(base.GetHashCode(), Margins, FillType, Rotation);
        }
    }
}
