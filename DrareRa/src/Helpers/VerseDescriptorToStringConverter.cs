/*
 * Formats a verse descriptor as text through its ToString, using the format passed as the
 * binding's ConverterParameter, for one-way bindings.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ScreenController.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace DrareRa.Helpers
{
    /// <summary>
    /// Binding operation: OneWay
    /// Output type: string
    /// Input Type: VerseDescriptor
    /// Parameter Type: VerseDescriptorFormat
    /// </summary>
    [ValueConversion(typeof(VerseDescriptor), typeof(string), ParameterType = typeof(VerseDescriptorFormat))]
    public class VerseDescriptorToStringConverter : BaseConverter, IValueConverter
    {
    

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any other input type shows as an empty string rather than failing.
            if (value is not VerseDescriptor)
            {
                return "";
            }

            VerseDescriptor desc = (VerseDescriptor)value;
            VerseDescriptorFormat format;

            // Only a VerseDescriptorFormat value counts; any other parameter, including a plain
            // string from XAML or no parameter at all, falls back to Default.
            if (parameter is VerseDescriptorFormat)
            {
                format = (VerseDescriptorFormat)parameter;
            }
            else
            {
                format = VerseDescriptorFormat.Default;
            }

            return desc.ToString(format);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: writing back throws.
            throw new NotImplementedException();
        }
        #endregion
    }
}
