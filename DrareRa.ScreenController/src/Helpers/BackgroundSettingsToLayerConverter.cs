/*
 * Multi-value converter that turns background settings and a layer name into a LayerViewModel for
 * that one layer; conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DrareRa.DataStructures.Settings;
using DrareRa.ScreenController.ViewModel;

namespace DrareRa.ScreenController.Helpers;

public class BackgroundSettingsToLayerConverter : BaseConverter, IMultiValueConverter
{
    public BackgroundSettingsToLayerConverter()
    {
    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var settings = values[0] as BackgroundSettings;

        // Expects exactly two values with the settings first; otherwise the binding gets null. A
        // non-string second value reaches GetLayerSettings as null.
        if (settings is null || values.Length != 2)
            return null;

        return new LayerViewModel(settings.GetLayerSettings(values[1] as string));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
