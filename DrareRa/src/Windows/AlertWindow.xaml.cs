/*
 * Code-behind for the alert window that adds one keyboard shortcut: pressing Space while the
 * pending alerts list has focus deletes the selected alert through the view model's delete
 * command.
 */
using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.Windows
{
    /// <summary>
    /// AlertWindow
    /// </summary>
    public partial class AlertWindow : ThemedWindow
    {
        public AlertWindow()
        {
            InitializeComponent();
        }
       
        private void ThemedWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Space && pendingAlertsListView.IsKeyboardFocusWithin)
            {
                // If nothing is selected, the cast yields null, which is still passed to the
                // command; DataContext must be an AlertWindowViewModel.
                Model.AlertDetails? selectedAlert = pendingAlertsListView.SelectedItem as Model.AlertDetails;

                ((AlertWindowViewModel)DataContext).DeleteAlertCommand.Execute(selectedAlert);
            }
        }
    }
}
