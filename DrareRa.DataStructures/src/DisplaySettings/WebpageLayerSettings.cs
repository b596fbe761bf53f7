/*
 * Describes a webpage layer that is drawn from a brush showing a browser's visual.
 */
using System.Windows.Media;

namespace DrareRa.DataStructures.DisplaySettings;

public class WebpageLayerSettings : ImageLayerSettings
{
    public VisualBrush BrowserBrush { get; set; }

    public WebpageLayerSettings(VisualBrush browserBrush)
    {
        BrowserBrush=browserBrush;
        Type = LayerType.Webpage;
    }

    public override LayerSettings Clone()
    {
        // The clone shares the same brush instance as the original.
        return (WebpageLayerSettings)MemberwiseClone();
    }
    
    public override bool Equals(object? obj)
    {
        if (!baseEquals(obj))
        {
            return false;
        }
        // Compares the brushes by reference, so two layers match only when they hold the same
        // brush object.
        return ((WebpageLayerSettings)obj).BrowserBrush == BrowserBrush;
    }

    public override int GetHashCode() =>
        HashCode.Combine(base.GetHashCode(), BrowserBrush);
}
