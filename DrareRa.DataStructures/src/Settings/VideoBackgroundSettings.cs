/*
 * Video background made of a database-relative path, a fill type and a mute flag, with equality
 * and hashing over those fields. GetLayerSettings resolves the path against the database location
 * and checks that it is a video. It then builds a looping VideoLayerSettings, or returns null when
 * the file cannot be used.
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
public class VideoBackgroundSettings : BackgroundSettings
{
    /// <summary>
    /// This logger is static, so one instance is shared by every VideoBackgroundSettings.
    /// </summary>
    private static Logger logger = LogManager.GetCurrentClassLogger();
    public string VideoPath { get; set; } = "";
    public ImageFillType FillType { get; set; } = ImageFillType.ScaleToFit;
    public bool Mute { get; set; } = true;

    public VideoBackgroundSettings()
    {
    }

    protected bool Equals(VideoBackgroundSettings other)
    {
        return string.Equals(VideoPath, other.VideoPath) && Mute.Equals(other.Mute) && FillType == other.FillType;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((VideoBackgroundSettings)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = 0;
            // The hash starts at 0, so this first step reduces to the path's hash, or 1 when the
            // path is null.
            hashCode = (hashCode * 397) ^ (VideoPath != null ? VideoPath.GetHashCode() : 1);
            hashCode = (hashCode * 397) ^ (Mute ? 50 : 1);
            hashCode = (hashCode * 397) ^ (int)FillType;
            return hashCode;
        }
    }

    public override LayerSettings GetLayerSettings(string databaseLocation)
    {
        var videoFullPath = FileSystemUtilities.PathFromDatabaseRelative(VideoPath, databaseLocation);
        // An empty resolved path, or one that VideoManager does not accept as a video, is logged
        // and gives null. Callers must handle a missing layer.
        if (string.IsNullOrEmpty(videoFullPath) || !VideoManager.IsVideo(videoFullPath, true))
        {
            logger.Info($"Video background is not a video {VideoPath}");
            return null;
        }

        // The video always loops, and Mute maps to volume 0, otherwise 1.
        return new VideoLayerSettings(videoFullPath)
        {
            VideoDisplayArgs =
            {
                Loop = true,
                Volume = Mute ? 0 : 1,
            },
            FillType = FillType
        };
    }
}
