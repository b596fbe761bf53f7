/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
using DrareRa.ViewModel;
using System.Windows.Controls;


namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for SongAdvancedStyleView.xaml
    /// </summary>
    public partial class SongAdvancedStyleView : UserControl
    {
        public SongAdvancedStyleView()
        {
            InitializeComponent();
        }
    }
}
