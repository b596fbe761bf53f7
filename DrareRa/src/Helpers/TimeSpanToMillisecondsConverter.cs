/*
 * Exposes a TimeSpan binding source as a double count of milliseconds and turns such a double back
 * into a TimeSpan.
 */
using DrareRa.ScreenController.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace DrareRa.Helpers
{
    /// <summary>Used for the Stage Display Move Animation to determine its bindings</summary>
    public class TimeSpanToMillisecondsConverter : BaseConverter, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null is handled here. Any other value is cast directly to TimeSpan.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return ((TimeSpan)value).TotalMilliseconds;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, a boxed 1500.0 becomes a TimeSpan of 1.5 seconds.
            return TimeSpan.FromMilliseconds((double)value);
        }
    }
}
