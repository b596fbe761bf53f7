/*
 * Bible passage list control whose code-behind only loads its XAML-defined content and adds no
 * handlers or state of its own.
 */
using DrareRa.Controls;
using DrareRa.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for BiblePassageListView.xaml
    /// </summary>
    public partial class BiblePassageListView : UserControl
    {
        public BiblePassageListView()
        {
            InitializeComponent();
        }
    }
}
