/*
 * A Slider whose template rectangle is filled with a top-to-bottom hue gradient, built once when
 * the template is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.DataStructures.Settings;

namespace DrareRa.Controls;

[TemplatePart(Name = PART_HueRectangle, Type = typeof(System.Windows.Shapes.Rectangle))]
public class ColourSpectrumSlider : Slider
{
    public const string PART_HueRectangle = "PART_HueRectangle";

    private System.Windows.Shapes.Rectangle HueRectangle;

    public ColourSpectrumSlider() : base() { }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        HueRectangle = (System.Windows.Shapes.Rectangle)GetTemplateChild(PART_HueRectangle);
        GenerateSpectrum();
    }

    private void GenerateSpectrum()
    {
        if (HueRectangle is null) return;

        LinearGradientBrush brush = new LinearGradientBrush() { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1), ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation };
        // Adds stops at hue i*12 degrees and offset i/30 for i from 0 to 28, so hue 180 sits at
        // offset 0.5 and the last of these is hue 336 at about 0.933. A final hue 0 stop at offset
        // 1.0 closes the wheel.
        for (int i = 0; i < 29; i++)
            brush.GradientStops.Add(new GradientStop(Colour.FromHsv(i * 12, 1, 1).ToColor(), i / 30.0));
        brush.GradientStops.Add(new GradientStop(Colour.FromHsv(0, 1, 1).ToColor(), 1.0));
        HueRectangle.Fill = brush;
    }
}
