/*
 * A Slider whose template rectangle is painted with a vertical gradient of the bound Colour, fully
 * opaque at the top and fading to fully transparent at the bottom. The gradient is rebuilt when
 * the template is applied and again on every Colour change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.DataStructures.Settings;

namespace DrareRa.Controls;

[TemplatePart(Name = PART_AlphaRectangle, Type = typeof(System.Windows.Shapes.Rectangle))]
public class ColourAlphaSlider : Slider
{
    #region DependencyProperties
    public const string PART_AlphaRectangle = "PART_AlphaRectangle";
    public static DependencyProperty ColourProperty =
        DependencyProperty.Register(nameof(Colour), typeof(Colour), typeof(ColourAlphaSlider),
            new(DrareRa.DataStructures.Settings.Colour.FromColor(Colors.White), onColorChanged));

    /// <summary>
    /// Stays null until OnApplyTemplate finds the part, and GenerateSpectrum does nothing while it
    /// is null, so a Colour change before templating draws nothing.
    /// </summary>
    private System.Windows.Shapes.Rectangle alphaRectangle;

    public Colour Colour
    {
        get { return (Colour)GetValue(ColourProperty); }
        set { SetValue(ColourProperty, value); }
    }

    private static void onColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => (d as ColourAlphaSlider).GenerateSpectrum();
    #endregion

    public ColourAlphaSlider() : base() { }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        alphaRectangle = (System.Windows.Shapes.Rectangle)GetTemplateChild(PART_AlphaRectangle);
        GenerateSpectrum();
    }

    private void GenerateSpectrum()
    {
        if (alphaRectangle is null) return;

        // Only Colour's R, G and B are used: its own alpha is replaced by 0xff at offset 0 (the
        // top) and 0x00 at offset 1 (the bottom).
        LinearGradientBrush brush = new LinearGradientBrush() { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1), ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation };
        brush.GradientStops.Add(new GradientStop(new Color() { A = 0xff, R = Colour.R, G = Colour.G, B = Colour.B }, 0.0));
        brush.GradientStops.Add(new GradientStop(new Color() { A = 0x00, R = Colour.R, G = Colour.G, B = Colour.B }, 1.0));
        alphaRectangle.Fill = brush;
    }
}
