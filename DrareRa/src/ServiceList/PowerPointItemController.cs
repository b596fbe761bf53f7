/*
 * Every member returns a constant or a new object, so the controller keeps no state. The base
 * GenerateViewModel checks the item's exact type before it calls the override below.
 */
using System;

using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Describes PowerPoint items; background option hidden, no settings defaults, instant add.
    /// </summary>
    public class PowerPointItemController : ServiceItemController
    {
        public override string IconKey => "Image.PowerPointServiceItemSmall";
        public override string IconLargeKey => "Image.PowerPointServiceItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => true;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;
        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.PowerPoint;

        public override BackgroundSettings? DefaultBackgroundFromSettings() => null;
        public override Style? DefaultStyleFromSettings() => null;

        public override ServiceItem GenerateItem() => new PowerPointServiceItem();

        public override Type ItemType() => typeof(PowerPointServiceItem);

        protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item)
        {
            // The cast relies on that type check. Calling this method directly with an item of
            // another type throws InvalidCastException.
            return new PowerPointListViewModel((PowerPointServiceItem)item);
        }
    }
}
