/*
 * Base display style holding percentage margins. XmlInclude lets it serialise its TextStyle and
 * MediaStyle subclasses. Copying, cloning, equality and hashing all work through Margins, and
 * subclasses extend each of them.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Describes the style of a display
    /// </summary>
    [XmlInclude(typeof(TextStyle))]
    [XmlInclude(typeof(MediaStyle))]
    [Serializable]
    public class Style : ICloneable
    {
        public MarginsPercentage Margins { get; set; } = new MarginsPercentage();

        public Style()
        { }
                                      
        public Style(Style baseStyle)
        {
            // A new MarginsPercentage is built from the four sides, so the copy never shares
            // margins with baseStyle. baseStyle.Margins must be non-null.
            Margins = new MarginsPercentage(baseStyle.Margins.Left, baseStyle.Margins.Top, baseStyle.Margins.Right, baseStyle.Margins.Bottom);
        }

        public virtual object Clone()
        {
            return new Style(this);
        }

        /// <summary>
        /// The exact type check means a plain Style is never equal to an instance of a subclass.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Style)obj);
        }

        public override int GetHashCode()
        {
            return Margins == null ? 1 : Margins.GetHashCode();
        }

        protected bool Equals(Style obj)
        {
             return Equals(Margins, obj.Margins);
        }
    }
}
