using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries.CefSharpHelpers;
using DrareRa.Managers;
using DrareRa.DataStructures.Database;
using Style = DrareRa.DataStructures.Settings.Style;

namespace DrareRa.ServiceList
{
    public class WebpageRundownItem : RundownItemDefaultCue<WebpageRundownItemDTO, Style>
    {
        // this brush is not one we've borrowed so only has a 1 reference owner
        public VisualBrush? BrowserBrush => Browser == null ? null : new VisualBrush(Browser);

        private ChromiumWebBrowser? browser;

        public ChromiumWebBrowser? Browser
        {
            get { return browser; }

            set
            {
                if (value == browser)
                    return;
                browser = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(BrowserBrush));
            }
        }

        private BorrowableContentWindow? browserWindow;

        public BorrowableContentWindow? BrowserWindow
        {
            get { return browserWindow; }

            set
            {
                if (value == browserWindow)
                    return;
                browserWindow = value;

                OnPropertyChanged();
            }
        }

        public WebpageRundownItem(WebpageRundownItemDTO data, IDatabase database, Preferences preferences) : base(data, database, preferences)
        {

        }

        public void LoadBrowser(Size size)
        {
            // A browser is created only once per item; later sizes are ignored.
            if (Browser != null)
                return;

            // back the web browser with a dummy widget hosted in a window that's never actually shown
            // this will basically emulate an off screen renderer

            var dummy = new HwndSource(0, 0, 0, 1, 1, (int)size.Width, (int)size.Height, "FW ChromiumWebBrowser", System.IntPtr.Zero);

            var newBrowser = new ChromiumWebBrowser(
                dummy,
                Data.Index,
                size);

            // Browser is set only once initialization completes, so views never receive an
            // uninitialized browser.
            newBrowser.IsBrowserInitializedChanged += NewBrowser_IsBrowserInitializedChanged;
            newBrowser.TitleChanged += (_, args) =>
            {
                // The item's title follows the page title, or empty when it is not a string.
                Data.Title = args.NewValue as string ?? "";
            };
            newBrowser.LoadingStateChanged += (_, args) =>
            {
                // Loading events may arrive off the UI thread, so the address is written back
                // through the UI dispatcher.
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    Data.Index = newBrowser.Address ?? "";
                });
            };

            // Don't allow popups
            // Not supported in the off-screen context at the moment
            newBrowser.LifeSpanHandler = new NoPopupsLifeSpanHandler();

            BrowserWindow = new()
            {
                Name = "WebpageHostWindow",
                Height = size.Height,
                Width = size.Width,
            };

            // The window owns the browser so it can be borrowed for display elsewhere.
            BrowserWindow.AddContent(newBrowser);
        }

        private void NewBrowser_IsBrowserInitializedChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            // This is a little bit circuitous, but apply the new browser to the views here to avoid circularity in the design

            var browser = sender as ChromiumWebBrowser;

            if (browser != null && browser.IsBrowserInitialized)
            {
                Browser = browser;
            }
        }

        public override DisplaySettings BuildDisplaySettings(DefaultCue cue)
        {
            // Only a webpage layer is produced; a null brush is passed when the browser has not
            // yet initialized.
            return new DisplaySettings()
            {
                Layers = { new WebpageLayerSettings(BrowserBrush) }
            };
        }
    }
}
