/*
 * Code-behind for the themed downloader window; the constructor only builds the XAML-defined
 * content, and the class holds no fields or handlers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Animation;
using NLog;
using System.Windows.Controls;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for DownloaderWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DownloaderWindow : ThemedWindow
    {
        public DownloaderWindow()
        {
            InitializeComponent();
        }
    }

}
