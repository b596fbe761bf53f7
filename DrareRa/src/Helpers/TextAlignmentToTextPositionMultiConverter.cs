/*
 * Converts a WPF VerticalAlignment and TextAlignment pair into a single TextPositioning value and
 * back, so one positioning setting can be bound to two separate alignment properties. The
 * object-based binding methods check their inputs and return UnsetValue for anything they cannot
 * handle. Valid inputs are passed to the typed Convert and ConvertBack overloads, which hold the
 * actual mapping.
 */
using DrareRa.ScreenController.Helpers;
using DrareRa.ViewModel;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DrareRa.Helpers
{
    public class TextAlignmentToTextPositionMultiConverter : BaseConverter, IMultiValueConverter
    {
        /// <summary>
        /// Converts vertical and horizontal alignment to TextPositioning for binding
        /// </summary>
        /// <returns>Converted text positioning</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With fewer than two values the binding has not supplied both alignments. Any values
            // after the second are ignored.
            if (values.Length < 2)
                return DependencyProperty.UnsetValue;

            var verticalAlignment = values[0];
            var horizontalAlignment = values[1];

            // Check value types are correct
            if (verticalAlignment is not VerticalAlignment) return DependencyProperty.UnsetValue;
            if (horizontalAlignment is not TextAlignment) return DependencyProperty.UnsetValue;

            return Convert((VerticalAlignment)values[0], (TextAlignment)values[1]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Any other input, including null, returns UnsetValue for both targets, so nothing is
            // transferred back to either alignment.
            if (value is not TextPositioning)
                return new object[] { DependencyProperty.UnsetValue, DependencyProperty.UnsetValue };

            var (vertical, horizontal) = ConvertBack((TextPositioning)value);
            return new object[] { vertical, horizontal };
        }

        /// <summary>
        /// Converts horizontal and vertical alignment to text positioning
        /// </summary>
        public TextPositioning Convert(VerticalAlignment? vertical, TextAlignment? horizontal)
        {
            // Bottom and Center each select their own row, and every other vertical value,
            // including Top, Stretch and null, falls into the top row. Within a row only Right and
            // Center are matched, and anything else, including Justify or null, gives the left
            // position. For example, (Stretch, Justify) gives TopLeft.
            if (vertical == VerticalAlignment.Bottom)
            {
                if (horizontal == TextAlignment.Right)
                    return TextPositioning.BottomRight;
                else if (horizontal == TextAlignment.Center)
                    return TextPositioning.BottomCenter;
                else
                    return TextPositioning.BottomLeft;
            }
            else if (vertical == VerticalAlignment.Center)
            {
                if (horizontal == TextAlignment.Right)
                    return TextPositioning.MiddleRight;
                else if (horizontal == TextAlignment.Center)
                    return TextPositioning.MiddleCenter;
                else
                    return TextPositioning.MiddleLeft;
            }
            else
            {
                if (horizontal == TextAlignment.Right)
                    return TextPositioning.TopRight;
                else if (horizontal == TextAlignment.Center)
                    return TextPositioning.TopCenter;
                else
                    return TextPositioning.TopLeft;
            }
        }

        /// <summary>
        /// This is the inverse of the typed Convert, with the Middle positions mapping to
        /// VerticalAlignment.Center. A round trip is not always exact, because Convert turns
        /// Stretch into Top and Justify into Left.
        /// </summary>
        public (VerticalAlignment, TextAlignment) ConvertBack(TextPositioning value)
        {
            switch (value)
            {
                case TextPositioning.TopLeft:
                    return (VerticalAlignment.Top, TextAlignment.Left);
                case TextPositioning.TopCenter:
                    return (VerticalAlignment.Top, TextAlignment.Center);
                case TextPositioning.TopRight:
                    return (VerticalAlignment.Top, TextAlignment.Right);

                case TextPositioning.MiddleLeft:
                    return (VerticalAlignment.Center, TextAlignment.Left);
                case TextPositioning.MiddleCenter:
                    return (VerticalAlignment.Center, TextAlignment.Center);
                case TextPositioning.MiddleRight:
                    return (VerticalAlignment.Center, TextAlignment.Right);

                case TextPositioning.BottomLeft:
                    return (VerticalAlignment.Bottom, TextAlignment.Left);
                case TextPositioning.BottomCenter:
                    return (VerticalAlignment.Bottom, TextAlignment.Center);
                case TextPositioning.BottomRight:
                    return (VerticalAlignment.Bottom, TextAlignment.Right);

                // A value outside the nine named cases, such as an undefined integer cast to the
                // enum, falls back to the centred position.
                default:
                    return (VerticalAlignment.Center, TextAlignment.Center);
            }
        }
    }
}
