// Stand-in for CefSharp (namespace CefSharp: Cef, cookies, downloads, handlers, browser interfaces), with
// only the members DrareRa calls. There is no Chromium here: pages load as empty, scripts do nothing.
using System.Threading.Tasks;

namespace CefSharp
{
    public abstract class CefSettingsBase
    {
        public string CachePath { get; set; }
        public bool PersistSessionCookies { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    public static class Cef
    {
        private static readonly ICookieManager cookieManager = new CookieManager();
        /// <summary>
        /// Reports success without starting anything and ignores every setting, including the cache
        /// path and command-line arguments; CefSharp's Initialize starts the Chromium runtime and
        /// returns false when that fails.
        /// </summary>
        public static bool Initialize(CefSettingsBase settings) => true;
        public static ICookieManager GetGlobalCookieManager() => cookieManager;

        private class CookieManager : ICookieManager
        {
            /// <summary>
            /// Always yields an empty list, so code that reads cookies finds none; CefSharp's
            /// cookie manager hands back the cookies the browser has stored.
            /// </summary>
            public Task<List<Cookie>> VisitAllCookiesAsync() => Task.FromResult(new List<Cookie>());
        }
    }

    public interface ICookieManager
    {
        Task<List<Cookie>> VisitAllCookiesAsync();
    }

    public class Cookie
    {
        public string Domain { get; set; }
        public DateTime? Expires { get; set; }
        public bool HttpOnly { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public bool Secure { get; set; }
        public string Value { get; set; }
    }

    public class DownloadItem
    {
        public string SuggestedFileName { get; set; }
        public bool IsCancelled { get; set; }
    }

    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback : IDisposable
    {
        bool IsDisposed { get; }
    }

    public interface IDownloadHandler
    {
        bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow }
    public interface IPopupFeatures { }
    public interface IWindowInfo { }
    public interface IBrowserSettings { }

    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    public enum KeyEventType { RawKeyDown, KeyDown, KeyUp, Char }

    public struct KeyEvent
    {
        public KeyEventType Type { get; set; }
        public int WindowsKeyCode { get; set; }
    }

    public interface IFrame
    {
        bool IsMain { get; }
        void LoadUrl(string url);
    }

    public interface IBrowserHost : IDisposable
    {
        void SendKeyEvent(KeyEvent keyEvent);
        void CloseBrowser(bool forceClose);
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
        IBrowserHost GetHost();
    }

    public interface IWebBrowser
    {
        IDownloadHandler DownloadHandler { get; set; }
        ILifeSpanHandler LifeSpanHandler { get; set; }
        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        void Load(string url);
        IBrowser GetBrowser();
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
    }

    public static class WebBrowserExtensions
    {
        public static Task<string> GetSourceAsync(this IWebBrowser browser) => Task.FromResult(string.Empty);
        /// <summary>
        /// The response's Success stays false, so a caller that checks it sees every script as
        /// failed; CefSharp sets Success to true when a script runs without error.
        /// </summary>
        public static Task<JavascriptResponse> EvaluateScriptAsync(this IWebBrowser browser, string script) => Task.FromResult(new JavascriptResponse());
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IBrowser browser, IFrame frame, int errorCode, string errorText, string failedUrl)
        {
            Browser = browser;
            Frame = frame;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public int ErrorCode { get; }
        public string ErrorText { get; }
        public string FailedUrl { get; }
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IBrowser browser, IFrame frame, string url)
        {
            Browser = browser;
            Frame = frame;
            Url = url;
        }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public string Url { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode)
        {
            Browser = browser;
            Frame = frame;
            HttpStatusCode = httpStatusCode;
        }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public int HttpStatusCode { get; }
    }

    /// <summary>
    /// The stand-in's browser: it loads nothing, and tells each new LoadingStateChanged handler that
    /// loading has finished, so callers waiting for a load go on.
    /// </summary>
    public class StubBrowser : IBrowser, IBrowserHost, IFrame
    {
        public IFrame MainFrame => this;
        public bool IsMain => true;
        public IBrowserHost GetHost() => this;
        public void LoadUrl(string url) { }
        public void SendKeyEvent(KeyEvent keyEvent) { }
        public void CloseBrowser(bool forceClose) { }
        public void Dispose() { }

        public static void RaiseLoaded(object sender, EventHandler<LoadingStateChangedEventArgs> handler)
        {
            // The handler runs on a thread-pool thread as soon as it subscribes, with IsLoading
            // false, even when no load was ever requested; CefSharp raises LoadingStateChanged as
            // a real load starts and finishes.
            Task.Run(() => handler(sender, new LoadingStateChangedEventArgs(false)));
        }
    }
}
