/*
 * XML-serialized settings for a video rundown item: trim start and end, volume, looping, media
 * type and picture adjustments. The toolkit generates a change-notifying property for each field,
 * which the rundown item listens to.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList {

    [Serializable]
    [XmlType("VideoServiceItem")]
    public partial class VideoRundownItemDTO : MediaRundownItemDTO<VideoStyle> {
        [ObservableProperty]
        private TimeSpan? _startTime;

        [ObservableProperty]
        private TimeSpan? _endTime;

        [ObservableProperty]
        private int _volume;

        [ObservableProperty]
        private bool _loop;

        [ObservableProperty]
        private MediaTypes _mediaType;

        /// <summary>
        /// ServiceListLoader subtracts 1.0 from this and Contrast for files stamped before 3.1.
        /// </summary>
        [ObservableProperty]
        private float _brightness;

        [ObservableProperty]
        private float _contrast;

        [ObservableProperty]
        private float _saturation;

        /// <summary>
        /// Each call builds a new VideoRundownItem bound to this same DTO instance.
        /// </summary>
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) {
            return new VideoRundownItem(this, database, preferences);
        }
    }
}
