/*
 * Adds a font, AutoSize and Wrap to Style. AutoSize and Wrap default to true. XmlInclude names the
 * four subclasses, so a TextStyle field that holds one of them, such as DefaultSongLicenceStyle
 * holding a cloned SongStyle, serializes as that subclass. ToFW3 maps the values without the
 * background.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable()]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.SongStyle))]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.BibleStyle))]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.NoteStyle))]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.TimeStyle))]
	public class TextStyle : Style
    {
        // Properties
        public FontSettings Font;

        public bool AutoSize;
        public bool Wrap;

        //  Constructors
        public TextStyle()
            : base()
        {
			this.Font = new FontSettings();

            this.AutoSize = true;
            this.Wrap = true;
        }


        /// <summary>
        /// The font is copied through FontSettings' copy constructor, and margins are copied by the
        /// Style constructor.
        /// </summary>
        public TextStyle(TextStyle baseStyle)
            : base(baseStyle)
        {
            this.AutoSize = baseStyle.AutoSize;
            this.Wrap = baseStyle.Wrap;

            this.Font = new FontSettings(baseStyle.Font);
        }


		public override Settings.Style ToFW3()
		{
			return new Settings.TextStyle()
			{
				AutoSize = this.AutoSize,
				Font = this.Font.ToFW3(),
				Margins = this.Margins.ToFW3(),
				Wrap = this.Wrap
			};
		}
	}
}
