/*
 * Describes a video layer that is serializable as a data contract. The constructor resolves a
 * shortcut path to its target before wrapping it in VideoDisplayArgs. Clone and Equals both cover
 * the nested display arguments and fill type. BuildVideoKey pairs the video location with a
 * purpose derived from the display and layer level, giving a tuple key.
 */
using System.Runtime.Serialization;
using DrareRa.Core.Utilities;
using DrareRa.Managers.Images;
using DrareRa.Managers.Videos;

namespace DrareRa.DataStructures.DisplaySettings;

[DataContract]
[KnownType(typeof(LayerSettings))]
public class VideoLayerSettings: LayerSettings
{
    [DataMember] public VideoDisplayArgs VideoDisplayArgs { get; set; }
    [DataMember] public ImageFillType FillType { get; set; }

    public VideoLayerSettings(string videoLocation)
    {
        if (FileSystemUtilities.PathIsShortcut(videoLocation))
        {
            videoLocation = FileSystemUtilities.GetPathFromShortcut(videoLocation);
        }
        VideoDisplayArgs = new VideoDisplayArgs(videoLocation);
        Type = LayerType.Video;
    }

    public static VideoLayerSettings BuildBackgroundVideo(string filename) =>
        new ( filename)
        {
            Level = LayerLevel.Background,
            VideoDisplayArgs = { Loop = true }
        };

    public override LayerSettings Clone()
    {
        VideoLayerSettings clone = (VideoLayerSettings)MemberwiseClone();
        // MemberwiseClone would share the same VideoDisplayArgs instance, so it is replaced with
        // its own copy to keep edits to the clone away from the original.
        clone.VideoDisplayArgs=VideoDisplayArgs.Clone();
        return clone;
    }

    public override bool Equals(object? obj)
    {
        if (!baseEquals(obj))
        {
            return false;
        }
        VideoLayerSettings that = (VideoLayerSettings)obj;
        return that.VideoDisplayArgs.Equals(VideoDisplayArgs) &&
               that.FillType==FillType;
    }

    /// <summary>
    /// Passes thumbnail as false, so this overload never yields Thumbnail. For example, a
    /// foreground layer on a Live display gives Presentation.
    /// </summary>
    public (string VideoLocation, VideoManager.VideoPurpose Purpose) BuildVideoKey(DisplayTypes displayType) =>
        BuildVideoKey(VideoDisplayArgs.VideoLocation, displayType, Level, false);

    /// <summary>
    /// Purpose is picked by precedence: thumbnail wins over everything, then a background layer,
    /// then the display type; a Preview display with a foreground layer gives Preview, Live and
    /// Presentation share Presentation, and any other display gives None.
    /// </summary>
    public static (string VideoLocation, VideoManager.VideoPurpose Purpose) BuildVideoKey(string location, DisplayTypes displayType, LayerLevel level, bool thumbnail) =>
        new( location, thumbnail ? VideoManager.VideoPurpose.Thumbnail :
            level == LayerLevel.Background? VideoManager.VideoPurpose.Background:
            displayType == DisplayTypes.Preview ? VideoManager.VideoPurpose.Preview :
            (displayType == DisplayTypes.Presentation || displayType == DisplayTypes.Live) ? VideoManager.VideoPurpose.Presentation : VideoManager.VideoPurpose.None);
}
