using System.Windows;
using System.Windows.Controls;

namespace DrareRa.ScreenController.View
{
    /// <summary>
    /// Interaction logic for LayerView.xaml
    /// </summary>
    public partial class LayerView : UserControl
    {
        /// <summary>
        /// Loads the XAML that defines MarginGrid and GridBorder.
        /// </summary>
        public LayerView()
        {
            InitializeComponent();
        }
    }
}
