using System.Windows.Controls;

namespace DrareRa.Helpers
{
    /// <summary>
    /// A VirtualizingStackPanel whose BringIndexIntoView can be called from outside, so a tree can
    /// have the container of an item that is off screen made.
    /// </summary>
    public class MyVirtualizingStackPanel : VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            BringIndexIntoView(index);
        }
    }
}
