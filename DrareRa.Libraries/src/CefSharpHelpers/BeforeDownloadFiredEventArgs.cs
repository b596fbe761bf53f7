using CefSharp;

namespace DrareRa.Libraries.CefSharpHelpers {
    /// <summary>
    /// Handlers can set FullDownloadPath and ShowDialog, which are then passed to the CEF download
    /// callback.
    /// </summary>
    public class BeforeDownloadFiredEventArgs {
        /// <returns>See <see cref="!:https://magpcss.org/ceforum/apidocs3/projects/(default)/CefDownloadItem.html" /></returns>
        public DownloadItem DownloadItem { get; set; }

        /// <summary>Full path to download target, audit logs or history</summary>
        /// <returns>See <see cref="!:https://magpcss.org/ceforum/apidocs3/projects/(default)/CefDownloadItem.html" /></returns>
        public string FullDownloadPath { get; set; }

        /// <summary>Show the Download Dialog (Save As)</summary>
        /// <returns>See <see cref="!:https://magpcss.org/ceforum/apidocs3/projects/(default)/CefDownloadItem.html" /></returns>
        public bool ShowDialog { get; set; }
    }
}
