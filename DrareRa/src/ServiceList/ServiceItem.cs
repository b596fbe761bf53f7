using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// One entry of a service list. Saved with the list by XmlSerializer as
    /// <![CDATA[<ServiceItem xsi:type="...">]]>; every item type must be listed below.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SongServiceItem))]
    [XmlInclude(typeof(BibleServiceItem))]
    [XmlInclude(typeof(SlidesServiceItem))]
    [XmlInclude(typeof(TimeServiceItem))]
    [XmlInclude(typeof(VideoServiceItem))]
    [XmlInclude(typeof(VideoStreamServiceItem))]
    [XmlInclude(typeof(WebpageServiceItem))]
    [XmlInclude(typeof(ImageServiceItem))]
    [XmlInclude(typeof(PowerPointServiceItem))]
    [XmlInclude(typeof(HeaderServiceItem))]
    [XmlInclude(typeof(GoogleSlidesServiceItem))]
    public abstract class ServiceItem : ObservableObject
    {
        private string index = "";
        private string title = "";
        private string note = "";
        private Style style;
        private BackgroundSettings background;

        /// <summary>
        /// The last value of <see cref="ItemExists"/> that was read, so a change can be told apart.
        /// </summary>
        protected bool itemExistsCache;

        protected ServiceItem(string name, string index)
        {
            this.title = name ?? "";
            this.index = index ?? "";
        }

        protected ServiceItem() : this("", "") { }

        /// <summary>
        /// The key of what the item shows: a database name, a file path or a URL.
        /// </summary>
        public string Index
        {
            get => index;
            set => SetProperty(ref index, value);
        }

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public string Note
        {
            get => note;
            set => SetProperty(ref note, value);
        }

        /// <summary>
        /// Null means the default style of the item's type from the settings.
        /// </summary>
        public Style Style
        {
            get => style;
            set => SetProperty(ref style, value);
        }

        /// <summary>
        /// Null means the default background of the item's type from the settings.
        /// </summary>
        public BackgroundSettings Background
        {
            get => background;
            set => SetProperty(ref background, value);
        }

        /// <summary>
        /// Checked on every read; not saved.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public bool ItemExists
        {
            get
            {
                itemExistsCache = checkItemExists();
                return itemExistsCache;
            }
        }

        protected abstract bool checkItemExists();

        /// <summary>
        /// Raises ItemExists only when it differs from the value last read.
        /// </summary>
        protected void CheckItemExistsChanged()
        {
            if (itemExistsCache != checkItemExists())
                OnPropertyChanged(nameof(ItemExists));
        }

        /// <summary>
        /// Reloads what the item shows from its Index.
        /// </summary>
        public abstract void Reload();

        /// <summary>
        /// Removes the handlers the item added to itself or to others, before it is dropped.
        /// </summary>
        public virtual void UnregisterEvents() { }

        public abstract DisplaySettings BuildDisplaySettings(object subItem);

        public abstract object SelectNextSubItem(object currentSubItem, bool wrapSelection);

        public abstract object SelectPreviousSubItem(object currentSubItem, bool wrapSelection);

        public abstract object SelectFirstSubItem();

        public abstract object SelectLastSubItem();

        public abstract bool IsFirstItem(object subItem);

        public abstract bool IsLastItem(object subItem);
    }
}
