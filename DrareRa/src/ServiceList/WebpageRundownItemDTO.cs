/*
 * XML-serialized data for a webpage rundown item, using the base Style type.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList {

    [Serializable]
    [XmlType("WebpageServiceItem")]
    public class WebpageRundownItemDTO : GenericRundownItemDTO<DataStructures.Settings.Style> {
        /// <summary>
        /// Each call creates a new WebpageRundownItem that wraps this DTO.
        /// </summary>
        public override RundownItem ToRundownItem(DataStructures.Database.IDatabase database, DataStructures.Settings.Preferences preferences) {
            return new WebpageRundownItem(this, database, preferences);
        }
    }
}
