/*
 * Serializable image rundown entry with an ImageStyle, saved as ImageServiceItem, that builds an
 * ImageRundownItem.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("ImageServiceItem")]
    public class ImageRundownItemDTO : MediaRundownItemDTO<ImageStyle>
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new ImageRundownItem(this, database, preferences);
    }
}
