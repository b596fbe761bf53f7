/*
 * Renders a video stream item. When Data.Index holds a non-empty value, a stream layer for it is
 * placed one level above the background. Otherwise only the title and the background are produced.
 */
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using System;
using DrareRa.DataStructures.Database;
using DrareRa.Managers.Images;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents video to be played in presentation
    /// </summary>
    public class VideoStreamRundownItem : RundownItemDefaultCue<VideoStreamRundownItemDTO, StreamStyle>
    {
        public VideoStreamRundownItem(VideoStreamRundownItemDTO data, IDatabase database, Preferences preferences) : base(data, database, preferences)
        {

        }

        public override DisplaySettings BuildDisplaySettings(DefaultCue cue)
        {
            DisplaySettings settings = new DisplaySettings()
            {
                Title = Data.Title,
            };

            // Null or empty Index skips the stream layer entirely.
            if (!string.IsNullOrEmpty(Data.Index))
            {
                settings.Layers.Add(
                    new VideoStreamLayerSettings(Data.Index)
                    {
                        Level = LayerLevel.Background + 1,
                        FillType = Data.Style == null ? ImageFillType.Stretch : Data.Style.FillType.Value
                    }
                );
            }

            // The item's own background wins over the default stream background.
            settings.AddBackgroundLayer(Data.Background ?? preferences.Media.DefaultStreamBackground, preferences.DatabaseLocation);

            return settings;
        }
    }
}
