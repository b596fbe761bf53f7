/*
 * Code-behind for the activation window: the constructor only loads the content defined in the
 * window's XAML.
 */
using DrareRa.Core.Utilities;
using DrareRa.Model;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;
using System.Windows;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for ActivateWindow.xaml
    /// </summary>
    public partial class ActivateWindow : ThemedWindow
    {
        public ActivateWindow()
        {
            InitializeComponent();
        }
    }
}
