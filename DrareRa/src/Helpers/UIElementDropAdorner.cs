/*
 * Renders a drop-target overlay: a translucent bordered rectangle inset from the adorned element,
 * with an image and a localized prompt stacked and centred in it, all sized from the element's
 * RenderSize.
 */
using GongSolutions.Wpf.DragDrop;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrareRa.Languages;

namespace DrareRa.Helpers
{
    public class UIElementDropAdorner : DropTargetAdorner
    {
        public UIElementDropAdorner(UIElement adornedElement, DropInfo dropInfo) : base(adornedElement, dropInfo)
        {
            // Keeps the overlay out of focus and hit testing, so input still reaches the element
            // beneath.
            Focusable = false;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Insets 10 per side: a 300×200 element gives a 280×180 rectangle at (10,10).
            Rect rect = new Rect(10, 10, AdornedElement.RenderSize.Width - 20, AdornedElement.RenderSize.Height - 20);

            // FindResource throws if any of these keys is missing.
            Color color = (Color)FindResource("LightBackgroundColor");
            Brush pen = (Brush)FindResource("DarkBackground");
            Brush textBrush = (Brush)FindResource("Foreground");

            drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(200, color.R, color.G, color.B)), new Pen(pen, 4), rect);

            BitmapImage img = new BitmapImage(new Uri("pack://application:,,,/DrareRa;component/Resources/Skins/Default/Images/add.png", UriKind.Absolute));

            Typeface typeface = new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            FormattedText text = new FormattedText(BasicView.AltText_DropItemsHere, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, 24, textBrush);

            Point center = new Point(AdornedElement.RenderSize.Width / 2, AdornedElement.RenderSize.Height / 2);

            // Centres the image-and-text block: height 200, with image and text 32 high each,
            // gives 100 − 32 = 68 for the image, so the text starts at 100.
            double deltaY = (center.Y - (img.Height + text.Height) / 2);
            Point textPoint = new Point(center.X - text.WidthIncludingTrailingWhitespace / 2, deltaY + img.Height);

            drawingContext.DrawImage(img, new Rect(center.X - img.Width / 2, deltaY, img.Width, img.Height));
            drawingContext.DrawText(text, textPoint);
        }
    }
}
