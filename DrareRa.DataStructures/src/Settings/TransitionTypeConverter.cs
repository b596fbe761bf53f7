using DrareRa.Languages;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Converter that converts between strings and TransitionTypes
    /// </summary>
    public class TransitionTypeConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Constructor - defines the ResourceManager
        /// </summary>
        public TransitionTypeConverter() : base(typeof(TransitionType), Languages.Enums.ResourceManager) { }
    }
}
