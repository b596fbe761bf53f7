using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace DrareRa.ScreenController
{
    // A Visual brush object has the outstanding feature of letting you paint a visual as a "graphics" brush.
    // This class will offer functionality to allow a Visual to be passed as a data source. The visual could
    // be text(?), or a more complex visual object.
    class VisualBrushLayer : Layer
    {
        /// <summary>
        /// Paints the supplied brush on a grid that fills the layer.
        /// </summary>
        public VisualBrushLayer(ImageLayerSettings settings, VisualBrush brush) : base(settings)
        {
            Grid grid = new Grid();
            grid.Background = brush;
            ContentGrid.Children.Add(grid);
        }

        /// <summary>
        /// Clone returns an ImageLayer built from the same settings; the brush is not carried over.
        /// </summary>
        public override Layer Clone() => new ImageLayer((ImageLayerSettings)Settings.Clone());
    }
}
