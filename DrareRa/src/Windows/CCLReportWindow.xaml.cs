using DrareRa.DataStructures;
using DrareRa.Languages;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;
using System.Windows;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for CCLReportWindow.xaml
    /// </summary>
    /// <remarks>
    /// CCLReportWindow
    /// </remarks>
    public partial class CCLReportWindow : ThemedWindow
    {
        /// <summary>
        /// Only loads the XAML; behaviour comes from the base window and view model.
        /// </summary>
        public CCLReportWindow()
        {
            InitializeComponent();
        }
    }
}
