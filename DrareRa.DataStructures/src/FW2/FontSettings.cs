/*
 * Serialisable text formatting record. Family, weight, style and alignment are held as strings,
 * alongside size, colour, vertical alignment and nested outline and shadow settings. An instance
 * can be built with defaults, from a System.Drawing.Font, or copied from another instance. ToFW3
 * converts it to Settings.FontSettings, using FW2Converter to turn the weight, style and alignment
 * strings into the target's Bold, Italic and alignment values. Equality compares every field,
 * including the nested ones.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class FontSettings
    {
        public string FontFamily { get; set; }
        public string FontWeight { get; set; }
        public string FontStyle { get; set; }
        public float FontSize { get; set; }
        public string FontAlignment { get; set; }
        public Colour FontColour { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public OutlineSettings Outline { get; set; }
        public ShadowSettings Shadow { get; set; }

        public FontSettings()
        {
            FontFamily = "Calibri";
            // Weight, style and alignment are stored as the ToString text of WPF values such as
            // "Normal" or "Left". These are the strings that FW2Converter later receives.
            FontWeight = System.Windows.FontWeights.Normal.ToString();
            FontStyle = System.Windows.FontStyles.Normal.ToString();
            FontSize = 24;
            FontAlignment = System.Windows.TextAlignment.Left.ToString();
            FontColour = new Colour();
            Shadow = new ShadowSettings();
            Outline = new OutlineSettings();
            VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Size is taken in points. Only the Bold and Italic flags of the font style are mapped,
        /// and any other flags are ignored.
        /// </summary>
        public FontSettings(System.Drawing.Font font, string alignment, Colour color, VerticalAlignment verticalAlignment)
        {
            FontFamily = font.FontFamily.Name;
            FontSize = font.SizeInPoints;
            FontStyle = System.Windows.FontStyles.Normal.ToString();
            FontWeight = System.Windows.FontWeights.Normal.ToString();

            // The flags are tested bit by bit. For example, Style = Bold | Italic sets both the
            // weight and the style.
            if ((font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                FontWeight = System.Windows.FontWeights.Bold.ToString();

            if ((font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                FontStyle = System.Windows.FontStyles.Italic.ToString();

            // The alignment string is stored exactly as given.
            FontAlignment = alignment;
            FontColour = color;
            Outline = new OutlineSettings();
            Shadow = new ShadowSettings();
            VerticalAlignment = verticalAlignment;
        }

        /// <summary>
        /// FontColour ends up as the same Colour object as the source's, so changing its channels
        /// affects both instances. Outline and Shadow, by contrast, are built as fresh copies.
        /// </summary>
        public FontSettings(FontSettings baseSettings)
        {
            FontAlignment = baseSettings.FontAlignment;
            FontColour = baseSettings.FontColour;
            FontFamily = baseSettings.FontFamily;
            FontSize = baseSettings.FontSize;
            FontStyle = baseSettings.FontStyle;
            FontWeight = baseSettings.FontWeight;
            Outline = new OutlineSettings(baseSettings.Outline);
            Shadow = new ShadowSettings(baseSettings.Shadow);
            VerticalAlignment = baseSettings.VerticalAlignment;
        }

        /// <summary>
        /// The types must match exactly. FontColour, Outline and Shadow must be non-null on obj,
        /// because Equals is called on them. FontSize is a float and is compared exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;

            FontSettings Param2 = (FontSettings)obj;
            if (Param2.FontFamily != this.FontFamily ||
                Param2.FontWeight != this.FontWeight ||
                Param2.FontStyle != this.FontStyle ||
                Param2.FontSize != this.FontSize ||
                Param2.FontAlignment != this.FontAlignment ||
                !Param2.FontColour.Equals(this.FontColour) ||
                Param2.VerticalAlignment != this.VerticalAlignment ||
                !Param2.Outline.Equals(this.Outline) ||
                !Param2.Shadow.Equals(this.Shadow))
                return false;

            return true;
        }

        /// <summary>
        /// Every nested object must be non-null, because each one is converted through its own
        /// ToFW3.
        /// </summary>
        public Settings.FontSettings ToFW3()
        {
            return new Settings.FontSettings()
                   {
                        Bold = FW2Converter.ConvertFontWeight(this.FontWeight),
                        FontAlignment = FW2Converter.ConvertFontAlignment(this.FontAlignment),
                        FontColour = this.FontColour.ToFW3(),
                        FontFamily = this.FontFamily,
                        FontSize = this.FontSize,
                        Italic = FW2Converter.ConvertFontStyle(this.FontStyle),
                        Outline = this.Outline.ToFW3(),
                        Shadow = this.Shadow.ToFW3(),
                        VerticalAlignment = this.VerticalAlignment
                   };
        }
    }
}
