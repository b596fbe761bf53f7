/*
 * Allows every download and exposes it through two events. Subscribers to BeforeDownloadFired may
 * set the target path and the dialog flag before the download continues, and DownloadUpdated
 * passes on each update of the download item.
 */
using CefSharp;

namespace DrareRa.Libraries.CefSharpHelpers {
    public class DownloadHandler : IDownloadHandler {
        public event EventHandler<BeforeDownloadFiredEventArgs> BeforeDownloadFired;
        public event EventHandler<DownloadItem> DownloadUpdated;

        public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod) {
            return true;
        }

        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback) {
            // The dialog defaults to shown and the path to null, so if no subscriber changes them
            // the Save As dialog decides the location.
            var args = new BeforeDownloadFiredEventArgs { DownloadItem = downloadItem, ShowDialog = true };

            // Subscribers run synchronously, so any path or flag they set is already in args when
            // Continue reads it below.
            BeforeDownloadFired?.Invoke(this, args);

            // Callback is disposed in so wrapping in using to fix CA2000
            if (!callback.IsDisposed) {
                using (callback) {
                    callback.Continue(args.FullDownloadPath, args.ShowDialog);
                }
            }
        }

        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback) {
            DownloadUpdated?.Invoke(this, downloadItem);
        }
    }
}
