/*
 * Display selection control whose code-behind only loads its XAML content in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for DisplaySelectionView.xaml
    /// </summary>
    public partial class DisplaySelectionView : UserControl
    {
        public DisplaySelectionView()
        {
            InitializeComponent();
        }
    }
}
