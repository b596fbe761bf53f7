using System;
using System.Linq;
using System.Xml.Serialization;
using Ionic.Zip;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// This class is a single-item datatype for saving a service-item in a closed XML format
    /// </summary>
    public class ServiceItem
    {
        /// <summary>
        /// An enumeration datatype that holds what type this item is. (song, image, video, or bible passage)
        /// </summary>
        public ServiceItemTypes Type;

        /// <summary>
        /// A string that is the name of the item
        /// </summary>
        private ServiceItemTitle title;
        /// <summary>
        /// A string that is the filename of the item.
        /// </summary>
        private string index;
        /// <summary>
        /// A string that contains additional notes about the item
        /// </summary>
        private string note;
        /// <summary>
        /// An object containing the style to be applied to this item
        /// </summary>
        public Style Style;
        /// <summary>
        /// An instance of type VideoOptions if the item is a Video, or ImageOptions if the item is an Image, or of type Options
        /// </summary>
        private Options options;
        /// <summary>
        /// Whether the item exists, i.e., the song exists or it doesn't
        /// </summary>
        [XmlIgnore]
        public bool ItemExists;

        // ======================================================== Class Properties

        /// <summary>
        /// Returns the value of the Title variable
        /// </summary>
        public ServiceItemTitle Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Gets or sets the Index variable
        /// </summary>
        public string Index
        {
            get { return index; }
            set { index = value; }
        }
        /// <summary>
        /// Gets or sets the note to accompany the service item
        /// </summary>
        public string Note
        {
            get { return note; }
            set { note = value; }
        }
        public string Name
        {
            get { return title.Content; }
        }
        /// <summary>
        /// Returns the object containing options for the service item
        /// </summary>
        public Options Options { get { return options; } set { options = value; } }
        /// <summary>
        /// Returns an object with <see cref="VideoOptions"/> if set, if not set, it sets it to a generic <see cref="VideoOptions"/>, which sets startTime and endTime to their respective defaults.
        /// </summary>
        [XmlIgnore]
        public VideoOptions VideoOptions { get { return options.GetType() != typeof(VideoOptions) ? (VideoOptions)(options = new VideoOptions()) : options as VideoOptions; } set { if (options.GetType() != typeof(VideoOptions)) options = new VideoOptions(); options = value; } }
        /// <summary>
        /// Returns an object with <see cref="ImageOptions"/> if set, if not set, it sets it to a generic <see cref="ImageOptions"/> with its default loop time.
        /// </summary>
        [XmlIgnore]
        public ImageOptions ImageOptions { get { return options.GetType() != typeof(ImageOptions) ? (ImageOptions)(options = new ImageOptions()) : options as ImageOptions; } set { if (options.GetType() != typeof(ImageOptions)) options = new ImageOptions(); options = value; } }

        // ======================================================== Class constructors and methods
        #region constructors and methods

        /// <summary>
        /// Initializes an empty instance of <see cref="ServiceItem"/>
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
        /// Initializes an instance of <see cref="ServiceItem"/>
        /// </summary>
        /// <param name="type">The type of this service item</param>
        /// <param name="name">The Title of this service item</param>
        /// <param name="index">The index of this service item</param>
        public ServiceItem(ServiceItemTypes type, ServiceItemTitle name, string index)
        {
            title = name;
            this.index = index;
            Type = type;
            ItemExists = true;
            Style = null;
            if (type == ServiceItemTypes.Image)
                options = new ImageOptions();
            else if (type==ServiceItemTypes.Video)
                options = new VideoOptions();
            else
                options = new Options();

        }
        /// <summary>
        /// Returns true if this service item is equal to the passed parameter, otherwise returns false.
        /// </summary>
        /// <param name="item">The item to compare to this one</param>
        /// <returns></returns>
        public bool Equals(ServiceItem item)
        {
            try
            {
                if (Type == item.Type && index == item.index)
                    return true;
            }
            catch (NullReferenceException) { }
            return false;
        }
        /// <summary>
        /// Overloading the '==' operator to check services items by normal operator
        /// </summary>
        /// <param name="item"></param>
        /// <param name="item2"></param>
        /// <returns></returns>
        public static bool operator ==(ServiceItem item, ServiceItem item2)
        {
            try
            {
                if ((object)item == null)
                    return (object)item2 == null;
                return item.Equals(item2);
            }
            catch (NullReferenceException) { }
            return false;
        }
        /// <summary>
        /// Overloading the '!=' operator to check services items by normal operator
        /// </summary>
        /// <param name="item"></param>
        /// <param name="item2"></param>
        /// <returns></returns>
        public static bool operator !=(ServiceItem item, ServiceItem item2)
        {
            try
            {
                if ((object)item == null || (object)item2 == null)
                    return (object)item != (object)item2;
                return !item.Equals(item2);
            }
            catch (NullReferenceException) { }
            return false;
        }
        /// <summary>
        /// Returns true if this service item is equal to the passed parameter, otherwise returns false.
        /// </summary>
        /// <param name="obj">The item to compare to this one</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj.GetType() == this.GetType())
                return Equals((ServiceItem)obj);
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return ((int)Type * 397) ^ (index != null ? index.GetHashCode() : 0);
        }

        #endregion
    }
    /// <summary>
    /// A generic class for each ServiceItem to contain extra data relevant to itself
    /// </summary>
    [XmlInclude(typeof(VideoOptions))]
    [XmlInclude(typeof(ImageOptions))]
    public class Options
    {
        /// <summary>
        /// Initializes an empty <see cref="Options"/> class
        /// </summary>
        public Options() { }
    }
    /// <summary>
    /// Class containing data for a <see cref="ServiceItem"/> of type <see cref="ServiceItemTypes.Image"/>, that is, type <see cref="ImageSet"/>
    /// </summary>
    public class ImageOptions : Options
    {
        /// <summary>
        /// The time in seconds to show an image until moving to the next one
        /// </summary>
        public int LoopTime;

        /// <summary>
        /// Initializes an instance of <see cref="ImageOptions"/> with default values
        /// </summary>
        public ImageOptions()
        {
            LoopTime = 5;
        }
    }
    /// <summary>
    /// A class that extends the generic <see cref="Options"/> class to include data only relevant to <see cref="ServiceItem"/>'s of type <see cref="ServiceItemTypes.Video"/>.
    /// </summary>
    public class VideoOptions : Options
    {
        private long startTime;
        private long endTime;
        /// <summary>
        /// Gets or Sets the <see cref="long"/> value representing the number of ticks representing the time to start the video.
        /// </summary>
        public long StartTimeTicks { get { return startTime; } set { startTime = value; } }
        /// <summary>
        /// Gets or Sets the <see cref="long"/> value representing the number of ticks from the start at which to end the video.
        /// </summary>
        public long EndTimeTicks { get { return endTime; } set { endTime = value; } }
        /// <summary>
        /// Gets or Sets the <see cref="TimeSpan"/> value representing the time to start the video from.
        /// </summary>
        [XmlIgnore]
        public TimeSpan StartTime { get { return new TimeSpan(startTime); } set { startTime = value.Ticks; } }
        /// <summary>
        /// Gets or Sets the <see cref="TimeSpan"/> value representing the time in from from the start to end the video.
        /// </summary>
        [XmlIgnore]
        public TimeSpan EndTime { get { return new TimeSpan(endTime); } set { endTime = value.Ticks; } }
        /// <summary>
        /// An integer representing the percent volume the video should be played
        /// </summary>
        public int Volume;
        /// <summary>
        /// True if the video should repeat at the end, false otherwise
        /// </summary>
        public bool Loop;
        /// <summary>
        /// Initializes an instance of type <see cref="VideoOptions"/> from the parameteres passed
        /// </summary>
        /// <param name="StartTime">The <see cref="TimeSpan"/> value stating the time from the beginning of the video that it should play from.</param>
        /// <param name="EndTime">The <see cref="TimeSpan"/> value stating the time from the beginning that the video should end</param>
        /// <param name="Volume">An integer representing the percent volume the video should be played</param>
        /// <param name="Loop">True if the video should repeat at the end, false otherwise</param>
        public VideoOptions(TimeSpan StartTime, TimeSpan EndTime, int Volume, bool Loop)
        {
            this.StartTime = StartTime;
            this.EndTime = EndTime;
            this.Volume = Volume;
            this.Loop = Loop;
        }
        /// <summary>
        /// Initializes an instance of <see cref="VideoOptions"/> with default values
        /// </summary>
        public VideoOptions()
        {
            StartTime = new TimeSpan();
            EndTime = TimeSpan.MaxValue;
            Volume = 100;
            Loop = false;
        }
    }
}
