using DrareRa.Languages;
using System.Resources;

namespace DrareRa.ServiceList {
    /// <summary>
    /// Shows ServiceItemTypes values with names taken from the Enums resources.
    /// </summary>
    public class ServiceItemTypesConverter : ResourceEnumConverter {
        public ServiceItemTypesConverter() : base(typeof(ServiceItemTypes), Enums.ResourceManager) { }
    }
}
