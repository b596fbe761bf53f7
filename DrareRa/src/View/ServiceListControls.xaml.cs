using DrareRa.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrareRa.View;

public partial class ServiceListControls : UserControl
{
    /// <summary>
    /// Hosts the service list editing controls; focus and mouse capture here keep rename mode
    /// active until the user clicks elsewhere.
    /// </summary>
    public ServiceListControls()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Puts the caret after the last character so typing appends rather than replacing selected
    /// text.
    /// </summary>
    private void EditBox_GotFocus(object sender, RoutedEventArgs e)
    {
        // Put text cursor at end fo any edit text fields
        TextBox b = (TextBox)sender;
        b.SelectionStart = b.Text.Length;
    }

    /// <summary>
    /// Only the first added item is scrolled to; a selection change that only removes items scrolls
    /// nothing.
    /// </summary>
    private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        ListView listView = (ListView)sender;

        // Scroll to show selected Item:
        if (e.AddedItems.Count > 0)
        {
            listView.ScrollIntoView(e.AddedItems[0]);
        }
    }

    /// <summary>
    /// Captures the mouse for the whole subtree so that clicks anywhere still reach this control
    /// and can end rename mode.
    /// </summary>
    private void FocusControlOnLoad(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement fe) return;

        fe.Focus();
        Mouse.Capture(fe, CaptureMode.SubTree);

        // Mouse down events that occur outside the captured element won't propagate into it.
        // This is the desired behavior in most cases.  However, we want to break that rule in this case.
        // This prevents focus from leaving this control no matter where the user clicks.
        AddHandler(Mouse.PreviewMouseDownOutsideCapturedElementEvent, new MouseButtonEventHandler(HandleClickOutsideOfControl), true);
    }

    /// <summary>
    /// Capture is released before ending the rename so later clicks go to their real targets again.
    /// </summary>
    private void HandleClickOutsideOfControl(object sender, MouseButtonEventArgs e)
    {
        // Get out of type in mode and save changes in any way
        ReleaseMouseCapture();
        // The command is checked before running so that nothing happens when no rename is in
        // progress.
        if ((DataContext as ServiceListControlsViewModel).EndRenameItemCommand.CanExecute(null))
        {
            (DataContext as ServiceListControlsViewModel).EndRenameItemCommand.Execute(null);
        }
    }

    private void selectAllCurrentTextBox()
    {
        // The empty call at Background priority waits until pending higher-priority dispatcher
        // work, such as a focus change, has run. FocusedElement then reflects the newly focused
        // box.
        Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
        {
        }));
        // Only FWTextBox instances are selected; any other focused element is left alone.
        var c = Keyboard.FocusedElement;
        if (c is Controls.FWTextBox)
        {
            (c as Controls.FWTextBox).SelectAll();
        }
    }

    /// <summary>
    /// Subscribes here rather than in the constructor because the DataContext is only known once
    /// the control is loaded.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is ServiceListControlsViewModel)
        {
            var vm = DataContext as ServiceListControlsViewModel;
            vm.SelectAllCurrentTextBox += selectAllCurrentTextBox;
        }
    }
}
