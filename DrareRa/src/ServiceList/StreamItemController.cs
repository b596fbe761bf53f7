/*
 * Supplies the video stream item type's traits to the service list: its icon keys, its flags
 * (added instantly, background at low priority), the VideoStreamServiceItem type and new
 * instances, the stream defaults from the media settings, and a VideoStreamListViewModel for any
 * item.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList
{
    public class StreamItemController : ServiceItemController
    {
        public override string IconKey => "Image.VideoStreamServiceItemSmall";

        public override string IconLargeKey => "Image.VideoStreamServiceItemLarge";

        public override bool AddHidden => false;

        public override bool BackgroundHidden
        {
            get { return false; }
        }

        public override bool InstantAdd
        {
            get { return true; }
        }

        public override bool LowPriorityBackground => true;

        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.VideoStream;

        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.Media.DefaultStreamBackground;
        }

        public override Style DefaultStyleFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.Media.DefaultStreamStyle;
        }

        public override ServiceItem GenerateItem()
        {
            return new VideoStreamServiceItem();
        }

        public override Type ItemType()
        {
            return typeof(VideoStreamServiceItem);
        }

        /// <summary>
        /// Unlike the song controller, this builds a view model for every item without an exists
        /// check; the cast requires a VideoStreamServiceItem.
        /// </summary>
        protected override ServiceItemDisplayViewModel? generateViewModel(ServiceItem item)
        {
            return new VideoStreamListViewModel((VideoStreamServiceItem)item);
        }
    }
}
