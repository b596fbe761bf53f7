/*
 * Builds everything from the constructor's arguments, so all properties are fixed once
 * construction ends. The view reads the Show flags, derived from Buttons, to pick which buttons to
 * display. Each command writes its own fixed MessageBoxResult to the window and then closes it.
 * Until a command runs, the window's Result keeps the default set in the constructor.
 */
using CommunityToolkit.Mvvm.Input;
using System.Windows.Input;

namespace DrareRa.Dialogs;

/// <summary>
/// Drives <see cref="MessageBox"/>: its texts, which buttons it shows, and the result of the
/// button pressed, which is written to the window before it closes.
/// </summary>
public class MessageBoxViewModel : ObservableObject
{
    private readonly MessageBox window;

    /// <summary>
    /// window must not be null, since the constructor writes window.Result right away and every
    /// command later closes the same window.
    /// </summary>
    public MessageBoxViewModel(MessageBox window, string title, string message, string details, MessageBoxButtons buttons, MessageBoxImage image)
    {
        this.window = window;
        Title = title;
        Message = message;
        Details = details;
        Buttons = buttons;
        Image = image;

        // Closing the box without a button gives the answer that dismisses it, not the first
        // value of MessageBoxResult (Yes).
        window.Result = buttons switch
        {
            MessageBoxButtons.YesNo or MessageBoxButtons.YesNoAll => MessageBoxResult.No,
            MessageBoxButtons.OK => MessageBoxResult.Ok,
            MessageBoxButtons.OKClose or MessageBoxButtons.Close => MessageBoxResult.Close,
            _ => MessageBoxResult.Cancel
        };

        YesCommand = resultCommand(MessageBoxResult.Yes);
        YesAllCommand = resultCommand(MessageBoxResult.YesAll);
        NoCommand = resultCommand(MessageBoxResult.No);
        NoAllCommand = resultCommand(MessageBoxResult.NoAll);
        OkCommand = resultCommand(MessageBoxResult.Ok);
        CancelCommand = resultCommand(MessageBoxResult.Cancel);
        CloseCommand = resultCommand(MessageBoxResult.Close);
    }

    public string Title { get; }
    public string Message { get; }
    public string Details { get; }
    /// <summary>
    /// Both null and an empty string count as having no details.
    /// </summary>
    public bool HasDetails => !string.IsNullOrEmpty(Details);
    public MessageBoxButtons Buttons { get; }
    public MessageBoxImage Image { get; }

    /// <summary>
    /// Example: YesNoAllCancel gives ShowYes, ShowNo, ShowYesAll, ShowNoAll and ShowCancel true,
    /// and ShowOk and ShowClose false. Yes and No always appear together, as do YesAll and NoAll.
    /// </summary>
    public bool ShowYes => Buttons is MessageBoxButtons.YesNo or MessageBoxButtons.YesNoAll or MessageBoxButtons.YesNoCancel or MessageBoxButtons.YesNoAllCancel;
    public bool ShowNo => ShowYes;
    public bool ShowYesAll => Buttons is MessageBoxButtons.YesNoAll or MessageBoxButtons.YesNoAllCancel;
    public bool ShowNoAll => ShowYesAll;
    public bool ShowOk => Buttons is MessageBoxButtons.OK or MessageBoxButtons.OKCancel or MessageBoxButtons.OKClose;
    public bool ShowCancel => Buttons is MessageBoxButtons.YesNoCancel or MessageBoxButtons.YesNoAllCancel or MessageBoxButtons.OKCancel;
    public bool ShowClose => Buttons is MessageBoxButtons.OKClose or MessageBoxButtons.Close;

    public ICommand YesCommand { get; }
    public ICommand YesAllCommand { get; }
    public ICommand NoCommand { get; }
    public ICommand NoAllCommand { get; }
    public ICommand OkCommand { get; }
    public ICommand CancelCommand { get; }
    public ICommand CloseCommand { get; }

    /// <summary>
    /// Each call makes a new RelayCommand that captures result. Result is set before Close so the
    /// value is in place once the window has closed.
    /// </summary>
    private ICommand resultCommand(MessageBoxResult result) => new RelayCommand(() =>
    {
        window.Result = result;
        window.Close();
    });
}
