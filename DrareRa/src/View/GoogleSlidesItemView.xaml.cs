/*
 * Hosts an embedded browser for a Google Slides item and points it at a URL from the view model
 * whenever the DataContext changes. When no presentation ID is set, the browser gets the selection
 * page; otherwise it gets the edit page.
 */
using DrareRa.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for GoogleSlidesItemView.xaml
    /// </summary>
    public partial class GoogleSlidesItemView : UserControl
    {
        public GoogleSlidesItemView()
        {
            InitializeComponent();
            DataContextChanged += GoogleSlidesItemView_DataContextChanged;
        }

        private void GoogleSlidesItemView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "DataContext")
            {
                if (DataContext == null)
                {
                    // A null context leaves the browser on its current address.
                    return;
                }
                GoogleSlidesItemViewModel vm = DataContext as GoogleSlidesItemViewModel;
                if (vm.PresentationID == "")
                {
                    browser.Address = vm.PresentationSelectionUrl;
                }
                else
                {
                    browser.Address = vm.PresentationEditUrl;
                }
            }
        }
    }
}
