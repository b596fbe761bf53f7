// Stand-in for CefSharp.Wpf: the WPF browser control and its settings, with only the members DrareRa
// calls. It renders nothing (a plain control) and reports every load as finished.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace CefSharp.Wpf
{
    public class CefSettings : CefSettingsBase
    {
    }

    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly StubBrowser browser = new StubBrowser();
        private EventHandler<LoadingStateChangedEventArgs> loadingStateChanged;

        public ChromiumWebBrowser()
        {
            Loaded += (s, e) => SetCurrentValue(WebBrowserProperty, this);
        }

        public ChromiumWebBrowser(HwndSource parentWindowHwndSource, string initialAddress, Size size)
        {
            Address = initialAddress;
            Width = size.Width;
            Height = size.Height;
        }

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;
        public event DependencyPropertyChangedEventHandler TitleChanged;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged
        {
            add
            {
                loadingStateChanged += value;
                StubBrowser.RaiseLoaded(this, value);
            }
            remove => loadingStateChanged -= value;
        }

        // Address and WebBrowser are dependency properties, as in CefSharp, so XAML can bind them
        // (WebBrowser="{Binding X, Mode=OneWayToSource}" hands the control to a view model).
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register(nameof(Address), typeof(string), typeof(ChromiumWebBrowser));

        public static readonly DependencyProperty WebBrowserProperty =
            DependencyProperty.Register(nameof(WebBrowser), typeof(IWebBrowser), typeof(ChromiumWebBrowser));

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public IWebBrowser WebBrowser
        {
            get => (IWebBrowser)GetValue(WebBrowserProperty);
            set => SetValue(WebBrowserProperty, value);
        }

        public bool IsBrowserInitialized => false;
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }

        public void Load(string url) => Address = url;
        public IBrowser GetBrowser() => browser;
    }
}
