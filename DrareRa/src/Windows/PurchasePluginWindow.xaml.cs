/*
 * Code-behind for the plugin purchase window. When the embedded CefSharp browser finishes loading
 * a frame, it marks the PayPal page as loaded on the view model. This only happens once the view
 * model reports that the PayPal URL has been retrieved.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Effects;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.ViewModel;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for PurchasePluginWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PurchasePluginWindow : ThemedWindow
    {
        public PurchasePluginWindow()
        {
            InitializeComponent();
        }

        private void browser_LoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // CefSharp raises LoadEnd off the UI thread, so the view-model update is marshalled
            // onto the window's dispatcher. Loads that finish before the URL is retrieved leave
            // HasLoadedPaypalUrl unchanged.
            Dispatcher.Invoke(() =>
            {
                if (DataContext is PurchasePluginViewModel viewmodel)
                {
                    if (viewmodel.HasRetrievedPaypalUrl)
                    {
                        viewmodel.HasLoadedPaypalUrl = true;
                    }
                }
            });
        }
    }
}
