/*
 * Code-behind for the themed song editing window; its constructor only builds the XAML-defined
 * content and nothing more.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for EditSongWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class EditSongWindow : ThemedWindow
    {
        public EditSongWindow()
        {
            InitializeComponent();
        }
    }

}
