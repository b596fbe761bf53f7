/*
 * Wraps one Google Slides preview page in a CefSharp WPF browser that is sized up front and
 * exposed as a VisualBrush. InitialiseAsync must finish before Full-mode navigation: it reads the
 * page source, finds the slide-viewer script, downloads it and pulls out the name of the
 * slide-change function. Full mode calls that function by script; Basic mode reloads the preview
 * URL with a slide id. Steps within a slide are reached by sending page-down and page-up key-down
 * events to the browser host.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.Libraries;
using DrareRa.Libraries.CefSharpHelpers;

namespace DrareRa.Managers.GoogleSlides
{
    public class GoogleSlidesPresentation
    {
        #region Private Fields

        private const int PgUpKeyCode = 0x21;
        private const int PgDnKeyCode = 0x22;
        private string slideChangeFunctionName;
        private ChromiumWebBrowser browser;

        #endregion

        #region Public Properties
        /// <summary>
        /// Read on each navigation, so a change takes effect at the next GoToSlide call.
        /// </summary>
        public GoogleSlidesMode Mode { get; set; } = GoogleSlidesMode.Full;
        public string PresentationId { get; }

        public VisualBrush Display { get; private set; }

        public int CurrentSlideIndex { get; private set; }
        /// <summary>
        /// Reset to 0 by GoToSlide and changed only by GoToSubSlide; GoToNextSubSlide and
        /// GoToPreviousSubSlide send keys without updating it.
        /// </summary>
        public int CurrentSubSlideIndex { get; private set; }
        #endregion

        #region Constructor/Initialisers

        public GoogleSlidesPresentation(string presentationId, int width, int height)
        {
            int heightOffsetOfBrowserControlsAndMargins = 29; // based on the height of the browser buttons and URL bar.
            // Example: a 500 by 500 request builds a 500 by 529 host and browser.
            height += heightOffsetOfBrowserControlsAndMargins;
            System.Windows.Interop.HwndSource hwndSource = new System.Windows.Interop.HwndSource(0, 0, 0, 1, 1, width, height, "FW GoogleSlidesPresentation", IntPtr.Zero);
            browser = new ChromiumWebBrowser(hwndSource, getGoogleSlidesPresentationUrl(presentationId), new System.Windows.Size(width, height));
            InvisibleWindow window = new InvisibleWindow() { Width = width, Height = height };
            window.AddContent(browser);
            // Other visuals can paint the browser's content through this brush without holding the
            // browser in their own tree.
            Display = new VisualBrush(browser);
            PresentationId = presentationId;
        }

        public async Task InitialiseAsync()
        {
            await browser.WaitForBrowserToLoadAsync();
            string source = await browser.GetSourceAsync();
            // Any failed lookup step leaves the name as an empty string.
            string functionName = await extractSlideChangeFunctionFromSource(source);
            slideChangeFunctionName = functionName;
        }

        #endregion

        #region Public Methods

        public void GoToSlide(int slideIndex, string slideId)
        {
            GoToSlide(new SubSlide(PresentationId, slideIndex, slideId, 0, null));
        }
        public void GoToSlide(SubSlide subslide)
        {
            CurrentSlideIndex = subslide.SlideIndex;
            CurrentSubSlideIndex = 0;
            if (Mode == GoogleSlidesMode.Full)
            {
                // Full mode uses the slide index and Basic mode the slide id, so both must refer
                // to the same slide.
                browser.EvaluateScriptAsync($"{slideChangeFunctionName}(SK_viewerApp.i, {subslide.SlideIndex}, 3);");
                if (string.IsNullOrEmpty(slideChangeFunctionName))
                {
                    throw new InvalidOperationException("Can't switch slides as slide change function name is unknown. Ensure Initialise function has been run");
                }
            }
            else if (Mode == GoogleSlidesMode.Basic)
            {
                browser.Load($"{getGoogleSlidesPresentationUrl(PresentationId)}?slide=id.{subslide.SlideId}");
            }
        }

        public void GoToSubSlide(int subSlideIndex)
        {
            // Each call sends one key press, so only a move of one step or none is allowed: from
            // step 2, 1 or 3 is accepted and 0 throws.
            if (Math.Abs(subSlideIndex - CurrentSubSlideIndex) > 1)
            {
                throw new ArgumentException($"Specified subSlideIndex ({subSlideIndex}) must not be more than one step from the current subSlide ({CurrentSubSlideIndex})");
            }
            if (subSlideIndex == CurrentSubSlideIndex) return;

            if (subSlideIndex > CurrentSubSlideIndex)
            {
                browser.GetBrowser().GetHost().SendKeyEvent(new KeyEvent { Type = KeyEventType.KeyDown, WindowsKeyCode = PgDnKeyCode });
            }
            else
            {
                browser.GetBrowser().GetHost().SendKeyEvent(new KeyEvent { Type = KeyEventType.KeyDown, WindowsKeyCode = PgUpKeyCode });
            }

            CurrentSubSlideIndex = subSlideIndex;
        }

        public void GoToNextSubSlide()
        {
            browser.GetBrowser().GetHost().SendKeyEvent(new KeyEvent { Type = KeyEventType.KeyDown, WindowsKeyCode = PgDnKeyCode });
        }

        public void GoToPreviousSubSlide()
        {
            browser.GetBrowser().GetHost().SendKeyEvent(new KeyEvent { Type = KeyEventType.KeyDown, WindowsKeyCode = PgUpKeyCode });
        }

        public async Task<string> GetSourceAsync()
        {
            return await browser.GetSourceAsync();
        }

        /// <summary>
        /// Size comes from the browser's laid-out width and height, truncated to whole pixels.
        /// </summary>
        public RenderTargetBitmap GetScreeshot()
        {
            return browser.GetScreenshot((int)browser.ActualWidth, (int)browser.ActualHeight);
        }
        #endregion

        #region Private Methods

        private string getGoogleSlidesPresentationUrl(string presentationId)
        {
            return $"https://docs.google.com/presentation/d/{presentationId}/preview";
        }

        /// <summary>
        /// Returns an empty string when the viewer URL is not in the page, the download is empty or
        /// the function pattern is absent; download errors propagate from WebClient.
        /// </summary>
        private async Task<string> extractSlideChangeFunctionFromSource(string source)
        {
            //find URL of SlideViewer, which contains navigation code
            string slideViewerUrl = extractSlideViewerUrlFromSource(source);
            if (slideViewerUrl == "") return "";

            //download SlideViewer
            string slideViewerCode = await downloadUrlAsync(slideViewerUrl);
            if (slideViewerCode == "") return "";
            //grab the right method
            string functionName = extractSlideChangeFunctionFromCode(slideViewerCode);
            if (functionName == "") return "";
            return functionName;
        }

        private string extractSlideViewerUrlFromSource(string source)
        {
            // Matches a script tag whose site-relative src lies under
            // /static/presentation/client/js/, contains -viewer_core and ends in .js; the host is
            // prefixed because the path is relative.
            string scriptRegex = @"<script[^<>]*src=""(?<viewerUrl>\/static\/presentation\/client\/js\/\S*-viewer_core\S*\.js)""[^<>]*>";
            Match match = Regex.Match(source, scriptRegex);
            if (!match.Success) return "";
            return "https://docs.google.com" + match.Groups["viewerUrl"].Value;
        }

        private async Task<string> downloadUrlAsync(string url)
        {
            string content = "";
            using (WebClient wc = new WebClient())
            {
                content = await wc.DownloadStringTaskAsync(new Uri(url));
            }
            return content;
        }

        private string extractSlideChangeFunctionFromCode(string slideViewerCode)
        {
            // Looks for a function with a one-to-three character name taking (a,b,c) whose body
            // starts with var d=b and later reaches Math.max.
            string scriptRegex = @"function (?<functionName>\S{1,3})\(a,b,c\){var d=b.*Math.max";
            Match match = Regex.Match(slideViewerCode, scriptRegex);
            if (match.Success)
            {
                return match.Groups["functionName"]?.Value;
            }
            return "";
        }
        #endregion

        public void Dispose()
        {
            // Forces the browser to close, then disposes its host; the null-conditionals let this
            // run when no browser or host is present.
            browser?.GetBrowser()?.GetHost()?.CloseBrowser(true);
            browser?.GetBrowser()?.GetHost()?.Dispose();
        }
    }
}
