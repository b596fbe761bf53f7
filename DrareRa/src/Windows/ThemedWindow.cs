/*
 * Custom-chromed window that takes its look from a style resource and wires named template parts
 * to behaviour once the template is applied. OnApplyTemplate looks up the border, caption, button,
 * header and status-bar parts and attaches mouse handlers that move, resize, maximize and restore
 * the window by hand. A status percentage and colour drive a storyboard that animates the status
 * bar's width and resets it after it fills or empties. A native message hook, installed once the
 * handle exists, fits the maximized size to the monitor work area. Fields such as cursorOffset,
 * restoreTop and captionPreviousEvent carry state from the mouse-down handlers to the mouse-move
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Input;
using DrareRa.Core;
using DrareRa.Dialogs;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NLog;

namespace DrareRa.Windows {
	public class ThemedWindow : Window {
		//-------------------------------------------------------------------------------
		// Window header dependency properties
		//-------------------------------------------------------------------------------
		#region Header dependency properties
		public static DependencyProperty AdditionalHeaderItemProperty = DependencyProperty.Register("AdditionalHeaderItem", typeof(FrameworkElement), typeof(ThemedWindow), new UIPropertyMetadata(null, additionalHeaderItem_Changed));
		#endregion

		//-------------------------------------------------------------------------------
		// Window header dependency property changed event handlers
		//-------------------------------------------------------------------------------
		#region Header dependency property changed event handlers
		private static void additionalHeaderItem_Changed(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var window = dependencyObject as ThemedWindow;
			// The container is null when the property is set before the template is applied;
			// registerAdditionalHeaderItem copies the value over later in that case.
			if (window.additionalHeaderItemContainer != null)
				(window.additionalHeaderItemContainer as ContentControl).Content = dependencyPropertyChangedEventArgs.NewValue;
		}
		#endregion

		//-------------------------------------------------------------------------------
		// Window header dependency property accessors
		//-------------------------------------------------------------------------------
		#region Header dependency property accessors
		public FrameworkElement AdditionalHeaderItem {
			get { return (FrameworkElement) GetValue(AdditionalHeaderItemProperty); }
			set { SetValue(AdditionalHeaderItemProperty, value); }
		}
		#endregion



		//-------------------------------------------------------------------------------
		// Window status bar dependency properties
		//-------------------------------------------------------------------------------
		#region ToolBar dependency properties
		public static readonly DependencyProperty StatusPercentageProperty = DependencyProperty.Register("StatusPercentage", typeof(double), typeof(ThemedWindow), new UIPropertyMetadata((double) 0, statusPercentage_Changed));
		/// <summary>
		/// Percentage on a 0 to 100 scale. Each change animates the status bar's Width toward the
		/// new value, and reaching 100 or 0 plays a reset to zero afterward.
		/// </summary>
		public double StatusPercentage {
			get { return (double) GetValue(StatusPercentageProperty); }
			set { SetValue(StatusPercentageProperty, value); }
		}
		#endregion

		//-------------------------------------------------------------------------------
		// Window status bar dependency property changed event handlers
		//-------------------------------------------------------------------------------
		#region Status Bar dependency property changed event handlers
		private static void statusPercentage_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var window = d as ThemedWindow;
			// Changes made before the template supplies PART_StatusBar are not animated.
			if (window.statusBar != null)
				window.runStatusBar((double) e.NewValue, (double) e.OldValue);
		}
		/// <summary>
		/// Builds a 0.2 s key-frame animation of the bar's Width from the old value to the target.
		/// For example, going from 40 to 100 animates 40 to 100 over 0.2 s, snaps to 0 at 0.3 s and
		/// ends at 0.35 s. sb_Completed then sets StatusPercentage back to 0, and because that
		/// change has oldLevel 100, no second animation runs.
		/// </summary>
		private void runStatusBar(double target, double oldLevel) {
			double start = oldLevel;

			//if the state was already running, we need to stop it
			// we also need to set the instantaneous position the sb is now
			if (statusSb != null) {
				// Stopping an active storyboard keeps two animations from driving Width at once,
				// and the start is then taken from the bar's Width as read after the stop.
				if (statusSb.GetCurrentState() == ClockState.Active) {
					statusSb.Stop();
					start = statusBar.Width;
				}
			}

			// we are not redirecting
			if (target != oldLevel) {
				// No animation is built when the previous value was 100, so the reset to 0 issued
				// by sb_Completed does not replay as a visible shrink.
				if (oldLevel != 100) {
					//set the time it takes to increase the width from the state it is in 
					// to the target
					var duration = new Duration(TimeSpan.FromSeconds(0.2));
					var anm = new DoubleAnimationUsingKeyFrames();
					anm.Duration = duration;
					//add the from and to keyframe
					anm.KeyFrames.Add(new LinearDoubleKeyFrame(start, KeyTime.FromTimeSpan(TimeSpan.Zero)));
					anm.KeyFrames.Add(new LinearDoubleKeyFrame(target, KeyTime.FromTimeSpan(duration.TimeSpan)));

					//create a storyboard and connect it with our double animation path
					statusSb = new Storyboard();
					statusSb.Children.Add(anm);

					//set our target to our progressbar and specify the Width path to it
					Storyboard.SetTarget(anm, statusBar);
					Storyboard.SetTargetProperty(anm, new PropertyPath(WidthProperty));
					// Targets of 100 or more, and of 0, add a discrete drop to 0 at 0.3 s and
					// lengthen the duration to 0.35 s, so the drop plays before Completed fires.
					if (target >= 100 || target == 0) {
						//lastly, when our animation has completed, if the purpose was to
						// fill the progress bar, reset the bar back to 0 asleep
						anm.KeyFrames.Add(new DiscreteDoubleKeyFrame(0, KeyTime.FromTimeSpan(duration.TimeSpan + TimeSpan.FromSeconds(0.1))));
						anm.Duration += TimeSpan.FromSeconds(0.15);
						// Completed is hooked only on these filling or emptying runs, and each
						// call creates a fresh storyboard for it.
						statusSb.Completed += sb_Completed;
					}
					//start the animation
					statusSb.Begin();
				}
			}
		}
		/// <summary>
		/// Returns the status state to its defaults after a fill or empty animation: percentage 0
		/// and a green colour.
		/// </summary>
		private void sb_Completed(object sender, EventArgs e) {
			StatusPercentage = 0;
			StatusColour = Colors.Green;
		}


		/// <summary>
		/// Colour of the status bar's background, green by default.
		/// </summary>
		public static readonly DependencyProperty StatusColourProperty = DependencyProperty.Register("StatusColour", typeof(Color), typeof(ThemedWindow), new UIPropertyMetadata(Colors.Green, statusColour_Changed));
		public Color StatusColour {
			get { return (Color) GetValue(StatusColourProperty); }
			set { SetValue(StatusColourProperty, value); }
		}
		private static void statusColour_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var window = d as ThemedWindow;
			// statusBar is cast to Border here, so PART_StatusBar is expected to be a Border.
			if (window.statusBar != null)
				(window.statusBar as Border).Background = new SolidColorBrush((Color) e.NewValue);
		}
		#endregion

		//-------------------------------------------------------------------------------
		// Window header and frame templated member variables
		//-------------------------------------------------------------------------------
		#region Header and frame templated member variables
		private Point cursorOffset;
		/// <summary>
		/// Window-relative Y of the last caption press, used to place the window's Top when a
		/// maximized window is dragged back to normal.
		/// </summary>
		private double restoreTop;
		/// <summary>
		/// Timestamp of the last caption mouse-enter or double-click; dragging out of the maximized
		/// state waits until 200 ms after it.
		/// </summary>
		private int captionPreviousEvent;

		private FrameworkElement borderLeft;
		private FrameworkElement borderTopLeft;
		private FrameworkElement borderTop;
		private FrameworkElement borderTopRight;
		private FrameworkElement borderRight;
		private FrameworkElement borderBottomRight;
		private FrameworkElement borderBottom;
		private FrameworkElement borderBottomLeft;
		private FrameworkElement caption;
		private FrameworkElement frame;
		private FrameworkElement additionalHeaderItemContainer;
		private FrameworkElement statusBar ;

		/// <summary>
		/// Storyboard from the latest runStatusBar call, checked so that a running animation is
		/// stopped before a new one starts.
		/// </summary>
		private Storyboard statusSb;

		private Button minimizeButton;
		private Button maximizeButton;
		private Button closeButton;

		/// <summary>
		/// Identifies which border part a handler set belongs to, which selects the resize cursor
		/// and the window edges that move.
		/// </summary>
		private enum windowBorderEdge {
			Left,
			TopLeft,
			Top,
			TopRight,
			Right,
			BottomRight,
			Bottom,
			BottomLeft
		}
		#endregion

		//-------------------------------------------------------------------------------
		// Window handle
		//-------------------------------------------------------------------------------
		#region Window handle
		private IntPtr handle;
		#endregion

		//-------------------------------------------------------------------------------
		// Window constructor
		//-------------------------------------------------------------------------------
		#region Window constructor
		public ThemedWindow() {
			// Subscribing here means any later view model can close the window through
			// RequestClose.
			DataContextChanged += onDataContextChanged;
			// The HWND exists only from SourceInitialized on, so the native message hook is added
			// there.
			SourceInitialized += (sender, e) => {
				handle = new WindowInteropHelper(this).Handle;
				HwndSource.FromHwnd(handle).AddHook(wndProc);
			};
			// TryFindResource yields null when the style is missing, which leaves the window
			// without a style.
			Style = (Style) TryFindResource("ThemedWindowStyle");
		}

		/// <summary>
		/// Only view models implementing IRequestCloseViewModel are hooked, and raising their
		/// RequestClose closes this window.
		/// </summary>
		private void onDataContextChanged(object sender, DependencyPropertyChangedEventArgs arg) {
			IRequestCloseViewModel
				viewModel =
					arg.NewValue as
					IRequestCloseViewModel;
			if (viewModel != null)
				viewModel.RequestClose += (s, args) => { Close(); };
		}

		#endregion

		//-------------------------------------------------------------------------------
		// Window member functions
		//-------------------------------------------------------------------------------
		#region Window member functions
		private void maximizeButton_Click(object sender, RoutedEventArgs e) {
			// Toggles between normal and maximized; a minimized window goes to normal.
			WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
		}

		private void caption_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// Walks up the logical tree from the clicked element to the caption. A click inside
			// the additional header item container returns early, so its own controls keep the
			// click and no drag begins.
			var element = e.Source as DependencyObject;
			while (element != caption) {
				if (element == additionalHeaderItemContainer)
					return;
				element = LogicalTreeHelper.GetParent(element);
			}
			// Stored for the caption MouseMove handler, which restores and drags a maximized
			// window.
			restoreTop = e.GetPosition(this).Y;

			// A double-click toggles maximize only when ResizeMode is not one of the two modes for
			// which MaximizeVisibilityConverter returns Collapsed.
			if (e.ClickCount == 2
				&& e.ChangedButton == MouseButton.Left
				&& ResizeMode != ResizeMode.NoResize
				&& ResizeMode != ResizeMode.CanMinimize) {
				WindowState = WindowState != WindowState.Maximized
					? WindowState.Maximized
					: WindowState.Normal;

				// Recording the timestamp makes the caption MouseMove handler wait 200 ms, so the
				// button still held after the double-click does not immediately restore and drag
				// the newly maximized window.
				captionPreviousEvent = e.Timestamp;
			} else if (e.ClickCount == 1 && e.LeftButton == MouseButtonState.Pressed) {
				// DragMove keeps moving the window while the left button stays down.
				DragMove();
			}
		}

		/// <summary>
		/// Sets the maximize button's content for each state; a minimized window leaves the content
		/// unchanged.
		/// </summary>
		protected override void OnStateChanged(EventArgs e) {
			switch (WindowState) {
				case WindowState.Normal:
					maximizeButton.Content = "1";
					break;
				case WindowState.Maximized:
					maximizeButton.Content = "2";
					break;
			}

			base.OnStateChanged(e);
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();

			// Most register methods look up a named PART_ element and skip its behaviour when the
			// template lacks it.
			registerFrame();
			registerBorders();
			registerCaption();
			registerMinimizeButton();
			registerMaximizeButton();
			registerCloseButton();
			registerAdditionalHeaderItem();
			registerStatusBar();
		}

		private void registerCloseButton() {
			closeButton = GetTemplateChild("PART_WindowCaptionCloseButton") as Button;
			if (closeButton != null)
				closeButton.Click += (sender, e) => Close();
		}

		private void registerMaximizeButton() {
			maximizeButton = GetTemplateChild("PART_WindowCaptionMaximizeButton") as Button;
			if (maximizeButton != null)
				maximizeButton.Click += maximizeButton_Click;
		}

		private void registerMinimizeButton() {
			minimizeButton = GetTemplateChild("PART_WindowCaptionMinimizeButton") as Button;
			if (minimizeButton != null) {
				minimizeButton.Click += (sender, e) =>
					WindowState = WindowState.Minimized;
			}
		}

		/// <summary>
		/// Attaches enter, press, move and release handlers to one border part. Resizing does
		/// nothing while the window is maximized or when ResizeMode is not CanResize.
		/// </summary>
		private void registerBorderEvents(windowBorderEdge borderEdge, FrameworkElement border) {
			if (border != null) {
				// The cursor is chosen on entry rather than fixed in the template, so it falls
				// back to an arrow whenever resizing is not allowed at that moment.
				border.MouseEnter += (sender, e) => {
					if (WindowState != WindowState.Maximized && ResizeMode == ResizeMode.CanResize) {
						switch (borderEdge) {
							case windowBorderEdge.Left:
							case windowBorderEdge.Right:
								border.Cursor = Cursors.SizeWE;
								break;
							case windowBorderEdge.Top:
							case windowBorderEdge.Bottom:
								border.Cursor = Cursors.SizeNS;
								break;
							case windowBorderEdge.TopLeft:
							case windowBorderEdge.BottomRight:
								border.Cursor = Cursors.SizeNWSE;
								break;
							case windowBorderEdge.TopRight:
							case windowBorderEdge.BottomLeft:
								border.Cursor = Cursors.SizeNESW;
								break;
						}
					} else
						border.Cursor = Cursors.Arrow;
				};

				border.MouseLeftButtonDown += (sender, e) => {
					if (WindowState == WindowState.Maximized || ResizeMode != ResizeMode.CanResize)
						return;

					var cursorPosition = e.GetPosition(this);
					// cursorOffset holds the distance from the cursor to the edge being dragged.
					// For left and top edges this is the cursor's own X or Y; for right and bottom
					// edges it is Width or Height minus that value. Pressing at X 397 on the right
					// border of a 400-wide window gives an X offset of 3.
					cursorOffset = new Point();
					switch (borderEdge) {
						case windowBorderEdge.Left:
							cursorOffset.X = cursorPosition.X;
							break;
						case windowBorderEdge.TopLeft:
							cursorOffset.X = cursorPosition.X;
							cursorOffset.Y = cursorPosition.Y;
							break;
						case windowBorderEdge.Top:
							cursorOffset.Y = cursorPosition.Y;
							break;
						case windowBorderEdge.TopRight:
							cursorOffset.X = Width - cursorPosition.X;
							cursorOffset.Y = cursorPosition.Y;
							break;
						case windowBorderEdge.Right:
							cursorOffset.X = Width - cursorPosition.X;
							break;
						case windowBorderEdge.BottomRight:
							cursorOffset.X = Width - cursorPosition.X;
							cursorOffset.Y = Height - cursorPosition.Y;
							break;
						case windowBorderEdge.Bottom:
							cursorOffset.Y = Height - cursorPosition.Y;
							break;
						case windowBorderEdge.BottomLeft:
							cursorOffset.X = cursorPosition.X;
							cursorOffset.Y = Height - cursorPosition.Y;
							break;
					}

					// Capturing keeps MouseMove arriving at this border after the cursor leaves
					// it, and IsMouseCaptured below marks an active drag.
					border.CaptureMouse();
				};

				border.MouseMove += (sender, e) => {
					if (WindowState == WindowState.Maximized || !border.IsMouseCaptured || ResizeMode != ResizeMode.CanResize)
						return;

					var cursorPosition = e.GetPosition(this);
					// For left and top edges, the difference is how far the edge moved: with an
					// offset of 3 and the cursor at -7, cursorDeltaLeft is -10, so Left moves 10
					// to the left and Width grows by 10. For right and bottom edges, the sum is
					// the new size: in the right-border example above, the cursor at X 447 gives a
					// Width of 450.
					var cursorDeltaLeft = cursorPosition.X - cursorOffset.X;
					var cursorDeltaRight = cursorPosition.X + cursorOffset.X;
					var cursorDeltaTop = cursorPosition.Y - cursorOffset.Y;
					var cursorDeltaBottom = cursorPosition.Y + cursorOffset.Y;

					switch (borderEdge) {
						case windowBorderEdge.Left:
							// Sizes change only while the result stays strictly above MinWidth or
							// MinHeight, so the edge stops following the cursor at the limit.
							if (Width - cursorDeltaLeft > MinWidth) {
								Left += cursorDeltaLeft;
								Width = Width - cursorDeltaLeft;
							}
							break;
						case windowBorderEdge.TopLeft:
							// On corners, the height changes in the same move only if the width
							// change was allowed.
							if (Width - cursorDeltaLeft > MinWidth) {
								Left += cursorDeltaLeft;
								Width = Width - cursorDeltaLeft;
								if (Height - cursorDeltaTop > MinHeight) {
									Top += cursorDeltaTop;
									Height = Height - cursorDeltaTop;
								}
							}
							break;
						case windowBorderEdge.Top:
							if (Height - cursorDeltaTop > MinHeight) {
								Top += cursorDeltaTop;
								Height = Height - cursorDeltaTop;
							}
							break;
						case windowBorderEdge.TopRight:
							if (cursorDeltaRight > MinWidth) {
								Width = cursorDeltaRight;
								if (Height - cursorDeltaTop > MinHeight) {
									Top += cursorDeltaTop;
									Height = Height - cursorDeltaTop;
								}
							}
							break;
						case windowBorderEdge.Right:
							if (cursorDeltaRight > MinWidth) {
								Width = cursorDeltaRight;
							}
							break;
						case windowBorderEdge.BottomRight:
							if (cursorDeltaRight > MinWidth) {
								Width = cursorDeltaRight;
								if (cursorDeltaBottom > MinHeight) {
									Height = cursorDeltaBottom;
								}
							}
							break;
						case windowBorderEdge.Bottom:
							if (cursorDeltaBottom > MinHeight) {
								Height = cursorDeltaBottom;
							}
							break;
						case windowBorderEdge.BottomLeft:
							if (Width - cursorDeltaLeft > MinWidth) {
								Left += cursorDeltaLeft;
								Width = Width - cursorDeltaLeft;
								if (cursorDeltaBottom > MinHeight) {
									Height = cursorDeltaBottom;
								}
							}
							break;
					}
				};

				// Releasing capture ends the drag, since MouseMove checks IsMouseCaptured.
				border.MouseLeftButtonUp += (sender, args) => {
					border.ReleaseMouseCapture();
				};
			}
		}

		private void registerBorders() {
			borderLeft = GetTemplateChild("PART_WindowBorderLeft") as FrameworkElement;
			borderTopLeft = GetTemplateChild("PART_WindowBorderTopLeft") as FrameworkElement;
			borderTop = GetTemplateChild("PART_WindowBorderTop") as FrameworkElement;
			borderTopRight = GetTemplateChild("PART_WindowBorderTopRight") as FrameworkElement;
			borderRight = GetTemplateChild("PART_WindowBorderRight") as FrameworkElement;
			borderBottomRight = GetTemplateChild("PART_WindowBorderBottomRight") as FrameworkElement;
			borderBottom = GetTemplateChild("PART_WindowBorderBottom") as FrameworkElement;
			borderBottomLeft = GetTemplateChild("PART_WindowBorderBottomLeft") as FrameworkElement;

			// Each border gets its own closures over its edge value and element.
			registerBorderEvents(windowBorderEdge.Left, borderLeft);
			registerBorderEvents(windowBorderEdge.TopLeft, borderTopLeft);
			registerBorderEvents(windowBorderEdge.Top, borderTop);
			registerBorderEvents(windowBorderEdge.TopRight, borderTopRight);
			registerBorderEvents(windowBorderEdge.Right, borderRight);
			registerBorderEvents(windowBorderEdge.BottomRight, borderBottomRight);
			registerBorderEvents(windowBorderEdge.Bottom, borderBottom);
			registerBorderEvents(windowBorderEdge.BottomLeft, borderBottomLeft);
		}

		private void registerCaption() {
			caption = GetTemplateChild("PART_WindowCaption") as FrameworkElement;
			// Without a caption part, neither caption dragging nor double-click maximizing is
			// wired.
			if (caption == null)
				return;

			caption.MouseLeftButtonDown += caption_MouseLeftButtonDown;
			// Entering the caption restarts the 200 ms wait used below.
			caption.MouseEnter += (sender, e) =>
				captionPreviousEvent = e.Timestamp;
			caption.MouseMove += (sender, e) => {
				// A move with the left button held on a maximized window, at least 200 ms after
				// the last enter or double-click, restores the window and starts dragging.
				if (e.LeftButton == MouseButtonState.Pressed && caption.IsMouseOver
					&& WindowState == WindowState.Maximized
					&& e.Timestamp - captionPreviousEvent >= 200)
				{ //Maximized state dragging (Restore Down)
					WindowState = WindowState.Normal;
					// Top is set from the press's window-relative Y minus 10 before DragMove
					// continues the drag.
					Top = restoreTop - 10; //Offsets the Titlebar on MouseDown
					DragMove();
				}
			};
		}

		private void registerFrame() {
			frame = GetTemplateChild("PART_WindowFrame") as FrameworkElement;
		}

		private void registerAdditionalHeaderItem() {
			this.additionalHeaderItemContainer = GetTemplateChild("PART_AdditionalHeaderItem") as FrameworkElement;
			// Pushes a header item that was set before the template existed into the newly found
			// container.
			if (this.AdditionalHeaderItem != null)
				(this.additionalHeaderItemContainer as ContentControl).Content = this.AdditionalHeaderItem;
		}

		private void registerStatusBar() {
			statusBar = GetTemplateChild("PART_StatusBar") as FrameworkElement;
			// runStatusBar(0, 1) animates Width from 1 to 0. Because the target is 0, it also adds
			// the reset and the Completed handler, which sets StatusPercentage to 0 and
			// StatusColour to green.
			runStatusBar(0,1);
		}
		#endregion

		/// <summary>
		/// Rewrites the MINMAXINFO that lParam points to, so that a maximized window fills the work
		/// area of its nearest monitor. ptMaxPosition is the work area's offset within the monitor,
		/// so a 40-pixel taskbar along the top gives a Y of 40; ptMaxSize is the work area's width
		/// and height.
		/// </summary>
		private static void wmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam) {
			var mmi = (Win32.MINMAXINFO) Marshal.PtrToStructure(lParam, typeof(Win32.MINMAXINFO));

			// Adjust the maximized size and position to fit the work area of the correct monitor

			// Get handle for nearest monitor to this window
			const int MONITOR_DEFAULTTONEAREST = 2;
			var monitor = Win32.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

			// Get monitor information
			if (monitor != IntPtr.Zero) {
				var monitorInfo = new Win32.MONITORINFOEX();
				// The size field is set before GetMonitorInfo so that the call knows which
				// structure layout it is filling.
				monitorInfo.Size = Marshal.SizeOf(monitorInfo.GetType());

				Win32.GetMonitorInfo(monitor, ref monitorInfo);

				var rcWorkArea = monitorInfo.WorkArea;
				var rcMonitorArea = monitorInfo.Monitor;

				mmi.ptMaxPosition.X = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
				mmi.ptMaxPosition.Y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
				mmi.ptMaxSize.X = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
				mmi.ptMaxSize.Y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
			}

			// Copies the changed values back into the native buffer that the system reads after
			// the hook returns.
			Marshal.StructureToPtr(mmi, lParam, true);
		}

		/// <summary>
		/// Static, since all the state it needs arrives in hwnd and lParam. Only this message is
		/// marked handled; for other messages, handled stays false and WPF processes them as usual.
		/// </summary>
		private static IntPtr wndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
			switch (msg) {
				case 0x0024: /* WM_GETMINMAXINFO */
					wmGetMinMaxInfo(hwnd, lParam);

					handled = true;
					break;
			}

			return (IntPtr) 0;
		}
	}
}
