/*
 * Ties Google Slides items into the service list. It supplies icon keys and behaviour flags (shown
 * in the add list, no background control, added instantly), creates new GoogleSlidesServiceItem
 * instances, and wraps them in their display view model. It supplies no default style or
 * background from settings.
 */
using DrareRa;
using DrareRa.ViewModel;
using System;

namespace DrareRa.ServiceList
{
    public class GoogleSlidesItemController : ServiceItemController
    {
        public override string IconKey { get => "Image.GoogleSlidesServiceItemSmall"; }
        public override string IconLargeKey { get => "Image.GoogleSlidesServiceItemLarge"; }

        public override bool AddHidden => false;
        public override bool BackgroundHidden => true;

        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;

        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.GoogleSlides;

        public override DataStructures.Settings.BackgroundSettings? DefaultBackgroundFromSettings()
        {
            return null;
        }
        public override DataStructures.Settings.Style DefaultStyleFromSettings()
        {
            return null;
        }

        public override ServiceItem GenerateItem()
        {
            return new GoogleSlidesServiceItem();
        }
        public override Type ItemType()
        {
            return typeof(GoogleSlidesServiceItem);
        }

        protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item)
        {
            // The cast requires a GoogleSlidesServiceItem. Any other item type throws
            // InvalidCastException.
            return new GoogleSlidesItemViewModel((GoogleSlidesServiceItem)item);
        }
    }
}
