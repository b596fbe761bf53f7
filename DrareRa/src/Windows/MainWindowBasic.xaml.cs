/*
 * Code-behind for the basic main window. It initialises the preview and live displays and lets the
 * Transition and Background expanders shrink their grid rows to fit when collapsed, restoring the
 * previous height when re-expanded. It passes window closing to the view model and maps PageUp,
 * PageDown and Ctrl+Down to view-model commands. Each handler casts DataContext to
 * MainWindowViewModel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DrareRa.ViewModel;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for MainWindowBasic.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class MainWindowBasic : ThemedWindow
    {
        public MainWindowBasic()
        {
            InitializeComponent();
            // Both displays are named elements whose fields are assigned by InitializeComponent,
            // so they can only be initialised after that call.
            previewDisplay.Initialise();
            liveDisplay.Initialise();
        }

        public override void EndInit()
        {
            base.EndInit();
            // Each expander is flipped twice so it ends where it started but passes through one
            // collapse, which saves the row height. If it starts expanded at 200 px, collapsing
            // saves 200 and sets Auto, and expanding restores 200. If it starts collapsed, the
            // first expand does nothing because the flag is false, and the collapse then saves the
            // height and sets the row to Auto.
            transitionExpanderInit = false;
            this.TransitionExpander.IsExpanded = !this.TransitionExpander.IsExpanded;
            this.TransitionExpander.IsExpanded = !this.TransitionExpander.IsExpanded;
            backgroundExpanderInit = false;
            this.BackgroundExpander.IsExpanded = !this.BackgroundExpander.IsExpanded;
            this.BackgroundExpander.IsExpanded = !this.BackgroundExpander.IsExpanded;
        }

        /// <summary>
        /// Runs after the first render, so any prompt about error reporting appears over a visible
        /// window.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            ((ViewModel.MainWindowViewModel)this.DataContext).HandleErrorReportingNotSet();
        }

        /// <summary>
        /// Row height captured at the last collapse; it is only used once the matching flag is
        /// true.
        /// </summary>
        private GridLength transitionExpanderHeight;
        /// <summary>
        /// Stays false until the first collapse. While it is false, expanding leaves the row alone,
        /// since no height has been saved yet.
        /// </summary>
        public bool transitionExpanderInit = false;

        private void TransitionExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (transitionExpanderInit)
            {
                TransitionRow.Height = transitionExpanderHeight;
            }
        }

        /// <summary>
        /// Saves the current row height before switching the row to Auto, so the row shrinks to the
        /// collapsed header and the next expand can put the old height back.
        /// </summary>
        private void TransitionExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            transitionExpanderInit = true;
            transitionExpanderHeight = TransitionRow.Height;
            TransitionRow.Height = new GridLength(1, GridUnitType.Auto);
        }

        private GridLength backgroundExpanderHeight;
        public bool backgroundExpanderInit = false;

        private void BackgroundExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (backgroundExpanderInit)
            {
                BackgroundRow.Height = backgroundExpanderHeight;
            }
        }

        private void BackgroundExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            backgroundExpanderInit = true;
            backgroundExpanderHeight = BackgroundRow.Height;
            BackgroundRow.Height = new GridLength(1, GridUnitType.Auto);
        }

        /// <summary>
        /// The view model's close command gets the event args, so choosing Cancel at the save
        /// prompt keeps the window open.
        /// </summary>
        private void ThemedWindow_Closing(object sender, CancelEventArgs e)
        {
            ((MainWindowViewModel)DataContext).CloseMainWindowCommand.Execute(e);
        }

        /// <summary>
        /// Handling PreviewKeyDown at window level catches these keys before a focused child
        /// control gets them, and setting Handled stops them going further. The modifier checks are
        /// exact matches, so Shift+PageUp or Ctrl+Shift+Down is ignored.
        /// </summary>
        private void ThemedWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                if (e.Key == Key.PageUp)
                {
                    ExecuteCommand(((MainWindowViewModel)DataContext).ClickerPreviousCommand);
                    e.Handled = true;
                }
                else if (e.Key == Key.PageDown)
                {
                    ExecuteCommand(((MainWindowViewModel)DataContext).ClickerNextCommand);
                    e.Handled = true;
                }
            }

            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (e.Key == Key.Down)
                {
                    ExecuteCommand(((MainWindowViewModel)DataContext).GoLiveCommand);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Checks CanExecute first, so a disabled command is skipped silently; null is passed as
        /// the parameter in both calls.
        /// </summary>
        private void ExecuteCommand(ICommand command)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }

}
