/*
 * Hosts the search boxes for adding a service item and, whenever one of them reports a selected
 * item, selects all of that box's text.
 */
using DrareRa.Controls;
using DrareRa.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for AddServiceItem.xaml
    /// </summary>
    public partial class AddServiceItem : UserControl
    {
        public AddServiceItem()
        {
            InitializeComponent();
        }

        private void SongSearchBox_OnItemSelected(object sender, RoutedEventArgs e)
        {
            (sender as SongSearchBox).SelectAll();
        }
		
		/// <summary>
		/// Same behavior as the song box, with the sender expected to be a BibleSearchBox.
		/// </summary>
		private void BibleSearchBox_OnItemSelected(object sender, RoutedEventArgs e)
        {
            (sender as BibleSearchBox).SelectAll();
        }
	}
}
