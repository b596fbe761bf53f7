using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace DrareRa.Languages
{
    /// <summary>
    /// Converts enum values to and from localised display text held in a resource file under keys
    /// of the form <c>EnumTypeName_MemberName</c>. A missing key falls back to the member name.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        readonly ResourceManager resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager) : base(type)
        {
            this.resourceManager = resourceManager;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return GetText(value, culture ?? CultureManager.UICulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Display text first, then the member name (or number) as written in code.
                foreach (var member in Enum.GetValues(EnumType))
                {
                    if (GetText(member, culture ?? CultureManager.UICulture) == text)
                        return member;
                }
                return Enum.Parse(EnumType, text, true);
            }
            return base.ConvertFrom(context, culture, value);
        }

        string GetText(object value, CultureInfo culture)
        {
            string name = Enum.GetName(EnumType, value) ?? value.ToString();
            string text = resourceManager?.GetString(EnumType.Name + "_" + name, culture);
            return string.IsNullOrEmpty(text) ? name : text;
        }

        /// <summary>
        /// Gives the display text of an enum value through the ResourceEnumConverter named by its
        /// TypeConverter attribute, or the plain member name when it has none.
        /// </summary>
        public static string ConvertToString(Enum value)
        {
            if (value == null) return null;
            if (TypeDescriptor.GetConverter(value.GetType()) is ResourceEnumConverter converter)
                return converter.ConvertToString(null, CultureManager.UICulture, value);
            return value.ToString();
        }
    }
}
