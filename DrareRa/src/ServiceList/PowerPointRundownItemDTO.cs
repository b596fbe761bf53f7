/*
 * Serializable PowerPoint rundown entry with a plain Style, saved as PowerPointServiceItem. It
 * builds a PowerPointRundownItem, taking the IPowerpointController from the application's Ninject
 * container at that moment.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries.PowerPoint;
using Ninject;
using System;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("PowerPointServiceItem")]
    public class PowerPointRundownItemDTO : GenericRundownItemDTO<Style>
    {
        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new PowerPointRundownItem(this, database, preferences, DrareRaApp.IocContainer.Get<IPowerpointController>());
    }
}
