using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for MarginControlView.xaml
    /// </summary>
    public partial class MarginControlView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; margins are bound.
        /// </summary>
        public MarginControlView()
        {
            InitializeComponent();
        }
    }
}
