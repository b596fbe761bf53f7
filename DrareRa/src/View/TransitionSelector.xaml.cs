/*
 * Limits a text box to numeric-looking input: typed text and pasted text both go through
 * IsTextAllowed, which accepts only digits, dots and minus signs.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DrareRa.ViewModel;


namespace DrareRa.View;

/// <summary>
/// Interaction logic for TransitionSelector.xaml
/// </summary>
public partial class TransitionSelector : UserControl
{
    public TransitionSelector()
    {
        InitializeComponent();
    }

    // prevents non-value text from being entered into textbx
    private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        e.Handled = !IsTextAllowed(e.Text);
    }

    private static bool IsTextAllowed(string text)
    {
        // The pattern matches any run of characters other than 0-9, '.' or '-', so "1.5" passes
        // and "1a" fails; an empty string has no match and passes.
        Regex regex = new("[^0-9.-]+");
        return !regex.IsMatch(text);
    }

    /// <summary>
    /// Pasted strings face the same character check as typed text.
    /// </summary>
    private void textBoxPasting(object sender, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetDataPresent(typeof(string)))
        {
            string text = (string)e.DataObject.GetData(typeof(string));
            if (!IsTextAllowed(text))
            {
                e.CancelCommand();
            }
        }
        else
        {
            // Pastes with no string form, such as images, are always refused.
            e.CancelCommand();
        }
    }
}
