using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for PowerPointListView.xaml
    /// </summary>
    public partial class PowerPointListView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; list contents are bound.
        /// </summary>
        public PowerPointListView()
        {
            InitializeComponent();
        }
    }
}
