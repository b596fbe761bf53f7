/*
 * Code-behind for the themed song importer window; the constructor only builds the XAML-defined
 * content, and the class adds no fields, handlers or other logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using CefSharp;
using CefSharp.Wpf;
using DrareRa.Managers;
using DrareRa.ViewModel;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for SongImporterWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SongImporterWindow : ThemedWindow
    {
        public SongImporterWindow()
        {
            InitializeComponent();
        }
    }
}
