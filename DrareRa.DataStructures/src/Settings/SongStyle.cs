using System;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Class holding further information about a song's style
    /// </summary>
    [Serializable]
    public class SongStyle : TextStyle
    {
        /// <summary>
        /// Indicates whether or not to show the verse number
        /// </summary>
        public bool ShowVerseNumber { get; set; }

        /// <summary>
        /// Indicates whether or not to show the chorus name
        /// </summary>
        public bool ShowChorusName { get; set; }

        /// <summary>
        /// Indicates whether or not to show the verse name
        /// </summary>
        public bool ShowVerseName { get; set; }
        
        /// <summary>
        /// Indicates whether or not to show the verse/chorus names in CAPS
        /// </summary>
        public bool ShowVerseChorusNamesInCaps { get; set; }

        /// <summary>
        /// Indicates whether or not to show the chorus in italics
        /// </summary>
        public bool ForceChorusInItalics { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SongStyle()
        { }

        /// <summary>
        /// Creates a new SongStyle by copying an existing SongStyle
        /// </summary>
        /// <param name="baseStyle">The SongStyle to copy</param>
        public SongStyle(SongStyle baseStyle) : base(baseStyle)
        {
            // The base constructor copies margins, wrap, auto-size and font. New song flags must
            // be added here, in Equals and in GetHashCode.
            ShowVerseName = baseStyle.ShowVerseName;
            ShowChorusName = baseStyle.ShowChorusName;
            ShowVerseNumber = baseStyle.ShowVerseNumber;
            ShowVerseChorusNamesInCaps = baseStyle.ShowVerseChorusNamesInCaps;
            ForceChorusInItalics = baseStyle.ForceChorusInItalics;
        }

        /// <summary>
        /// Returns a SongStyle, which SongSettings relies on when it casts the clone.
        /// </summary>
        public override object Clone()
        {
            return new SongStyle(this);
        }

        /// <summary>
        /// Equal only when the TextStyle part and all five song flags match.
        /// </summary>
        protected bool Equals(SongStyle other)
        {
            return base.Equals(other) && ShowVerseNumber == other.ShowVerseNumber && ShowChorusName == other.ShowChorusName && ShowVerseName == other.ShowVerseName && ShowVerseChorusNamesInCaps == other.ShowVerseChorusNamesInCaps && ForceChorusInItalics == other.ForceChorusInItalics;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a SongStyle never equals a plain TextStyle with the same
            // values, which keeps Equals symmetric.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SongStyle)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked, so the repeated multiplication by 397 wraps around instead of throwing in
            // checked builds.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (ShowVerseNumber ? 26 : 1);
                hashCode = (hashCode * 397) ^ (ShowChorusName ? 12 : 1);
                hashCode = (hashCode * 397) ^ (ShowVerseName ? 20 : 1);
                hashCode = (hashCode * 397) ^ (ShowVerseChorusNamesInCaps ? 53 : 1);
                hashCode = (hashCode * 397) ^ (ForceChorusInItalics ? 73 : 1);
                return hashCode;
            }
        }
    }
}
