/*
 * Keeps a borderless, non-activating WinForms window placed over a WPF element, so a hosted panel
 * appears inside the WPF layout. The constructor creates the form invisible; LinkPanel adds the
 * panel, and LinkToObject subscribes to size, location and opacity changes on the target and its
 * ancestors, then shows the form under the given owner and positions it. Size and location changes
 * go through onSizeLocationChanged, which queues at most one repositionOverlay on the dispatcher.
 * The form's opacity is its own Opacity multiplied by the target's and every ancestor's opacity.
 * UnlinkObject removes the subscriptions and hides the form, and Dispose unlinks before closing
 * it.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

using DrareRa.Core;

using NLog;

namespace DrareRa.Libraries.PowerPoint {
    /// <summary>
    /// WinForm overlay window used to embed a PowerPoint slideshow panel.
    /// </summary>
    public class PowerpointOverlayWF : IDisposable {
        /// <summary>
        /// Form that is shown without activation;
        /// basically it just assigns the owner's handle
        /// </summary>
        public class OverlayForm : Form {
            /// <summary>
            /// Returning true makes WinForms show the form without activating it, so the overlay
            /// appearing doesn't take focus from the WPF window.
            /// </summary>
            protected override bool ShowWithoutActivation => true;

            protected override CreateParams CreateParams {
                get {
                    CreateParams baseParams = base.CreateParams;
                    // Adds WS_EX_TOOLWINDOW, which keeps the form out of the taskbar and Alt+Tab,
                    // and WS_EX_NOACTIVATE, which stops clicks from activating it, to the styles
                    // WinForms already computes.
                    baseParams.ExStyle = baseParams.ExStyle | (int)(Win32.WindowStyleFlags.WS_EX_TOOLWINDOW | Win32.WindowStyleFlags.WS_EX_NOACTIVATE);
                    return baseParams;
                }
            }

            public void ShowInactiveTopmost(System.Windows.Forms.IWin32Window owner) {
                // Setting GWL_HWNDPARENT makes the given window the Win32 owner of the form, which
                // keeps the form above it; ShowWindow with NoActivate then shows the form without
                // giving it focus.
                Win32.SetWindowLongPtr(new HandleRef(this, Handle), Win32.WindowLongFlags.GWL_HWNDPARENT, owner.Handle);
                Win32.ShowWindow(Handle, Win32.ShowWindowCommands.NoActivate);
            }
        }

        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Passed as the form's owner in initialShow.
        /// </summary>
        private IntPtr ownerHandle;
        /// <summary>
        /// The WPF window's HWND, used for the DPI transform, for client-to-screen conversion and
        /// for the second SetWindowPos.
        /// </summary>
        private IntPtr windowHandle;
        private FrameworkElement placementTarget;
        private readonly OverlayForm form;
        /// <summary>
        /// Non-null only while opacity handlers are attached; UnlinkObject uses it to decide
        /// whether to detach them.
        /// </summary>
        private DependencyPropertyDescriptor? dpd;
        /// <summary>
        /// The outermost element reached by walking Parent from placementTarget; it is cast to
        /// Window for LocationChanged and is the reference for TranslatePoint.
        /// </summary>
        private FrameworkElement topElement;
        private PowerpointController powerpointController;
        /// <summary>
        /// Pending reposition on the dispatcher; non-null means one is already queued.
        /// </summary>
        private DispatcherOperation repositionCallback;
        public Panel PPTPanel { get; private set; }
        /// <summary>
        /// The overlay's own opacity multiplier before ancestor opacities are applied; it starts at
        /// 1.
        /// </summary>
        private double opacity;
        public PowerpointOverlayWF(PowerpointController controller) {
            powerpointController = controller;

            // The form starts at opacity 0 and stays invisible until SetOpacity runs in
            // LinkToObject.
            form = new OverlayForm();
            form.Activated += new EventHandler(form_Activated);
            // KeyPreview lets the form see key presses before child controls such as the linked
            // panel, so Escape and F7 work while the panel has focus.
            form.KeyPreview = true;
            form.KeyDown += new KeyEventHandler(form_KeyDown);
            form.Opacity = 0;
            form.ShowInTaskbar = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackColor = System.Drawing.Color.Black;
            opacity = 1;
        }

        private void form_Activated(object sender, EventArgs e) {
            // If the form is activated anyway, for example by a click, the controller is asked to
            // return focus.
            powerpointController.CallReturnFocus(this, new EventArgs());
        }

        private void form_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.F7) {
                powerpointController.HideDisplayButtonPressed();
            }
        }

        public void LinkPanel(Panel panel) {
            PPTPanel = panel;
            form.Controls.Add(PPTPanel);
        }

        /// <summary>
        /// Each call adds its handlers again, so UnlinkObject is expected before linking to another
        /// target.
        /// </summary>
        public void LinkToObject(FrameworkElement placementTarget, IntPtr ownerHandle, IntPtr windowHandle) {
            this.placementTarget = placementTarget;
            this.ownerHandle = ownerHandle;
            this.windowHandle = windowHandle;

            form.Opacity = 0;

            this.placementTarget.SizeChanged += placementTarget_SizeChanged;

            // Opacity is computed before the form is shown, so it appears at its effective opacity
            // rather than at 0.
            SetOpacity();

            // Update opacity value when it changes.
            dpd = DependencyPropertyDescriptor.FromProperty(UIElement.OpacityProperty, typeof(FrameworkElement));
            var dpdTemp = this.placementTarget;
            // Walks from placementTarget up through Parent, attaching the opacity handler to each
            // element, so a change on any ancestor recomputes the product; topElement ends as the
            // last element reached.
            do {
                topElement = dpdTemp;
                dpd.AddValueChanged(dpdTemp, opacityChanged);
                dpdTemp = (FrameworkElement)dpdTemp.Parent;
            } while (dpdTemp != null);

            // If topElement is not a Window, the cast throws, the form stays hidden and the
            // warning is logged; the opacity and size handlers stay attached.
            try {
                ((Window)topElement).LocationChanged += topElement_LocationChanged;

                // Show overlay window after it has been linked to a window.
                initialShow();

                // Reposition the overlay window.
                repositionOverlay();
            } catch (InvalidCastException e) {
                logger.Warn(e, "LinkToObject");
                form.Hide();
            }
        }

        private void placementTarget_SizeChanged(object sender, SizeChangedEventArgs e) {
            onSizeLocationChanged();
        }

        private void topElement_LocationChanged(object? sender, EventArgs e) {
            onSizeLocationChanged();
        }

        /// <summary>
        /// Notifications can still arrive after the form is disposed, so SetOpacity runs only while
        /// the form is alive.
        /// </summary>
        private void opacityChanged(object? sender, EventArgs e) {
            if (form != null && !form.IsDisposed)
                SetOpacity();
        }

        private void initialShow() {
            // Hidden first so that ShowInactiveTopmost shows the form again under the new owner.
            form.Hide();

            // Workaround to get form to display without focus/activation.
            NativeWindow nw = new NativeWindow();
            // NativeWindow wraps the raw owner handle as an IWin32Window for the call;
            // ReleaseHandle detaches the wrapper without destroying the owner window.
            nw.AssignHandle(ownerHandle);
            form.ShowInactiveTopmost(nw);
            nw.ReleaseHandle();
        }

        private void onSizeLocationChanged() {
            // Schedule a reposition unless one is already pending.
            if (repositionCallback == null)
                repositionCallback = placementTarget.Dispatcher.BeginInvoke(new Action(repositionOverlay), DispatcherPriority.Input);
        }

        private void repositionOverlay() {
            // Cleared first, so any change that arrives after this point queues a fresh
            // reposition.
            repositionCallback = null;

            if (form == null || form.IsDisposed)
                return;

            // Reposition the overlay window.
            var rect = placementTarget.TranslatePoint(new System.Windows.Point(), topElement);
            System.Windows.Point dimensions = new System.Windows.Point(placementTarget.ActualWidth, placementTarget.ActualHeight);

            var source = HwndSource.FromHwnd(windowHandle);
            // TransformToDevice converts device-independent units to pixels; at 144 DPI it scales
            // by 1.5, so a target at (100,40) sized 200x100 becomes (150,60) sized 300x150.
            // Without a composition target the values stay unscaled.
            System.Windows.Media.Matrix? m = source.CompositionTarget?.TransformToDevice;

            rect = m?.Transform(rect) ?? rect;
            dimensions = m?.Transform(dimensions) ?? dimensions;

            // ClientToScreen turns the pixel position inside the WPF window's client area into
            // screen coordinates for SetWindowPos.
            Win32.POINT newScreenPos = (Win32.POINT)rect;
            Win32.ClientToScreen(source.Handle, ref newScreenPos);

            Win32.POINT newSize = (Win32.POINT)dimensions;

            // Moves and sizes the form as a topmost window without activating it, then marks the
            // WPF window topmost too without moving, sizing or activating it.
            Win32.SetWindowPos(form.Handle, Win32.HWND_TOPMOST, newScreenPos.X, newScreenPos.Y, newSize.X, newSize.Y, Win32.SetWindowPosFlags.SWP_NOACTIVATE);
            Win32.SetWindowPos(windowHandle, Win32.HWND_TOPMOST, 0, 0, 0, 0, Win32.SetWindowPosFlags.SWP_NOMOVE | Win32.SetWindowPosFlags.SWP_NOACTIVATE | Win32.SetWindowPosFlags.SWP_NOSIZE);
        }

        /// <summary>
        /// Detaches the overlay from its placement target and hides it.
        /// </summary>
        public void UnlinkObject() {
            try {
                if (topElement != null)    // This needs to be checked, otherwise clear+set is invalid op
                    ((Window)topElement).LocationChanged -= topElement_LocationChanged;
            } catch (InvalidCastException e) {
                logger.Warn(e, "UnlinkObject");
            }

            if (placementTarget != null)
                placementTarget.SizeChanged -= placementTarget_SizeChanged;
            // Walks the current Parent chain, so handlers are removed from the elements that are
            // ancestors at the time of this call.
            if (dpd != null) {
                FrameworkElement? dpdTemp = placementTarget;
                do {
                    dpd.RemoveValueChanged(dpdTemp, opacityChanged);
                    dpdTemp = (FrameworkElement)dpdTemp.Parent;
                } while (dpdTemp != null);
                // Clearing dpd makes a second UnlinkObject skip this removal.
                dpd = null;
            }

            if (form != null) {
                // Opacity is set to 0 before hiding, so the next link starts invisible until
                // SetOpacity runs.
                form.Opacity = 0;
                form.Hide();
            }
        }

        /// <summary>
        /// Setting this while unlinked only stores the value; it is applied by the SetOpacity call
        /// in the next LinkToObject.
        /// </summary>
        public double Opacity {
            get { return opacity; }
            set {
                opacity = value;
                if (placementTarget != null)
                    SetOpacity();
            }
        }

        /// <summary>
        /// The ancestor walk runs synchronously on the WPF dispatcher because it reads dependency
        /// properties there. The product includes the target itself: Opacity 0.8, target 1.0 and
        /// parent 0.5 give 0.4. The result is then set on the form's own thread, using Invoke when
        /// needed.
        /// </summary>
        private void SetOpacity() {
            // A local copy, so the lambda multiplies the local value and the opacity field keeps
            // the unscaled setting.
            var opacityTemp = opacity;
            placementTarget.Dispatcher.Invoke(() => {
                FrameworkElement dpdTemp = placementTarget;
                do {
                    opacityTemp *= dpdTemp.Opacity;
                    dpdTemp = (FrameworkElement)dpdTemp.Parent;
                } while (dpdTemp != null);
            });
            if (!form.IsDisposed) {
                if (form.InvokeRequired) {
                    form.Invoke(new MethodInvoker(() => {
                        // Checked again because the form may be disposed before the marshalled
                        // call runs.
                        if (!form.IsDisposed) {
                            form.Opacity = opacityTemp;
                        }
                    }));
                } else {
                    form.Opacity = opacityTemp;
                }
            }
        }

        public void Dispose() {
            // Unlinking first detaches every handler, so none of them reaches the form after it is
            // closed and disposed.
            UnlinkObject();
            form.Close();
            form.Dispose();
        }
    }
}
