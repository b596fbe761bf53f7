/*
 * Suppresses popup windows by loading each popup's target URL in the opening browser's main frame
 * instead.
 */
using CefSharp;

namespace DrareRa.Libraries.CefSharpHelpers {
    public class NoPopupsLifeSpanHandler : ILifeSpanHandler {
        public bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser) {
            // Returning false lets the browser close with CefSharp's default handling.
            return false;
        }
        public void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser) {
        }

        public void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser) {
        }

        public bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser) {
            browser.MainFrame.LoadUrl(targetUrl);
            newBrowser = null;
            // Returning true cancels creation of the popup, which is why newBrowser is left null.
            return true;
        }
    }
}
