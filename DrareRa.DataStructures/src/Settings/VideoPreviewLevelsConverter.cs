/*
 * Localised string converter for VideoPreviewLevels, with a static mapping from a preview level to
 * a set of DisplayTypes flags.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Languages;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Converter that converts between strings and VideoPreviewLevels
    /// </summary>
    public class VideoPreviewLevelsConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Constructor - defines the ResourceManager
        /// </summary>
        public VideoPreviewLevelsConverter() : base(typeof(VideoPreviewLevels), Enums.ResourceManager)
        { }

        /// <summary>
        /// Converts a VideoPreviewLevels to a DisplayTypes
        /// </summary>
        public static DisplayTypes ConvertToDisplayType(VideoPreviewLevels previewLevel)
        {
            DisplayTypes dt = DisplayTypes.None;
            // Each level listed below drops one flag from the level before it, e.g.
            // PresentationLiveOnly gives Live | Presentation. Any value not listed here keeps
            // DisplayTypes.None.
            switch (previewLevel)
            {
                case VideoPreviewLevels.Full:
                    dt = DisplayTypes.Preview | DisplayTypes.Live | DisplayTypes.Presentation;
                    break;
                case VideoPreviewLevels.PresentationLiveOnly:
                    dt = DisplayTypes.Live | DisplayTypes.Presentation;
                    break;
                case VideoPreviewLevels.PresentationOnly:
                    dt = DisplayTypes.Presentation;
                    break;
            }

            return dt;
        }
    }
}
