/*
 * Stream background made of a path, a fill type and a mute flag. Equality and hashing both use
 * those three fields, and the settings are turned into a VideoStreamLayerSettings for display.
 */
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;
using NLog;
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings;

[Serializable]
public class StreamBackgroundSettings : BackgroundSettings
{
    public string StreamPath { get; set; } = "";
    public ImageFillType FillType { get; set; } = ImageFillType.ScaleToFit;
    public bool Mute { get; set; } = true;

    public StreamBackgroundSettings()
    {
    }

    protected bool Equals(StreamBackgroundSettings other)
    {
        return string.Equals(StreamPath, other.StreamPath) && FillType == other.FillType && Mute.Equals(other.Mute);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((StreamBackgroundSettings)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = 0;
            // The hash starts at 0, so this first step reduces to the path's hash, or 1 when the
            // path is null.
            hashCode = (hashCode * 397) ^ (StreamPath != null ? StreamPath.GetHashCode() : 1);
            hashCode = (hashCode * 397) ^ (int)FillType;
            hashCode = (hashCode * 397) ^ (Mute ? 47 : 1);
            return hashCode;
        }
    }

    /// <summary>
    /// The path is passed through as is, and databaseLocation and Mute are not used in building the
    /// layer.
    /// </summary>
    public override LayerSettings GetLayerSettings(string databaseLocation)
    {
        return new VideoStreamLayerSettings(StreamPath)
        {
            FillType = FillType,
        };
    }
}
