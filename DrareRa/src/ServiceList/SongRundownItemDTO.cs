/*
 * Serializable song rundown entry with a SongStyle, saved as SongServiceItem, that builds a
 * SongRundownItem.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("SongServiceItem")]
    public class SongRundownItemDTO : GenericRundownItemDTO<SongStyle>
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new SongRundownItem(this, database, preferences);
    }
}
