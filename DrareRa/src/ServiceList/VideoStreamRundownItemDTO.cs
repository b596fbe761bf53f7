/*
 * XML-serialized data for a video stream rundown item, styled with StreamStyle.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList {

    [Serializable]
    [XmlType("VideoStreamServiceItem")]
    public class VideoStreamRundownItemDTO : GenericRundownItemDTO<DataStructures.Settings.StreamStyle> {
        /// <summary>
        /// Each call creates a new VideoStreamRundownItem that wraps this DTO.
        /// </summary>
        public override RundownItem ToRundownItem(DataStructures.Database.IDatabase database, DataStructures.Settings.Preferences preferences) {
            return new VideoStreamRundownItem(this, database, preferences);
        }
    }
}
