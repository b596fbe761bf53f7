/*
 * Raises RemovedFronBorrowingWindow when a property named "IWindowService" changes to null from a
 * value that is not a BorrowableContentWindow, so a listener can re-parent this grid.
 */
using System.Windows;
using System.Windows.Controls;
namespace DrareRa.Managers
{
    public class BorrowableContent : Grid
    {
        public event EventHandler? RemovedFronBorrowingWindow;
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Name != "IWindowService") { return; }
            if (e.OldValue is not BorrowableContentWindow && e.NewValue is null)
            {
                RemovedFronBorrowingWindow?.Invoke(this, new EventArgs());
            }
        }

    }
}
