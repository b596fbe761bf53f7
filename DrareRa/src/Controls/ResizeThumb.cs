/*
 * A thumb placed on an edge or corner of a Canvas-positioned item that resizes that item during a
 * drag; the thumb's own VerticalAlignment and HorizontalAlignment choose which sides move.
 * Dragging a top or left edge moves the item's position as well as its size, while bottom and
 * right change only the size. Each change is clamped between the canvas edge less Bounds and the
 * item's minimum size, and is optionally snapped within 10 units of the canvas edge. With Shift
 * held on a corner thumb, the item keeps its starting proportions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DrareRa.Core.Utilities;
using DrareRa.Managers.Utilities;

namespace DrareRa.Controls {
    public class ResizeThumb : Thumb
    {
		public static DependencyProperty BoundsProperty = DependencyProperty.Register("Bounds", typeof(Thickness), typeof(ResizeThumb),
			new PropertyMetadata(new Thickness(0)));

		public Thickness Bounds
		{
			get { return (Thickness)GetValue(BoundsProperty); }
			set { SetValue(BoundsProperty, value); }
		}
		public static DependencyProperty SnapEnabledProperty = DependencyProperty.Register("SnapEnabled", typeof(bool), typeof(ResizeThumb),
			new PropertyMetadata(false));

		public bool SnapEnabled
		{
			get { return (bool)GetValue(SnapEnabledProperty); }
			set { SetValue(SnapEnabledProperty, value); }
		}
        public ResizeThumb()
        {
            base.DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var item = this.DataContext as Control;

            if (item == null)
                return;

            FrameworkElement parentRoot = item;

            // Get the canvas to ensure the item does not move outside the canvas.
            do
            {
                parentRoot = parentRoot.Parent as FrameworkElement;

                if (parentRoot == null)
                    return;
            } while (!(parentRoot is Canvas));
            var snaptolerance = 10.0;
            var canvasTop = Canvas.GetTop(item);
            var canvasLeft = Canvas.GetLeft(item);
            // The starting Width and Height, not the Actual sizes, are the values adjusted;
            // itemWidth and itemHeight stay fixed to supply the aspect ratio later.
            var itemWidth = item.Width;
            var itemHeight = item.Height;
            var contentWidth = item.Width;
            var contentHeight = item.Height;
            switch (this.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                {
                    // newHeight is how far the top edge moves down, so a positive value shrinks
                    // the item. Example: top 50, Bounds.Top 0, ActualHeight 100, MinHeight 20 give
                    // the range -50..80; a drag of -70 clamps to -50, the height grows by 50 and
                    // the top becomes 0.
                    var newHeight = MathsUtilities.Clamp(e.VerticalChange, -canvasTop + Bounds.Top, item.ActualHeight - item.MinHeight);                    
                    if (SnapEnabled && Math.Abs(canvasTop+newHeight) < snaptolerance)
                        newHeight = -canvasTop;
                        // Runs regardless of snapping; the if above governs only the snap
                        // assignment.
                        contentHeight -= newHeight;
                        canvasTop += newHeight;
                    break;
                }
                case VerticalAlignment.Bottom:
                {
                    // The drag is negated so newHeight is again the shrink amount; the lower limit
                    // keeps the bottom edge at or above the canvas height less Bounds.Bottom.
                    var newHeight = MathsUtilities.Clamp(-e.VerticalChange, canvasTop + item.ActualHeight - parentRoot.ActualHeight + Bounds.Bottom, 
                        item.ActualHeight - item.MinHeight);

                    // The tested value is the gap left below the new bottom edge; within tolerance
                    // the bottom is set flush with the canvas.
                    if (SnapEnabled && Math.Abs(parentRoot.ActualHeight - canvasTop - item.ActualHeight + newHeight) < snaptolerance)
                        newHeight = canvasTop + item.ActualHeight - parentRoot.ActualHeight;

                        contentHeight -= newHeight;
                    break;
                }
            }

            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                {
                    // Same scheme as the top edge, on the horizontal axis, limited by Bounds.Left
                    // and MinWidth.
                    var newWidth = MathsUtilities.Clamp(e.HorizontalChange, -canvasLeft + Bounds.Left, 
                        item.ActualWidth - item.MinWidth);

                    if (SnapEnabled && Math.Abs(canvasLeft+newWidth) < snaptolerance)
                        newWidth = -canvasLeft;

                        contentWidth -= newWidth;
                        canvasLeft += newWidth;
                    break;
                }
                case HorizontalAlignment.Right:
                {
                    // Same scheme as the bottom edge, for the right side and Bounds.Right.
                    var newWidth = MathsUtilities.Clamp(-e.HorizontalChange, canvasLeft + item.ActualWidth - parentRoot.ActualWidth +Bounds.Right, 
                        item.ActualWidth - item.MinWidth);

                    if (SnapEnabled && Math.Abs(parentRoot.ActualWidth - canvasLeft - item.ActualWidth + newWidth) < snaptolerance)
                        newWidth = canvasLeft + item.ActualWidth - parentRoot.ActualWidth;

                        contentWidth -= newWidth;
                    break;
                }
            }
            // The proportional resize applies only to corner thumbs; edge thumbs, or stretch and
            // center alignments, ignore Shift.
            if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    && HorizontalAlignment is HorizontalAlignment.Left or HorizontalAlignment.Right
                    && VerticalAlignment is VerticalAlignment.Top or VerticalAlignment.Bottom)
            {
                double newCombinedHeight = contentHeight;
                double newCombinedWidth = contentWidth;
                // The axis with the larger drag sets the size, and the other axis is recomputed
                // from the starting ratio. Example: start 200x100 and a mainly horizontal drag to
                // width 300 give height 300/200*100 = 150.
                if (Math.Abs(e.HorizontalChange)>Math.Abs(e.VerticalChange))//Find smallest movement then
                    newCombinedHeight = contentWidth / itemWidth * itemHeight;
                else
                    newCombinedWidth = contentHeight/itemHeight* itemWidth;
                // For top or left corners, the position moves by the size the ratio added, so the
                // opposite edge stays where it was.
                if (VerticalAlignment == VerticalAlignment.Top)
                    canvasTop = canvasTop - newCombinedHeight + contentHeight;
                if (HorizontalAlignment == HorizontalAlignment.Left)
                    canvasLeft =  canvasLeft - newCombinedWidth + contentWidth;
                contentWidth = newCombinedWidth;
                contentHeight = newCombinedHeight;
            }
            Canvas.SetLeft(item, canvasLeft);
            Canvas.SetTop(item, canvasTop);
            item.Width = contentWidth;
            item.Height = contentHeight;
            // Marks the drag handled so DragDelta stops routing to ancestors.
            e.Handled = true;
        }
    }
}
