using DrareRa.Core;
using DrareRa.DataStructures.Database.Bible;
using DrareRa.ScreenController.Helpers;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DrareRa.Helpers
{
    /*
     * Converts between a Bible MultiCue and an IEnumerable. Static methods available to go
     * this way. ConvertBack can be set back to a Bible MultiCue by WPF/XAML binding.
     */

    /// <summary>Converter for a Bible <see cref="MultiCue{Verse}"/> and <see cref="IEnumerable{Verse}"/> and vice versa</summary>
    public class BibleVerseMultiCueToIEnumerableConverter : BaseConverter, IValueConverter
    {
        /// <inheritdoc cref="IValueConverter.Convert(object, Type, object, CultureInfo)"/>
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Any other type, including null, yields UnsetValue so that the binding falls back to
            // its default.
            if (!(value is MultiCue<Verse>))
                return DependencyProperty.UnsetValue;

            var multiCue = value as MultiCue<Verse>;

            // Hands out the cue collection itself rather than a copy.
            return multiCue != null ? (object)multiCue.Cues : DependencyProperty.UnsetValue;
        }

        /// <inheritdoc cref="IValueConverter.ConvertBack(object, Type, object, CultureInfo)"/>
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Accepts any IEnumerable coming back from the view, not only a list of verses.
            if (!(value is IEnumerable verses))
            {
                return DependencyProperty.UnsetValue;
            }

            // OfType silently drops null and non-Verse items. An empty sequence gives an empty
            // MultiCue, not UnsetValue.
            return new MultiCue<Verse>(verses.OfType<Verse>());
        }
    }
}
