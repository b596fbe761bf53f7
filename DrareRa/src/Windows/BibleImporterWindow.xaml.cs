using System.Windows;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for BibleImporterWindow.xaml
    /// </summary>
    /// <remarks>
    /// BibleImporterWindow
    /// </remarks>
    public partial class BibleImporterWindow : ThemedWindow
    {
        /// <summary>
        /// Only loads the XAML; behaviour comes from the base window.
        /// </summary>
        public BibleImporterWindow()
        {
            InitializeComponent();
        }
    }
}
