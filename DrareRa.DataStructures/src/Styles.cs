using System.Windows;
using System.Xml.Serialization;
using DrareRa.Resources;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Represents the style of an item for display.
    /// </summary>
    [XmlInclude(typeof(TextStyle))]
    [XmlInclude(typeof(MediaStyle))]
    public class Style
    {
        public BackgroundSettings Background;
        public Thickness Margins;

        /// <summary>
        /// XmlSerializer calls this constructor, so these defaults remain wherever the XML omits
        /// the element.
        /// </summary>
        public Style()
        {
            Background = new SolidBackgroundSettings();
            Margins = new Thickness();
        }
    }

    /// <summary>
    /// Represents the text style of an item for display.
    /// </summary>
    [XmlInclude(typeof(SongStyle))]
    [XmlInclude(typeof(BibleStyle))]
    [XmlInclude(typeof(NoteStyle))]
    public class TextStyle : Style
    {
        public FontSettings Font;
        public bool AutoSize;
        public bool Wrap;

        public TextStyle()
        {
            Font = new FontSettings();
            AutoSize = true;
            Wrap = true;
        }
    }

    /// <summary>
    /// Represents the display style of a song item.
    /// </summary>
    public class SongStyle : TextStyle
    {
        public bool ShowVerseNumber;
        public bool ShowChorusName;
        public bool ShowVerseName;
        public bool ShowVerseChorusNamesInCaps;

        public SongStyle()
        {
            ShowVerseName = false;
            ShowChorusName = false;
            ShowVerseNumber = false;
            ShowVerseChorusNamesInCaps = false;
        }

    }

    /// <summary>
    /// Represents the display style of a Bible item.
    /// </summary>
    public class BibleStyle : TextStyle
    {
        public string BibleToUse;
        public bool VerseNums;
        public PassageName Name;
        public PassageNamePosition NamePosition;
        public bool DisplayBibleName;
        /// <summary>
        /// BibleToUse defaults to an empty string rather than null.
        /// </summary>
        public BibleStyle()
        {
            BibleToUse = "";
            VerseNums = true;
            DisplayBibleName = true;
            Name = PassageName.Current;
            NamePosition = PassageNamePosition.Bottom;
        }
    }

    /// <summary>
    /// Represents the display style of a Notes item.
    /// </summary>
    public class NoteStyle : TextStyle
    {
        public NoteStyle()
        {
            ;
        }
    }

    /// <summary>
    /// Represents the style of a media item (image and video).
    /// </summary>
    [XmlInclude(typeof(ImageStyle))]
    [XmlInclude(typeof(VideoStyle))]
    public class MediaStyle : Style
    {
        public ImageFillType FillType;

        public MediaStyle()
        {
            FillType = ImageFillType.ScaleToFit;
        }
    }

    /// <summary>
    /// Represents the display style of an image item.
    /// </summary>
    public class ImageStyle : MediaStyle
    {
        public ImageStyle()
        {
            ;
        }
    }

    /// <summary>
    /// Represents the display style of a video item.
    /// </summary>
    public class VideoStyle : MediaStyle
    {
        public int Contrast;
        public int Brightness;
        public bool UseVLC;

        /// <summary>
        /// Contrast and Brightness start at zero.
        /// </summary>
        public VideoStyle()
        {
            UseVLC = false;
            Contrast = 0;
            Brightness = 0;
        }
    }
}
