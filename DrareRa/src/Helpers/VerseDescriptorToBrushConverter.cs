/*
 * Maps a verse descriptor to the brush the application resources define for its verse type, for
 * one-way bindings.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ScreenController.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace DrareRa.Helpers
{
    /// <summary>
    /// Binding operation: OneWay
    /// Output type: Brush
    /// </summary>
    [ValueConversion(typeof(VerseDescriptor), typeof(Brush))]
    public class VerseDescriptorToBrushConverter : BaseConverter, IValueConverter
    {
      

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any other input type yields no brush.
            if (value is not VerseDescriptor)
            {
                return null;
            }

            VerseDescriptor verse = (VerseDescriptor)value;
            // The key is built from the Type's text: a Type printing as X looks up
            // SongVerseTypesBrush.X; a missing key or a non-Brush resource gives null.
            return Application.Current.TryFindResource($"SongVerseTypesBrush.{verse.Type}") as Brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
