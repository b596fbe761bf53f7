/*
 * Adds a bindable ImageSource property to a standard radio button; the class only stores the
 * value, so any image shown comes from a template or style that binds it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrareRa.Controls
{
    public class ImageRadioButton : RadioButton
    {
        public static readonly DependencyProperty ImageSourceProperty =
                DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageRadioButton), new PropertyMetadata());

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }


    }
}
