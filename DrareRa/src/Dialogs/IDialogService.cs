using System.Collections.ObjectModel;
using System.Windows;

using DrareRa.Dialogs.OpenFile;
using DrareRa.Dialogs.SaveFile;

namespace DrareRa.Dialogs
{
    /// <summary>
    /// View models open windows and message boxes through this service and never reference views
    /// directly.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Gets a list of all windows/views.
        /// </summary>
        ReadOnlyCollection<FrameworkElement> Views { get; }

        /// <summary>
        /// Register view.
        /// </summary>
        /// <param name="view">The view to register.</param>
        void Register(FrameworkElement view);

        /// <summary>
        /// Unregister view.
        /// </summary>
        /// <param name="view">The view to unregister.</param>
        void Unregister(FrameworkElement view);

        /// <summary>
        /// Shows a windows dialogbox.
        /// </summary>
        /// <typeparam name="T">The window to show.</typeparam>
        /// <param name="ownerViewModel">The window owner.</param>
        /// <param name="viewModel">The window viewmodel</param>
        /// <returns></returns>
        bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window;

        /// <summary>
        /// Shows a windows window.
        /// </summary>
        /// <typeparam name="T">The window to show.</typeparam>
        /// <param name="ownerViewModel">The window owner.</param>
        /// <param name="viewModel">The window viewmodel</param>
        void ShowWindow<T>(object ownerViewModel, object viewModel) where T : Window;

        /// <summary>
        /// Shows a messagebox.
        /// </summary>
        /// <param name="ownerViewModel">The window owner.</param>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption, MessageBoxButtons button, MessageBoxImage icon);

        /// <summary>
        /// Shows a messagebox.
        /// </summary>
        /// <param name="ownerViewModel">The window owner.</param>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="details">Detail text to be displayed.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption, string details, MessageBoxButtons button, MessageBoxImage icon);

        /// <summary>
        /// Shows a messagebox.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display; Default when left out.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButtons button, MessageBoxImage icon = MessageBoxImage.Default);

        /// <summary>
        /// Shows a messagebox.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="details">Detail text to be displayed.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display.</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, string details, MessageBoxButtons button, MessageBoxImage icon);

        /// <summary>
        /// Shows an open file dialog.
        /// </summary>
        /// <param name="ownerViewModel">The view model that represents the owner window of the dialog.</param>
        /// <param name="openFileDialog">IOpenFile file dialog wrapper to be shown.</param>
        /// <returns></returns>
        bool? ShowOpenFileDialog(object ownerViewModel, IOpenFileDialog openFileDialog);

        /// <summary>
        /// Shows a save file dialog.
        /// </summary>
        /// <param name="ownerViewModel">The view model that represents the owner window of the dialog.</param>
        /// <param name="saveFileDialog">ISaveFile file dialog wrapper to be shown.</param>
        /// <returns></returns>
        bool? ShowSaveFileDialog(object ownerViewModel, ISaveFileDialog saveFileDialog);
    }

    /// <summary>
    /// These enums belong to this application and are separate from the WPF types of the same
    /// names.
    /// </summary>
    public enum MessageBoxButtons
    {
        YesNo,
        YesNoAll,
        YesNoCancel,
        YesNoAllCancel,
        OKCancel,
        OKClose,
        OK,
        Close
    }

    /// <summary>
    /// Ok and Close are the results for the OK and Close buttons.
    /// </summary>
    public enum MessageBoxResult
    {
        Yes,
        YesAll,
        No,
        NoAll,
        Ok,
        Cancel,
        Close
    }

    public enum MessageBoxImage
    {
        Information,
        Question,
        Error,
        OK,
        Alert,
        Default,
        None
    }

    /// <summary>
    /// The dialog service can close a view when its view model raises this event.
    /// </summary>
    public interface IRequestCloseViewModel
    {
        /// <summary>
        /// Occurs when the view model requests a close.
        /// </summary>
        event System.EventHandler RequestClose;
    }
}
