/*
 * Describes a plain text layer by its contents, font, and auto-size and wrap flags, all serialized
 * as fields. Both constructors start with wrapping on and auto-size off. Equals and GetHashCode
 * extend the base versions with these four fields, and BibleTextLayerSettings and
 * TimeLayerSettings build their own versions on top.
 */
using System.Runtime.Serialization;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class TextLayerSettings : LayerSettings
    {
        #region Properties

        [DataMember]
        public String TextContents;

        [DataMember]
        public FontSettings TextFont;

        [DataMember]
        public bool AutoSize;

        [DataMember]
        public bool Wrap;

        #endregion Properties

        public TextLayerSettings(string text, FontSettings textFont)
        {
            TextContents = text;
            TextFont = textFont;
            Type = LayerType.Text;
            AutoSize = false;
            Wrap = true;
        }

        public TextLayerSettings()
        {
            TextContents = "";
            TextFont = new FontSettings();
            Type = LayerType.Text;
            AutoSize = false;
            Wrap = true;
        }

        public override LayerSettings Clone()
        {
            // MemberwiseClone copies TextFont as it is, with no separate copy of the font.
            return (TextLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) { return false; }
            var res = (TextLayerSettings)obj;
            // AutoSize and Wrap are compared as well, since they are hashed and
            // equal objects must hash the same.
            if (res.TextContents != TextContents || !res.TextFont.Equals(TextFont) || res.AutoSize != AutoSize || res.Wrap != Wrap) { return false; }
            return true;
        }

        public override int GetHashCode()
        {
            var result = base.GetHashCode();
            // A null font or null text mixes in 1 instead of throwing. The flags use distinct
            // constants, so true and false give different hashes.
            result = (result * 397) ^ (TextFont != null ? TextFont.GetHashCode() : 1);
            result = (result * 397) ^ (AutoSize ? 7 : 1);
            result = (result * 397) ^ (TextContents != null ? TextContents.GetHashCode() : 1);
            result = (result * 397) ^ (Wrap ? 19 : 1);
            return result;
        }
    }
}
