using System.Xml.Serialization;
using System.Windows.Media;
using System.Windows;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Deals with the settings for a solid background
    /// </summary>
    public class SolidBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// Gets or sets the base colour
        /// </summary>
        public Color Colour { get; set; }

        /// <summary>
        /// Instatiates a new SolidBackgroundSettings object
        /// </summary>
        public SolidBackgroundSettings()
            : base()
        {
            // XmlSerializer calls this parameterless constructor before applying stored values, so
            // these defaults remain for any element missing from the XML.
            Type = BackgroundType.Solid;
            Colour = Colors.Black;
        }
    }

    /// <summary>
    /// Deals with the settings for a gradient background
    /// </summary>
    public class GradientBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// Gets or sets the first colour
        /// </summary>
        public Color Colour1 { get; set; }

        /// <summary>
        /// Gets or sets the second colour
        /// </summary>
        public Color Colour2 { get; set; }

        /// <summary>
        /// Gets or sets the type of gradient
        /// </summary>
        public GradientType TypeOfGradient { get; set; }

        /// <summary>
        /// Gets or sets whether or not to reflect the gradient
        /// </summary>
        public bool Reflected { get; set; }

        /// <summary>
        /// Gets or sets the first point of the gradient
        /// </summary>
        public Point Point1 { get; set; }

        /// <summary>
        /// Gets or sets the second point of the gradient
        /// </summary>
        public Point Point2 { get; set; }

        /// <summary>
        /// Instatiates a new GradientBackgroundSettings object
        /// </summary>
        public GradientBackgroundSettings()
            : base()
        {
            Type = BackgroundType.Gradient;
            Colour1 = Colors.Black;
            Colour2 = Colors.DarkGray;
            TypeOfGradient = GradientType.Linear;
            Reflected = false;
            // The points are relative to the filled area, so (0.5, 0.0) to (0.5, 1.0) runs the
            // gradient straight down the middle, from Colour1 at the top to Colour2 at the bottom.
            Point1 = new Point(0.5, 0.0);
            Point2 = new Point(0.5, 1.0);
        }
    }

    /// <summary>
    /// Deals with the settings for a picture background
    /// </summary>
    public class ImageBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// Gets or sets the image path
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// Gets or sets the image fill type
        /// </summary>
        public ImageFillType FillType { get; set; }

        /// <summary>
        /// Instatiates a new ImageBackgroundSettings object
        /// </summary>
        public ImageBackgroundSettings()
            : base()
        {
            Type = BackgroundType.Image;
            // An empty path, rather than null, is the starting value until a picture is chosen.
            ImagePath = "";
            FillType = ImageFillType.ScaleToFit;
        }
    }

    /// <summary>
    /// Deals with the settings for a video background
    /// </summary>
    public class VideoBackgroundSettings : BackgroundSettings
    {
        /// <summary>
        /// Gets or sets the video path
        /// </summary>
        public string VideoPath { get; set; }

        /// <summary>
        /// Gets or sets whether or not to mute the video
        /// </summary>
        public bool Mute { get; set; }

        /// <summary>
        /// Gets or sets the video fill type
        /// </summary>
        public ImageFillType FillType { get; set; }

        /// <summary>
        /// Instatiates a new VideoBackgroundSettings object
        /// </summary>
        public VideoBackgroundSettings()
            : base()
        {
            // VideoPath is left unset here, so a new object has a null path, unlike ImagePath,
            // which starts as an empty string; a null string is left out of the serialized XML.
            Type = BackgroundType.Video;
            // A new video background starts muted, so a video background makes no sound until Mute
            // is turned off.
            Mute = true;
            FillType = ImageFillType.ScaleToFit;
        }
    }
}
