using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ScreenController;

public partial class ListLayers : UserControl
{
	public LayerLevel Level { get; set; }
	public List<Layer> Layers = [];

	private DoubleAnimation? animationFade, animationFadeOther;
	private Storyboard? transition;

	/// <summary>
	/// Returns a new list each time, so changes to it do not affect Layers.
	/// </summary>
	public List<LayerSettings> LayerSettings => [.. Layers.Select(layer => layer.Settings)];
	private bool completedAni = true;
	private Planerator? plane;
	private Viewbox? viewBox;

	public ListLayers(LayerLevel level)
	{
		Level = level;
		InitializeComponent();
	}

	public double ContentOpacity
	{
		get => LayersGrid.Opacity;
		set => LayersGrid.Opacity = value;
	}

	public void Dispose()
	{
		foreach (Layer layer in Layers) { layer.Dispose(); }
	}

	public void AddLayer(Layer layer)
	{
		// Layers shown with other layers go to OtherLevel, which is faded separately and drawn
		// above SameLevel.
		if (layer.Settings.ShowWithOtherLayer) { OtherLevel.Children.Add(layer); }
		else { SameLevel.Children.Add(layer); }
		Layers.Add(layer);
	}

	public void SortLayersByDepth()
	{
		// Rebuilding both children lists makes the drawing order inside each group follow Depth,
		// lowest at the back.
		Layers = [.. Layers.OrderBy(layer => layer.Depth)];
		SameLevel.Children.Clear();
		OtherLevel.Children.Clear();
		foreach (Layer layer in Layers)
		{
			if (layer.Settings.ShowWithOtherLayer) { OtherLevel.Children.Add(layer); }
			else { SameLevel.Children.Add(layer); }
		}
	}

	/// <summary> Sets the presentaion size of the display to all child layers. </summary>
	/// <param name="size"> The size of the scaled display. </param>
	internal void UpdatePresentationSize(Point size)
	{
		foreach (Layer layer in Layers) { layer.PresentationDisplaySize = size; }
	}

	/// <summary> Animates the display to fade in. </summary>
	/// <param name="seconds"> The time it takes to complete the fade. </param>
	/// <param name="delay"> An optional time in seconds that the fade should begin. </param>
	public void FadeIn(double seconds, double delay = 0.0)
	{
		animationFade ??= new DoubleAnimation();
		// Duration scales with the distance left to fade, so a fade that was cut short resumes at
		// the same speed. For example, seconds 2 at opacity 0.25 takes 1.5 s.
		animationFade.Duration = new(TimeSpan.FromSeconds(seconds * (1.0 - SameLevel.Opacity)));
		animationFade.From = SameLevel.Opacity;
		animationFade.To = 1.0;
		animationFade.EasingFunction = Helper.CubicEase;
		animationFade.BeginTime = TimeSpan.FromSeconds(delay);
		SameLevel.BeginAnimation(OpacityProperty, animationFade);
	}

	/// <summary> Animates the display to fade out. </summary>
	/// <param name="seconds"> The time it takes to complete the fade. </param>
	/// <param name="delay"> An optional time in seconds that the fade should begin. </param>
	public void FadeOut(double seconds, double delay = 0.0)
	{
		animationFade ??= new DoubleAnimation();
		// Duration scales with the opacity left to remove. For example, seconds 2 at opacity 0.25
		// takes 0.5 s.
		animationFade.Duration = new(TimeSpan.FromSeconds(seconds * SameLevel.Opacity));
		animationFade.From = SameLevel.Opacity;
		animationFade.To = 0.0;
		animationFade.EasingFunction = Helper.CubicEase;
		animationFade.BeginTime = TimeSpan.FromSeconds(delay);
		SameLevel.BeginAnimation(OpacityProperty, animationFade);
	}

	/// <summary> Animates the display to fade in. </summary>
	/// <param name="seconds"> The time it takes to complete the fade. </param>
	/// <param name="delay"> An optional time in seconds that the fade should begin. </param>
	public void FadeInOther(double seconds, double delay = 0.0)
	{
		// With no layers in this group there is nothing to animate, so the group jumps straight to
		// its end opacity.
		if (OtherLevel.Children.Count == 0)
		{
			OtherLevel.Opacity = 1.0;
			return;
		}
		animationFadeOther ??= new DoubleAnimation();
		animationFadeOther.Duration = new(TimeSpan.FromSeconds(seconds * (1.0 - OtherLevel.Opacity)));
		animationFadeOther.From = OtherLevel.Opacity;
		animationFadeOther.To = 1.0;
		animationFadeOther.EasingFunction = Helper.CubicEase;
		animationFadeOther.BeginTime = TimeSpan.FromSeconds(delay);
		OtherLevel.BeginAnimation(OpacityProperty, animationFadeOther);
	}

	/// <summary> Animates the display to fade out. </summary>
	/// <param name="seconds"> The time it takes to complete the fade. </param>
	/// <param name="delay"> An optional time in seconds that the fade should begin. </param>
	public void FadeOutOther(double seconds, double delay = 0.0)
	{
		// With no layers in this group it jumps straight to its end opacity instead of animating.
		if (OtherLevel.Children.Count == 0)
		{
			OtherLevel.Opacity = 0.0;
			return;
		}
		animationFadeOther ??= new DoubleAnimation();
		animationFadeOther.Duration = new(TimeSpan.FromSeconds(seconds * OtherLevel.Opacity));
		animationFadeOther.From = OtherLevel.Opacity;
		animationFadeOther.To = 0.0;
		animationFadeOther.EasingFunction = Helper.CubicEase;
		animationFadeOther.BeginTime = TimeSpan.FromSeconds(delay);
		OtherLevel.BeginAnimation(OpacityProperty, animationFadeOther);
	}

	public async Task RunTransition()
	{
		TaskCompletionSource<bool> tcs = new();
		// The task completes only through the storyboard's Completed event. A transition must be
		// created with NewTransition and filled by the Setup methods before this is called.
		transition!.Completed += (sender, e) => { tcs.SetResult(true); };
		transition?.Begin(this, true);

		// Check if any animation time is not zero.
		if (transition.Children.Any(animation => animation.Duration > TimeSpan.Zero || animation.BeginTime > TimeSpan.Zero))
		{
			await tcs.Task; // Wait for the completion of the transition.
		}
		else { await Task.CompletedTask; } // All animations are zero duration continue as normal.
	}

	public void NewTransition()
	{
		// The previous storyboard is jumped to its end values before being replaced, so a half-run
		// transition leaves no content at an intermediate margin, opacity or angle.
		transition?.SkipToFill(this);
		transition = new Storyboard();
		transition.Completed += onTransitionCompleted;
	}
	private void onTransitionCompleted(object? sender, EventArgs e)
	{
		// Marks the fly or zoom sequence as finished, so the next one starts again from its "from"
		// position.
		completedAni = true;
		transition = null;
	}

	private void selfDestruct()
	{
		// The control is removed from its parent before its layers are disposed.
		if (Parent is Grid content)
		{ content.Children.Remove(this); }
		Dispose();
	}

	public void SetupFadeInContent(double seconds, double delay = 0.0)
	{
		DoubleAnimation anim = new()
		{
			Duration = new(TimeSpan.FromSeconds(seconds * (1.0 - LayersGrid.Opacity))),
			From = LayersGrid.Opacity,
			To = 1.0,
			EasingFunction = Helper.CubicEase,
			BeginTime = TimeSpan.FromSeconds(delay)
		};
		Storyboard.SetTargetName(anim, "LayersGrid");
		Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Opacity)));
		transition!.Children.Add(anim);
	}

	public void SetupFadeOutContent(double seconds, double delay = 0.0)
	{
		DoubleAnimation anim = new()
		{
			Duration = new(TimeSpan.FromSeconds(seconds * LayersGrid.Opacity)),
			From = LayersGrid.Opacity,
			To = 0.0,
			EasingFunction = Helper.CubicEase,
			BeginTime = TimeSpan.FromSeconds(delay)
		};
		Storyboard.SetTargetName(anim, "LayersGrid");
		Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Opacity)));
		transition!.Children.Add(anim);
	}

	public void SetupFlyContent(FlyLocation fromLocation, FlyLocation toLocation, double duration, double delay = 0.0)
	{
		ThicknessAnimation anim = new() { To = GetFlyLocation(toLocation), Duration = TimeSpan.FromSeconds(duration) };
		// If a previous fly or zoom has not finished, it continues from the current margin right
		// away with an ease-out. It skips the delay and does not jump back to the start point.
		if (completedAni)
		{
			LayersGrid.Margin = GetFlyLocation(fromLocation);
			anim.BeginTime = TimeSpan.FromSeconds(delay);
			anim.EasingFunction = Helper.CubicEase;
		}
		else
		{
			anim.BeginTime = TimeSpan.Zero;
			anim.EasingFunction = Helper.CubicEaseOut;
		}
		anim.From = LayersGrid.Margin;
		Storyboard.SetTargetName(anim, "LayersGrid");
		Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Margin)));
		transition!.Children.Add(anim);
		completedAni = false;
	}

	public enum FlyLocation
	{
		Top, Bottom, Left, Right, Center, TopLeft, TopRight, BottomLeft, BottomRight
	}

	private double origSizeY = 0.0, origSizeX = 0.0;
	public Thickness GetFlyLocation(FlyLocation location)
	{
		// Forces a layout pass so that the actual size is known on first use.
		if (LayersGrid.ActualHeight == 0.0) { UpdateLayout(); } // Grab locations if not yet calculated
		// The size is cached once and shared with zoom. Later resizes do not update these offsets.
		if (origSizeX == 0.0 || origSizeY == 0.0)
		{
			origSizeX = LayersGrid.ActualWidth;
			origSizeY = LayersGrid.ActualHeight;
		}

		// Each margin shifts the grid by its full size while keeping the width and height. One
		// side gets a negative value and the opposite side the same positive value. For example,
		// Top with height 1080 gives (0, -1080, 0, 1080), moving the content one screen up.
		return location switch
		{
			FlyLocation.Top => new(0.0, -origSizeY, 0.0, origSizeY),    // Move False Top To True Bottom
			FlyLocation.Bottom => new(0.0, origSizeY, 0.0, -origSizeY), // Move False Bottom To True Top
			FlyLocation.Left => new(-origSizeX, 0.0, origSizeX, 0.0),   // Move False Left To True Right
			FlyLocation.Right => new(origSizeX, 0.0, -origSizeX, 0.0),  // Move False Right To True Left
			FlyLocation.TopRight =>
				new(origSizeX, -origSizeY, -origSizeX, origSizeY),           // Move False TopRight To True Bottom Left
			FlyLocation.TopLeft =>
				new(-origSizeX, -origSizeY, origSizeX, origSizeY),           // Move False TopLeft To True Bottom Right
			FlyLocation.BottomRight => new(origSizeX, origSizeY, -origSizeX, -origSizeY), // Move False BottomRight To True TopLeft
			FlyLocation.BottomLeft => new(-origSizeX, origSizeY, origSizeX, -origSizeY), // Move False BottomLeft To True TopRight

			_ => new(0.0, 0.0, 0.0, 0.0),											// For Center or No Movement At All
		};
	}

	private void setupZoom()
	{
		if (viewBox is not null) { return; }
		// Zoom and 3D both re-parent LayersGrid, so only one wrapper may exist at a time.
		remove3D();
		viewBox = new Viewbox();
		// The storyboard resolves "ViewBox" by name in this control's namescope, which Begin(this)
		// uses.
		RegisterName("ViewBox", viewBox);

		// Set actual height and width of internal grid.
		LayersGrid.Width = ActualWidth;
		LayersGrid.Height = ActualHeight;

		MainGrid.Children.Remove(LayersGrid);
		viewBox.Child = LayersGrid;
		MainGrid.Children.Add(viewBox);
	}

	private void removeZoom()
	{
		if (viewBox is null) { return; }
		UnregisterName("ViewBox");
		MainGrid.Children.Remove(viewBox);
		// LayersGrid must be detached from the Viewbox before it can be added back to MainGrid,
		// because an element can have only one parent.
		viewBox.Child = new StackPanel();

		// Remove actual height and width from internal grid.
		LayersGrid.Width = double.NaN;
		LayersGrid.Height = double.NaN;
		MainGrid.Children.Add(LayersGrid);
		viewBox = null;
	}

	public void SetupZoomContent(double fromScale, double toScale, double duration, double delay = 0.0)
	{
		setupZoom();

		ThicknessAnimation anim = new() { Duration = TimeSpan.FromSeconds(duration) };
		if (completedAni)
		{
			viewBox!.Margin = getZoomMargins(fromScale);
			anim.BeginTime = TimeSpan.FromSeconds(delay);
			anim.EasingFunction = Helper.CubicEase;
		}
		else
		{
			anim.BeginTime = TimeSpan.Zero;
			anim.EasingFunction = Helper.CubicEaseOut;
		}
		anim.From = viewBox!.Margin;
		anim.To = getZoomMargins(toScale);
		anim.Completed += onZoomanimationCompleted;
		Storyboard.SetTargetName(anim, "ViewBox");
		Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Margin)));
		transition!.Children.Add(anim);
		completedAni = false;
	}

	private Thickness getZoomMargins(double scale)
	{
		if (LayersGrid.ActualHeight == 0.0) { UpdateLayout(); } // Grab locations if not yet calculated
		// Scale 1 gives zero margins. Scale 2 gives (4 - 1) / 2.1 ≈ 1.43, so each edge is pushed
		// out by 1.43 times the width or height. Scales below 1 give positive margins that shrink
		// the content.
		scale = ((scale * scale) - 1.0) / 2.1;	// Apply non linear scaling
		
		if (origSizeX == 0.0 || origSizeY == 0.0)
		{
			origSizeX = LayersGrid.ActualWidth;
			origSizeY = LayersGrid.ActualHeight;
		}

		// Grow viewbox by scale size
		return new(-origSizeX * scale, -origSizeY * scale, -origSizeX * scale, -origSizeY * scale);
	}
	/// <summary>
	/// Unwraps the grid once the zoom ends, so later layout uses the plain grid.
	/// </summary>
	private void onZoomanimationCompleted(object? sender, EventArgs e)
	{
		removeZoom();
	}

	private void setup3D()
	{
		if (plane is not null) { return; }
		// 3D and zoom both re-parent LayersGrid, so the zoom wrapper is removed first.
		removeZoom();
		plane = new Planerator();
		Viewbox viewBox = new();

		MainGrid.Children.Remove(LayersGrid);

		// Set actual height and width of internal grid.
		LayersGrid.Width = ActualWidth;
		LayersGrid.Height = ActualHeight;

		viewBox.Child = LayersGrid;
		RegisterName("Plane", plane);
		plane.Child = viewBox;
		MainGrid.Children.Add(plane);
	}
	private void remove3D()
	{
		if (plane is null) { return; }
		UnregisterName("Plane");
		MainGrid.Children.Remove(plane);
		((Viewbox)plane.Child).Child = new StackPanel();
		MainGrid.Children.Add(LayersGrid);
		
		// Remove actual height and width from internal grid.
		LayersGrid.Width = double.NaN;
		LayersGrid.Height = double.NaN;
		plane = null;
	}
	protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
	{
		base.OnRenderSizeChanged(sizeInfo);
		// While wrapped, the grid's fixed size must follow the control, or the Viewbox would scale
		// a stale size.
		if (viewBox is null && plane is null) { return; }

		LayersGrid.Width = ActualWidth;
		LayersGrid.Height = ActualHeight;
	}
	public void SetupFlipContent(bool flipIn, FlipDirection direction, double seconds, double delay = 0.0)
	{
		setup3D();

		DoubleAnimation anim = new()
		{
			Duration = TimeSpan.FromSeconds(seconds),
			BeginTime = TimeSpan.FromSeconds(delay)
		};

		if (flipIn)
		{
			switch (direction)
			{
				// A flip in starts edge-on at ±90 and turns to face the viewer at 0.
				case FlipDirection.Left: anim.From = 90.0; break;
				case FlipDirection.Right: anim.From = -90.0; break;
				case FlipDirection.Up: anim.From = 90.0; break;
				case FlipDirection.Down: anim.From = -90.0; break;
			}
			anim.To = 0.0;
			anim.EasingFunction = Helper.QuadEaseOut;
		}
		else
		{
			switch (direction)
			{
				// A flip out keeps turning in the same sense as the matching flip in, from the
				// current angle to the opposite edge.
				case FlipDirection.Left: anim.To = -90.0; anim.From = plane!.RotationY; break;
				case FlipDirection.Right: anim.To = 90.0; anim.From = plane!.RotationY; break;
				case FlipDirection.Up: anim.To = -90.0; anim.From = plane!.RotationX; break;
				case FlipDirection.Down: anim.To = 90.0; anim.From = plane!.RotationX; break;
			}
			anim.EasingFunction = Helper.QuadEaseIn;
		}
		anim.Completed += on3DAnimationCompleted;
		Storyboard.SetTargetName(anim, "Plane");
		if (direction == FlipDirection.Up || direction == FlipDirection.Down)
		{
			Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Planerator.RotationX)));
			// The starting angle is applied at once, so the content does not show at its old angle
			// during the delay.
			plane!.RotationX = (double)anim.From;
		}
		else
		{
			Storyboard.SetTargetProperty(anim, new PropertyPath(nameof(Planerator.RotationY)));
			plane!.RotationY = (double)anim.From;
		}
		transition!.Children.Add(anim);
	}

	private void on3DAnimationCompleted(object? sender, EventArgs e)
	{
		remove3D();
	}

	public enum FlipDirection
	{
		Up, Down, Left, Right
	}

	public enum WipeDirection
	{
		Up, Down, Left, Right, Center, UpLeft, UpRight, DownLeft, DownRight, SplitHorizIn, SplitHorizOut, SplitVertIn, SplitVertOut
	}

	public void SetupWipeContent(WipeDirection direction, bool wipeIn, double seconds, double delay = 0.0)
	{
		// The brush goes from opaque to transparent. Both stops start at offset 0, so the whole
		// grid is masked until the stops move.
		LinearGradientBrush grad = new(Color.FromArgb(255, 0, 0, 0), Color.FromArgb(0, 0, 0, 0), 0.0);

		// Setup postion of gradient
		switch (direction)
		{
			case WipeDirection.Left: grad.StartPoint = new(1.0, 0.0); grad.EndPoint = new(0.0, 0.0); break;
			case WipeDirection.Right: grad.StartPoint = new(0.0, 0.0); grad.EndPoint = new(1.0, 0.0); break;
			case WipeDirection.Up: grad.StartPoint = new(0.0, 1.0); grad.EndPoint = new(0.0, 0.0); break;
			case WipeDirection.Down: grad.StartPoint = new(0.0, 0.0); grad.EndPoint = new(0.0, 1.0); break;
			case WipeDirection.UpLeft: grad.StartPoint = new(1.0, 1.0); grad.EndPoint = new(0.0, 0.0); break;
			case WipeDirection.UpRight: grad.StartPoint = new(0.0, 1.0); grad.EndPoint = new(1.0, 0.0); break;
			case WipeDirection.DownLeft: grad.StartPoint = new(1.0, 0.0); grad.EndPoint = new(0.0, 1.0); break;
			case WipeDirection.DownRight: grad.StartPoint = new(0.0, 0.0); grad.EndPoint = new(1.0, 1.0); break;

			// Reflect mirrors the half-width gradient, so the wipe runs from both edges or from
			// the middle at once.
			case WipeDirection.SplitHorizIn: grad.StartPoint = new(0.0, 0.0); grad.EndPoint = new(0.5, 0.0); grad.SpreadMethod = GradientSpreadMethod.Reflect; break;
			case WipeDirection.SplitHorizOut: grad.StartPoint = new(0.5, 0.0); grad.EndPoint = new(0.0, 0.0); grad.SpreadMethod = GradientSpreadMethod.Reflect; break;
			case WipeDirection.SplitVertIn: grad.StartPoint = new(0.0, 0.0); grad.EndPoint = new(0.0, 0.5); grad.SpreadMethod = GradientSpreadMethod.Reflect; break;
			case WipeDirection.SplitVertOut: grad.StartPoint = new(0.0, 0.5); grad.EndPoint = new(0.0, 0.0); grad.SpreadMethod = GradientSpreadMethod.Reflect; break;
		}

		const double fadeToClearSeconds = 0.8;
		// Each stop moves over 0.8 of the time, with the second stop starting 0.2 later, so both
		// finish at delay + seconds. For example, with seconds 1 the stop at index 1 moves over
		// 0–0.8 s and the stop at index 0 over 0.2–1.0 s, leaving a soft edge between them.
		DoubleAnimation anim = new()
		{
			Duration = TimeSpan.FromSeconds(seconds * fadeToClearSeconds),
			BeginTime = TimeSpan.FromSeconds(delay)
		}, anim2 = new()
		{
			Duration = TimeSpan.FromSeconds(seconds * fadeToClearSeconds),
			BeginTime = TimeSpan.FromSeconds(delay + (seconds * 0.2))
		};
		grad.GradientStops[0].Offset = 0.0;
		grad.GradientStops[1].Offset = 0.0;

		// Setup Values for animation
		anim.From = anim2.From = 0.0;
		anim.To = anim2.To = 1.0;

		// Invert Colors to wipe
		if (!wipeIn)
		{
			// Swapping the colours makes the same stop motion hide the content instead of
			// revealing it.
			grad.GradientStops[0].Color = Color.FromArgb(0, 0, 0, 0);
			grad.GradientStops[1].Color = Color.FromArgb(255, 0, 0, 0);
		}

		LayersGrid.OpacityMask = grad;
		Storyboard.SetTargetName(anim, "LayersGrid");
		// The property paths index the stops, so the brush must keep exactly this stop order.
		Storyboard.SetTargetProperty(anim, new PropertyPath("OpacityMask.GradientStops[1].Offset"));
		Storyboard.SetTargetName(anim2, "LayersGrid");
		Storyboard.SetTargetProperty(anim2, new PropertyPath("OpacityMask.GradientStops[0].Offset"));

		transition!.Children.Add(anim);
		transition.Children.Add(anim2);
	}
}
