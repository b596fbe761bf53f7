/*
 * WPF browser helpers: a task that completes when loading next stops, and a capture of the
 * browser's rendered visual into a bitmap.
 */
using CefSharp;
using CefSharp.Wpf;
using System.Windows.Media.Imaging;

namespace DrareRa.Libraries.CefSharpHelpers {
    public static class WpfChromiumWebBrowserExtensions {
        public static Task WaitForBrowserToLoadAsync(this ChromiumWebBrowser browser) {
            var tcs = new TaskCompletionSource<bool>();
            EventHandler<LoadingStateChangedEventArgs>? handler = null;

            handler = (cefBrowser, args) => {
                //Wait for while page to finish loading not just the first frame
                if (!args.IsLoading) {
                    browser.LoadingStateChanged -= handler;
                    tcs.TrySetResult(true);
                }
            };

            browser.LoadingStateChanged += handler;
            return tcs.Task;
        }
        public static RenderTargetBitmap GetScreenshot(this ChromiumWebBrowser browser, int width, int height) {
            // At 96 DPI one bitmap pixel equals one device-independent unit, so width 800 captures
            // 800 layout units whatever the screen scaling.
            var dpi = 96;

            var map = new RenderTargetBitmap(width, height, dpi, dpi, System.Windows.Media.PixelFormats.Pbgra32);

            // Render draws the browser's current visual from its own origin; a size smaller than
            // the control crops the image.
            map.Render(browser);

            return map;
        }
    }
}
