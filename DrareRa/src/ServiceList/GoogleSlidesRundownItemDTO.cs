/*
 * Serializable Google Slides rundown entry with a plain Style, saved as GoogleSlidesServiceItem.
 * It builds a GoogleSlidesRundownItem, taking the GoogleSlidesManager from the application's
 * Ninject container at that moment.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using Ninject;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("GoogleSlidesServiceItem")]
    public class GoogleSlidesRundownItemDTO : GenericRundownItemDTO<Style>
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new GoogleSlidesRundownItem(this, database, preferences, DrareRaApp.IocContainer.Get<DrareRa.Managers.GoogleSlides.GoogleSlidesManager>());
    }
}
