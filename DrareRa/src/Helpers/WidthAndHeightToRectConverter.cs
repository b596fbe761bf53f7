/*
 * Builds a Rect anchored at the origin from a multi-binding's width and height, so 300.0 and 200.0
 * give Rect(0, 0, 300, 200). Unless both values are boxed doubles, for example ints or unset
 * values, it returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DrareRa.ScreenController.Helpers;

namespace DrareRa.Helpers
{
    public class WidthAndHeightToRectConverter : BaseConverter, IMultiValueConverter
    {
       

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] is not double || values[1] is not double)
            {
                return null;
            }

            double width = (double)values[0];
            double height = (double)values[1];

            return new Rect(0.0, 0.0, width, height);

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
