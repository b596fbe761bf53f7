using DrareRa.DataStructures.Caches;
using DrareRa.Handlers.Server.SignalR;
using DrareRa.Libraries;
using DrareRa.Libraries.IPInfoService;
using DrareRa.Managers;
using DrareRa.ProfileSettings;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for NotificationView.xaml
    /// </summary>
    public partial class NotificationView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; notifications reach the view through its bindings.
        /// </summary>
        public NotificationView()
        {
            InitializeComponent();
        }
    }
}
