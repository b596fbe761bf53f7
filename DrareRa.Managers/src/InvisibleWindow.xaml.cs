/*
 * Gives hidden controls a borderless, non-taskbar window to live in. Callers such as StreamManager
 * add and remove elements in ContentGrid so those elements sit in a live visual tree. On load, the
 * window adds WS_EX_TOOLWINDOW to its existing extended style, which also keeps it out of Alt+Tab.
 */
using DrareRa.Core;
using DrareRa.Managers.Videos;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using WPFMediaKit.DirectShow.Controls;

namespace DrareRa.Managers
{
    public partial class InvisibleWindow : Window
    {
        
        public InvisibleWindow()
        {
            InitializeComponent();
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Visibility = Visibility.Visible;
        }

        public void AddContent(UIElement control)
        {
            ContentGrid.Children.Add(control);
        }

        internal void RemoveContent(UIElement control)
        {
            ContentGrid.Children.Remove(control);    
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper wndHelper = new(this);
            int exStyle = (int)Win32.GetWindowLongPtr(wndHelper.Handle, Win32.WindowLongFlags.GWL_EXSTYLE);

            exStyle |= (int)Win32.ExtendedWindowStyles.WS_EX_TOOLWINDOW;
            Win32.SetWindowLongPtr(new HandleRef(this, wndHelper.Handle), Win32.WindowLongFlags.GWL_EXSTYLE, (IntPtr)exStyle);
        }
    }
}
