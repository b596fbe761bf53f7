using System.Windows.Controls;

namespace DrareRa.View;

/// <summary>
/// Interaction logic for WebpageItemView.xaml
/// </summary>
public partial class WebpageItemView : UserControl
{
    /// <summary>
    /// Code-behind only builds the XAML for the web page item view.
    /// </summary>
    public WebpageItemView()
    {
        InitializeComponent();
    }
}
