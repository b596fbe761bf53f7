/*
 * Represents a webpage entry whose Index is the current address. It hosts an offscreen Chromium
 * browser and shows it through a VisualBrush. LoadBrowser must run before the brush exists: it
 * creates the browser inside a BorrowableContentWindow, and Browser is set only once the browser
 * reports it has initialized, which also raises a change for BrowserBrush. Title and Index then
 * follow the page. The browser and window are excluded from both binary and XML serialization, so
 * a restored item keeps only its name and address.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xml.Serialization;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.Core;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Languages;
using DrareRa.Libraries.CefSharpHelpers;
using DrareRa.Managers;

namespace DrareRa.ServiceList;

[Serializable]
public class WebpageServiceItem : ServiceItem
{
    [NonSerialized]
    ChromiumWebBrowser browser;

    [NonSerialized]
    BorrowableContentWindow browserWindow;

    /// <summary>
    /// A new brush is created on every read. It stays null until the browser has initialized.
    /// </summary>
    [XmlIgnore]
    public VisualBrush BrowserBrush => Browser == null
        ? null
        : new VisualBrush(Browser);

    [XmlIgnore]
    public ChromiumWebBrowser Browser
    {
        get => browser;
        set
        {
            if (value == browser)
                return;

            browser = value;
            OnPropertyChanged(nameof(Browser));
            OnPropertyChanged(nameof(BrowserBrush));
        }
    }

    [XmlIgnore]
    public BorrowableContentWindow BrowserWindow
    {
        get => browserWindow;
        set
        {
            if (value == browserWindow)
                return;

            browserWindow = value;
            OnPropertyChanged(nameof(BrowserWindow));
        }
    }

    public WebpageServiceItem(string Name, string Index) : base(Name, Index) { }

    public WebpageServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Webpage)), "https://start-page.example") { }

    public void LoadBrowser(Size size)
    {
        // The guard tests Browser, which is set only after initialization, not when the browser is
        // created below.
        if (Browser != null)
            return;

        // The browser renders into an HwndSource sized in whole pixels. The int casts drop any
        // fractional part of the size.
        ChromiumWebBrowser newBrowser = new(
            new HwndSource(0, 0, 0, 1, 1, (int)size.Width, (int)size.Height, "FW ChromiumWebBrowser", IntPtr.Zero),
            Index, size);
        newBrowser.IsBrowserInitializedChanged += NewBrowser_IsBrowserInitializedChanged;
        newBrowser.TitleChanged += (_, args) => Title = args.NewValue as string ?? "";
        newBrowser.LoadingStateChanged += (_, args) =>
        {
            // The address is copied into Index through the UI dispatcher. A null address becomes
            // an empty string.
            _ = DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                string s = newBrowser.Address ?? "";
                string ret = s;
                Index = s;
                return ret;
            });
        };
        newBrowser.LifeSpanHandler = new NoPopupsLifeSpanHandler();

        BrowserWindow = new BorrowableContentWindow()
        {
            Name = "WebpageHostWindow",
            Height = size.Height,
            Width = size.Width
        };

        BrowserWindow.AddContent(newBrowser);
    }

    /// <summary>
    /// Browser is assigned only when the event reports the browser as initialized. An event with
    /// the flag false leaves it unchanged.
    /// </summary>
    private void NewBrowser_IsBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is ChromiumWebBrowser browser && browser.IsBrowserInitialized)
            Browser = browser;
    }

    public override void Reload()
    {
    }

    protected override bool checkItemExists()
    {
        // The content is static, and built into the app.
        return true;
    }

    /// <summary>
    /// Holds one webpage layer built from BrowserBrush, which is null until LoadBrowser has run and
    /// the browser has initialized. No title or background is set.
    /// </summary>
    public override DisplaySettings BuildDisplaySettings(object subItem)
    {
        DisplaySettings displaySettings = new()
        {
            Layers = { new WebpageLayerSettings(BrowserBrush) }
        };

        return displaySettings;
    }


    public override object SelectNextSubItem(object currentSubItem, bool wrapSelection)
    {
        // Just return this item.
        return Index;
    }

    public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection)
    {
        return Index;
    }

    public override object SelectFirstSubItem()
    {
        return Index;
    }

    public override object SelectLastSubItem()
    {
        return Index;
    }

    public override bool IsLastItem(object subItem)
    {
        return true;
    }

    public override bool IsFirstItem(object subItem)
    {
        return true;
    }
}
