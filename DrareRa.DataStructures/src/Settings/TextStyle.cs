/*
 * Text display style that adds font, wrap and auto-size settings to the base margins. AutoSize
 * always reads false while Wrap is true, but the stored flag is kept for when wrapping is turned
 * off. Copying, cloning, equality and hashing all chain to Style.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Describes the Style of a text-type display
    /// </summary>
    [XmlInclude(typeof(SongStyle))]
    [XmlInclude(typeof(BibleStyle))]
    [XmlInclude(typeof(SlideStyle))]
    [XmlInclude(typeof(TimeStyle))]
    [Serializable]
    public class TextStyle : Style
    {
        public FontSettings Font { get; set; } = new FontSettings();

        public bool Wrap { get; set; } = true;

        private bool autoSize = false;
        /// <summary>
        /// For example, with Wrap true and autoSize set to true, AutoSize reads false; once Wrap is
        /// set to false, it reads true.
        /// </summary>
        public bool AutoSize { get { return Wrap == true ? false : autoSize; } set { autoSize = value; } }


        /// <summary>
        /// Constructor - default values
        /// </summary>
        public TextStyle()
        { }

        /// <summary>
        /// Constructor - create new instance based off of existing instance
        /// </summary>
        /// <param name="baseStyle">Existing TextStyle</param>
        public TextStyle(TextStyle baseStyle) : base(baseStyle)
        {
            // The value is copied through the getter, so a source with Wrap true always gives the
            // copy a stored autoSize of false.
            AutoSize = baseStyle.AutoSize;
            Wrap = baseStyle.Wrap;

            // The with expression makes a new Font instance, so the copy and the source no longer
            // share the same Font object.
            Font = baseStyle.Font with { };
        }

        public override object Clone()
        {
            return new TextStyle(this);
        }

        protected bool Equals(TextStyle other)
        {
            // AutoSize is compared through its getter, so two styles that both wrap count as equal
            // even if their stored autoSize flags differ.
            return base.Equals(other) && Equals(Font, other.Font) && AutoSize == other.AutoSize && Wrap == other.Wrap;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TextStyle)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // A null Font contributes 1 to the hash.
                hashCode = (hashCode * 397) ^ (Font != null ? Font.GetHashCode() : 1);
                hashCode = (hashCode * 397) ^ (AutoSize ? 87 : 1);
                hashCode = (hashCode * 397) ^ (Wrap ? 59 : 1);
                return hashCode;
            }
        }
    }
}
