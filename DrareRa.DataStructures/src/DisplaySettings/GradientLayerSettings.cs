/*
 * Describes a two-colour gradient layer: its kind, both colours, a reflected flag and two points,
 * all serialized as data members. Both constructors start with a linear gradient, and the
 * parameterless one runs from black to black. GradientTypeConverter pairs the GradientType enum
 * with the Enums resource manager.
 */
using System.Runtime.Serialization;
using System.Windows;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class GradientLayerSettings : LayerSettings
    {
        #region Properties

        [DataMember]
        public GradientType TypeOfGradient { get; set; }

        [DataMember]
        public Colour GradColor1 { get; set; }

        [DataMember]
        public Colour GradColor2 { get; set; }

        [DataMember]
        public bool Reflected { get; set; }

        [DataMember]
        public Point Point1 { get; set; }
        
        [DataMember]
        public Point Point2 { get; set; }
        
        #endregion Properties

        public GradientLayerSettings(Colour color1, Colour color2)
        {
            GradColor1 = color1;
            GradColor2 = color2;
            TypeOfGradient = GradientType.Linear;
            Type = LayerType.Gradient;
        }

        public GradientLayerSettings()
        {
            GradColor1 = Colour.FromColor(System.Windows.Media.Colors.Black);
            GradColor2 = Colour.FromColor(System.Windows.Media.Colors.Black);
            TypeOfGradient = GradientType.Linear;
            Type = LayerType.Gradient;
        }

        public override LayerSettings Clone()
        {
            return (GradientLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            // The inherited hash reads only fields that baseEquals compares, so gradients that are
            // equal here still hash alike without an override.
            if (!baseEquals(obj)) { return false; }
            var res = (GradientLayerSettings)obj;
            // Point == compares X and Y exactly.
            return res.TypeOfGradient == TypeOfGradient &&
                   res.GradColor1 == GradColor1 &&
                   res.GradColor2 == GradColor2 &&
                   res.Reflected == Reflected &&
                   res.Point1 == Point1 &&
                   res.Point2 == Point2;
        }
    }

    /// <summary>
    /// Pairs GradientType with the Enums resource manager for ResourceEnumConverter.
    /// </summary>
    public class GradientTypeConverter : ResourceEnumConverter
    {
        public GradientTypeConverter() : base(typeof(GradientType), Enums.ResourceManager)
        {

        }
    }
}
