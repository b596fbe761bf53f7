/*
 * Models a video or media entry in a rundown. It resolves the item's stored index as a path under
 * the preferences' database location, decides whether the item exists, and turns a cue into
 * display settings. RefreshCuelist sets ItemExists before handing off to the base refresh.
 * BuildDisplaySettings may add a video layer just above the background, and in both branches adds
 * a background layer, taken from the item or from the media default. MediaType raises a change
 * notification only when its value differs.
 */
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers;
using DrareRa.Managers.Videos;
using System;
using System.IO;
using DrareRa.DataStructures.Database;
using DrareRa.Core.Utilities;
using NLog;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents video to be played in presentation
    /// </summary>
    public class VideoRundownItem : RundownItemDefaultCue<VideoRundownItemDTO, VideoStyle>
    {
        /// <summary>
        /// Resolved again on each read, so a changed index or database location is reflected at
        /// once.
        /// </summary>
        public string AbsolutePath => FileSystemUtilities.PathFromDatabaseRelative(Data.Index, preferences.DatabaseLocation);

        private int volume;

        /// <summary>
        /// The volume to play audio at
        /// </summary>
        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        private MediaTypes mediaType;
        public MediaTypes MediaType
        {
            get { return mediaType; }
            set
            {
                // Setting the same value returns early, so no change notification is raised.
                if (mediaType == value) return;
                mediaType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read from the media preferences on each access rather than stored with the item.
        /// </summary>
        public override VideoStyle DefaultStyle => preferences.Media.DefaultVideoStyle;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        public VideoRundownItem(VideoRundownItemDTO data, IDatabase database, Preferences preferences) : base(data, database, preferences)
        {

        }

        public override void RefreshCuelist()
        {
            if (MediaType == MediaTypes.VLCCompatible)
            {
                // Only file-based media is checked on disk; the path is resolved against the
                // preferences location, as in AbsolutePath.
                ItemExists = !string.IsNullOrEmpty(Data.Index) && File.Exists(FileSystemUtilities.PathFromDatabaseRelative(Data.Index, preferences.DatabaseLocation));
            }
            else
            {
                // Other media types are assumed to exist without a file check.
                ItemExists = true;
            }

            // ItemExists is assigned first, so the base refresh runs with the value just computed.
            base.RefreshCuelist();
        }

        public override DisplaySettings BuildDisplaySettings(DefaultCue cue)
        {
            DisplaySettings settings = new DisplaySettings()
            {
                Title = Data.Title,
            };

            // With an empty index no path is resolved and only a log line is written; the
            // background layer below is still added.
            if (!string.IsNullOrEmpty(Data.Index))
            {
                string absolutePath = FileSystemUtilities.PathFromDatabaseRelative(Data.Index, preferences.DatabaseLocation);
                // A layer is added for media-compatible types or when the file is recognized as
                // video; otherwise only the background is shown.
                if (MediaType == MediaTypes.MediaCompatible || VideoManager.IsVideo(absolutePath))
                {
                    // Level Background + 1 puts the video directly above the background layer
                    // added later in this method. Playback options come from the item's data,
                    // while volume and media type come from this object's properties.
                    settings.Layers.Add(
                        new VideoLayerSettings(absolutePath)
                        {
                            Level = LayerLevel.Background + 1,
                            VideoDisplayArgs =
                            {
                                Loop = Data.Loop,
                                StartTime = Data.StartTime,
                                EndTime = Data.EndTime,
                                Volume = Volume,
                                Type = MediaType,
                                Brightness = Data.Brightness,
                                Contrast = Data.Contrast,
                            },
                            FillType = AggregatedStyle.FillType.Value,
                            Margin = AggregatedStyle.Margins
                        }

                    );
                }
            }
            else
            {
                logger.Info($"Video item {Data.Index} doesn't exist so not adding a video layer");
            }

            if (Data.Background != null)
            {
                // The item's own background wins over the media default.
                settings.AddBackgroundLayer(Data.Background, preferences.DatabaseLocation);
            }
            else
            {
                settings.AddBackgroundLayer(preferences.Media.DefaultVideoBackground, preferences.DatabaseLocation);
            }

            return settings;
        }
    }
}
