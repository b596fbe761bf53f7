using DrareRa.Languages;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Lets TransitionDirection values be shown with the localized names held in the Enums
    /// resources.
    /// </summary>
    public class TransitionDirectionConverter : ResourceEnumConverter
    {
        public TransitionDirectionConverter() :
            base(typeof(TransitionDirection), Enums.ResourceManager)
        {
        }
    }
}
