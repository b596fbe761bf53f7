// Stand-in for CefSharp.OffScreen: the off-screen browser, with only the members DrareRa calls. It
// loads nothing and reports every load as finished.
namespace CefSharp.OffScreen
{
    public class ChromiumWebBrowser : IWebBrowser, IDisposable
    {
        private readonly StubBrowser browser = new StubBrowser();
        private EventHandler<LoadingStateChangedEventArgs> loadingStateChanged;

        public ChromiumWebBrowser(string address = "")
        {
            Address = address;
        }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged
        {
            add
            {
                loadingStateChanged += value;
                StubBrowser.RaiseLoaded(this, value);
            }
            remove => loadingStateChanged -= value;
        }

        public string Address { get; private set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public void Load(string url) => Address = url;
        public IBrowser GetBrowser() => browser;
        public void Dispose() { }
    }
}
