/*
 * Describes a rich text layer as a text string plus a font, both serialized. Equality adds text
 * and font to the base checks. Hashing is inherited and reads only base fields, so equal layers
 * still hash alike.
 */
using System.Runtime.Serialization;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class RichTextLayerSettings : LayerSettings
    {
        #region Properties

        [DataMember]
        public String Text;

        [DataMember]
        public FontSettings TextFont;

        #endregion Properties

        public RichTextLayerSettings(string text, FontSettings textFont)
        {
            Text = text;
            TextFont = textFont;
            Type = LayerType.RichText;
        }

        public RichTextLayerSettings()
        {
            Text = "";
            TextFont = new FontSettings();
            Type = LayerType.RichText;
        }

        public override LayerSettings Clone()
        {
            // MemberwiseClone copies the fields as they are, so no separate copy of the font is
            // made here.
            return (RichTextLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) { return false; }
            var res = (RichTextLayerSettings)obj;
            if (res.Text != Text || !res.TextFont.Equals(TextFont)) { return false; }
            return true;
        }
    }
}
