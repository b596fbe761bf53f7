/*
 * Keeps a borderless, topmost, taskbar-free WinForms overlay form over a WPF window and mirrors
 * that window's opacity. LinkToObject subscribes to the window's size, location and opacity
 * changes, then shows, fades and positions the form; UnlinkObject removes those subscriptions and
 * hides it, and Dispose unlinks before closing the form. The placement target must be a Window,
 * since it is cast to one for location events and for the DPI transform.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using DrareRa.Logging;

namespace DrareRa.PowerPoint
{
    public class RearWindow
    {
        #region Declarations

        private PowerpointOverlayWF.OverlayForm _form;
        /// <summary>
        /// Handle whose client coordinates the overlay position is converted from; 0 until linked.
        /// </summary>
        private int _ownerHandle = 0;
        private FrameworkElement _placementTarget;
        private DependencyPropertyDescriptor dpd;
        /// <summary>
        /// Non-null while a reposition is queued, so further size or location events add no second
        /// one until it runs.
        /// </summary>
        private System.Windows.Threading.DispatcherOperation _repositionCallback = null;
        /// <summary>
        /// Kept so UnlinkObject removes exactly the delegates that were added.
        /// </summary>
        private SizeChangedEventHandler _sizeChangedHandler;
        private EventHandler _locationChangedHandler;

        #endregion

        #region Init

        public RearWindow()
        {
            _form = new PowerpointOverlayWF.OverlayForm();
            _form.Opacity = 0;
            _form.ShowInTaskbar = false;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.BackColor = System.Drawing.Color.Black;
            _form.TopMost = true;
        }

        public void LinkToObject(FrameworkElement placementTarget, int ownerHandle)
        {
            _placementTarget = placementTarget;
            _ownerHandle = ownerHandle;
            // The form stays invisible until SetOpacity copies the target's opacity after the
            // first show.
            this._form.Opacity = 0;

            _sizeChangedHandler = (_, __) => OnSizeLocationChanged();
            _placementTarget.SizeChanged += _sizeChangedHandler;
            _locationChangedHandler = (_, __) => OnSizeLocationChanged();
            ((Window)_placementTarget).LocationChanged += _locationChangedHandler;

            dpd = DependencyPropertyDescriptor.FromProperty(UIElement.OpacityProperty, typeof(FrameworkElement));
            dpd.AddValueChanged(placementTarget, OpacityChanged);

            try
            {
                InitialShow();
                SetOpacity();
                RepositionOverlay();
            }
            catch (InvalidCastException e)
            {
                // A failed cast while showing or positioning, such as a presentation source that
                // is not an HwndSource, leaves the form hidden while the subscriptions above stay
                // attached.
                _form.Hide();
            }
        }

        void OpacityChanged(object sender, EventArgs e)
        {
            if (_form != null)
            {
                SetOpacity();
            }
        }

        public void InitialShow()
        {
            _form.Show();
        }

        void OnSizeLocationChanged()
        {
            if (_repositionCallback == null)
            {
                // Queued at Input priority, so a burst of resize and move events collapses into
                // one RepositionOverlay call.
                _repositionCallback = _placementTarget.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RepositionOverlay();
                }), System.Windows.Threading.DispatcherPriority.Input);
            }
        }

        void RepositionOverlay()
        {
            _repositionCallback = null;
            // The target's origin translated to itself is (0,0); it and the actual size are scaled
            // from device-independent units to pixels, so at 150% DPI an 800x600 window becomes
            // 1200x900.
            var pos = _placementTarget.TranslatePoint(new Point(), _placementTarget);
            var size = new Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight);
            var htFormsPresentationSource = (HwndSource)PresentationSource.FromVisual((Window)_placementTarget);
            var transfromFactor = htFormsPresentationSource.CompositionTarget.TransformToDevice;
            pos = transfromFactor.Transform(pos);
            size = transfromFactor.Transform(size);

            Win32.POINT upperLeft = new Win32.POINT(pos);

            // Converts the pixel origin from the owner's client coordinates to the screen
            // coordinates MoveWindow needs for the form.
            Win32.ClientToScreen((IntPtr)_ownerHandle, ref upperLeft);

            Win32.POINT dimensions = new Win32.POINT(size);

            Win32.MoveWindow((int)_form.Handle, upperLeft.X, upperLeft.Y, dimensions.X, dimensions.Y, true);
        }

        /// <summary>
        /// Disconnect the linked override
        /// </summary>
        public void UnlinkObject()
        {
            if (_sizeChangedHandler != null)
            {
                _placementTarget.SizeChanged -= _sizeChangedHandler;
                _sizeChangedHandler = null;
            }
            if (_locationChangedHandler != null)
            {
                ((Window)_placementTarget).LocationChanged -= _locationChangedHandler;
                _locationChangedHandler = null;
            }
            if (dpd != null)
            {
                dpd.RemoveValueChanged(_placementTarget, OpacityChanged);
                dpd = null;
            }
            this._form.Opacity = 0;
            this._form.Hide();
        }

        void SetOpacity()
        {
            // Opacity changes can arrive off the form's thread, so the assignment is marshalled
            // onto it when required.
            if (this._form.InvokeRequired)
            {
                this._form.Invoke((System.Windows.Forms.MethodInvoker)(() => this._form.Opacity = _placementTarget.Opacity));
            }
            else
            {
                this._form.Opacity = _placementTarget.Opacity;
            }
        }
        #endregion
        #region Dispose

        public void Dispose()
        {
            this.UnlinkObject();
            this._form.Close();
            this._form.Dispose();
        }

        public int GetHandle()
        {
            return (int)_form.Handle;
        }

        #endregion
    }
}
