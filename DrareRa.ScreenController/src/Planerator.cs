using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace DrareRa.ScreenController;

/// <summary>
/// Shows its Child on a plane in 3-D that turns about its centre by RotationX and RotationY
/// (degrees), so ListLayers can flip content. At 0 and 0 the plane fills the control exactly.
/// </summary>
public class Planerator : FrameworkElement
{
	private const double FIELD_OF_VIEW = 45.0;

	public static readonly DependencyProperty RotationXProperty = DependencyProperty.Register(nameof(RotationX), typeof(double), typeof(Planerator), new UIPropertyMetadata(0.0, (d, e) => ((Planerator)d).rotationX.Angle = (double)e.NewValue));
	public static readonly DependencyProperty RotationYProperty = DependencyProperty.Register(nameof(RotationY), typeof(double), typeof(Planerator), new UIPropertyMetadata(0.0, (d, e) => ((Planerator)d).rotationY.Angle = (double)e.NewValue));

	public double RotationX
	{
		get => (double)GetValue(RotationXProperty);
		set => SetValue(RotationXProperty, value);
	}

	public double RotationY
	{
		get => (double)GetValue(RotationYProperty);
		set => SetValue(RotationYProperty, value);
	}

	private readonly AxisAngleRotation3D rotationX = new(new Vector3D(1, 0, 0), 0);
	private readonly AxisAngleRotation3D rotationY = new(new Vector3D(0, 1, 0), 0);
	private readonly Viewport3D viewport = new() { ClipToBounds = false };
	private readonly PerspectiveCamera camera = new() { LookDirection = new Vector3D(0, 0, -1), UpDirection = new Vector3D(0, 1, 0), FieldOfView = FIELD_OF_VIEW };
	private readonly MeshGeometry3D mesh = new()
	{
		TriangleIndices = new Int32Collection(new[] { 0, 1, 2, 0, 2, 3 }),
		TextureCoordinates = new PointCollection(new[] { new Point(0, 0), new Point(0, 1), new Point(1, 1), new Point(1, 0) })
	};
	// The child is hosted in a border that is the visual on the plane, so it keeps its own layout.
	private readonly Border host = new();

	public Planerator()
	{
		var material = new DiffuseMaterial(Brushes.White);
		Viewport2DVisual3D.SetIsVisualHostMaterial(material, true);

		var transform = new Transform3DGroup();
		transform.Children.Add(new RotateTransform3D(rotationX));
		transform.Children.Add(new RotateTransform3D(rotationY));

		viewport.Camera = camera;
		viewport.Children.Add(new ModelVisual3D { Content = new AmbientLight(Colors.White) });
		viewport.Children.Add(new Viewport2DVisual3D { Geometry = mesh, Material = material, Visual = host, Transform = transform });
		AddVisualChild(viewport);
	}

	public UIElement Child
	{
		get => host.Child;
		set => host.Child = value;
	}

	protected override int VisualChildrenCount => 1;

	protected override Visual GetVisualChild(int index) => viewport;

	protected override Size MeasureOverride(Size availableSize)
	{
		host.Measure(availableSize);
		viewport.Measure(availableSize);
		return host.DesiredSize;
	}

	protected override Size ArrangeOverride(Size finalSize)
	{
		host.Arrange(new Rect(finalSize));
		viewport.Arrange(new Rect(finalSize));

		// The plane has the control's size in pixels, centred on the origin. The camera stands back
		// far enough for the plane's width to fill the horizontal field of view.
		double halfWidth = finalSize.Width / 2, halfHeight = finalSize.Height / 2;
		mesh.Positions = new Point3DCollection(new[]
		{
			new Point3D(-halfWidth, halfHeight, 0), new Point3D(-halfWidth, -halfHeight, 0),
			new Point3D(halfWidth, -halfHeight, 0), new Point3D(halfWidth, halfHeight, 0)
		});
		camera.Position = new Point3D(0, 0, halfWidth / Math.Tan(FIELD_OF_VIEW * Math.PI / 360));
		return finalSize;
	}
}
