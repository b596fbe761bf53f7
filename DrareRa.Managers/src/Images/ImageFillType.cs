/*
 * Choices for fitting an image to its area, converted from text through ImageFillTypeConverter.
 */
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
        Custom
    }
}
