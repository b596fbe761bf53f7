/*
 * Abstract base for the layers of a display, holding size, margin, rotation, opacity, colours,
 * depth, type and level. The XmlInclude and KnownType lists let the XML and data-contract
 * serializers handle the listed subclasses through a LayerSettings reference. Subclasses set their
 * Type, supply Clone and Equals, and start Equals with baseEquals so the shared fields are checked
 * in one place.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Windows.Media;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [XmlInclude(typeof(GradientLayerSettings))]
    [KnownType(typeof(GradientLayerSettings))]
    [XmlInclude(typeof(ImageLayerSettings))]
    [KnownType(typeof(ImageLayerSettings))]
    [XmlInclude(typeof(TextLayerSettings))]
    [KnownType(typeof(TextLayerSettings))]
    [XmlInclude(typeof(RichTextLayerSettings))]
    [KnownType(typeof(RichTextLayerSettings))]
    [XmlInclude(typeof(TimeLayerSettings))]
    [KnownType(typeof(TimeLayerSettings))]
    [XmlInclude(typeof(VideoStreamLayerSettings))]
    [KnownType(typeof(VideoStreamLayerSettings))]
    [XmlInclude(typeof(PowerPointLayerSettings))]
    [KnownType(typeof(PowerPointLayerSettings))]
    public abstract class LayerSettings
    {
        #region Properties

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public MarginsPercentage Margin { get; set; }

        [DataMember]
        public int Rotation { get; set; }

        [DataMember]
        public float Opacity { get; set; }

        [DataMember]
        public bool Visible { get; set; }

        [DataMember]
        public Color BackgroundColor { get; set; }

        [DataMember]
        public int Depth { get; set; }

        [DataMember]
        public LayerType Type { get; set; }

        [DataMember]
        public LayerLevel Level { get; set; }

        [DataMember]
        public Color BorderColor { get; set; }

        [DataMember]
        public double BorderWidth { get; set; }

        [DataMember]
        public bool ShowWithOtherLayer { get; set; }

        #endregion Properties

        public LayerSettings()
        {
            Name = "";
            Width = -1;
            Height = -1;
            Margin = new MarginsPercentage(0);
            Opacity = 1;
            Visible = true;
            BackgroundColor = Colors.Transparent;
            Depth = 0;
            // Subclass constructors overwrite Type None with their own layer kind.
            Type = LayerType.None;
            Level = LayerLevel.Background;
            BorderColor = Colors.Black;
            BorderWidth = 0;
            ShowWithOtherLayer = false;
        }

        public abstract LayerSettings Clone();

        /// <summary>
        /// Compares only Width, Height, Margin, Opacity, Visible, BackgroundColor, Depth, Type and
        /// Level. Name, Rotation, BorderColor, BorderWidth and ShowWithOtherLayer are ignored, so
        /// layers that differ only in those fields are equal. The exact runtime-type check lets a
        /// subclass cast obj to its own type as soon as this returns true.
        /// </summary>
        protected bool baseEquals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }
            var res = (LayerSettings)obj;
            if (res.Width != Width || res.Height != Height || !res.Margin.Equals(Margin)) { return false; }
            if (res.Opacity != Opacity || res.Visible != Visible ||
                res.BackgroundColor != BackgroundColor || res.Depth != Depth) { return false; }
            if (res.Type != Type || res.Level != Level) { return false; }
            return true;
        }

        /// <summary>
        /// Redeclaring Equals as abstract forces every concrete subclass to write its own equality.
        /// </summary>
        public abstract override bool Equals(object obj);

        /// <summary>
        /// Hashes only fields that baseEquals compares, so two objects equal under Equals hash
        /// alike, which matters for use in dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            var result = 1;
            // Each step multiplies by 397 and XORs in one field, so the order of fields changes
            // the result.
            result = (result * 397) ^ (Width + 2);
            result = (result * 397) ^ (Height + 2);
            result = (result * 397) ^ (Margin != null ? Margin.GetHashCode() : 1);
            result = (result * 397) ^ Opacity.GetHashCode();
            result = (result * 397) ^ (Visible ? 57 : 1);
            result = (result * 397) ^ BackgroundColor.GetHashCode();
            result = (result * 397) ^ (Depth + 1);
            result = (result * 397) ^ ((int)Type + 1);
            result = (result * 397) ^ ((int)Level + 1);
            return result;
        }
    }
}
