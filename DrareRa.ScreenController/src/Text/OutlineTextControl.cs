/*
 * An Image that shows a rendered text bitmap; ResizeToText, false by default, makes
 * OutlineTextGenerator size the control to the text bounds instead of leaving Width and Height
 * unset.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.ScreenController.Text
{
	public class OutlineTextControl : Image
	{
		public bool ResizeToText
		{
			get { return (bool)GetValue(ResizeToTextProperty); }
			set { SetValue(ResizeToTextProperty, value); }
		}

		public static readonly DependencyProperty ResizeToTextProperty = DependencyProperty.Register(nameof(ResizeToText), typeof(bool), typeof(OutlineTextControl),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
	}
}
