/*
 * Foreground style editor whose only logic reassigns the font list's selection each time a
 * drop-down opens.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for ForegroundStyleEditorView.xaml
    /// </summary>
    public partial class ForegroundStyleEditorView : UserControl
    {
        public ForegroundStyleEditorView()
        {
            InitializeComponent();
        }

        private void DropDownButton_Opened(object sender, RoutedEventArgs e)
        {
            // Assigns the selection to itself, leaving the chosen font unchanged.
            FontsList.SelectedItem = FontsList.SelectedItem;
        }
    }
}
