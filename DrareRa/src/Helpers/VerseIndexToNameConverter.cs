/*
 * Turns a stored passage string into its display name by wrapping it in a LegacyBiblePassage and
 * reading PassageName. The multi-value form picks the bible by key from the bible database, and
 * the single-value form always uses the default bible.
 */
using DrareRa.DataStructures.Database;
using DrareRa.ScreenController.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace DrareRa.Helpers
{

    public class VerseIndexToNameConverter : BaseConverter, IValueConverter, IMultiValueConverter
    {  

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // values[0] is the passage; a null, empty or non-string passage returns an empty
            // string before values[1] is read, otherwise the binding must supply two values.
            if (string.IsNullOrEmpty(values[0] as string))
            {
                return "";
            }

            Bible bible;
            // A non-string key, or one missing from the database, falls back to DefaultBible.
            if (values[1] is string && DrareRaApp.Model.BibleDatabase.Items.ContainsKey(values[1] as string)) 
            {
                bible = DrareRaApp.Model.BibleDatabase[values[1] as string];
            }
            else
            {
                bible = DrareRaApp.Model.DefaultBible;
            }
            return new Bible.LegacyBiblePassage(bible, (string)values[0], "").PassageName;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (string.IsNullOrEmpty(value as string))
            {
                return "";
            }
            return new Bible.LegacyBiblePassage(DrareRaApp.Model.DefaultBible, (string)value, "").PassageName;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
