/*
 * Holds one slide of a presentation file at a given animation step, plus a thumbnail path, as
 * DataContract members. Equality and hashing both use the same four values (type, file, slide and
 * step), so the two stay consistent.
 */
using System.Runtime.Serialization;

namespace DrareRa.DataStructures.DisplaySettings
{
    /// <summary>
    /// Slide layer from a presentation file, at a given slide and animation step.
    /// </summary>
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class PowerPointLayerSettings : LayerSettings
    {
        #region Properties

        [DataMember]
        public String Filename { get; set; }

        [DataMember]
        public int Slide { get; set; }

        [DataMember]
        public int Step { get; set; }

        [DataMember]
        public string ThumbnailPath { get; set; }

        #endregion Properties

        /// <summary>
        /// Chains to the main constructor with an empty file name and slide and step zero.
        /// </summary>
        public PowerPointLayerSettings() : this("", 0, 0) { }

        public PowerPointLayerSettings(string filename, int slide, int step)
        {
            // The base constructor leaves Type at None, so it is set here.
            Type = LayerType.Slide;
            Filename = filename;
            Slide = slide;
            Step = step;
            // The thumbnail path starts empty rather than null.
            ThumbnailPath = "";
        }

        public override LayerSettings Clone()
        {
            // This is a shallow copy, so the Margin object is shared with the original.
            return (PowerPointLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            // Compares only type, file, slide and step, ignoring margins, depth and the other base
            // fields that baseEquals checks.
            if (obj == null || obj.GetType() != GetType()) { return false; }
            var res = (PowerPointLayerSettings)obj;
            return res.Type == Type &&
                   res.Filename == Filename &&
                   res.Slide == Slide &&
                   res.Step == Step;
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-31 wrap on overflow instead of throwing, even in a
            // checked build.
            unchecked
            {
                int hash = Type.GetHashCode();
                // A null file name adds 0, which matches Equals, where two null names compare
                // equal.
                hash = hash * 31 + (Filename == null ? 0 : Filename.GetHashCode());
                hash = hash * 31 + Slide;
                hash = hash * 31 + Step;
                return hash;
            }
        }
    }
}
