using System.ComponentModel;
using DrareRa.Managers.Images;

namespace DrareRa.Managers.Images
{
    [TypeConverter(typeof(ImageFillTypeConverter))]
    public enum ImageFillType
    {
        ScaleToFit,
        CropToFill,
        StretchToFill,
        Center,
        Custom,
        // Names used by the display controls and media view models.
        Actual,
        Scale,
        Zoom,
        Stretch,
        Fit,
        Fill,
        Cover,
        Adjust,
        Original,
        StretchFill,
        CustomMargins,
        None,
        Auto,
        FitWithMaxUpscaleX1
    }
}
