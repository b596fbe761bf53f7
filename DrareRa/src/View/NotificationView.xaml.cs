/*
 * Notification control whose code-behind only loads its XAML-defined content and adds no handlers
 * or state.
 */
using DrareRa.Libraries;
using DrareRa.Managers;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for NotificationView.xaml
    /// </summary>
    public partial class NotificationView : UserControl
    {
        public NotificationView()
        {
            InitializeComponent();
        }
    }
}
