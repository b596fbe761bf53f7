/*
 * Code-behind for the themed song selection window; its constructor only builds the XAML-defined
 * content and the class adds nothing else.
 */
using System.Diagnostics.CodeAnalysis;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.Core;
using DrareRa.Languages;
using System.Windows;
using NLog;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for SongSelectWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SongSelectWindow : ThemedWindow
    {
        public SongSelectWindow()
        {
            InitializeComponent();
        }
    }

}
