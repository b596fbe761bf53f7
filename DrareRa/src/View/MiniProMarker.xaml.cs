using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for MiniProMarker.xaml
    /// </summary>
    public partial class MiniProMarker : UserControl
    {
        /// <summary>
        /// Only loads the XAML; no code-side logic.
        /// </summary>
        public MiniProMarker()
        {
            InitializeComponent();
        }
    }
}
