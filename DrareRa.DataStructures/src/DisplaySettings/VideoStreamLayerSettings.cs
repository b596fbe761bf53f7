/*
 * Describes a video stream layer, identified by a URI and a fill type, that defaults to
 * stretching.
 */
using System.Runtime.Serialization;
using DrareRa.Managers.Images;

namespace DrareRa.DataStructures.DisplaySettings;

[DataContract]
[KnownType(typeof(LayerSettings))]
public class VideoStreamLayerSettings: LayerSettings
{
    [DataMember] public string Uri { get; set; } = null!;

    [DataMember] public ImageFillType FillType { get; set; }

    public VideoStreamLayerSettings(string uri)
    {
        Type = LayerType.VideoStream;
        Uri = uri;
        FillType = ImageFillType.StretchToFill;
    }

    public override LayerSettings Clone()
    {
        return (VideoStreamLayerSettings)MemberwiseClone();
    }

    public override bool Equals(object? obj)
    {
        // Requires the exact runtime type, so a subclass instance never equals this one.
        if (obj is null || obj.GetType() != GetType() )
        {
            return false;
        }
        VideoStreamLayerSettings that = (VideoStreamLayerSettings)obj;
        return that.Type == Type &&
               that.Uri == Uri &&
               that.FillType == FillType;
    }

    /// <summary>
    /// Hashes the same three fields that Equals compares, so equal objects share a hash.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(Type, Uri, FillType);
}
