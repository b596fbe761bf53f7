/*
 * Describes a text layer that shows a list of Bible verses, reusing the font, wrap and size
 * handling of TextLayerSettings. Verses are serialized, while the verse-number flag is reset to
 * true by a deserialization hook. Equality and hashing build on the text-layer versions and add
 * the verse list, which is compared by reference.
 */
using System.Runtime.Serialization;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class BibleTextLayerSettings : TextLayerSettings
    {
        [DataMember]
        public List<BibleVerseDTO> Verses = new List<BibleVerseDTO>();

        /// <summary>
        /// Not a DataMember, so it is not kept in DataContract serialization; it falls back to
        /// true when read.
        /// </summary>
        public bool ShowVerseNumbers = true;

        /// <summary>
        /// DataContractSerializer creates the object without running constructors or field
        /// initializers, so without this hook the flag would read false after loading.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingSetDefaults(StreamingContext context)
        {
            ShowVerseNumbers = true;
        }

        public BibleTextLayerSettings(IEnumerable<BibleVerseDTO> verses, FontSettings textFont, bool showVerseNumbers = true)
        {
            Verses = verses.ToList();
            TextFont = textFont;
            Type = LayerType.BibleText;
            AutoSize = false;
            Wrap = true;
            ShowVerseNumbers = showVerseNumbers;
        }

        public BibleTextLayerSettings()
        {
            TextFont = new FontSettings();
            Type = LayerType.BibleText;
            AutoSize = false;
            Wrap = true;
        }

        public override LayerSettings Clone()
        {
            // The font is copied with a with-expression, while the verse list stays shared between
            // the clone and the original.
            var clone = (BibleTextLayerSettings)this.MemberwiseClone();
            clone.TextFont = this.TextFont with { };
            return clone;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) { return false; }
            var res = (BibleTextLayerSettings)obj;
            // List has no == or != of its own, so this compares references. Only layers sharing
            // one verse list, such as a clone and its source, can pass this check.
            if (res.Verses != Verses || !res.TextFont.Equals(TextFont)) { return false; }
            return true;
        }

        public override int GetHashCode()
        {
            var result = base.GetHashCode();
            result = (result * 397) ^ (TextFont != null ? TextFont.GetHashCode() : 1);
            result = (result * 397) ^ (AutoSize ? 7 : 1);
            result = (result * 397) ^ (Verses != null ? Verses.GetHashCode() : 1);
            result = (result * 397) ^ (Wrap ? 19 : 1);
            return result;
        }
    }
}
