using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for BibleAdvancedStyleView.xaml
    /// </summary>
    public partial class BibleAdvancedStyleView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; style settings come through bindings.
        /// </summary>
        public BibleAdvancedStyleView()
        {
            InitializeComponent();
        }
    }
}
