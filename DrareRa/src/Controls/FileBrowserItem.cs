/*
 * Opens a list entry on double-click by handing its DataContext to the owning FileBrowserControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.Controls
{
    public class FileBrowserItem : ListViewItem
    {
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // If the owning list is not a FileBrowserControl, the double-click does nothing more.
            if (ItemsControl.ItemsControlFromItemContainer(this) is not FileBrowserControl browser)
            {
                return;
            }

            browser.openItem(DataContext);
        }
    }
}
