using CommunityToolkit.Mvvm.ComponentModel;

using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.ServiceList;

using NLog;

using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// A heading that divides the service list; it shows nothing on screen.
    /// </summary>
    [Serializable]
    public class HeaderServiceItem : ServiceItem
    {
        /// <summary>
        /// Takes no extra state; a header is a single sub-item, like the other one-slide items.
        /// </summary>
        public HeaderServiceItem(string name, string index)
            : base(name, index)
        {
        }

        public HeaderServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Header)), "") { }

        public override void Reload() { }

        // Nothing to look up, so a header always exists.
        protected override bool checkItemExists() => true;

        public override DisplaySettings BuildDisplaySettings(object subItem) => new DisplaySettings() { Title = Title };

        public override object SelectNextSubItem(object currentSubItem, bool wrapSelection) => Index;

        public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection) => Index;

        public override object SelectFirstSubItem() => Index;

        public override object SelectLastSubItem() => Index;

        public override bool IsLastItem(object subItem) => true;

        public override bool IsFirstItem(object subItem) => true;
    }
}
