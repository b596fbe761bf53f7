/*
 * Turns the offscreen browser's next report that loading has stopped into an awaitable task.
 */
using CefSharp;
using CefSharp.OffScreen;

namespace DrareRa.Libraries.CefSharpHelpers {
    public static class OffscreenChromiumWebBrowserExtensions{
        public static Task WaitForBrowserToLoadAsync(this ChromiumWebBrowser browser){ 
            var tcs = new TaskCompletionSource<bool>();
            // Declared before it is assigned so the lambda can refer to itself and unsubscribe.
            EventHandler<LoadingStateChangedEventArgs> handler = null;

            handler = (cefBrowser, args) =>
            {
                //Wait for while page to finish loading not just the first frame
                if (!args.IsLoading)
                {
                    browser.LoadingStateChanged -= handler;
                    // There is no timeout: the task completes only when a later event reports
                    // IsLoading false.
                    tcs.TrySetResult(true);
                }
            };

            browser.LoadingStateChanged += handler;
            return tcs.Task;
        }
    }
}
