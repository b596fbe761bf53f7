/*
 * Serializable record of a Bible entry in a rundown, saved as BibleServiceItem. It keeps the name
 * of the Bible to use and builds a BibleRundownItem.
 */
using DrareRa.Bibles;
using DrareRa.DataStructures.Database.Bibles;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;
using DrareRa.DataStructures.Database;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("BibleServiceItem")]
    public partial class BibleRundownItemDTO : GenericRundownItemDTO<BibleStyle>
    {
        [ObservableProperty]
        private string bibleToUse = "";

        public override string Title
        {
            // The title always mirrors Index, and writes to it are dropped.
            get => Index;
            set { }
        }

        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new BibleRundownItem(this, database, preferences);
    }
}
