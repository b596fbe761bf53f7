/*
 * Shows its content through a scale transform followed by a translate transform, so the content
 * can be zoomed about its center and panned. MeasureOverride measures the content at its natural
 * size and derives MinZoom, the zoom at which the whole content fits the available space. It also
 * sizes the viewport and computes the pan limits. Coercion keeps Zoom at or above MinZoom and
 * keeps PanX and PanY within those limits. PanX and PanY give, in unscaled content units, how far
 * the content point shown at the viewport center lies from the content's center. ActiveArea
 * mirrors the visible rectangle in content coordinates and can also be set to pan, and two flags
 * stop pan updates and active-area updates from feeding back into each other.
 */
using DrareRa.Core.Utilities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrareRa.Managers.Utilities;

namespace DrareRa.Controls
{
    // The ZoomPanContent is a zoomable and pannable content control also
    // supporting a so-called active area. The zooming is done on a "center of
    // the content" basis and always preserving the content's aspect ratio.
    // Panning is supported while zoomed in.

    public class ZoomPanContent : ContentControl
    {
        // Variables.
        private Size viewportSize;
        /// <summary>
        /// Last measure constraint; MinZoom and the scale factors in MeasureOverride are measured
        /// against it.
        /// </summary>
        private Size maxViewportSize;
        /// <summary>
        /// Set while updatePan writes ActiveArea, so applyActiveArea ignores that change instead of
        /// writing PanX and PanY back.
        /// </summary>
        private bool internalUpdatePan;
        /// <summary>
        /// Set while applyActiveArea writes PanX and PanY, so the updatePan calls this triggers
        /// move the content but leave ActiveArea as the caller set it.
        /// </summary>
        private bool internalActiveAreaChange;

        // Bindable properties.
        // Zoom.

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        /// <summary>
        /// AffectsMeasure makes a Zoom change rerun MeasureOverride, which recomputes the viewport
        /// and pan limits for the new level; only a lower bound is coerced.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register("Zoom", typeof(double), typeof(ZoomPanContent), 
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure, zoomChanged, zoomCoerce));

        private static void zoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZoomPanContent).zoomToLevel((double)e.NewValue);
        }

        /// <summary>
        /// OnApplyTemplate replaces this with the instance placed in the content's render
        /// transform; until then this instance is attached to nothing.
        /// </summary>
        private ScaleTransform scaleChildTransform = new();

        private void zoomToLevel(double level)
        {
            scaleChildTransform.ScaleX = scaleChildTransform.ScaleY = level;
            // The pan translation is multiplied by Zoom, so it must be recomputed after the scale
            // changes.
            updatePan();
        }

        private static object zoomCoerce(DependencyObject d, object baseValue)
        {
            return (d as ZoomPanContent).coerceZoom((double)baseValue);
        }

        /// <summary>
        /// Raises values below MinZoom to MinZoom, e.g. with MinZoom 0.5 a requested 0.2 becomes
        /// 0.5.
        /// </summary>
        private double coerceZoom(double level)
        {
            if (level < MinZoom)
            {
                level = MinZoom;
            }
            return level;
        }

        // Minimum zoom.

        public double MinZoom
        {
            get { return (double)GetValue(MinZoomProperty); }
            private set { SetValue(MinZoomProperty, value); }
        }

        /// <summary>
        /// Set only from MeasureOverride; a change re-coerces Zoom, so less available space can
        /// raise the current zoom.
        /// </summary>
        public static readonly DependencyProperty MinZoomProperty =
            DependencyProperty.Register("MinZoom", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, minZoomChanged));

        private static void minZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ZoomProperty);
        }

        // Pan X.

        public double PanX
        {
            get { return (double)GetValue(PanXProperty); }
            set { SetValue(PanXProperty, value); }
        }

        /// <summary>
        /// Coerced into MinPanX..MaxPanX, which MeasureOverride derives from the viewport, Zoom and
        /// content size.
        /// </summary>
        public static readonly DependencyProperty PanXProperty =
            DependencyProperty.Register("PanX", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panChanged, coercePanX));

        private static object coercePanX(DependencyObject d, object baseValue)
        {
            return MathsUtilities.Clamp((double)baseValue, (d as ZoomPanContent).MinPanX, (d as ZoomPanContent).MaxPanX);
        }

        // Minimum panX according to current size.

        public double MinPanX
        {
            get { return (double)GetValue(MinPanXProperty); }
            private set { SetValue(MinPanXProperty, value); }
        }

        /// <summary>
        /// Each pan limit change re-coerces both PanX and PanY against the new bounds.
        /// </summary>
        public static readonly DependencyProperty MinPanXProperty =
            DependencyProperty.Register("MinPanX", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panConstraintChanged));

        // Maximum panX according to current size.

        public double MaxPanX
        {
            get { return (double)GetValue(MaxPanXProperty); }
            private set { SetValue(MaxPanXProperty, value); }
        }

        public static readonly DependencyProperty MaxPanXProperty =
            DependencyProperty.Register("MaxPanX", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panConstraintChanged));

        // Pan Y.

        public double PanY
        {
            get { return (double)GetValue(PanYProperty); }
            set { SetValue(PanYProperty, value); }
        }

        public static readonly DependencyProperty PanYProperty =
            DependencyProperty.Register("PanY", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panChanged, coercePanY));

        private static object coercePanY(DependencyObject d, object baseValue)
        {
            return MathsUtilities.Clamp((double)baseValue, (d as ZoomPanContent).MinPanY, (d as ZoomPanContent).MaxPanY);
        }

        // Minimum panY according to current size.

        public double MinPanY
        {
            get { return (double)GetValue(MinPanYProperty); }
            private set { SetValue(MinPanYProperty, value); }
        }

        public static readonly DependencyProperty MinPanYProperty =
            DependencyProperty.Register("MinPanY", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panConstraintChanged));

        // Maximum panY according to current size.

        public double MaxPanY
        {
            get { return (double)GetValue(MaxPanYProperty); }
            private set { SetValue(MaxPanYProperty, value); }
        }

        public static readonly DependencyProperty MaxPanYProperty =
         DependencyProperty.Register("MaxPanY", typeof(double), typeof(ZoomPanContent), new PropertyMetadata(0.0, panConstraintChanged));

        /// <summary>
        /// Added after the scale in the transform group, so its offsets are not multiplied by Zoom.
        /// </summary>
        private TranslateTransform translateChildTransform = new();

        private static void panChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZoomPanContent).updatePan();
        }

        /// <summary>
        /// Does nothing while Content is null; throws if Content is any other non-FrameworkElement,
        /// because the cast result is dereferenced.
        /// </summary>
        private void updatePan()
        {
            if (Content == null)
            {
                return;
            }
            Size childSize = (Content as FrameworkElement).DesiredSize;
            // Places content x = childWidth/2 + PanX at the viewport center: with child width
            // 1600, PanX 100, Zoom 0.5 and viewport width 800, X = (-100 - 800) * 0.5 + 400 = -50,
            // and point 900 scales to 450, landing at 400.
            translateChildTransform.X = (-PanX - childSize.Width / 2) * Zoom + viewportSize.Width / 2;
            translateChildTransform.Y = (-PanY - childSize.Height / 2) * Zoom + viewportSize.Height / 2;

            // When the pan came from ActiveArea, that rectangle is left as the caller set it.
            if (internalActiveAreaChange)
            {
                return;
            }

            internalUpdatePan = true;
            // Visible rectangle in content coordinates, viewport/Zoom wide and centered on
            // childSize/2 + pan; with the numbers above, Left = (1600 - 1600)/2 + 100 = 100 and
            // Width = 1600.
            ActiveArea = new Rect((childSize.Width - viewportSize.Width / Zoom) / 2 + PanX, (childSize.Height - viewportSize.Height / Zoom) / 2 + PanY, viewportSize.Width / Zoom, viewportSize.Height / Zoom);
            internalUpdatePan = false;
        }

        private static void panConstraintChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(PanXProperty);
            d.CoerceValue(PanYProperty);
        }

        // Active area.

        public Rect ActiveArea
        {
            get { return (Rect)GetValue(ActiveAreaProperty); }
            set { SetValue(ActiveAreaProperty, value); }
        }

        public static readonly DependencyProperty ActiveAreaProperty =
            DependencyProperty.Register("ActiveArea", typeof(Rect), typeof(ZoomPanContent), new PropertyMetadata(new Rect(), activeAreaChanged));

        private static void activeAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZoomPanContent).applyActiveArea();
        }

        private void applyActiveArea()
        {
            // Ignores changes made by updatePan and any change made before content exists.
            if (internalUpdatePan || Content == null)
            {
                return;
            }

            internalActiveAreaChange = true;
            Size childSize = (Content as FrameworkElement).DesiredSize;
            // Inverse of the Left and Top formulas in updatePan; the rectangle's size is not read,
            // so it never changes Zoom, and the assigned pans are still clamped by coercion.
            PanX = ActiveArea.Left - (childSize.Width - viewportSize.Width / Zoom) / 2;
            PanY = ActiveArea.Top - (childSize.Height - viewportSize.Height / Zoom) / 2;
            internalActiveAreaChange = false;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            maxViewportSize = constraint;

            // Unbounded space lets the content report its natural, unzoomed size.
            Size finalSize = base.MeasureOverride(new Size(double.PositiveInfinity, double.PositiveInfinity));

            Size childSize = (Content as FrameworkElement).DesiredSize;
            if (childSize.Width > 0 && childSize.Height > 0)
            {
                double minHorizontalZoomLevel = maxViewportSize.Width / childSize.Width;
                double minVerticalZoomLevel = maxViewportSize.Height / childSize.Height;
                // Zoom at which the whole content fits the constraint: 800x600 available and a
                // 1600x900 child give min(0.5, 0.667) = 0.5. Setting MinZoom re-coerces Zoom
                // before the scale factors below read it.
                MinZoom = Math.Min(minHorizontalZoomLevel, minVerticalZoomLevel);
            }
            else
            {
                // Zero-sized content falls back to a minimum zoom of 1.
                MinZoom = 1;
            }

            Size resultSize = new Size(finalSize.Width, finalSize.Height);
            // Fraction of the available space the zoomed content would fill in each direction; the
            // larger one decides the branch.
            double horizontalScaleFactor = finalSize.Width * Zoom / maxViewportSize.Width;
            double verticalScaleFactor = finalSize.Height * Zoom / maxViewportSize.Height;
            double scaleFactor = Math.Max(horizontalScaleFactor, verticalScaleFactor);
            if (scaleFactor > 0)
            {
                if (scaleFactor < 1)
                {
                    // The zoomed content fits both ways, so it is enlarged with its aspect ratio
                    // until the larger fraction reaches 1; factors 0.5 and 0.33 turn 400x200 into
                    // 800x400.
                    resultSize.Width = constraint.Width = finalSize.Width * Zoom / scaleFactor;
                    resultSize.Height = constraint.Height = finalSize.Height * Zoom / scaleFactor;
                }
                else
                {
                    // Each direction in which the zoomed content is smaller than the available
                    // space shrinks to the content, e.g. 1600x900 at Zoom 0.5 in 800x600 keeps
                    // width 800 and reduces height to 450.
                    if (finalSize.Width * Zoom < maxViewportSize.Width)
                        resultSize.Width = constraint.Width = finalSize.Width * Zoom;
                    if (finalSize.Height * Zoom < maxViewportSize.Height)
                        resultSize.Height = constraint.Height = finalSize.Height * Zoom;
                }
            }

            // The adjusted constraint becomes the viewport used by updatePan, applyActiveArea and
            // the pan limits below.
            viewportSize = constraint;

            if (childSize.Width > 0 && childSize.Height > 0)
            {
                // Lets the view center move until a content edge reaches the viewport edge: a
                // viewport of 800 at Zoom 1 on a 1600-wide child gives -400..400.
                MinPanX = (viewportSize.Width / Zoom - childSize.Width) / 2;
                MinPanY = (viewportSize.Height / Zoom - childSize.Height) / 2;
                MaxPanX = -MinPanX;
                MaxPanY = -MinPanY;
            }
            else
            {
                // Zero-sized content allows no panning.
                MinPanX = 0;
                MinPanY = 0;
                MaxPanX = 0;
                MaxPanY = 0;
            }

            // Repositions the content for the new viewport and limits.
            updatePan();

            return resultSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Arranges the content at DesiredSize whatever size the parent offers.
            return base.ArrangeOverride(DesiredSize);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Content != null)
            {
                // Scale comes first and translate second, and the fields point at these new
                // transforms, so later zoom and pan changes reach the rendered content; without
                // Content nothing is installed.
                TransformGroup tg = new TransformGroup();
                scaleChildTransform = new ScaleTransform(Zoom, Zoom);
                tg.Children.Add(scaleChildTransform);
                translateChildTransform = new TranslateTransform();
                // Fills in the translation before it joins the group.
                updatePan();
                tg.Children.Add(translateChildTransform);
                (Content as FrameworkElement).RenderTransform = tg;
            }
        }
    }
}
