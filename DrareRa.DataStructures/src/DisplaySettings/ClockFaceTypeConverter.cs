/*
 * Binds the ClockFaceType enum to the Enums resource manager through ResourceEnumConverter, which
 * does the conversion work.
 */
using DrareRa.Languages;

namespace DrareRa.DataStructures.DisplaySettings
{
    public class ClockFaceTypeConverter : ResourceEnumConverter
    {
        public ClockFaceTypeConverter() : base(typeof(ClockFaceType), Enums.ResourceManager)
        {

        }
    }
}
