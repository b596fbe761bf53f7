using System.Windows.Controls;

namespace DrareRa.Controls {
    /// <summary>
    /// Interaction logic for ProOverlay.xaml
    /// </summary>
    public partial class ProOverlay : UserControl
    {
        /// <summary>
        /// Upgrade overlay; it holds no behaviour beyond its markup.
        /// </summary>
        public ProOverlay()
        {
            InitializeComponent();
        }
    }
}
