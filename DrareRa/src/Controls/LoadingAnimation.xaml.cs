using System.Windows.Controls;

namespace DrareRa.Controls {
    /// <summary>
    /// Interaction logic for LoadingAnimation.xaml
    /// </summary>
    public partial class LoadingAnimation : UserControl
    {
        /// <summary>
        /// Rotates the whole canvas of eighteen fading blocks once every 1.8 seconds, starting when
        /// the control loads.
        /// </summary>
        public LoadingAnimation()
        {
            InitializeComponent();
        }
    }
}
