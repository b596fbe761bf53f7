/*
 * Lists layer content kinds and whether a layer is background or foreground. Only the first six
 * LayerType members carry ResourceEnum labels, and None is 6 rather than 0, so a default LayerType
 * is Text.
 */
using DrareRa.Core;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    public enum LayerType
    {
        [ResourceEnum("Text")]
        Text,
        [ResourceEnum("BibleText")]
        BibleText,
        [ResourceEnum("Image")]
        Image,
        [ResourceEnum("Video")]
        Video,
        [ResourceEnum("Gradient")]
        Gradient,
        [ResourceEnum("Time")]
        Time,
        None,
        VideoStream,
        Slide,
        RichText,
        Webpage,
        GoogleSlide,
    }

    public enum LayerLevel
    {
        Background,
        Foreground
    }
}
