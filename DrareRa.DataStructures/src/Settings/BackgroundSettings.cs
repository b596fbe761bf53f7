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
        public abstract LayerSettings GetLayerSettings(string databaseLocation);
    }
}
