using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
	/// <summary>
	/// Interaction logic for FileBrowserView.xaml
	/// </summary>
	public partial class FileBrowserView : UserControl
	{
		/// <summary>
		/// Only loads the XAML; browsing is bound.
		/// </summary>
		public FileBrowserView()
		{
			InitializeComponent();
		}
	}
}
