/*
 * Serializable slides rundown entry with a SlideStyle, saved as SlidesServiceItem, that builds a
 * SlidesRundownItem.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("SlidesServiceItem")]
    public class SlidesRundownItemDTO : GenericRundownItemDTO<SlideStyle> 
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new SlidesRundownItem(this, database, preferences);
    }
}
