using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Describes one kind of service item: its icons, how it is added, its defaults from the
    /// settings and the view model that edits it. The model keeps one per item type.
    /// </summary>
    public abstract class ServiceItemController
    {
        public abstract string IconKey { get; }

        public abstract string IconLargeKey { get; }

        public abstract bool BackgroundHidden { get; }

        public abstract bool LowPriorityBackground { get; }

        public abstract ServiceItemTypes ServiceItemType { get; }

        public abstract bool InstantAdd { get; }

        public abstract bool AddHidden { get; }

        public abstract Type ItemType();

        public abstract ServiceItem GenerateItem();

        protected abstract ServiceItemDisplayViewModel generateViewModel(ServiceItem item);

        public abstract BackgroundSettings DefaultBackgroundFromSettings();

        public abstract Style DefaultStyleFromSettings();

        /// <summary>
        /// The item must be exactly of <see cref="ItemType"/>; a derived type is rejected as well.
        /// </summary>
        public ServiceItemDisplayViewModel GenerateViewModel(ServiceItem item)
        {
            if (item.GetType() != ItemType())
                throw new ArgumentException("Service item of the wrong type");
            return generateViewModel(item);
        }
    }
}
