/*
 * Supplies the time item type's traits to the service list: its icon keys, its flags, the
 * TimeServiceItem type and new instances, the time defaults from the top level of the current
 * settings, and a ClockTimerSettingsViewModel as its view.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList
{
    public class TimeItemController: ServiceItemController
    {
        public override string IconKey => "Image.TimeServiceItemSmall";

        public override string IconLargeKey => "Image.TimeServiceItemLarge";

        public override bool AddHidden => false;

        public override bool BackgroundHidden
        {
            get { return false; }
        }

        public override bool InstantAdd
        {
            get { return true; }
        }

        public override bool LowPriorityBackground => false;

        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Time;

        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.DefaultTimeBackground;
        }

        public override Style DefaultStyleFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.DefaultTimeStyle;
        }

        public override ServiceItem GenerateItem()
        {
            return new TimeServiceItem();
        }

        public override Type ItemType()
        {
            return typeof(TimeServiceItem);
        }

        /// <summary>
        /// A view model is built for every item without an exists check, and the cast requires a
        /// TimeServiceItem.
        /// </summary>
        protected override ServiceItemDisplayViewModel? generateViewModel(ServiceItem item)
        {
            return new ClockTimerSettingsViewModel((TimeServiceItem)item);
        }
    }
}
