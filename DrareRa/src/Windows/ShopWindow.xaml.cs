/*
 * Code-behind for the shop window. When the embedded CefSharp browser fails to load a page, it
 * logs the error at Debug level and sets the view model's ErrorOccured flag on the UI thread.
 */
using System.Diagnostics.CodeAnalysis;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.ViewModel;
using NLog;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for ShopWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ShopWindow : ThemedWindow
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public ShopWindow()
        {
            InitializeComponent();
        }

        private void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // The logged copy keeps only the error code, error text and failed URL, with the
            // browser and frame set to null.
            LoadErrorEventArgs args = new LoadErrorEventArgs(null, null, e.ErrorCode, e.ErrorText, e.FailedUrl);
            logger.Debug("Browser load error", "LoadErrorEventArgs", args);
            // The load error arrives on a CefSharp thread, so the flag is set through the
            // dispatcher; nothing is set if DataContext is not a ShopWindowViewModel.
            Dispatcher.Invoke(() =>
            {
                if (DataContext is ShopWindowViewModel viewmodel)
                {
                    viewmodel.ErrorOccured = true;
                }
            });
        }
    }
}
