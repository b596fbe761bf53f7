using CefSharp.Wpf;

namespace DrareRa.Windows {
	/// <summary>
	///  Interaction logic for TwitterLoginWindow.xaml
	/// </summary>
	public partial class TwitterLoginWindow : ThemedWindow {
		/// <summary>
		/// The browser control is declared in the XAML; this class adds no behaviour.
		/// </summary>
		public TwitterLoginWindow() {
			InitializeComponent();
		}
	}
}
