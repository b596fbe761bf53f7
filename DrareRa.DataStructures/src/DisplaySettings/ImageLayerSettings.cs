/*
 * Describes an image layer by file location and fill type. Equality adds both fields to the base
 * layer checks, and the inherited hash still fits because it reads only base fields.
 */
using System.Runtime.Serialization;
using Managers = DrareRa.Managers.Images;

namespace DrareRa.DataStructures.DisplaySettings
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class ImageLayerSettings : LayerSettings
    {
        #region Properties

        [DataMember]
        public string ImageLocation { get; set; }

        [DataMember]
        public Managers.Images.ImageFillType FillType { get; set; }

        #endregion Properties

        public ImageLayerSettings(string imageLocation)
        {
            ImageLocation = imageLocation;
            Type = LayerType.Image;
            // default gives the fill type enum's zero value, the same value the other constructor
            // uses.
            FillType = default(Managers.Images.ImageFillType);
        }

        public ImageLayerSettings()
        {
            // Starts with an empty location, whereas the other constructor stores whatever it is
            // given, including null.
            ImageLocation = "";
            Type = LayerType.Image;
            FillType = default(Managers.Images.ImageFillType);
        }

        public override LayerSettings Clone()
        {
            return (ImageLayerSettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj)) { return false; }
            var res = (ImageLayerSettings)obj;
            return res.ImageLocation == ImageLocation &&
                   res.FillType == FillType;
        }
    }
}
