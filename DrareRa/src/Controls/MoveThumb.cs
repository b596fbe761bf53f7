/*
 * A drag thumb that moves the Control held in its DataContext within the nearest Canvas among its
 * logical parents, keeping it inside the canvas less the Bounds insets. Each DragDelta shifts
 * Canvas.Left and Canvas.Top by the clamped drag. With SnapEnabled, any edge that ends within 10
 * units of the matching canvas edge is pulled onto it. Nothing moves if the DataContext is not a
 * Control or no Canvas is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DrareRa.Core.Utilities;
using DrareRa.Managers.Utilities;

namespace DrareRa.Controls {
    public class MoveThumb: Thumb
    {
        /// <summary>
        /// Insets from each canvas edge that the item may not cross; the zero default lets it reach
        /// the edges.
        /// </summary>
        public static DependencyProperty BoundsProperty = DependencyProperty.Register("Bounds", typeof(Thickness), typeof(MoveThumb),
            new PropertyMetadata(new Thickness(0)));

        public Thickness Bounds
        {
            get { return (Thickness)GetValue(BoundsProperty); }
            set { SetValue(BoundsProperty, value); }
        }

        public static DependencyProperty SnapEnabledProperty = DependencyProperty.Register("SnapEnabled", typeof(bool), typeof(MoveThumb),
            new PropertyMetadata(false));

        public bool SnapEnabled
        {
            get { return (bool)GetValue(SnapEnabledProperty); }
            set { SetValue(SnapEnabledProperty, value); }
        }

        public MoveThumb()
        {
            base.DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);// Handles dragging of the thumb.
        }

        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The element dragged is the DataContext, not the thumb itself.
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

            double canvasLeft = Canvas.GetLeft(item);
            double canvasTop = Canvas.GetTop(item);
            // Gaps between the item's right and bottom edges and the canvas edges, so snapping can
            // test all four sides.
            double rightMargin = parentRoot.ActualWidth - item.ActualWidth - canvasLeft;
            double bottonMargin = parentRoot.ActualHeight - item.ActualHeight - canvasTop;
            // Example: canvas 500 wide, item 100 wide, Bounds.Right 20 gives a left range of
            // Bounds.Left to 380; a drag that would reach 395 stops at 380.
            double newLeft = MathsUtilities.Clamp(canvasLeft + e.HorizontalChange, 0 + Bounds.Left,
                parentRoot.ActualWidth - item.ActualWidth - Bounds.Right);

            double newTop = MathsUtilities.Clamp(canvasTop + e.VerticalChange, 0 + Bounds.Top,
                parentRoot.ActualHeight - item.ActualHeight - Bounds.Bottom);

            // The clamped move is subtracted rather than the raw drag, so the gaps match the
            // item's new position.
            rightMargin -= (newLeft - canvasLeft);
            bottonMargin -= (newTop - canvasTop);
            canvasLeft = newLeft;
            canvasTop = newTop;

            if (SnapEnabled)
            {
                var snaptolerance = 10;

                // Left and top are tested before right and bottom, so when both opposite edges are
                // within tolerance the right or bottom snap runs last and wins.
                if (Math.Abs(canvasLeft) < snaptolerance)
                {
                    rightMargin += canvasLeft;
                    canvasLeft = 0;
                }
                if (Math.Abs(canvasTop) < snaptolerance)
                {
                    bottonMargin += canvasTop;
                    canvasTop = 0;
                }
                if (Math.Abs(rightMargin) < snaptolerance)
                {
                    canvasLeft += rightMargin;
                    rightMargin = 0;
                }
                if (Math.Abs(bottonMargin) < snaptolerance)
                {
                    canvasTop += bottonMargin;
                    bottonMargin = 0;
                }
            }

            Canvas.SetLeft(item, canvasLeft);
            Canvas.SetTop(item, canvasTop);
        }
    }
}
