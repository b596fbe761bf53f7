using System.Xml.Serialization;
using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Declares a class that has a number of background settings
    /// </summary>
    [XmlInclude(typeof(ImageBackgroundSettings))]
    [XmlInclude(typeof(GradientBackgroundSettings))]
    [XmlInclude(typeof(VideoBackgroundSettings))]
    [XmlInclude(typeof(StreamBackgroundSettings))]
    public abstract class BackgroundSettings
    {
        /// <summary>
        /// Kept from the older format, whose subclasses set it; the XmlInclude attributes above
        /// let XmlSerializer write and read the subclass through this abstract base.
        /// </summary>
        public BackgroundType Type;

        public abstract LayerSettings GetLayerSettings(string databaseLocation);
    }
}
