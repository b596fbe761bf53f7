/*
 * Hosts a BorrowableGrid in a borderless window that stays off the taskbar and lends the grid out.
 * Reading BorrowableContent detaches the grid from ContainerGrid so another parent can take it.
 * When the grid raises RemovedFronBorrowingWindow, the handler adds it back to ContainerGrid. On
 * load, the window adds the tool-window extended style.
 */
using DrareRa.Core;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
namespace DrareRa.Managers
{
    public partial class BorrowableContentWindow : Window
    {
        public object BorrowableContent
        {
            get
            {
                // A WPF element can have only one parent, so the grid must leave ContainerGrid
                // before a caller can place it elsewhere; every read of this getter detaches it
                // again.
                ContainerGrid.Children.Remove(BorrowableGrid);
                return BorrowableGrid;
            }
        }
        public BorrowableContentWindow()
        {
            InitializeComponent();
            Visibility = Visibility.Visible;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            BorrowableGrid.RemovedFronBorrowingWindow += BorrowableGrid_RemovedFronBorrowingWindow;
        }

        private void BorrowableGrid_RemovedFronBorrowingWindow(object? sender, EventArgs e)
        {
            // Puts the returned grid back into ContainerGrid, so it stays in this window's tree
            // until it is borrowed again.
            ContainerGrid.Children.Add((BorrowableContent)sender!);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper wndHelper = new(this);
            int exStyle = (int)Win32.GetWindowLongPtr(wndHelper.Handle, Win32.WindowLongFlags.GWL_EXSTYLE);

            // ORs in the tool-window bit and keeps the existing extended styles; a tool window is
            // left out of the taskbar and the Alt+Tab list.
            exStyle |= (int)Win32.ExtendedWindowStyles.WS_EX_TOOLWINDOW;
            Win32.SetWindowLongPtr(new HandleRef(this, wndHelper.Handle), Win32.WindowLongFlags.GWL_EXSTYLE, (IntPtr)exStyle);
        }

        public void AddContent(UIElement control)
        {
            BorrowableGrid.Children.Add(control);
        }

        internal void RemoveContent(UIElement control)
        {
            BorrowableGrid.Children.Remove(control);
        }

        
    }
}
