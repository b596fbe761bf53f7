/*
 * Keeps a borderless black Windows Forms window laid over a WPF element, so a Windows Forms Panel
 * shows up as if it were part of the WPF layout. LinkPanel puts the panel inside the form.
 * LinkToObject then hooks the element's size changes, its top Window's moves, and opacity changes
 * on every ancestor, shows the form and places it. Size and move events are merged into one queued
 * RepositionOverlay call. UnlinkObject removes those hooks and hides the form, and Dispose also
 * closes it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using DrareRa.Logging;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DrareRa.PowerPoint
{
    public class PowerpointOverlayWF : IDisposable
    {
        /// <summary>
        /// Handle passed to the form as its owner window in InitialShow.
        /// </summary>
        private int _ownerHandle;
        /// <summary>
        /// HWND of the WPF window hosting the target; its composition target gives the scale from
        /// DIPs to device pixels.
        /// </summary>
        private int _windowHandle;
        private FrameworkElement _placementTarget;
        private OverlayForm _form;
        private Panel _child;

        /// <summary>
        /// One descriptor both adds and removes the opacity listeners; null means none are
        /// registered.
        /// </summary>
        private DependencyPropertyDescriptor dpd = null;
        /// <summary>
        /// Outermost FrameworkElement reached by following Parent from the target; LinkToObject
        /// needs it to be a Window.
        /// </summary>
        private FrameworkElement _topElement;

        /// <summary>
        /// Non-null while a reposition is queued, so further size or move events do not queue
        /// another.
        /// </summary>
        private DispatcherOperation _repositionCallback;

        /// <summary>
        /// Kept so UnlinkObject can remove the same delegate instances.
        /// </summary>
        private SizeChangedEventHandler _sizeChangedHandler;
        private EventHandler _locationChangedHandler;

        public Panel PPTPanel
        {
            get { return _child; }
        }

        public PowerpointOverlayWF()
        {
            _form = new OverlayForm();
            _form.Activated += _form_Activated;
            _form.Opacity = 0;
            _form.ShowInTaskbar = false;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.BackColor = System.Drawing.Color.Black;
            // Set on the field, not the property, so SetOpacity does not run before a target
            // exists.
            opacity = 1;
        }

        void _form_Activated(object sender, EventArgs e)
        {
            PowerpointController.CallReturnFocus(this, new EventArgs());
        }

        public void LinkPanel(Panel panel)
        {
            this._child = panel;
            this._form.Controls.Add(_child);
        }

        /// <summary>
        /// The form's opacity is reset to 0 and then recomputed, so it does not show at a stale
        /// value while being linked.
        /// </summary>
        public void LinkToObject(FrameworkElement placementTarget, int ownerHandle, int windowHandle)
        {
            this._placementTarget = placementTarget;
            this._ownerHandle = ownerHandle;
            this._windowHandle = windowHandle;
            _form.Opacity = 0;

            _sizeChangedHandler = (param0, param1) => { OnSizeLocationChanged(); };
            _placementTarget.SizeChanged += _sizeChangedHandler;

            SetOpacity();

            dpd = DependencyPropertyDescriptor.FromProperty(UIElement.OpacityProperty, typeof(FrameworkElement));
            FrameworkElement el = _placementTarget;
            // The effective opacity is the product over the whole parent chain, so every ancestor
            // needs a listener, not only the target.
            do
            {
                _topElement = el;
                dpd.AddValueChanged(el, OpacityChanged);
                el = el.Parent as FrameworkElement;
            } while (el != null);

            try
            {
                // If the top element is not a Window the cast throws and the form is hidden. The
                // size and opacity handlers added above stay attached.
                Window window = (Window)_topElement;
                _locationChangedHandler = (param0, param1) =>
                {
                    OnSizeLocationChanged();
                };
                window.LocationChanged += _locationChangedHandler;
                InitialShow();
                RepositionOverlay();
            }
            catch (InvalidCastException)
            {
                _form.Hide();
            }
        }

        private void OpacityChanged(object sender, EventArgs e)
        {
            if (_form != null && !_form.IsDisposed)
            {
                SetOpacity();
            }
        }

        /// <summary>
        /// The owner handle is wrapped in a temporary NativeWindow only to pass it as an
        /// IWin32Window; ReleaseHandle detaches it without destroying the window.
        /// </summary>
        private void InitialShow()
        {
            _form.Hide();
            NativeWindow window = new NativeWindow();
            window.AssignHandle((IntPtr)_ownerHandle);
            _form.ShowInactiveTopmost(window);
            window.ReleaseHandle();
        }

        private void OnSizeLocationChanged()
        {
            if (_repositionCallback == null)
            {
                _repositionCallback = _placementTarget.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RepositionOverlay();
                }), DispatcherPriority.Input);
            }
        }

        /// <summary>
        /// Cleared first so events that arrive during or after this call can queue a new
        /// reposition.
        /// </summary>
        private void RepositionOverlay()
        {
            _repositionCallback = null;

            if (_form != null && !_form.IsDisposed)
            {
                // Example at 144 DPI, a 1.5 scale: a target at (100,40) sized 200x100 DIPs becomes
                // (150,60) and 300x150 pixels, and ClientToScreen then adds the window's screen
                // offset.
                Point placementPoint = _placementTarget.TranslatePoint(new Point(), _topElement);
                Point placementDimensions = new Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight);

                HwndSource source = HwndSource.FromHwnd((IntPtr)_windowHandle);
                CompositionTarget target = source.CompositionTarget;

                placementPoint = target.TransformToDevice.Transform(placementPoint);
                placementDimensions = target.TransformToDevice.Transform(placementDimensions);

                Win32.POINT targetLocationInPixels = new Win32.POINT(placementPoint);
                Win32.ClientToScreen(source.Handle, ref targetLocationInPixels);

                Win32.POINT targetDimensions = new Win32.POINT(placementDimensions);

                Win32.SetWindowPos(_form.Handle, Win32.HWND_TOPMOST, targetLocationInPixels.X, targetLocationInPixels.Y,
                targetDimensions.X, targetDimensions.Y, Win32.SetWindowPosFlags.SWP_NOACTIVATE);

                // Also makes the WPF window topmost without moving, sizing or activating it.
                Win32.SetWindowPos((IntPtr)_windowHandle, Win32.HWND_TOPMOST, 0, 0, 0, 0,
                    Win32.SetWindowPosFlags.SWP_NOMOVE | Win32.SetWindowPosFlags.SWP_NOREPOSITION |
                    Win32.SetWindowPosFlags.SWP_NOSENDCHANGING | Win32.SetWindowPosFlags.SWP_NOSIZE | Win32.SetWindowPosFlags.SWP_NOACTIVATE);
            }
        }

        public void UnlinkObject()
        {
            try
            {
                // A non-Window top element makes this cast throw, and that case is ignored because
                // no move handler was added.
                if (this._topElement != null)
                {
                    ((Window)this._topElement).LocationChanged -= _locationChangedHandler;
                }
            }
            catch (InvalidCastException) { }

            if (_placementTarget != null && _sizeChangedHandler != null)
            {
                _placementTarget.SizeChanged -= _sizeChangedHandler;
            }

            if (dpd != null)
            {
                FrameworkElement el = this._placementTarget;
                do
                {
                    dpd.RemoveValueChanged(el, OpacityChanged);
                    el = el.Parent as FrameworkElement;
                } while (el != null);
                dpd = null;
            }

            if (_form != null)
            {
                _form.Opacity = 0;
                _form.Hide();
            }
        }

        /// <summary>
        /// This overlay's own factor, 1 by default; the form gets this times every ancestor's
        /// Opacity.
        /// </summary>
        private double opacity;
        public double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                opacity = value;
                if (this._placementTarget != null)
                {
                    this.SetOpacity();
                }
            }
        }

        /// <summary>
        /// Example: Opacity 1, target 0.5 and parent 0.8 give the form 0.4. WPF values are read on
        /// the element's dispatcher, and the form is set on its own thread.
        /// </summary>
        private void SetOpacity()
        {
            // real opacity is calculated recursively
            double opacityTemp = Opacity;

            _placementTarget.Dispatcher.Invoke(new Action(() =>
            {
                var p = _placementTarget;
                do
                {
                    opacityTemp *= p.Opacity;
                    p = p.Parent as FrameworkElement;
                } while (p != null);
            }));
            

            if (!_form.IsDisposed)
            {
                if (_form.InvokeRequired)
                {
                    _form.Invoke(new MethodInvoker(() =>
                    {
                        // Checked again because the form can be disposed before the marshaled call
                        // runs.
                        if (!this._form.IsDisposed)
                        {
                            this._form.Opacity = opacityTemp;
                        }
                    }));
                }
                else
                {
                    _form.Opacity = opacityTemp;
                }
            }
        }

        /// <summary>
        /// ShowWithoutActivation and WS_EX_NOACTIVATE keep the overlay from taking focus.
        /// WS_EX_TOOLWINDOW keeps it off the taskbar and out of Alt+Tab.
        /// </summary>
        public class OverlayForm : Form
        {
            protected override bool ShowWithoutActivation
            {
                get
                {
                    return true;
                }
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    int WS_EX_TOOLWINDOW = 0x00000080;
                    int WS_EX_NOACTIVATE = 0x08000000;
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                    return cp;
                }
            }

            public void ShowInactiveTopmost(System.Windows.Forms.IWin32Window owner)
            {
                // For a top-level window, GWL_HWNDPARENT sets the owner. The form then stays above
                // the owner and is minimized and destroyed with it.
                Win32.SetWindowLongPtr(new HandleRef(this, this.Handle), Win32.WindowLongFlags.GWL_HWNDPARENT, owner.Handle);
                Win32.ShowWindow(this.Handle, Win32.ShowWindowCommands.SW_SHOWNOACTIVATE);
            }
        }

        /// <summary>
        /// Unlinking first detaches the WPF handlers, so they cannot call into the form after it is
        /// closed.
        /// </summary>
        public void Dispose()
        {
            UnlinkObject();
            _form.Close();
            _form.Dispose();
        }
    }
}
