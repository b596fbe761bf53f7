/*
 * Defines a serialisable background model made of an abstract base and four concrete kinds: solid,
 * gradient, image and video. Each kind converts itself into the matching type in the Settings
 * namespace through ToFW3. Each constructor sets the shared Type tag to match its own class and
 * fills in defaults. Enum mappings are handed to FW2Converter, and colours convert themselves
 * through Colour.ToFW3.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.FW2
{
    /// <summary>
    /// A subclass must appear in both the XmlInclude and the KnownType lists, or XmlSerializer and
    /// DataContractSerializer cannot handle it through a member declared as this base type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SolidBackgroundSettings))]
    [KnownType(typeof(SolidBackgroundSettings))]
    [XmlInclude(typeof(GradientBackgroundSettings))]
    [KnownType(typeof(GradientBackgroundSettings))]
    [XmlInclude(typeof(ImageBackgroundSettings))]
    [KnownType(typeof(ImageBackgroundSettings))]
    [XmlInclude(typeof(VideoBackgroundSettings))]
    [KnownType(typeof(VideoBackgroundSettings))]
    public abstract class BackgroundSettings
    {
        /// <summary>
        /// This is a public field rather than a property, and each subclass constructor sets it to
        /// the value for its own class.
        /// </summary>
        public BackgroundType Type;

        /// <summary>
        /// Each subclass builds an equivalent Settings.BackgroundSettings, which may be of a
        /// different concrete kind.
        /// </summary>
        public abstract Settings.BackgroundSettings ToFW3();
    }
    
    [Serializable]
    public class SolidBackgroundSettings : BackgroundSettings
    {
        public Colour Colour { get; set; }

        public SolidBackgroundSettings()
        {
            Type = BackgroundType.Solid;
            Colour = Colour.FromColor(System.Windows.Media.Colors.Black);
        }

        /// <summary>
        /// The target model has no separate solid kind here, so the result is a gradient of type
        /// Solid that carries only Colour1. Colour must be non-null.
        /// </summary>
        public override Settings.BackgroundSettings ToFW3()
        {
            return new Settings.GradientBackgroundSettings
                   {
                       Colour1 = this.Colour.ToFW3(),
                       TypeOfGradient = DisplaySettings.GradientType.Solid
                   };
        }
    }
    [Serializable]
    public class GradientBackgroundSettings : BackgroundSettings
    {
        public Colour Colour1 { get; set; }
        public Colour Colour2 { get; set; }
        public GradientType TypeOfGradient { get; set; }
        public bool Reflected { get; set; }
        public System.Windows.Point Point1 { get; set; }
        public System.Windows.Point Point2 { get; set; }

        public GradientBackgroundSettings()
        {
            Type = BackgroundType.Gradient;
            Colour1 = Colour.FromColor(System.Windows.Media.Colors.Black);
            Colour2 = Colour.FromColor(System.Windows.Media.Colors.DarkGray);
            TypeOfGradient = GradientType.Linear;
            Reflected = false;
            // Both default points share x = 0.5, so the default linear gradient changes only
            // vertically, going from black to dark gray.
            Point1 = new System.Windows.Point(0.5, 0);
            Point2 = new System.Windows.Point(0.5, 1);
        }

        /// <summary>
        /// Colours and points are copied across directly, and only the gradient type goes through
        /// FW2Converter. Colour1 and Colour2 must be non-null because ToFW3 is called on each of
        /// them.
        /// </summary>
        public override Settings.BackgroundSettings ToFW3()
        {
            return new Settings.GradientBackgroundSettings
                   {
                        Colour1 = this.Colour1.ToFW3(),
                        Colour2 = this.Colour2.ToFW3(),
                        Point1 = this.Point1,
                        Point2 = this.Point2,
                        Reflected = this.Reflected,
                        TypeOfGradient = FW2Converter.ConvertTypeOfGradient(this.TypeOfGradient),
                   };
        }
    }
    [Serializable]
    public class ImageBackgroundSettings : BackgroundSettings
    {
        public string ImagePath { get; set; }
        public ImageFillType FillType { get; set; }

        public ImageBackgroundSettings()
        {
            Type = BackgroundType.Image;
            // The image path starts as an empty string rather than null.
            ImagePath = "";
            FillType = ImageFillType.ScaleToFit;
        }

        public override Settings.BackgroundSettings ToFW3()
        {
            return new Settings.ImageBackgroundSettings()
                   {
                       ImagePath = ImagePath,
                       FillType = FW2Converter.ConvertImageFillType(FillType)
                   };
        }
    }

    [Serializable]
    public class VideoBackgroundSettings : BackgroundSettings
    {
        public string VideoPath { get; set; }
        public bool Mute { get; set; }
        public ImageFillType FillType { get; set; }
        public VideoStyle.VideoPlayers Player { get; set; }

        public VideoBackgroundSettings()
        {
            Type = BackgroundType.Video;
            Mute = true;
            FillType = ImageFillType.ScaleToFit;
            Player = VideoStyle.VideoPlayers.Auto;
        }

        /// <summary>
        /// Only FillType, Mute and VideoPath are carried across to the converted settings, and
        /// FillType is mapped through FW2Converter.
        /// </summary>
        public override Settings.BackgroundSettings ToFW3()
        {
            return new Settings.VideoBackgroundSettings()
                   {
                        FillType = FW2Converter.ConvertImageFillType(FillType),
                        Mute = Mute,
                        VideoPath = VideoPath
                   };
        }
    }    
}
