/*
 * Chains converters in list order: Aggregate feeds each output into the next, so [A, B] yields
 * B(A(value)), with the same targetType, parameter and culture passed to each; an empty group
 * returns the input unchanged, and ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace DrareRa.Helpers
{
    public class ValueConverterGroup : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                                 System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
