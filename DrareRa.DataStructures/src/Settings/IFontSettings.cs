/*
 * Describes how text is styled: font, alignment, colour, shadow and outline. Every property except
 * FontFamily is a nullable value type, and FontFamily is a string, so each property can hold no
 * value.
 */
using System.Windows;

namespace DrareRa.DataStructures.Settings
{
    public interface IFontSettings
    {
        bool? Bold { get; set; }

        TextAlignment? FontAlignment { get; set; }

        Colour? FontColour { get; set; }

        string FontFamily { get; set; }

        float? FontSize { get; set; }

        bool? Italic { get; set; }

        Colour? ShadowColour { get; set; }

        double? ShadowSize { get; set; }
        double? ShadowBlur { get; set; }
        int? ShadowDirection { get; set; }
        /// <summary>
        /// The on/off flags are separate properties from the size, blur and colour values.
        /// </summary>
        bool? ShadowEnabled { get; set; }

        bool? OutlineEnabled { get; set; }
        Colour? OutlineColour { get; set; }
        double? OutlineSize { get; set; }
        VerticalAlignment? VerticalAlignment { get; set; }
    }
}
