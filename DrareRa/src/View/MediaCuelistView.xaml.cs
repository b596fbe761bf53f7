using System.Windows.Controls;

namespace DrareRa.View {
    /// <summary>
    /// Interaction logic for MediaCuelistView.xaml
    /// </summary>
    public partial class MediaCuelistView : UserControl {
        /// <summary>
        /// The markup is loaded by InitializeComponent, and there is no other code-behind.
        /// </summary>
        public MediaCuelistView() {
            InitializeComponent();
        }
    }
}
