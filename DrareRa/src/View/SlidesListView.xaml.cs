/*
 * Code-behind that puts the text cursor where the user clicked when a slide's text box gains
 * focus.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.View;

public partial class SlidesListView : UserControl
{
    public SlidesListView()
    {
        InitializeComponent();
    }

    private void SlidesTextEdit_GotFocus(object sender, System.Windows.RoutedEventArgs e)
    {
        // Put text cursor where clicked into the slide text
        ((TextBox)sender).UpdateLayout();
        // Refreshes layout first so the point-to-character lookup uses the box's current layout;
        // if no index comes back (-1), the cursor goes to the end of the text instead.
        var characterIndex = ((TextBox)sender).GetCharacterIndexFromPoint(Mouse.GetPosition(((TextBox)sender)), true);
        ((TextBox)sender).SelectionStart = characterIndex > -1 ? characterIndex : ((TextBox)sender).Text.Length;
    }
}
