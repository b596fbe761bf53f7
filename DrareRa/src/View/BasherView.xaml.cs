/*
 * Toggles a panel between two visual states on each button click, and selects a text box's whole
 * contents when it gains focus.
 */
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;

namespace DrareRa.View
{
    /// <summary>
    /// Interaction logic for BasherView.xaml
    /// </summary>
    public partial class BasherView : UserControl
    {
        /// <summary>
        /// Starts false, so the first click moves MainGrid to BasherShown.
        /// </summary>
        private bool basherShown = false;

        public BasherView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            basherShown = !basherShown;

            // Passing true lets VisualStateManager play the transitions between the states.
            VisualStateManager.GoToElementState(MainGrid, basherShown ? "BasherShown" : "BasherHidden", true);
        }

        private void TextBox_GotFocusSelectAll(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }
    }
}
