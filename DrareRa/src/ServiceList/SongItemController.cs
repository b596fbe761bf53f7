/*
 * Supplies the song item type's fixed traits to the service list: its icon keys, its flags, the
 * SongServiceItem type and a new blank instance, and the song defaults for background and style
 * taken from the current settings.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList
{
    public class SongItemController : ServiceItemController
    {
        public override string IconKey => "Image.SongServiceItemSmall";

        public override string IconLargeKey => "Image.SongServiceItemLarge";

        public override bool BackgroundHidden
        {
            get { return false; }
        }

        public override bool LowPriorityBackground
        {
            get { return false; }
        }

        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Song;

        public override bool InstantAdd
        {
            get { return false; }
        }

        public override bool AddHidden => false;

        public override Type ItemType()
        {
            return typeof(SongServiceItem);
        }
        public override ServiceItem GenerateItem()
        {
            return new SongServiceItem();
        }

        /// <summary>
        /// An item whose song no longer exists in the database gets no view model, so null is
        /// returned instead of a lyrics list.
        /// </summary>
        protected override ServiceItemDisplayViewModel? generateViewModel(ServiceItem item)
        {
            if (item.ItemExists)
            {
                return new LyricsListViewModel((SongServiceItem)item);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the current settings on each call, so changed song defaults apply to the next
        /// caller.
        /// </summary>
        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.Songs.DefaultBackground;
        }

        public override Style DefaultStyleFromSettings()
        {
            return DrareRaApp.Model.CurrentSettings.Songs.DefaultStyle;
        }
    }
}
