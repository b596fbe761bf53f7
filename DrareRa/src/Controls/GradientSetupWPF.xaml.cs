/*
 * Lets the user shape a two-colour gradient by dragging two handles over the control, and paints
 * the result as the control's own Background. Dependency-property callbacks keep the view in step:
 * type, colour and reflection changes rebuild the brush through drawBackground, and position
 * changes also move the handles and line through drawLines. The mouse handlers form one drag
 * cycle: a left press captures the mouse and picks which end moves, each move snaps that end and
 * updates the brush, and the release ends the drag and raises StyleChanged.
 */
using DrareRa.DataStructures;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;

namespace DrareRa.Controls
{

    /// <summary>
    /// Interaction logic for GradientSetupWPF.xaml
    /// </summary>
    public partial class GradientSetupWPF : UserControl
    {
        public static DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(GradientType), typeof(GradientSetupWPF),
            new PropertyMetadata(GradientType.Linear, onGradientChanged));
        public GradientType Type
        {
            get { return (GradientType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public static DependencyProperty GradientColour1Property = DependencyProperty.Register("GradientColour1", typeof(Colour), typeof(GradientSetupWPF),
            new PropertyMetadata(Colour.FromColor(Colors.Black), onGradientChanged));
        public Colour GradientColour1
        {
            get { return (Colour)GetValue(GradientColour1Property); }
            set { SetValue(GradientColour1Property, value); }
        }

        public static DependencyProperty GradientColour2Property = DependencyProperty.Register("GradientColour2", typeof(Colour), typeof(GradientSetupWPF),
            new PropertyMetadata(Colour.FromColor(Colors.White), onGradientChanged));
        public Colour GradientColour2
        {
            get { return (Colour)GetValue(GradientColour2Property); }
            set { SetValue(GradientColour2Property, value); }
        }

        public static DependencyProperty ReflectedProperty = DependencyProperty.Register("Reflected", typeof(bool), typeof(GradientSetupWPF),
            new PropertyMetadata(false, onGradientChanged));
        public bool Reflected
        {
            get { return (bool)GetValue(ReflectedProperty); }
            set { SetValue(ReflectedProperty, value); }
        }

        /// <summary>
        /// Positions are fractions of the control's width and height, with (0,0) the top-left and
        /// (1,1) the bottom-right, and the defaults draw a horizontal line across the middle.
        /// Gradient brushes map points relative to their bounding box by default, so these values
        /// go to the brush unchanged and only drawLines scales them to pixels.
        /// </summary>
        public static DependencyProperty StartPositionProperty = DependencyProperty.Register("StartPosition", typeof(Point), typeof(GradientSetupWPF),
            new PropertyMetadata(new Point(0, 0.5), onPositionChanged));
        public Point StartPosition
        {
            get { return (Point)GetValue(StartPositionProperty); }
            set { SetValue(StartPositionProperty, value); }
        }

        public static DependencyProperty EndPositionProperty = DependencyProperty.Register("EndPosition", typeof(Point), typeof(GradientSetupWPF),
            new PropertyMetadata(new Point(1, 0.5), onPositionChanged));
        public Point EndPosition
        {
            get { return (Point)GetValue(EndPositionProperty); }
            set { SetValue(EndPositionProperty, value); }
        }

        /// <summary>
        /// A moved end changes both the brush and where the handles and line sit, so both drawing
        /// steps run; onGradientChanged only rebuilds the brush because the handles stay put.
        /// </summary>
        private static void onPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is GradientSetupWPF s))
                return;

            s.drawBackground();
            s.drawLines();
        }

        private static void onGradientChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is GradientSetupWPF s))
                return;

            s.drawBackground();
        }

        public GradientSetupWPF()
        {
            InitializeComponent();
            drawBackground();
        }

        /// <summary>
        /// ActualWidth and ActualHeight are zero before layout, which is why the constructor builds
        /// only the brush; handle pixel positions are set here and recomputed on every resize.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            drawLines();
        }

        /// <summary>
        /// True only while the start handle is dragged; any other left drag, from the end handle or
        /// from empty space, moves EndPosition.
        /// </summary>
        private bool circle1Moving = false;
        private bool leftMouseButtonIsDown = false;
        /// <summary>
        /// Distance, as a fraction of the size, within which clipToPoints snaps a coordinate; the
        /// test is strict, so exactly 0.1 away does not snap.
        /// </summary>
        private const double clipPrecision = .1;
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            bool pointAMouseOver = circle1.IsMouseDirectlyOver;
            bool pointBMouseOver = circle2.IsMouseDirectlyOver;
            // Capture keeps move and release events coming here after the pointer leaves the
            // control, so a drag can carry a point past 0 or 1.
            CaptureMouse();
            Point p = e.GetPosition(this);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (pointAMouseOver)
                    circle1Moving = true;
                else if (!pointBMouseOver)
                {
                    // A press on empty space starts a new gradient at the click, with both ends on
                    // the snapped point, and the following drag pulls out EndPosition; the
                    // position callback runs for the raw and then the snapped value.
                    StartPosition = new Point(p.X / ActualWidth, p.Y / ActualHeight);
                    StartPosition = clipToPoints(StartPosition);
                    EndPosition = StartPosition;
                }
                leftMouseButtonIsDown = true;
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                // Swapping the ends reverses a linear gradient and moves a radial centre to the
                // other end; leftMouseButtonIsDown stays false, so no drag follows.
                Point temp = EndPosition;
                EndPosition = StartPosition;
                StartPosition = temp;
            }
            drawBackground();
            drawLines();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (leftMouseButtonIsDown)
            {
                Point p = e.GetPosition(this);
                Point p2 = new Point(p.X / ActualWidth, p.Y / ActualHeight);
                if (circle1Moving)
                    StartPosition = updateDragPosition(p2, EndPosition);
                else
                    EndPosition = updateDragPosition(p2, StartPosition);
                // The brush built by drawBackground matches Type, so these casts line up; Solid
                // has no case because its brush has no points to move.
                switch (Type)
                {
                    case GradientType.Linear:
                        ((LinearGradientBrush)Background).StartPoint = StartPosition;
                        ((LinearGradientBrush)Background).EndPoint = EndPosition;
                        break;
                    case GradientType.Radial:
                        ((RadialGradientBrush)Background).Center = StartPosition;
                        ((RadialGradientBrush)Background).GradientOrigin = StartPosition;
                        ((RadialGradientBrush)Background).RadiusX = Math.Abs(StartPosition.X - EndPosition.X);
                        ((RadialGradientBrush)Background).RadiusY = Math.Abs(StartPosition.Y - EndPosition.Y);
                        break;
                }
                drawLines();
            }
        }

        /// <summary>
        /// Returns the dragged point snapped by clipToPoints, and with Shift held first locks it to
        /// a horizontal, vertical or 45-degree line through relativePoint.
        /// </summary>
        private Point updateDragPosition(Point movedPoint, Point relativePoint)
        {
            Point finalPoint = new Point(movedPoint.X, movedPoint.Y);
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                Vector v = movedPoint - relativePoint;
                // An axis wins when the other offset is under half of it, otherwise the point goes
                // diagonal with the larger offset on both axes. From (0.2,0.2) to mouse (0.5,0.3),
                // offset (0.3,0.1) gives (0.5,0.2); to mouse (0.5,0.4), offset (0.3,0.2) gives
                // (0.5,0.2+0.3) = (0.5,0.5).
                if ((Math.Abs(v.X) / 2) > Math.Abs(v.Y))
                    finalPoint = new Point(movedPoint.X, relativePoint.Y);
                else if ((Math.Abs(v.Y) / 2) > Math.Abs(v.X))
                    finalPoint = new Point(relativePoint.X, movedPoint.Y);
                else if (Math.Abs(v.X) > Math.Abs(v.Y))
                    finalPoint = new Point(movedPoint.X, relativePoint.Y + (Math.Abs(v.X) * Math.Sign(v.Y)));
                else
                    finalPoint = new Point(relativePoint.X + (Math.Abs(v.Y) * Math.Sign(v.X)), movedPoint.Y);
            }
            return clipToPoints(finalPoint);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            ReleaseMouseCapture();

            // Any button's release ends the drag, and StyleChanged fires on each release,
            // including after a right-click swap or a press that moved nothing.
            leftMouseButtonIsDown = false;
            circle1Moving = false;

            if (StyleChanged != null) StyleChanged(this, new EventArgs());
        }

        public EventHandler StyleChanged;

        private void drawLines()
        {
            Point p1 = new Point(StartPosition.X * ActualWidth, StartPosition.Y * ActualHeight);
            Point p2 = new Point(EndPosition.X * ActualWidth, EndPosition.Y * ActualHeight);

            Canvas.SetTop(circle1, p1.Y - 5);
            Canvas.SetLeft(circle1, p1.X - 5);
            Canvas.SetTop(circle2, p2.Y - 5);
            Canvas.SetLeft(circle2, p2.X - 5);

            diagLine.X1 = p1.X;
            diagLine.Y1 = p1.Y;
            diagLine.X2 = p2.X;
            diagLine.Y2 = p2.Y;
        }

        private void drawBackground()
        {
            // Stops run from GradientColour1 at 0 to GradientColour2 at 1; when Reflected, colour
            // 2 sits at 0.5 and colour 1 returns at 1, mirroring the gradient about its middle.
            GradientStopCollection gs = new GradientStopCollection { new GradientStop(GradientColour1.ToColor(), 0) };

            if (Reflected)
            {
                gs.Add(new GradientStop(GradientColour2.ToColor(), .5));
                gs.Add(new GradientStop(GradientColour1.ToColor(), 1));
            }
            else
            {
                gs.Add(new GradientStop(GradientColour2.ToColor(), 1));
            }

            switch (Type)
            {
                // Solid paints only GradientColour1 and hides the handles and line, though mouse
                // presses still change the stored positions.
                case GradientType.Solid:
                    Background = new SolidColorBrush(GradientColour1.ToColor());
                    diagLine.Visibility = Visibility.Hidden;
                    circle1.Visibility = Visibility.Hidden;
                    circle2.Visibility = Visibility.Hidden;

                    break;

                case GradientType.Linear:
                    Background = new LinearGradientBrush(gs, StartPosition, EndPosition);
                    diagLine.Visibility = Visibility.Visible;
                    circle1.Visibility = Visibility.Visible;
                    circle2.Visibility = Visibility.Visible;
                    break;

                // Centre and origin sit at the start point, and each radius is the distance to the
                // end along that axis: start (0.5,0.5) and end (0.8,0.6) give RadiusX 0.3 and
                // RadiusY 0.1.
                case GradientType.Radial:
                    RadialGradientBrush rgb = new RadialGradientBrush(gs);
                    rgb.Center = StartPosition;
                    rgb.GradientOrigin = StartPosition;
                    rgb.RadiusX = Math.Abs(StartPosition.X - EndPosition.X);
                    rgb.RadiusY = Math.Abs(StartPosition.Y - EndPosition.Y);
                    Background = rgb;
                    diagLine.Visibility = Visibility.Visible;
                    circle1.Visibility = Visibility.Visible;
                    circle2.Visibility = Visibility.Visible;

                    break;
            }
        }

        /// <summary>
        /// Snaps a fractional point: coordinates within clipPrecision of 0 or 1 become 0 or 1, a
        /// point on an edge then has its other coordinate pulled to a nearby 0.5, and a point near
        /// the centre becomes (0.5,0.5). For example (0.95,0.47) becomes (1,0.47) and then (1,0.5);
        /// coordinates more than 0.1 outside 0 to 1 are left as they are.
        /// </summary>
        private static Point clipToPoints(Point point)
        {
            Point result = new Point(point.X, point.Y);
            if (Math.Abs(result.X - 0.0) < clipPrecision) result.X = 0;
            if (Math.Abs(result.X - 1.0) < clipPrecision) result.X = 1;
            if (Math.Abs(result.Y - 0.0) < clipPrecision) result.Y = 0;
            if (Math.Abs(result.Y - 1.0) < clipPrecision) result.Y = 1;

            if (result.X == 0 || result.X == 1)
            {
                if (Math.Abs(result.Y - 0.5) < clipPrecision) result.Y = 0.5;
            }
            if (result.Y == 0 || result.Y == 1)
            {
                if (Math.Abs(result.X - 0.5) < clipPrecision) result.X = 0.5;
            }

            if (Math.Abs(result.Y - 0.5) < clipPrecision)
                if (Math.Abs(result.X - 0.5) < clipPrecision)
                    result = new Point(0.5, 0.5);

            return result;
        }
    }
}
