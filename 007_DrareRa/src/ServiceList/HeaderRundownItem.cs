using CommunityToolkit.Mvvm.ComponentModel;

using DrareRa.Core.Exceptions;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.ServiceList;

using NLog;

using System.Net.Http;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// WIP
    /// </summary>
    public class HeaderRundownItem : RundownItemDefaultCue<HeaderRundownItemDTO, Style>
    {
        /// <summary>
        /// Takes no extra state; all behaviour comes from the default-cue base.
        /// </summary>
        public HeaderRundownItem(HeaderRundownItemDTO data, DataStructures.Database.IDatabase database, Preferences preferences)
            : base(data, database, preferences)
        {
        }
    }
}
