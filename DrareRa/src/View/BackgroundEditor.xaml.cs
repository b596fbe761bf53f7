using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for BackgroundEditor.xaml
    /// </summary>
    public partial class BackgroundEditor : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the editor is driven by its bindings.
        /// </summary>
        public BackgroundEditor()
        {
            InitializeComponent();
        }
    }
}
