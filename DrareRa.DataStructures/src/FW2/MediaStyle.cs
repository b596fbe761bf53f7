/*
 * FW2 media styles for images, video and streams share a fill type that defaults to ScaleToFit.
 * Each converts to a Settings style: images become a SlideStyle with margins only, while video and
 * streams become their own styles with margins and a converted fill type. XmlInclude lets
 * XmlSerializer handle the three subclasses through a MediaStyle reference.
 */
using DrareRa.DataStructures.Settings;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    [XmlInclude(typeof(ImageStyle))]
    [XmlInclude(typeof(VideoStyle))]
    [XmlInclude(typeof(StreamStyle))]
    public abstract class MediaStyle : Style
    {
        public ImageFillType FillType;
        public MediaStyle()
        {
            FillType = ImageFillType.ScaleToFit;
        }
    }

    [Serializable]
    public class ImageStyle : MediaStyle
    {
        /// <summary>
        /// The implicit base constructor call still sets FillType to ScaleToFit.
        /// </summary>
        public ImageStyle()
        {
        }

        public override DrareRa.DataStructures.Settings.Style ToFW3()
        {
            // The fill type is not passed on for images.
            return new DrareRa.DataStructures.Settings.SlideStyle()
            {
                Margins = this.Margins.ToFW3()
            };
        }
    }

    [Serializable]
    public class VideoStyle : MediaStyle
    {
        public enum VideoPlayers
        {
            Auto,
            EVR,
            VMR9,
            NativeWPF,
            VLC,
        }

        public int Contrast;
        public int Brightness;
        public VideoPlayers VideoPlayer;

        public VideoStyle()
            : base()
        {
            VideoPlayer = VideoPlayers.Auto;
            Contrast = 0;
            Brightness = 0;
        }

        /// <summary>
        /// Contrast, brightness and the chosen player are not carried into the converted style.
        /// </summary>
        public override DrareRa.DataStructures.Settings.Style ToFW3()
        {
            return new DrareRa.DataStructures.Settings.VideoStyle()
            {
                Margins = this.Margins.ToFW3(),
                FillType = FW2Converter.ConvertImageFillType(this.FillType),
            };
        }
    }

    [Serializable]
    public class StreamStyle : MediaStyle
    {
        public StreamStyle()
            : base()
        {
        }

        public override DrareRa.DataStructures.Settings.Style ToFW3()
        {
            return new DrareRa.DataStructures.Settings.StreamStyle()
            {
                Margins = this.Margins.ToFW3(),
                FillType = FW2Converter.ConvertImageFillType(this.FillType),
            };
        }
    }
}
