/*
 * Code-behind for a user control; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace DrareRa.View;

public partial class VideoStreamListView : UserControl
{
    public VideoStreamListView()
    {
        InitializeComponent();
    }
}
