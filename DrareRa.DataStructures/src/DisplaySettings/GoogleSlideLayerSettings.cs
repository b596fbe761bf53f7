/*
 * Describes a layer that shows one sub-slide of a Google Slides presentation. The sub-slide comes
 * either from an existing SubSlide or is built from the presentation id, slide index, slide id and
 * sub-slide index, with no preview image. Equality adds the sub-slide to the shared base checks.
 */
namespace DrareRa.DataStructures.DisplaySettings
{
    public class GoogleSlideLayerSettings : LayerSettings
    {
        public DrareRa.Managers.GoogleSlides.SubSlide SubSlide { get; set; }
        public bool ShouldUseCompatbailityMode { get; set; }
        public bool ShouldUseBasicMode { get; set; }

        public GoogleSlideLayerSettings(DrareRa.Managers.GoogleSlides.SubSlide subSlide)
        {
            SubSlide = subSlide;
            Type = LayerType.GoogleSlide;
        }

        public GoogleSlideLayerSettings(string presentationId, int slideIndex, string slideId, int subSlideIndex)
        {
            SubSlide = new Managers.GoogleSlides.SubSlide(presentationId, slideIndex, slideId, subSlideIndex, previewImage: null);
            Type = LayerType.GoogleSlide;
        }

        public override LayerSettings Clone()
        {
            return null;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj))
            {
                return false;
            }
            // The cast is valid because baseEquals has already required the same runtime type. The
            // two mode flags take no part in equality or hashing.
            return ((GoogleSlideLayerSettings)obj).SubSlide == SubSlide;
        }

        public override int GetHashCode()
        {
            var hashCode = 1083336908;
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            // The default comparer gives 0 for a null SubSlide instead of throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<DrareRa.Managers.GoogleSlides.SubSlide>.Default.GetHashCode(SubSlide);
            return hashCode;
        }
    }
}
