/*
 * Keeps a borderless, topmost, taskbar-hidden black WinForms form placed exactly over a WPF
 * presentation window, with the form's opacity copied from that window. LinkToPresentationWindow
 * subscribes to the window's size, location and opacity changes, shows the form and positions it
 * once. Size and location events are merged into one queued dispatcher callback, which converts
 * the window's layout to device pixels and screen coordinates before moving the form.
 * UnlinkPresentationWindow and Dispose use the window stored by linking, so linking has to come
 * first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using DrareRa.Core;
using DrareRa.Libraries.PowerPoint;
using static DrareRa.Libraries.PowerPoint.PowerpointOverlayWF;
using NLog;
using Point = System.Windows.Point;

namespace DrareRa.ScreenController;

public class RearWindow
{
    #region Logging

    private static Logger logger = LogManager.GetCurrentClassLogger();

    #endregion

    #region Members

    private readonly OverlayForm form;
    private PresentationWindow presentationWindow;
    private IntPtr presentationWindowHandle;
    private DependencyPropertyDescriptor dpd;
    private System.Windows.Threading.DispatcherOperation repositionCallback;
    private SizeChangedEventHandler sizeChangedHandler;
    private EventHandler locationChangedHandler;

    #endregion

    public RearWindow()
    {
        // The form starts fully transparent so nothing shows until setOpacity copies the
        // presentation window's opacity.
        form = new OverlayForm
        {
            Opacity = 0,
            ShowInTaskbar = false,
            FormBorderStyle = FormBorderStyle.None,
            BackColor = System.Drawing.Color.Black,
            TopMost = true
        };
    }

    #region Window manipulation

    public void LinkToPresentationWindow(PresentationWindow presentationWindow, IntPtr ownerHandle)
    {
        this.presentationWindow = presentationWindow;
        presentationWindowHandle = ownerHandle;
        form.Opacity = 0;
        // The lambdas are kept in fields because removing the handler with -= needs these same
        // delegate instances; a new lambda would not match.
        sizeChangedHandler = (_, _) => onSizeLocationChanged();
        locationChangedHandler = (_, _) => onSizeLocationChanged();
        presentationWindow.SizeChanged += sizeChangedHandler;
        presentationWindow.LocationChanged += locationChangedHandler;

        // Window has no opacity-changed event, so a property descriptor on OpacityProperty is used
        // to call opacityChanged on each change.
        dpd = DependencyPropertyDescriptor.FromProperty(UIElement.OpacityProperty, typeof(FrameworkElement));
        dpd.AddValueChanged(presentationWindow, opacityChanged);

        try
        {
            InitialShow();
            setOpacity();

            repositionOverlay();
        }
        catch (InvalidCastException ex)
        {
            // PowerPoint is not the owner of the PresentationWindow
            logger.Warn(ex, nameof(LinkToPresentationWindow));
            form.Hide();
        }
    }

    private void opacityChanged(object sender, EventArgs e)
    {
        if (form != null)
        {
            setOpacity();
        }
    }

    public void InitialShow()
    {
        form.Show();
    }

    /// <summary>
    /// While a reposition is already queued, later size or location events add nothing, so a burst
    /// of resize events gives one move.
    /// </summary>
    private void onSizeLocationChanged()
    {
        if (repositionCallback == null)
        {
            repositionCallback = presentationWindow.Dispatcher.BeginInvoke(
                repositionOverlay, System.Windows.Threading.DispatcherPriority.Input);
        }
    }

    private void repositionOverlay()
    {
        // This is cleared first so that any event raised after this point queues a fresh
        // reposition.
        repositionCallback = null;

        var thisLocation = presentationWindow.TranslatePoint(default(Point), presentationWindow);
        var thisSize = new Point(presentationWindow.ActualWidth, presentationWindow.ActualHeight);

        // Transform location to device level
        var hwndSource = HwndSource.FromHwnd(presentationWindowHandle);
        var hwndTarget = hwndSource.CompositionTarget;
        // TransformToDevice scales from device-independent units to pixels, e.g. a 1280x720 window
        // at 150% scaling becomes 1920x1080.
        var deviceTransform = hwndTarget.TransformToDevice;
        thisLocation = deviceTransform.Transform(thisLocation);
        thisSize = deviceTransform.Transform(thisSize);

        // Translate PW client position to screen
        var screenLocation = (Win32.POINT) thisLocation;
        // Converts the client-relative point to screen coordinates, e.g. a client origin at screen
        // (100, 50) gives (100, 50).
        Win32.ClientToScreen(hwndSource.Handle, ref screenLocation);
        
        // Move SlideShow Window
        var deviceSize = (Win32.POINT) thisSize;
        Win32.MoveWindow(form.Handle, screenLocation.X, screenLocation.Y, deviceSize.X, deviceSize.Y, true);
    }

    public void UnlinkPresentationWindow()
    {
        presentationWindow.SizeChanged -= sizeChangedHandler;
        presentationWindow.LocationChanged -= locationChangedHandler;
        if (dpd != null)
        {
            dpd.RemoveValueChanged(presentationWindow, opacityChanged);
            dpd = null;
        }

        form.Opacity = 0;
        form.Hide();
    }

    private void setOpacity()
    {
        // Opacity may change on a thread other than the form's, so the assignment is marshalled
        // onto the form's thread.
        if (form.InvokeRequired)
        {
            form.Invoke(new MethodInvoker(() =>
            {
                form.Opacity = presentationWindow.Opacity;
            }));
        }
        else
        {
            form.Opacity = presentationWindow.Opacity;
        }
    }

    /// <summary>
    /// Unlinks first so no event handler can touch the form after it is closed and disposed.
    /// </summary>
    public void Dispose()
    {
        UnlinkPresentationWindow();
        form.Close();
        form.Dispose();
    }

    #endregion

    public IntPtr GetHandle() => form.Handle;
}
