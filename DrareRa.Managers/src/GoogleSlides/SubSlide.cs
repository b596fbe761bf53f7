using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.Managers.GoogleSlides
{
    /// <summary>
    /// One animation step of one slide, with its preview image raising change notification.
    /// </summary>
    public class SubSlide : ObservableObject
    {
        public string PresentationId { get; }
        public int SlideIndex { get; }
        public string SlideId { get; }
        public int SubSlideIndex { get; }

        private BitmapSource previewImage;
        public BitmapSource PreviewImage
        {
            get
            {
                return previewImage;
            }
            set
            {
                SetProperty(ref previewImage, value);
            }
        }


        public SubSlide(string presenationId, int slideIndex, string slideId, int subSlideIndex, BitmapSource previewImage)
        {
            PresentationId = presenationId;
            SlideIndex = slideIndex;
            SlideId = slideId;
            SubSlideIndex = subSlideIndex;
            PreviewImage = previewImage;
        }

        /// <summary>
        /// Equality uses presentation, slide id and step index; two nulls are equal, and a null
        /// is never equal to a non-null subslide.
        /// </summary>
        public static bool operator ==(SubSlide slide1, SubSlide slide2)
        {
            if (slide1 is null || slide2 is null) return slide1 is null && slide2 is null;
            return slide1.PresentationId == slide2.PresentationId
                && slide1.SlideId == slide2.SlideId
                && slide1.SubSlideIndex == slide2.SubSlideIndex;
        }

        public static bool operator !=(SubSlide slide1, SubSlide slide2)
        {
            return !(slide1 == slide2);
        }

        public override bool Equals(object obj)
        {
            if (obj is SubSlide) return this == (SubSlide)obj;
            else return base.Equals(obj);
        }

        /// <summary>
        /// Determines if the subslide has the same ID as the comparator and either the subslide is the same as the comparator, or before or after it.
        /// </summary>
        public bool IsAdjacentOrOrEqualTo(SubSlide comparator)
        {
            if (SlideId != comparator.SlideId) return false;
            if (Math.Abs(SubSlideIndex - comparator.SubSlideIndex) > 1) return false;
            return true;
        }

        /// <summary>
        /// Hashes the same fields that equality uses, so equal slides hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1944621925;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PresentationId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SlideId);
            hashCode = hashCode * -1521134295 + SubSlideIndex.GetHashCode();
            return hashCode;
        }
    }
}
