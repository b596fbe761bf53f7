/*
 * Shows a modal themed message window and returns the result the user chose. Each Show overload
 * fills in defaults (no owner, empty title or details, an OK button and the default image) and
 * forwards to the six-argument Show. That Show builds the window, hands it to a
 * MessageBoxViewModel, and blocks in ShowDialog. The result is read from the window's Result
 * property after the dialog closes, so whatever sets Result must do so before closing. Once the
 * native handle exists, the window icon is removed through a Win32 helper.
 */
using DrareRa.Core;
using DrareRa.Windows;
using System;
using System.Windows;
using System.Windows.Interop;

namespace DrareRa.Dialogs;

/// <summary>
/// Interaction logic for MessageBox.xaml
/// </summary>
public partial class MessageBox : ThemedWindow
{
    /// <summary>
    /// Holds the most recent box shown on the current thread. Each thread gets its own copy, and
    /// every call to the full Show replaces it.
    /// </summary>
    [ThreadStatic]
    private static MessageBox messageBox;

    public MessageBox()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Keeps its default value unless it is set before the window closes; the full Show returns it
    /// unchanged.
    /// </summary>
    public MessageBoxResult Result { get; set; }

    public static MessageBoxResult Show(Window owner, string message)
    {
        return Show(owner, string.Empty, message, string.Empty, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(string message)
    {
        return Show(null, string.Empty, message, string.Empty, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(Window owner, string title, string message)
    {
        return Show(owner, title, message, string.Empty, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(string title, string message)
    {
        return Show(null, title, message, string.Empty, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, string details)
    {
        return Show(owner, title, message, details, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(string title, string message, string details)
    {
        return Show(null, title, message, details, MessageBoxButtons.OK, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, MessageBoxButtons buttonOption)
    {
        return Show(owner, title, message, string.Empty, buttonOption, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(string title, string message, MessageBoxButtons buttonOption)
    {
        return Show(null, title, message, string.Empty, buttonOption, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, string details, MessageBoxButtons buttonOption)
    {
        return Show(owner, title, message, details, buttonOption, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(string title, string message, string details, MessageBoxButtons buttonOption)
    {
        return Show(null, title, message, details, buttonOption, MessageBoxImage.Default);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, MessageBoxImage image)
    {
        return Show(owner, title, message, string.Empty, MessageBoxButtons.OK, image);
    }

    public static MessageBoxResult Show(string title, string message, MessageBoxImage image)
    {
        return Show(null, title, message, string.Empty, MessageBoxButtons.OK, image);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, string details, MessageBoxImage image)
    {
        return Show(owner, title, message, details, MessageBoxButtons.OK, image);
    }

    public static MessageBoxResult Show(string title, string message, string details, MessageBoxImage image)
    {
        return Show(null, title, message, details, MessageBoxButtons.OK, image);
    }

    public static MessageBoxResult Show(Window owner, string title, string message, MessageBoxButtons buttonOption, MessageBoxImage image)
    {
        return Show(owner, title, message, string.Empty, buttonOption, image);
    }

    public static MessageBoxResult Show(string title, string message, MessageBoxButtons buttonOption, MessageBoxImage image)
    {
        return Show(null, title, message, string.Empty, buttonOption, image);
    }

    public static MessageBoxResult Show(string title, string message, string details, MessageBoxButtons buttonOption, MessageBoxImage image)
    {
        return Show(null, title, message, details, buttonOption, image);
    }

    /// <summary>
    /// All other overloads end here. owner may be null, which leaves the window with no owner.
    /// </summary>
    public static MessageBoxResult Show(Window owner, string title, string message, string details, MessageBoxButtons buttonOption, MessageBoxImage image)
    {
        messageBox = new MessageBox();
        // The view model receives the window itself, along with the text, buttons and image it
        // displays.
        var viewModel = new MessageBoxViewModel(messageBox, title, message, details, buttonOption, image);
        messageBox.DataContext = viewModel;
        messageBox.Owner = owner;
        // ShowDialog blocks until the window closes, so Result is read only after the user has
        // answered.
        messageBox.ShowDialog();

        return messageBox.Result;
    }

    /// <summary>
    /// Runs after the native window handle is created, which is the earliest point where
    /// WindowInteropHelper gives a usable Handle for removing the icon.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
        Win32.RemoveWindowIcon(new System.Runtime.InteropServices.HandleRef(this, new WindowInteropHelper(this).Handle));
    }
}
