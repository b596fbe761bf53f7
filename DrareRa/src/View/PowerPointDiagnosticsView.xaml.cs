using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for PowerPointDiagnosticsView.xaml
    /// </summary>
    public partial class PowerPointDiagnosticsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the diagnostics are shown through bindings.
        /// </summary>
        public PowerPointDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
