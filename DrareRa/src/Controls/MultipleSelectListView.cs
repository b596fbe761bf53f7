/*
 * A list view that copies its SelectedItems into the bindable SelectedItemsList property whenever
 * the selection changes, so a binding can reach the multiple selection.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;


namespace DrareRa.Controls {
    public class MultipleSelectListView : ListView
    {
        public static readonly DependencyProperty SelectedItemsListProperty =
            DependencyProperty.Register(nameof(SelectedItemsList), typeof(IList), typeof(MultipleSelectListView), new PropertyMetadata(null));

        public MultipleSelectListView()
        {
            SelectionChanged += MultipleSelectListView_SelectionChanged;
        }

        private void MultipleSelectListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Until the first selection change the property keeps its null default; afterwards it
            // holds the list's own SelectedItems collection.
            SelectedItemsList = SelectedItems;
        }

        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }

            set { SetValue(SelectedItemsListProperty, value); }
        }
    }
}
