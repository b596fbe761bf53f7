using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View {
    /// <summary>
    /// Interaction logic for VideoItemView.xaml
    /// </summary>
    public partial class VideoItemView : UserControl {
        /// <summary>
        /// InitializeComponent builds the control from the XAML, and no other setup happens here.
        /// </summary>
        public VideoItemView() {
            InitializeComponent();
        }
    }
}
