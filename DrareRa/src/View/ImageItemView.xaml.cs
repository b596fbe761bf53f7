using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace DrareRa.View {
    /// <summary>
    /// Interaction logic for ImageItemView.xaml
    /// </summary>
    public partial class ImageItemView : UserControl {
        /// <summary>
        /// The layout comes from the XAML, and InitializeComponent loads it and wires up its named
        /// elements.
        /// </summary>
        public ImageItemView() {
            InitializeComponent();
        }
    }
}
