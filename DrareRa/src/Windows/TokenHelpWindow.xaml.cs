namespace DrareRa.Windows {
	/// <summary>
	///  Interaction logic for TokenHelpWindow.xaml
	/// </summary>
	public partial class TokenHelpWindow : ThemedWindow {
		/// <summary>
		/// Gets its caption, borders and status bar from ThemedWindow.
		/// </summary>
		public TokenHelpWindow() {
			InitializeComponent();
		}
	}
}
