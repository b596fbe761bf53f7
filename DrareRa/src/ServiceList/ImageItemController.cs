using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using System;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Describes image items; the image background is low priority and the defaults come from the
    /// current media settings.
    /// </summary>
    public class ImageItemController : ServiceItemController
    {
        public override string IconKey => "Image.ImageServiceItemSmall";
        public override string IconLargeKey => "Image.ImageServiceItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => false;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => true;
        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Image;

        /// <summary>
        /// Read from the current settings on each call, so later settings changes affect new items.
        /// </summary>
        public override BackgroundSettings? DefaultBackgroundFromSettings() => DrareRaApp.Model.CurrentSettings.Media.DefaultImageBackground;
        public override Style? DefaultStyleFromSettings() => DrareRaApp.Model.CurrentSettings.Media.DefaultImageStyle;

        public override ServiceItem GenerateItem() => new ImageServiceItem();

        public override Type ItemType() => typeof(ImageServiceItem);

        /// <summary>
        /// Images are edited in the same single-media view as videos.
        /// </summary>
        protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item) => new SingleMediaViewModel(item);
    }
}
