/*
 * Holds the older service item format and converts it to the newer service list items. A
 * ServiceItem keeps a title, index, note, style and one Options object, whose subtype the typed
 * constructor picks from the item type. The typed accessors either cast that object or replace it
 * with defaults. ToFW3 reads Type, Name, Index and Note, plus the matching typed options for Time,
 * Video and VideoStream items, and then converts Style and its background. The typed Equals and
 * the == and != operators compare only type and index. Video and time options store their times as
 * tick counts so that XmlSerializer can write them.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.FW2
{
    /// <summary>
    /// XmlInclude lets a Song.Title be serialized in place of this base title type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Song.Title))]
    public class ServiceItemTitle
    {
        /// <summary>
        /// A public field, so XmlSerializer writes it directly. It stays null only when the string
        /// constructor is given a null name.
        /// </summary>
        public string Content;


        public ServiceItemTitle(string name)
        {
            Content = name;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object while
        /// reading, and this one starts with empty content.
        /// </summary>
        public ServiceItemTitle()
        {
            Content = "";
        }
    }

    [Serializable]
    public class ServiceItem
    {
        /// <summary>
        /// Type picks the branch in ToFW3 and, in the typed constructor, the options subtype. The
        /// parameterless constructor sets it to None, which ToFW3 has no case for.
        /// </summary>
        public ServiceItemTypes Type;
        private ServiceItemTitle title;
        private string index;
        private string note;
        /// <summary>
        /// Null means no style, and ToFW3 then skips converting style and background.
        /// </summary>
        public DataStructures.FW2.Style Style;
        private Options options;

        /// <summary>
        /// Marked XmlIgnore, so this is runtime state only. After reading, ItemExists takes true
        /// from the parameterless constructor and Collapsed defaults to false.
        /// </summary>
        [XmlIgnore]
        public bool ItemExists;

        [XmlIgnore]
        public bool Collapsed;

        public ServiceItemTitle Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Index and Type together make up the identity used by the typed Equals and the operators.
        /// ToFW3 copies Index to the new item, except for VideoStream items.
        /// </summary>
        public string Index
        {
            get { return index; }
            set { index = value; }
        }
        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        /// <summary>
        /// Throws when Title has been set to null.
        /// </summary>
        public string Name
        {
            get { return title.Content; }
        }

        /// <summary>
        /// Only this property reaches the XML, because the typed accessors below are XmlIgnore
        /// views of the same field. The concrete subtype is recorded through the XmlInclude
        /// attributes on Options.
        /// </summary>
        public Options Options
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// The typed options getters replace options of any other type with new defaults, so
        /// reading the wrong one discards the stored settings. The exact type comparison means
        /// subclasses are replaced too, and a null options throws.
        /// </summary>
        [XmlIgnore]
        public VideoOptions VideoOptions
        {
            get
            {
                if (options.GetType() != typeof(VideoOptions))
                {
                    options = new VideoOptions();
                }
                return (VideoOptions)options;
            }
            // Whatever the type check did, the field ends up holding value as passed. Assigning
            // null makes the next read of any typed accessor throw at GetType.
            set
            {
                if (options.GetType() != typeof(VideoOptions))
                {
                    options = new VideoOptions();
                }
                options = value;
            }
        }

        [XmlIgnore]
        public VideoStreamOptions VideoStreamOptions
        {
            // Same replace-or-cast rule as VideoOptions. ToFW3 reads this accessor for VideoStream
            // items and uses its Uri as the new item's Index.
            get
            {
                if (options.GetType() != typeof(VideoStreamOptions))
                {
                    options = new VideoStreamOptions();
                }
                return (VideoStreamOptions)options;
            }
            set
            {
                if (options.GetType() != typeof(VideoStreamOptions))
                {
                    options = new VideoStreamOptions();
                }
                options = value;
            }
        }

        [XmlIgnore]
        public ImageOptions ImageOptions
        {
            get
            {
                if (options.GetType() != typeof(ImageOptions))
                {
                    options = new ImageOptions();
                }
                return (ImageOptions)options;
            }
            set
            {
                if (options.GetType() != typeof(ImageOptions))
                {
                    options = new ImageOptions();
                }
                options = value;
            }
        }

        [XmlIgnore]
        public TimeOptions TimeOptions
        {
            // ToFW3 reads this accessor for Time items. If an item of that type holds another
            // options subtype, the conversion gets a fresh default with zero times and a Clock
            // type.
            get
            {
                if (options.GetType() != typeof(TimeOptions))
                {
                    options = new TimeOptions();
                }
                return (TimeOptions)options;
            }
            set
            {
                if (options.GetType() != typeof(TimeOptions))
                {
                    options = new TimeOptions();
                }
                options = value;
            }
        }

        /// <summary>
        /// Values found in the XML overwrite these defaults, and anything missing keeps them. Note
        /// is left null, so a note missing from the XML stays null.
        /// </summary>
        public ServiceItem()
        {
            title = new ServiceItemTitle("");
            index = "";
            Type = ServiceItemTypes.None;
            ItemExists = true;
            Style = null;
            options = new Options();
        }

        /// <summary>
        /// The options subtype follows the item type, so the matching typed accessor later finds
        /// its stored data.
        /// </summary>
        public ServiceItem(ServiceItemTypes type, ServiceItemTitle name, string index)
        {
            // The title is stored as passed, so a null name makes Name, and therefore ToFW3,
            // throw.
            title = name;
            this.index = index;
            Type = type;ItemExists = true;
            Style = null;

            if (type == ServiceItemTypes.Image)
            {
                options = new ImageOptions();
            }
            else if (type == ServiceItemTypes.Video)
            {
                options = new VideoOptions();
            }
            else if (type == ServiceItemTypes.Time)
            {
                options = new TimeOptions();
            }
            else if (type == ServiceItemTypes.VideoStream)
            {
                options = new VideoStreamOptions();
            }
            else
            {
                // Every other type, such as Bible, Song, Header or None, gets the base Options,
                // which holds no data.
                options = new Options();
            }
        }

        /// <summary>
        /// Two items are equal when their type and index match; title, note and style are ignored.
        /// A null argument gives false through the caught exception.
        /// </summary>
        public bool Equals(ServiceItem item)
        {
            try
            {
                // String == compares ordinally and case-sensitively, and two null indexes count as
                // equal.
                if (this.Type == item.Type && this.index == item.index)
                {
                    return true;
                }
            }
            catch (NullReferenceException)
            {

            }

            return false;
        }

        /// <summary>
        /// Two distinct Song items with the same index give true here, while object.Equals on them
        /// still gives false.
        /// </summary>
        public static bool operator ==(ServiceItem item, ServiceItem item2)
        {
            try
            {
                if (item is null && item2 is null)
                {
                    return true;
                }
                else if (item is null || item2 is null)
                {
                    return false;
                }
                else
                {
                    return item.Equals(item2);
                }
            }
            catch (NullReferenceException)
            {

            }

            return false;
        }

        /// <summary>
        /// Mirrors == for the null cases and otherwise negates the typed Equals.
        /// </summary>
        public static bool operator !=(ServiceItem item, ServiceItem item2)
        {

            try
            {
                if (item is null && item2 is null)
                { return false; }
                else if (item is null || item2 is null)
                {
                    return true;
                }
                else
                {
                    return !item.Equals(item2);
                }
            }
            catch (NullReferenceException)
            {

            }

            return false;
        }

        /// <summary>
        /// The result of the typed comparison is discarded here, so this falls back to reference
        /// equality, which matches GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            if (obj.GetType() == this.GetType())
            {
                this.Equals((ServiceItem)obj);
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// The hash comes from the object reference, so hashed collections treat two items that are
        /// equal under == as different keys.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Converts to the newer service item format. Note and Image items both become slides
        /// items, and Slide items become PowerPoint items. Any other type leaves item null, which
        /// throws when Style is set.
        /// </summary>
        internal DrareRa.ServiceList.ServiceItem ToFW3()
        {
            // Stays null for None and for any type without a case below.
            DrareRa.ServiceList.ServiceItem item = null;

            switch (Type)
            {
                case ServiceItemTypes.Bible:
                    item = new DrareRa.ServiceList.BibleServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                case ServiceItemTypes.Header:

                    item = new DrareRa.ServiceList.HeaderServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                case ServiceItemTypes.Note:
                    item = new DrareRa.ServiceList.SlidesServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                case ServiceItemTypes.Image:
                      item = new DrareRa.ServiceList.SlidesServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                case ServiceItemTypes.Slide:
                      item = new DrareRa.ServiceList.PowerPointServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                case ServiceItemTypes.Song:
                      item = new DrareRa.ServiceList.SongServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note
                    };
                    break;
                // Only the old Clock type maps to Clock, and every other old time type becomes
                // Timer.
                case ServiceItemTypes.Time:
                      item = new DrareRa.ServiceList.TimeServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note,
                        StartTime = TimeOptions.StartTime,
                        EndTime = TimeOptions.EndTime,
                        TimeType = (TimeOptions.TimeType == DataStructures.FW2.TimeType.Clock ? DataStructures.DisplaySettings.TimeType.Clock : DataStructures.DisplaySettings.TimeType.Timer)
                    };
                    break; 
                // Start, end and loop are carried over. Volume has no counterpart in the new item.
                case ServiceItemTypes.Video:
                    item = new DrareRa.ServiceList.VideoServiceItem()
                    {
                        Index = Index,
                        Title = Name,
                        Note = Note,
                        StartTime = VideoOptions.StartTime,
                        EndTime = VideoOptions.EndTime,
                        Loop = VideoOptions.Loop
                    };
                    // Old video paths may point at a moved image folder; they are remapped against
                    // the current database location.
                    item.Index = DataStructures.FW2.ApplicationSettings.ChangeImageToMediaFolderIfMissing(item.Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

                    break;
                // The stream address comes from VideoStreamOptions.Uri rather than the Index
                // property, which is not copied.
                case ServiceItemTypes.VideoStream:
                    item = new DrareRa.ServiceList.VideoStreamServiceItem()
                    {
                        Title = Name,
                        Note = Note,
                        Index = VideoStreamOptions.Uri
                    };
                    break;
                    
            }
            // The background is converted first and then checked for the media folder change, so
            // the check sees the new format.
            if (Style != null)
            {
                item.Style = Style.ToFW3();
                item.Background = Style.Background.ToFW3();
                item.Background = DataStructures.FW2.ApplicationSettings.CheckBackgroundForImageToMediaFolderChange(item.Background, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
                
            }

            return item;
        }
    }

    /// <summary>
    /// Each subtype needs XmlInclude so that XmlSerializer can write and read it through the base
    /// Options field.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(VideoOptions))]
    [XmlInclude(typeof(ImageOptions))]
    [XmlInclude(typeof(TimeOptions))]
    [XmlInclude(typeof(VideoStreamOptions))]
    public class Options
    {

    }

    [Serializable]
    public class ImageOptions : Options
    {
        public int LoopTime;

        public ImageOptions()
        {
            LoopTime = 5;
        }
    }

    [Serializable]
    public class VideoOptions : Options
    {
        private long startTime;
        private long endTime;

        /// <summary>
        /// Ticks are the serialized form, because XmlSerializer does not write TimeSpan values; the
        /// TimeSpan properties are views of the same field.
        /// </summary>
        public long StartTimeTicks
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public long EndTimeTicks
        {
            get { return endTime; }
            set { endTime = value; }
        }

        [XmlIgnore]
        public TimeSpan StartTime
        {
            // A tick is 100 ns, so a stored value of 10,000,000 reads back as one second.
            get { return new TimeSpan(startTime); }
            set { startTime = value.Ticks; }
        }

        [XmlIgnore]
        public TimeSpan EndTime
        {
            get { return new TimeSpan(endTime); }
            set { endTime = value.Ticks; }
        }
        public int Volume;

        public bool Loop;

        /// <summary>
        /// The parameter names match the properties, so this. is needed to assign the properties
        /// rather than the parameters.
        /// </summary>
        public VideoOptions(TimeSpan StartTime, TimeSpan EndTime, int Volume, bool Loop)
        {
            this.StartTime = StartTime;
            this.EndTime = EndTime;
            this.Volume = Volume;
            this.Loop = Loop;
        }

        public VideoOptions()
        {
            StartTime = new TimeSpan();
            // MaxValue marks an end time that was not set, which means play to the end.
            EndTime = TimeSpan.MaxValue;
            // Volume starts at 1 and looping is off.
            Volume = 1;
            Loop = false;
        }
    }

    [Serializable]
    public class VideoStreamOptions : Options
    {
        public string Uri { get; set; }

        public VideoStreamOptions()
        {
            Uri = "";
        }

        /// <summary>
        /// Stores the address as given, so unlike the parameterless constructor it can leave Uri
        /// null.
        /// </summary>
        public VideoStreamOptions(string Uri)
        {
            this.Uri = Uri;
        }
    }

    [Serializable]
    public class TimeOptions : Options
    {
        /// <summary>
        /// Serialized as an auto-property, and ToFW3 maps it to the display-settings time type.
        /// </summary>
        public DataStructures.FW2.TimeType TimeType { get; set; }

        private long startTime;
        private long endTime;

        public long StartTimeTicks
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public long EndTimeTicks
        {
            get { return endTime; }
            set { endTime = value; }
        }

        [XmlIgnore]
        public TimeSpan StartTime
        {
            get { return new TimeSpan(startTime); }
            set { startTime = value.Ticks; }
        }

        [XmlIgnore]
        public TimeSpan EndTime
        {
            get { return new TimeSpan(endTime); }
            set { endTime = value.Ticks; }
        }

        public string Format { get; set; }

        /// <summary>
        /// Start and end both start at zero ticks, and the type is Clock.
        /// </summary>
        public TimeOptions()
        {
            TimeType = DataStructures.FW2.TimeType.Clock;
            StartTime = TimeSpan.Zero;
            EndTime = TimeSpan.Zero;
            // A .NET custom time format; the default shows hours without a leading zero, such as
            // 9:05:07.
            Format = "h:mm:ss";
        }

    }
}
