/*
 * Passes the MediaTypes enum and Enums.ResourceManager to ResourceEnumConverter, which does the
 * conversion.
 */
using DrareRa.Languages;

namespace DrareRa.Managers
{
    public class MediaTypeConverter : ResourceEnumConverter
    {
        public MediaTypeConverter() : base(typeof(MediaTypes), Enums.ResourceManager)
        {
        }
    }
}
