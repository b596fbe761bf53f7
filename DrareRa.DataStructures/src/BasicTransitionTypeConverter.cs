/*
 * Binds a ResourceEnumConverter to the BasicTransitionType enum and the Enums resource manager;
 * all behaviour is inherited.
 */
using DrareRa.Languages;

namespace DrareRa.DataStructures
{
    public class BasicTransitionTypeConverter : ResourceEnumConverter
    {
        public BasicTransitionTypeConverter() :
            base(typeof(BasicTransitionType), Enums.ResourceManager)
        {
        }
    }
}
