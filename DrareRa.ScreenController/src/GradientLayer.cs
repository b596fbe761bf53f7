/*
 * Builds a layer whose background is a solid color or a linear or radial gradient made from two
 * colors, as the settings choose. The gradient stops are built first and used by the linear and
 * radial brushes, while the solid case uses only the first color. The brush chosen here replaces
 * the background that the base constructor set.
 */
using DrareRa.DataStructures.DisplaySettings;
using System.Windows;
using System.Windows.Media;

namespace DrareRa.ScreenController
{
    public class GradientLayer : Layer
    {
        public GradientLayer(GradientLayerSettings settings) : base(settings)
        {
            GradientStopCollection stops =
            [
                new( settings.GradColor1.ToColor(), 0.0 )
            ];
            // When reflected, the stops run color1, color2, color1 at offsets 0, 0.5 and 1, so the
            // gradient returns to its start color. Otherwise it runs once from color1 to color2.
            if (settings.Reflected)
            {
                stops.Add(new(settings.GradColor2.ToColor(), 0.5));
                stops.Add(new(settings.GradColor1.ToColor(), 1.0));
            }
            else
            {
                stops.Add(new(settings.GradColor2.ToColor(), 1.0));
            }

            switch (settings.TypeOfGradient)
            {
                case GradientType.Solid:
                    SolidColorBrush s = new(settings.GradColor1.ToColor());
                    ContentGrid.Background = s;
                    break;

                case GradientType.Linear:
                    // Point1 and Point2 are the start and end points of the gradient axis.
                    LinearGradientBrush l = new(stops, settings.Point1, settings.Point2);
                    ContentGrid.Background = l;
                    break;

                case GradientType.Radial:
                    RadialGradientBrush r = new(stops)
                    {
                        GradientOrigin = settings.Point1,
                        Center = settings.Point1
                    };
                    // Point1 (0.5,0.5) and Point2 (0.9,0.7) give RadiusX 0.4 and RadiusY 0.2; a
                    // Point2 left of or above Point1 gives the same radii.
                    Vector rG = settings.Point2 - settings.Point1;
                    r.RadiusX = Math.Abs(rG.X);
                    r.RadiusY = Math.Abs(rG.Y);
                    ContentGrid.Background = r;
                    break;

                // Any other gradient type keeps the solid background color from the base
                // constructor.
                default: return;
            }
        }

        public override Layer Clone()
        {
            return new GradientLayer((GradientLayerSettings)Settings.Clone());
        }
    }
}
