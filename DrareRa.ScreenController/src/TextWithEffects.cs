using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media;

namespace DrareRa.ScreenController
{
    class TextWithEffects : FrameworkElement   // Must subclass FrameworkElement to override OnRender
    {
        public string TextContents = "Text Effects";
        public string FontFamily = "Verdana";
        public double FontSize = 12;

        public Color FontColor = Colors.BlueViolet;

        public Color OutlineColor = Colors.Turquoise;
        public Color ShadowColor = Colors.SlateGray;

        public bool HasOutline = false;
        public bool HasShadow = false;

        public string FontWeight = "Normal";
        public string FontStyle = "Normal";
        public string FontAlignment = "Left";

        public double OutlineSize = 2;
        public double ShadowSize = 2;

        private FormattedText formattedText;
        private Geometry textGeometry;

        private Point targetLocation;

        public TextWithEffects()
        {
            BuildText();
        }

        public void BuildText()
        {
            formattedText = new FormattedText(
            TextContents,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(FontFamily),
            FontSize,
            System.Windows.Media.Brushes.White);

            // We don't use font style, because using SetFontWeight was the only way to override one part of the text.
            if (FontWeight == "Bold")
            {
                formattedText.SetFontWeight(FontWeights.Bold);
            }
            if (FontStyle == "Italic")
            {
                formattedText.SetFontStyle(System.Windows.FontStyles.Italic);
            }
            
            // FontAlignment must be an exact TextAlignment name, or Enum.Parse throws.
            formattedText.TextAlignment = (System.Windows.TextAlignment)System.Enum.Parse(typeof(System.Windows.TextAlignment), FontAlignment);

            // Additional FormattedText based effects can be added here.
            formattedText.SetFontWeight(FontWeights.Bold, 0, Math.Min(2, TextContents.Length)); // Sets bold to the first 2 characters.

            // Centred text is anchored at half the element width; ActualWidth is 0 when this runs
            // in the constructor.
            targetLocation = (formattedText.TextAlignment != System.Windows.TextAlignment.Center) ?
                new Point(0, 0) : new Point(ActualWidth / 2, 0);
            textGeometry = formattedText.BuildGeometry(targetLocation);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn before layout gives the element a width.
            if (ActualWidth <= 0) return;

            // Shadow is a simple copy of the main geometry with a different color. This is drawn first
            // so that the outline and text will draw over this.
            if (HasShadow)
            {
                drawingContext.PushTransform(new TranslateTransform(ShadowSize, ShadowSize));
                drawingContext.DrawGeometry(
                new SolidColorBrush(ShadowColor),
                null,
                textGeometry);
                drawingContext.Pop();
            }

            // The outline is drawn as the stroke of the same geometry that is filled with the text
            // colour.
            var outlinePen = HasOutline ? new Pen(new SolidColorBrush(OutlineColor), OutlineSize) : null;
            drawingContext.DrawGeometry(
            new SolidColorBrush(FontColor),
            outlinePen,
            textGeometry);
           
        }
    }
}
