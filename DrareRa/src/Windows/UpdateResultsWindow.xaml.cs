/*
 * Loads its XAML-defined content into the themed window frame when constructed.
 */
using DrareRa.Dialogs;

namespace DrareRa.Windows {
	public partial class UpdateResultsWindow : ThemedWindow {
		public UpdateResultsWindow() {
			InitializeComponent();
		}
	}
}
