/*
 * Base of every serializable rundown entry. It holds the fields common to all kinds, raises change
 * notifications through ObservableObject, and leaves each subclass to build its live RundownItem.
 * Each XmlInclude and KnownType pair lets a list typed as this base read and write that subtype
 * under its own XML name.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.ServiceList
{
    [Serializable]
    [XmlInclude(typeof(BibleRundownItemDTO))]
    [KnownType(typeof(BibleRundownItemDTO))]
    [XmlInclude(typeof(HeaderRundownItemDTO))]
    [KnownType(typeof(HeaderRundownItemDTO))]
    [XmlInclude(typeof(ImageRundownItemDTO))]
    [KnownType(typeof(ImageRundownItemDTO))]
    [XmlInclude(typeof(SlidesRundownItemDTO))]
    [KnownType(typeof(SlidesRundownItemDTO))]
    [XmlInclude(typeof(TimeRundownItemDTO))]
    [KnownType(typeof(TimeRundownItemDTO))]
    [XmlInclude(typeof(PowerPointRundownItemDTO))]
    [KnownType(typeof(PowerPointRundownItemDTO))]
    [XmlInclude(typeof(SongRundownItemDTO))]
    [KnownType(typeof(SongRundownItemDTO))]
    [XmlInclude(typeof(VideoRundownItemDTO))]
    [KnownType(typeof(VideoRundownItemDTO))]
    [XmlInclude(typeof(VideoStreamRundownItemDTO))]
    [KnownType(typeof(VideoStreamRundownItemDTO))]
    [XmlInclude(typeof(WebpageRundownItemDTO))]
    [KnownType(typeof(WebpageRundownItemDTO))]
    [XmlInclude(typeof(GoogleSlidesRundownItemDTO))]
    [KnownType(typeof(GoogleSlidesRundownItemDTO))]
    [XmlType("ServiceItem")]
    public abstract partial class RundownItemDTO : ObservableObject
    {
        /// <summary>
        /// Rundown matches items by this value together with their exact type.
        /// </summary>
        [ObservableProperty]
        private string index = "";

        private string title = "";
        /// <summary>
        /// Not written to XML, so a loaded item starts with an empty title unless a subclass
        /// derives it, as the Bible item does from Index.
        /// </summary>
        [XmlIgnore]
        public virtual string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        [ObservableProperty]
        private string note = "";

        [ObservableProperty]
        private BackgroundSettings background;
        
        /// <summary>
        /// Each subclass builds its live counterpart from itself and the given database and
        /// preferences.
        /// </summary>
        public abstract RundownItem ToRundownItem(IDatabase database, Preferences preferences);
    }
}
