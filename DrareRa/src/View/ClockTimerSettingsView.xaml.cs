using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for ClockTimerSettingsView.xaml
    /// </summary>
    public partial class ClockTimerSettingsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; settings are bound.
        /// </summary>
        public ClockTimerSettingsView()
        {
            InitializeComponent();
        }
    }
}
