using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using System;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Describes header items; they are instantly added, hidden from the add options, have no
    /// background or style defaults, and have no view of their own.
    /// </summary>
    public class HeaderItemController : ServiceItemController
    {
        public override string IconKey => "Image.HeaderServiceItemSmall";
        public override string IconLargeKey => "Image.HeaderServiceItemLarge";

        public override bool AddHidden => true;
        public override bool BackgroundHidden => true;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;
        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Header;

        public override BackgroundSettings? DefaultBackgroundFromSettings() => null;
        public override Style? DefaultStyleFromSettings() => null;

        public override ServiceItem GenerateItem() => new HeaderServiceItem();

        public override Type ItemType() => typeof(HeaderServiceItem);

        protected override ServiceItemDisplayViewModel? generateViewModel(ServiceItem item)
            => null;
    }
}
