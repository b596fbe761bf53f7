/*
 * Serves as the base for display layers and applies the settings' background, border and margins
 * to the grids from its markup. Margins are held as percentages and turned into pixels from the
 * current size on each size change and once on load. Subclasses set their content after this
 * constructor runs, so a background they set replaces the one set here.
 */
using DrareRa.DataStructures.DisplaySettings;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrareRa.ScreenController
{
    /// <summary>
    /// Interaction logic for Layer.xaml
    /// </summary>
    public abstract partial class Layer : UserControl
    {
        public Point PresentationDisplaySize;

        /// <summary>
        /// Gives the width relative to a 1280-pixel reference, so 1920 wide gives 1.5. Before
        /// layout, while the width is 0, it is 1.0.
        /// </summary>
        public double SizeRatio
        {
            get
            {
                if (ActualWidth == 0)
                    return 1.0;

                return ActualWidth / 1280;
            }
        }

        public LayerSettings Settings { get; protected set; }

        public string Name
        {
            get => Settings.Name;
            set => Settings.Name = value;
        }
        public int Depth => Settings.Depth;

        public Layer(LayerSettings settings)
        {
            InitializeComponent();
            Settings = settings;

            PresentationDisplaySize = new Point(1280, 720);

            SolidColorBrush solidColorBrush = new(settings.BackgroundColor);
            ContentGrid.Background = solidColorBrush;

            GridBorder.BorderBrush = new SolidColorBrush(settings.BorderColor);
            GridBorder.BorderThickness = new Thickness(settings.BorderWidth);
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// By default the fades finish at once without animating.
        /// </summary>
        public virtual Task FadeOutAsync(double seconds, double delay)
        {
            return Task.CompletedTask;
        }

        public virtual Task FadeInAsync(double seconds, double delay)
        {
            return Task.CompletedTask;
        }

        protected virtual void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ActualWidth != 0 && ActualHeight != 0)
            {
                // Each margin is a percentage of the current width or height, less the border
                // width. Left 10 on a layer 1920 wide with border 5 gives 192 - 5 = 187.
                MarginGrid.Margin = new Thickness(
                    Settings.Margin.Left * ActualWidth / 100 - Settings.BorderWidth,
                    Settings.Margin.Top * ActualHeight / 100 - Settings.BorderWidth,
                    Settings.Margin.Right * ActualWidth / 100 - Settings.BorderWidth,
                    Settings.Margin.Bottom * ActualHeight / 100 - Settings.BorderWidth);
            }
        }

        private void Layer_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes null event args, so overrides must not read e.
            Layer_SizeChanged(this, null);
        }

        public abstract Layer Clone();
    }
}
