/*
 * A borderless WPF window that hosts one Display set up as a presentation display and is owned by
 * a RearWindow it creates. The constructor shows the window fully transparent, links it to the
 * RearWindow, and sizes it to a rectangle given in device pixels. It then builds the Display with
 * the video, PowerPoint and Google Slides services. Visibility changes through opacity animations
 * rather than hiding. A close request is turned into a fade unless ForceClose was called.
 * GetDisplay and ReturnDisplay let callers borrow the display out of the Displays panel and put it
 * back.
 */
using DrareRa.Core;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Videos;
using NLog;
using System;
using System.Windows;

namespace DrareRa.ScreenController
{
    public partial class PresentationWindow : Window
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set only by ForceClose; while it is false, OnClosing cancels every close.
        /// </summary>
        private bool forceClose;
        protected Display display;

        private DisplayState currentState;

        public RearWindow RearWindow;

        public Action AlertDisplayed;

        public event EventHandler FadeOutSelfEvent;

        private System.Windows.Media.Animation.Storyboard storyboard = new();
        /// <summary>
        /// Both fades share this animation; a new BeginAnimation on Opacity replaces one that is
        /// still running.
        /// </summary>
        private System.Windows.Media.Animation.DoubleAnimation animation = new();

        public PresentationWindow(Rect position, VideoManager videoManager, PowerpointController powerPointController, GoogleSlidesManager googleSlidesManager)
        {
            RearWindow = new RearWindow();

            InitializeComponent();
            forceClose = false;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            ShowActivated = false;

            // The window starts at opacity 0, so the Show call below creates it without making it
            // visible; FadeInWindow brings it up.
            Opacity = 0;

            System.Windows.Interop.WindowInteropHelper helper = new(this);
            helper.Owner = RearWindow.GetHandle();
            // Show creates the native window, so helper.Handle is valid for the log and the
            // RearWindow link only after this call.
            Show();
            logger.Debug("Presentation window's handle is " + helper.Handle.ToString());

            RearWindow.LinkToPresentationWindow(this, helper.Handle);

            // ChangeSize needs a PresentationSource, which exists only once the window has been
            // shown.
            ChangeSize(position);

            display = new Display();
            display.Initialise();
            display.Type = DisplayTypes.Presentation;
            display.VideoManager = videoManager;
            display.PowerPointController = powerPointController;
            display.GoogleSlidesManager = googleSlidesManager;

            Displays.Children.Clear();
            Displays.Children.Add(display);

            // Alerts from the display are passed on through AlertDisplayed.
            display.alertControl.AlertDisplayed += onDisplayAlertControl_AlertDisplayed;
        }

        public void SetDisplayState(SetDisplayStateMessage args)
        {
            this.currentState = args.State;
        }

        public void ChangeSize(Rect position)
        {
            PresentationSource source = PresentationSource.FromVisual(this);

            // The rectangle is in device pixels and is divided by the DPI scale to get WPF units;
            // at 150% scaling M11 is 1.5, so a width of 1920 becomes 1280.
            Left = position.Left / source.CompositionTarget.TransformToDevice.M11;
            Top = position.Top / source.CompositionTarget.TransformToDevice.M22;
            Width = position.Width / source.CompositionTarget.TransformToDevice.M11;
            Height = position.Height / source.CompositionTarget.TransformToDevice.M22;
        }

        public void FadeOutWindow(double seconds)
        {
            // The duration scales with the opacity still to remove; fading from 0.5 with seconds 2
            // takes 1 second.
            animation.Duration = new Duration(TimeSpan.FromSeconds(seconds * this.Opacity));
            animation.From = this.Opacity;
            animation.To = 0;
            animation.EasingFunction = Helper.CubicEase;
            this.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public void FadeInWindow(double seconds)
        {
            this.Show();
            // The duration scales with the opacity still to add; fading in from 0.25 with seconds
            // 2 takes 1.5 seconds.
            animation.Duration = new Duration(TimeSpan.FromSeconds(seconds * (1 - this.Opacity)));
            animation.From = this.Opacity;
            animation.To = 1;
            animation.EasingFunction = Helper.CubicEase;
            this.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        private void fadeOutSelf()
        {
            if (FadeOutSelfEvent != null)
            {
                FadeOutSelfEvent(this, new EventArgs());
            }
            else
            {
                // With no subscriber, the window turns transparent at once but stays open.
                this.FadeOutWindow(0);
            }
        }

        private void hideScreenCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.fadeOutSelf();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (forceClose) return;

            fadeOutSelf();
            // Cancelling keeps the window alive for reuse; only ForceClose lets it actually close.
            e.Cancel = true;
        }

        public void ForceClose()
        {
            forceClose = true;
            this.Close();
        }

        public Display GetDisplay()
        {
            // The display is taken out of the panel so the caller can place it in another parent,
            // since a WPF element can have only one visual parent.
            Displays.Children.Clear();
            return display;
        }

        public void ReturnDisplay()
        {
            Displays.Children.Clear();
            Displays.Children.Add(display);
        }

        /// <summary>
        /// This is about the display (stores size) not the window (stores position and size)
        /// Use this because the window stores the size including the DPI scaling factor.
        /// </summary>
        public Point GetPresentationDisplaySize()
        {
            if (display != null)
            {
                return display.GetPresentationDisplaySize();
            }
            // Returns (0, 0) when there is no display.
            return new Point(0, 0);
        }

        public void RefreshDisplay()
        {
            display.RefreshDisplay(new RefreshDisplayMessage());
        }

        private void onDisplayAlertControl_AlertDisplayed()
        {
            if (AlertDisplayed != null)
            {
                AlertDisplayed();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Win32.RemoveFromAeroPeek(new System.Windows.Interop.WindowInteropHelper(this).Handle);
        }
    }
}
