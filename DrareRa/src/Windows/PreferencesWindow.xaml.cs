/*
 * Code-behind for the themed preferences window; the constructor only builds the XAML-defined
 * content and adds no logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for PreferencesWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PreferencesWindow : ThemedWindow
    {
        public PreferencesWindow()
        {
            InitializeComponent();
        }
    }

}
