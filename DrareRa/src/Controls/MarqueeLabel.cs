/*
 * A label whose templated PART_Label part scrolls horizontally without end, from the control's
 * right edge until it has fully left past the left edge. Each pass takes LoopTime, which defaults
 * to ten seconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace DrareRa.Controls {
    public class MarqueeLabel : Label
    {
        public TimeSpan LoopTime
        {
            get { return (TimeSpan)GetValue(LoopTimeProperty); }
            set { SetValue(LoopTimeProperty, value); }
        }

        public static readonly DependencyProperty LoopTimeProperty =
            DependencyProperty.Register("LoopTime", typeof(TimeSpan), typeof(MarqueeLabel), new PropertyMetadata(new TimeSpan(0, 0, 10)));

        private DoubleAnimation labelAnimation;

        private FrameworkElement label;

        /// <summary>
        /// The animation is rebuilt on every render pass from the current widths; a template
        /// without PART_Label leaves the text still.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            label = (FrameworkElement)GetTemplateChild("PART_Label");
            labelAnimation = new DoubleAnimation(1, 0, new Duration(LoopTime)) { 
                RepeatBehavior = RepeatBehavior.Forever, 
            };

            if (label == null) return;

            // Replaces the 1→0 range given in the constructor; for example, a control 200 wide and
            // a label 80 wide animate X from 200 to -80.
            labelAnimation.From = ActualWidth;
            labelAnimation.To = -label.ActualWidth;

            var transform = new TranslateTransform();
            label.RenderTransform = transform;
            transform.BeginAnimation(TranslateTransform.XProperty, labelAnimation);
        }
    }
}
