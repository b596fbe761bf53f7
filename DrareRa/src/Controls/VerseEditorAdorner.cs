/*
 * Draws verse markers behind a text box, one text line at a time. The text is described by the
 * song parser, and each line's descriptor picks brushes from resources named after its verse type.
 * Header and content lines get a coloured bar at the left edge. Header lines also get a faint
 * background band and a separator line across their top. The drawing is invalidated on every text
 * change, so it follows edits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.Controls
{
    public class VerseEditorAdorner : Adorner
    {
        /// <summary>
        /// Null when the adorned element is not a TextBox, in which case no handler is attached and
        /// OnRender draws nothing.
        /// </summary>
        TextBox AdornedTextBox;
        public VerseEditorAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            this.IsClipEnabled = true;
            AdornedTextBox = adornedElement as TextBox;
            if (AdornedTextBox == null)
                return;
            AdornedTextBox.TextChanged += AdornedTextBox_TextChanged;
            // The adorner only draws and passes mouse input through to the text box beneath it.
            this.IsHitTestVisible = false;
        }

        private void AdornedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (AdornedTextBox == null || ActualWidth == 0 || ActualHeight == 0)
                return;
            base.OnRender(drawingContext);

            // The line height is taken as font size times the family's line spacing, so row
            // placement assumes every line has this same height.
            var height = AdornedTextBox.FontSize * AdornedTextBox.FontFamily.LineSpacing;
            
            int y = 0;
            // y advances once per descriptor, so each descriptor is drawn one line height below
            // the one before it.
            foreach (var descriptor in SongParser.Singleton.DescribeText(AdornedTextBox.Text))
            {
                var borderBrush = TryFindResource("SongVerseTypesBorderBrush." + descriptor.VerseType) as Brush;
                var fillBrush = TryFindResource("SongVerseTypesBrush." + descriptor.VerseType) as Brush;
                // Works on a copy, so lowering the opacity does not alter the shared resource
                // brush, which may also be frozen. When the resource is missing, the result is
                // null and no background is filled.
                var fillBrushClone = fillBrush?.Clone();
                if (fillBrushClone != null)
                {
                    fillBrushClone.Opacity = 0.2;
                }
                double ypos = y * height + 1.75;
                if(descriptor.Type == LineType.Header || descriptor.Type == LineType.Content)
                {
                    // Draw meta line
                    drawingContext.DrawLine(new Pen(fillBrush, 10), new Point(6, ypos), new Point(6, ypos + height + 1));
                }
                if(descriptor.Type == LineType.Header)
                {
                    // Draw background
                    var rect = new Rect(1, ypos, (ActualWidth - 2), height);
                    drawingContext.DrawRectangle(fillBrushClone, null, rect);
                    // Draw new line
                    drawingContext.DrawLine(new Pen(borderBrush, 2), new Point(1, ypos), new Point(ActualWidth - 1, ypos));
                }
                y++;
            }
        }
    }
}
