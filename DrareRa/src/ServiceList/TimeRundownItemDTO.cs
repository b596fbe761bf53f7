/*
 * Serializable time rundown entry with a TimeStyle, saved as TimeServiceItem. It stores start and
 * end values as long numbers, the clock face, the time type and whether a target time is used. It
 * builds a TimeRundownItem.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlType("TimeServiceItem")]
    public partial class TimeRundownItemDTO : GenericRundownItemDTO<TimeStyle>
    {
        /// <summary>
        /// Both tick values default to 0 until set.
        /// </summary>
        [ObservableProperty]
        private long startTimeTicks = 0;

        [ObservableProperty]
        private long endTimeTicks = 0;

        [ObservableProperty]
        private ClockFaceType clockFaceType;

        [ObservableProperty]
        private TimeType timeType;

        [ObservableProperty]
        private bool targetTimeEnabled = false;


        public override RundownItem ToRundownItem(IDatabase database, Preferences preferences) => new TimeRundownItem(this, database, preferences);
    }
}
