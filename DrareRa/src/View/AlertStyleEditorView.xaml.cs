using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for AlertStyleEditorView.xaml
    /// </summary>
    public partial class AlertStyleEditorView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; editing behaviour lives in the bindings.
        /// </summary>
        public AlertStyleEditorView()
        {
            InitializeComponent();
        }
    }
}
