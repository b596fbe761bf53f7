using DrareRa.Languages;
using System.Resources;

namespace DrareRa.ServiceList {
    /// <summary>
    /// Shows RundownItemTypes values with names taken from the Enums resources.
    /// </summary>
    public class RundownItemTypesConverter : ResourceEnumConverter {
        public RundownItemTypesConverter() : base(typeof(RundownItemTypes), Enums.ResourceManager) { }
    }
}
