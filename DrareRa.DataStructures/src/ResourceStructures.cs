/*
 * Defines the layer model that DisplaySettings fills: an abstract base holding position, size,
 * margin, opacity, visibility, background colour, depth and level, plus image, text and gradient
 * subclasses. Each subclass sets its Type in every constructor and has a parameterless
 * constructor, which XmlSerializer needs to rebuild it. Clone is a shallow memberwise copy. Each
 * subclass Equals first calls baseEquals, which rejects a different runtime type, then compares
 * its own fields.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using DrareRa.Resources;

namespace DrareRa.DataStructures
{
/// <summary>
/// XmlInclude lets the serializer write and read the concrete layer subclasses through the abstract
/// type.
/// </summary>
[XmlInclude(typeof(ImageLayerSettings)), XmlInclude(typeof(GradientLayerSettings)), XmlInclude(typeof(TextLayerSettings))]
    public abstract class LayerSettings
    {
        public string Name = "";
        public int Top;
        public int Left;
        /// <summary>
        /// -1 leaves the width unset. Height works the same way.
        /// </summary>
        public int Width = -1;
        public int Height = -1;
        public Thickness Margin = new System.Windows.Thickness(0);
        public float Opacity = 1;
        public bool Visible = true;
        public System.Windows.Media.Color BackgroundColor = System.Windows.Media.Colors.Transparent;
        /// <summary>
        /// Starts as None. Every subclass constructor overwrites it, and baseEquals compares it.
        /// </summary>
        public LayerType Type = LayerType.None;
        public int Depth;
        public LayerLevel Level;

        public double BorderWidth;
        public System.Windows.Media.Color BorderColor = System.Windows.Media.Colors.Black;

        /// <summary>
        /// Each subclass returns MemberwiseClone, so value fields such as Margin and the colours
        /// are copied, but reference fields are shared with the original.
        /// </summary>
        public abstract LayerSettings Clone();
        public abstract override bool Equals(object obj);
        /// <summary>
        /// Compares the fields shared by all layers. Name, BorderWidth and BorderColor are not
        /// compared.
        /// </summary>
        public bool baseEquals(Object obj)
        {
            // The exact type check means an image layer never equals a text layer with the same
            // shared fields. It also makes the casts in the subclass Equals methods succeed once
            // this returns true.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            LayerSettings settings = (LayerSettings)obj;
            // Thickness comparison checks all four sides. Width and Height compare equal when both
            // are -1.
            if (settings.Top != this.Top ||
                settings.Left != this.Left ||
                settings.Width != this.Width ||
                settings.Height != this.Height ||
                settings.Margin != this.Margin)
            {
                return false;
            }
            // Opacity is a float compared exactly, so 0.5f and a computed 0.49999f differ.
            if (settings.Opacity != this.Opacity ||
                settings.Visible != this.Visible ||
                settings.BackgroundColor != this.BackgroundColor ||
                settings.Depth != this.Depth)
            {
                return false;
            }
            if (settings.Type != this.Type || settings.Level != this.Level)
            {
                return false;
            }
            return true;
        }
    }

    public class ImageLayerSettings : LayerSettings
    {
        /// <summary>
        /// The bitmap is not serialized. Only imageLocation is stored.
        /// </summary>
        [XmlIgnore()]
        public BitmapImage Image;
        /// <summary>
        /// This is the only image data that round-trips through XML. A layer built by the
        /// parameterless constructor has a null Image unless LoadImage is called.
        /// </summary>
        public string imageLocation;
        public ImageFillType FillType;

        public ImageLayerSettings(string imageLocation)
        {
            LoadImage(imageLocation);
            Type = LayerType.Image;
            FillType = ImageFillType.ScaleToFit;
        }

        /// <summary>
        /// imageLocation stays null here. Two such layers with equal base fields and FillType
        /// compare equal whatever their bitmaps are.
        /// </summary>
        public ImageLayerSettings(BitmapImage image)
        {
            Image = image;
            Type = LayerType.Image;
            FillType = ImageFillType.ScaleToFit;
        }

        /// <summary>
        /// Used by XmlSerializer, which then fills imageLocation from the stored data.
        /// </summary>
        public ImageLayerSettings()
        {
            Type = LayerType.Image;
            FillType = ImageFillType.ScaleToFit;
        }

        public void LoadImage(string filename)
        {
            // A null filename leaves Image unset but still records the location.
            if (filename != null) {
                Image = DrareRa.Images.ImageCache.GetBitmapImage(filename);
            }
            this.imageLocation = filename;
        }

        public override LayerSettings Clone()
        {
            // A shallow copy, so the clone shares the same BitmapImage.
            ImageLayerSettings imageSettings = (ImageLayerSettings) this.MemberwiseClone();
            return imageSettings;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) {
                return false;
            }
            ImageLayerSettings imageSettings = (ImageLayerSettings)obj;
            // Equality goes by location and fill type, not by the bitmap contents.
            if (imageSettings.imageLocation != this.imageLocation ||
                imageSettings.FillType != this.FillType)
            {
                return false;
            }
            return true;
        }
    }

    public class TextLayerSettings : LayerSettings
    {
        public string TextContents;
        public FontSettings TextFont;
        public bool AutoSize;
        public bool Wrap;

        /// <summary>
        /// Keeps the caller's FontSettings by reference. BuildTextLayer in DisplaySettings relies
        /// on this when it swaps in a shared instance.
        /// </summary>
        public TextLayerSettings(string text, FontSettings textFont)
        {
            this.TextContents = text;
            this.TextFont = textFont;
            Type = LayerType.Text;
            this.AutoSize = true;
            this.Wrap = true;
        }

        public TextLayerSettings()
        {
            this.TextContents = "";
            // A default font (Calibri, 24, white, top-left) so that Equals has a non-null TextFont
            // to compare.
            this.TextFont = new FontSettings();
            Type = LayerType.Text;
            this.AutoSize = true;
            this.Wrap = true;
        }

        public override LayerSettings Clone()
        {
            // A shallow copy, so the clone shares the same FontSettings instance as the original.
            TextLayerSettings textSettings = (TextLayerSettings)this.MemberwiseClone();
            return textSettings;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) {
                return false;
            }
            TextLayerSettings textSettings = (TextLayerSettings)obj;
            // AutoSize and Wrap are not compared, so layers that differ only in those count as
            // equal. A null TextFont on the other layer makes this call throw.
            if (textSettings.TextContents != this.TextContents ||
                !textSettings.TextFont.Equals(this.TextFont))
            {
                return false;
            }
            return true;
        }
    }

    public class GradientLayerSettings : LayerSettings
    {
        public GradientType TypeOfGradient;
        public System.Windows.Media.Color GradColor1;
        public System.Windows.Media.Color GradColor2;
        public bool Reflected;
        public Point Point1;
        public Point Point2;

        public GradientLayerSettings(System.Windows.Media.Color color1, System.Windows.Media.Color color2)
        {
            this.GradColor1 = color1;
            this.GradColor2 = color2;
            this.TypeOfGradient = GradientType.Linear;
            Type = LayerType.Gradient;
        }

        /// <summary>
        /// Both stops are black, so the gradient draws as a flat colour until the colours are set.
        /// </summary>
        public GradientLayerSettings()
        {
            this.GradColor1 = System.Windows.Media.Colors.Black;
            this.GradColor2 = System.Windows.Media.Colors.Black;
            this.TypeOfGradient = GradientType.Linear;
            Type = LayerType.Gradient;
        }

        /// <summary>
        /// Every field this class adds is a value type, so the clone shares none of these with the
        /// original.
        /// </summary>
        public override LayerSettings Clone()
        {
            GradientLayerSettings gradSettings = (GradientLayerSettings)this.MemberwiseClone();
            return gradSettings;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) {
                return false;
            }
            GradientLayerSettings gradSettings = (GradientLayerSettings)obj;
            // Points hold doubles that are compared exactly, so a point moved and moved back by
            // fractional steps may no longer match.
            if (gradSettings.TypeOfGradient != this.TypeOfGradient ||
                gradSettings.GradColor1 != this.GradColor1 ||
                gradSettings.GradColor2 != this.GradColor2 ||
                gradSettings.Reflected != this.Reflected ||
                gradSettings.Point1 != this.Point1 ||
                gradSettings.Point2 != this.Point2)
            {
                return false;
            }
            return true;
        }
    }
}
