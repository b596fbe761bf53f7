/*
 * Lyrics list whose edit box places the caret under the mouse pointer when it gains focus.
 */
using DrareRa.Controls;
using DrareRa.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for LyricsListView.xaml
    /// </summary>
    public partial class LyricsListView : UserControl
    {
        public LyricsListView()
        {
            InitializeComponent();
        }

        private void LyricsTextEdit_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).UpdateLayout();
            // Takes the index of the character nearest the mouse. If it is -1, the caret goes to
            // the end of the text, so an empty box gets SelectionStart 0.
            int point = ((TextBox)sender).GetCharacterIndexFromPoint(Mouse.GetPosition(((TextBox)sender)), true);
            ((TextBox)sender).SelectionStart = (point > -1 ? point : ((TextBox)sender).Text.Length);
        }
    }
}
