/*
 * Lets the user edit a two-colour linear or radial gradient by dragging on the control, which
 * paints its own background with the result. Start and end positions are kept in coordinates
 * relative to the control, from 0 to 1 on each axis. DrawBackground passes these straight to WPF
 * brushes, while DrawLines scales them to pixels for the two handles and the line between them.
 * Every property setter redraws, the mouse handlers update positions during a drag, and
 * StyleChanged fires only when the button is released.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using DrareRa.DataStructures;

namespace DrareRa.FormControls
{
    /// <summary>
    /// Interaction logic for GradientSetupWPF.xaml
    /// </summary>
    public partial class GradientSetupWPF : UserControl
    {
        /// <summary>
        /// Snapping tolerance in relative units: a point within 0.1 (a tenth of the width or
        /// height) of an edge, an edge midpoint or the centre is pulled onto it.
        /// </summary>
        const double CLIP_PRECISION = 0.1;

        GradientType _type;
        Color _gradientColour1;
        Color _gradientColour2;
        bool _reflected;
        System.Windows.Point _startPosition;
        System.Windows.Point _endPosition;
        Pen p;

        /// <summary>
        /// Raised from OnMouseUp with this control as sender, so listeners see one change per drag
        /// rather than one per mouse move.
        /// </summary>
        public EventTriggerHandler StyleChanged;

        public GradientType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                DrawBackground();
            }
        }
        public Color GradientColour1
        {
            get
            {
                return _gradientColour1;
            }
            set
            {
                _gradientColour1 = value;
                DrawBackground();
            }
        }
        public Color GradientColour2
        {
            get
            {
                return _gradientColour2;
            }
            set
            {
                _gradientColour2 = value;
                DrawBackground();
            }
        }
        public bool Reflected
        {
            get
            {
                return _reflected;
            }
            set
            {
                _reflected = value;
                DrawBackground();
            }
        }
        public System.Windows.Point StartPosition
        {
            get
            {
                return _startPosition;
            }
            set
            {
                _startPosition = value;
                DrawBackground();
                DrawLines();
            }
        }
        public System.Windows.Point EndPosition
        {
            get
            {
                return _endPosition;
            }
            set
            {
                _endPosition = value;
                DrawBackground();
                DrawLines();
            }
        }

        public GradientSetupWPF()
        {
            this._type = GradientType.Linear;
            this._gradientColour1 = Colors.Black;
            this._gradientColour2 = Colors.White;
            this._reflected = false;
            this._startPosition = new System.Windows.Point(0, 0.5);
            this._endPosition = new System.Windows.Point(1, 0.5);
            this.p = new Pen(System.Windows.Media.Brushes.Black, 5);

            InitializeComponent();
            DrawBackground();
        }

        /// <summary>
        /// Handle and line positions are pixel values derived from the relative positions, so they
        /// must be recomputed whenever the control's size changes; the brush itself needs no
        /// update.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            DrawLines();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Capturing keeps move and up events arriving while the pointer is dragged outside the
            // control, so the drag still ends in OnMouseUp.
            this.CaptureMouse();

            var point = e.GetPosition(this);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A left press starts a new gradient at the snapped click point with both ends
                // together; dragging then moves only the end.
                StartPosition = new System.Windows.Point(point.X / this.ActualWidth, point.Y / this.ActualHeight);
                StartPosition = ClipToPoints(StartPosition);

                EndPosition = StartPosition;
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                // A right press swaps start and end, which reverses the gradient's direction.
                var oldStartPoint = EndPosition;
                EndPosition = StartPosition;
                StartPosition = oldStartPoint;
            }

            DrawBackground();
            DrawLines();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var point = e.GetPosition(this);
                EndPosition = new System.Windows.Point(point.X / this.ActualWidth, point.Y / this.ActualHeight);

                Vector diff;
                // With Shift held, the end snaps to horizontal if the horizontal offset is more
                // than twice the vertical one, to vertical in the opposite case, and otherwise to
                // equal offsets on both axes. From start (0, 0), an end at (0.4, 0.3) matches
                // neither twice-rule and becomes (0.4, 0.4), while an end at (0.6, 0.2) becomes
                // (0.6, 0). The equal offsets are in relative units, so on a non-square control
                // the diagonal is not at 45 degrees on screen.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    diff = EndPosition - StartPosition;

                    if (Math.Abs(diff.X) / 2 > Math.Abs(diff.Y))
                    {
                        EndPosition = new System.Windows.Point(EndPosition.X, StartPosition.Y);
                    }
                    else if (Math.Abs(diff.Y) / 2 > Math.Abs(diff.X))
                    {
                        EndPosition = new System.Windows.Point(StartPosition.X, EndPosition.Y);
                    }
                    else if (Math.Abs(diff.X) > Math.Abs(diff.Y))
                    {
                        EndPosition = new System.Windows.Point(EndPosition.X, StartPosition.Y + Math.Abs(diff.X) * Math.Sign(diff.Y));
                    }
                    else
                    {
                        EndPosition = new System.Windows.Point(StartPosition.X + Math.Abs(diff.Y) * Math.Sign(diff.X), EndPosition.Y);
                    }
                }

                EndPosition = ClipToPoints(EndPosition);

                // The casts assume that Background holds the brush DrawBackground made for the
                // current Type.
                switch (Type)
                {
                    case GradientType.Linear:
                        var linear = (LinearGradientBrush)Background;
                        linear.EndPoint = EndPosition;
                        break;

                    case GradientType.Radial:
                        var radial = (RadialGradientBrush)Background;
                        radial.Center = StartPosition;
                        radial.GradientOrigin = StartPosition;
                        // The radius is the distance from the start to the end in each axis.
                        radial.RadiusX = Math.Abs(StartPosition.X - EndPosition.X);
                        radial.RadiusY = Math.Abs(StartPosition.Y - EndPosition.Y);
                        break;
                }

                DrawLines();
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            
            this.ReleaseMouseCapture();

            if (StyleChanged != null)
            {
                StyleChanged(this, new EventArgs());
            }
        }

        private void DrawLines()
        {
            System.Windows.Point startPt = StartPosition;
            // Relative positions are multiplied by the current pixel size, and each handle is
            // moved 5 pixels up and left of its point.
            System.Windows.Point startPosPoint = new System.Windows.Point(startPt.X * this.ActualWidth, StartPosition.Y * this.ActualHeight);
            System.Windows.Point endPt = EndPosition;
            System.Windows.Point endPosPoint = new System.Windows.Point(endPt.X * this.ActualWidth, EndPosition.Y * this.ActualHeight);

            Canvas.SetTop(circle1, startPosPoint.Y - 5);
            Canvas.SetLeft(circle1, startPosPoint.X - 5);
            Canvas.SetTop(circle2, endPosPoint.Y - 5);
            Canvas.SetLeft(circle2, endPosPoint.X - 5);

            diagLine.X1 = startPosPoint.X;
            diagLine.Y1 = startPosPoint.Y;
            diagLine.X2 = endPosPoint.X;
            diagLine.Y2 = endPosPoint.Y;
        }

        private void DrawBackground()
        {
            GradientStopCollection stops = new GradientStopCollection();
            stops.Add(new GradientStop(GradientColour1, 0));
            // A reflected gradient runs colour 1, colour 2, colour 1 across the range instead of
            // colour 1 to colour 2.
            if (Reflected)
            {
                stops.Add(new GradientStop(GradientColour2, 0.5));
                stops.Add(new GradientStop(GradientColour1, 1));
            }
            else
            {
                stops.Add(new GradientStop(GradientColour2, 1));
            }

            switch (Type)
            {
                case GradientType.Linear:
                    this.Background = new LinearGradientBrush(stops, StartPosition, EndPosition);
                    break;

                case GradientType.Radial:
                    // Radial gradients are centred on the start and originate there. The radii are
                    // the end's distance from the start on each axis, so a start and end on the
                    // same row give a zero vertical radius.
                    var brush = new RadialGradientBrush(stops);
                    brush.Center = StartPosition;
                    brush.GradientOrigin = StartPosition;
                    brush.RadiusX = Math.Abs(StartPosition.X - EndPosition.X);
                    brush.RadiusY = Math.Abs(StartPosition.Y - EndPosition.Y);

                    this.Background = brush;
                    break;

                // Any other type leaves the current background unchanged.
                default:
                    return;
            }
        }

        /// <summary>
        /// Snapping runs in order: first each coordinate to the nearest edge, then the other
        /// coordinate of an edge point to that edge's midpoint, then the whole point to the centre.
        /// For example, (0.93, 0.55) becomes (1, 0.5), and (0.45, 0.58) becomes (0.5, 0.5). Edges
        /// are snapped first so that the midpoint checks can compare against exact 0 and 1.
        /// </summary>
        private System.Windows.Point ClipToPoints(System.Windows.Point point)
        {
            var result = new System.Windows.Point(point.X, point.Y);

            if (Math.Abs(result.X - 0) < CLIP_PRECISION)
            {
                result.X = 0;
            }
            if (Math.Abs(result.X - 1) < CLIP_PRECISION)
            {
                result.X = 1;
            }
            if (Math.Abs(result.Y - 0) < CLIP_PRECISION)
            {
                result.Y = 0;
            }
            if (Math.Abs(result.Y - 1) < CLIP_PRECISION)
            {
                result.Y = 1;
            }

            if (result.X == 0 || result.X == 1)
            {
                if (Math.Abs(result.Y - 0.5) < CLIP_PRECISION)
                {
                    result.Y = 0.5;
                }
            }
            if (result.Y == 0 || result.Y == 1)
            {
                if (Math.Abs(result.X - 0.5) < CLIP_PRECISION)
                {
                    result.X = 0.5;
                }
            }

            if (Math.Abs(result.Y - 0.5) < CLIP_PRECISION && Math.Abs(result.X - 0.5) < CLIP_PRECISION)
            {
                result = new System.Windows.Point(0.5, 0.5);
            }

            return result;
        }
    }
}
