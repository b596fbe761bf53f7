/*
 * Borderless window kept off the taskbar that hosts whatever controls AddContent puts in its grid;
 * the thumbnail cache places its VLC player here.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.Video
{
    /// <summary>
    /// Interaction logic for ThumbnailWindow.xaml
    /// </summary>
    public partial class ThumbnailWindow : Window
    {
        public ThumbnailWindow()
        {
            InitializeComponent();
            this.WindowStyle = System.Windows.WindowStyle.None;
            this.ShowInTaskbar = false;
        }

        public void AddContent(Control control)
        {
            ContentGrid.Children.Add(control);
        }
    }
}
