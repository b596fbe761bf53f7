/*
 * Converts a window's ResizeMode into visibility for caption buttons. Maximizing is hidden for
 * NoResize and CanMinimize, and minimizing is hidden only for NoResize.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace DrareRa.Windows {
	/// <summary>
	/// Returns Collapsed for the two modes that cannot maximize; CanResize and CanResizeWithGrip
	/// stay Visible.
	/// </summary>
	internal class MaximizeVisibilityConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return (ResizeMode) value == ResizeMode.NoResize || (ResizeMode) value == ResizeMode.CanMinimize
				? Visibility.Collapsed
				: Visibility.Visible;
		}

		/// <summary>
		/// These converters work one way only, so converting back throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}

	internal class MinimizeVisibilityConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return (ResizeMode) value == ResizeMode.NoResize
				? Visibility.Collapsed
				: Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
