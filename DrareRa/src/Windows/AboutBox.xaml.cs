using DrareRa.Model;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;
using System.Windows;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>
    /// <remarks>
    /// AboutBox
    /// </remarks>
    public partial class AboutBox : ThemedWindow
    {
        /// <summary>
        /// All behaviour comes from the XAML and ThemedWindow base.
        /// </summary>
        public AboutBox()
        {
            InitializeComponent();
        }
    }
}
