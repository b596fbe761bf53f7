/*
 * Video preview levels from presentation only to full; each SerializationValue number equals the
 * member's own enum value, 0 to 2, so reordering members breaks that match.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(VideoPreviewLevelsConverter))]
    public enum VideoPreviewLevels
    {
        [ResourceEnum("PresentationOnly")]
        [Attributes.SerializationValue("PresentationOnly", 0)]
        PresentationOnly,
        [ResourceEnum("PresentationLiveOnly")]
        [Attributes.SerializationValue("PresentationLiveOnly", 1)]
        PresentationLiveOnly,
        [ResourceEnum("Full")]
        [Attributes.SerializationValue("Full", 2)]
        Full
    }
}
