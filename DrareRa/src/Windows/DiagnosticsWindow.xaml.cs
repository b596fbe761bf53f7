/*
 * Code-behind for a themed diagnostics window whose constructor only builds the XAML-defined
 * content; the class adds no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using DrareRa.Languages;
using NLog;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for DiagnosticsWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DiagnosticsWindow : ThemedWindow
    {
        public DiagnosticsWindow()
        {
            InitializeComponent();
        }
    }
}
