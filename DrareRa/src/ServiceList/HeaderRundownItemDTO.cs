/*
 * Serializable header rundown entry with a plain Style, saved as HeaderServiceItem, that builds a
 * HeaderRundownItem.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("HeaderServiceItem")]
    public class HeaderRundownItemDTO : GenericRundownItemDTO<Style>
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new HeaderRundownItem(this, database, preferences);
    }
}
