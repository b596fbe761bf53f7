/*
 * A ListView that mirrors its selection into a bindable property, adds its own keyboard and mouse
 * handling, and raises a bubbling routed event asking for the current row to be applied. Each
 * selection change is copied into SelectedItemsBindable as a snapshot. Outside writes to that
 * property are pushed back into the selection, and a sequence comparison stops the round trip. The
 * apply event comes from Enter or Space, from a double-click on the selected row, or, with
 * AutoApply on, from a press on the row that hovering has already selected.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Collections.Immutable;

namespace DrareRa.Controls;

[StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(SimpleCentreListView))]
public class SimpleCentreListView : ListView {
    /// <summary>
    /// Also runs when OnSelectionChanged writes its own snapshot; then the items already match and
    /// nothing more happens.
    /// </summary>
    private void SelectedItemsBindableCallback(DependencyPropertyChangedEventArgs e) {
        var newlist = (e.NewValue as IEnumerable)?.Cast<object>();
        // A null value clears the whole selection.
        if (newlist == null) {
            UnselectAll();
            return;
        }

        // The comparison is order-sensitive, so the same items in another order are still passed
        // to SetSelectedItems.
        if (SelectedItems.Cast<object>().SequenceEqual(newlist)) return;
        SetSelectedItems(e.NewValue as IEnumerable);
    }

    /// <summary>
    /// Handlers get plain RoutedEventArgs, so they read the row from SelectedItem or SelectedIndex
    /// themselves.
    /// </summary>
    public event RoutedEventHandler PreviewApplyTriggered {
        add { AddHandler(ApplyPreviewTriggeredEvent, value); }
        remove { RemoveHandler(ApplyPreviewTriggeredEvent, value); }
    }

    public IEnumerable SelectedItemsBindable {
        get => (IEnumerable)GetValue(SelectedItemsBindableProperty);
        set => SetValue(SelectedItemsBindableProperty, value);
    }

    /// <summary>
    /// False by default; when true, the row under the pointer is selected on hover and a press on
    /// it raises the apply event.
    /// </summary>
    public bool AutoApply {
        get => (bool)GetValue(AutoApplyProperty);
        set => SetValue(AutoApplyProperty, value);
    }

    public static readonly DependencyProperty SelectedItemsBindableProperty = DependencyProperty.Register(nameof(SelectedItemsBindable), typeof(IEnumerable), typeof(SimpleCentreListView),
        new PropertyMetadata((d, e) => (d as SimpleCentreListView).SelectedItemsBindableCallback(e)));

    public static readonly DependencyProperty AutoApplyProperty =
        DependencyProperty.Register(nameof(AutoApply), typeof(bool),
            typeof(SimpleCentreListView),
            new PropertyMetadata(false));

    public static readonly RoutedEvent ApplyPreviewTriggeredEvent =
        EventManager.RegisterRoutedEvent(nameof(PreviewApplyTriggered), RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(SimpleCentreListView));

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
        base.OnPropertyChanged(e);
    }

    /// <summary>
    /// Only a double-click that lands on a row counts, and only when that row is already the
    /// selected one.
    /// </summary>
    protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
        var index = indexFromMouseEvent(e);
        if (index == -1) return;

        if (index != SelectedIndex) return;
        RaiseEvent(new RoutedEventArgs(ApplyPreviewTriggeredEvent));
    }

    /// <summary>
    /// The event is raised before base handles the press; OnMouseMove keeps the hovered row
    /// selected, so a press on it matches SelectedIndex.
    /// </summary>
    protected override void OnPreviewMouseDown(MouseButtonEventArgs e) {
        if (AutoApply && isMouseOverIndex(SelectedIndex, e)) RaiseEvent(new RoutedEventArgs(ApplyPreviewTriggeredEvent));

        base.OnPreviewMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e) {
        base.OnMouseMove(e);
        if (!AutoApply) return;

        var index = indexFromMouseEvent(e);

        // Moving over empty space gives -1, which keeps the last hovered row selected.
        if (index <= -1 || SelectedIndex == index) return;
        SelectedIndex = index;
    }

    /// <summary>
    /// Scans the rows in order and returns the first whose rendered bounds contain the pointer, or
    /// -1 when none do; rows without a generated container never match.
    /// </summary>
    private int indexFromMouseEvent(MouseEventArgs e) {
        var index = -1;
        for (var i = 0; i < Items.Count; ++i) {
            if (!isMouseOverIndex(i, e)) continue;
            index = i;
            break;
        }

        return index;
    }

    private bool isMouseOverIndex(int index, MouseEventArgs e) {
        // ContainerFromIndex gives null for a row with no container, including index -1, and that
        // counts as not over.
        if (ItemContainerGenerator.ContainerFromIndex(index) is not FrameworkElement item) return false;
        // The bounds and the pointer position are both taken in the item's own coordinates, so
        // they compare directly.
        var bounds = VisualTreeHelper.GetDescendantBounds(item);

        var mousePos = e.GetPosition(item);

        return bounds.Contains(mousePos);
    }

    /// <summary>
    /// base.OnKeyDown is never called, so this switch replaces the ListView's key handling; handled
    /// keys also stop the KeyDown from bubbling.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e) {
        switch (e.Key) {
            case Key.Enter or Key.Space:
                RaiseEvent(new RoutedEventArgs(ApplyPreviewTriggeredEvent));
                e.Handled = true;
                return;

            // Wraps around: from the first row, or from no selection (-1), to the last; with 5
            // rows, index 0 becomes 4.
            case Key.Up: {
                if (SelectedIndex <= 0)
                    SelectedIndex = Items.Count - 1;
                else
                    SelectedIndex--;
                e.Handled = true;
                return;
            }
            // With 5 rows, index 4 wraps to 0.
            case Key.Down: {
                if (SelectedIndex == Items.Count - 1)
                    SelectedIndex = 0;
                else
                    SelectedIndex++;
                e.Handled = true;
                return;
            }
            // Digits 1 to 9 select that position counted from 1, clamped to the last row; with no
            // rows the index becomes -1, which clears the selection.
            case Key.D1 or Key.NumPad1: {
                if (Items.Count > 0)
                    SelectedIndex = 0;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D2 or Key.NumPad2: {
                if (Items.Count > 1)
                    SelectedIndex = 1;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D3 or Key.NumPad3: {
                if (Items.Count > 2)
                    SelectedIndex = 2;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D4 or Key.NumPad4: {
                if (Items.Count > 3)
                    SelectedIndex = 3;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D5 or Key.NumPad5: {
                if (Items.Count > 4)
                    SelectedIndex = 4;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D6 or Key.NumPad6: {
                if (Items.Count > 5)
                    SelectedIndex = 5;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D7 or Key.NumPad7: {
                if (Items.Count > 6)
                    SelectedIndex = 6;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            case Key.D8 or Key.NumPad8: {
                if (Items.Count > 7)
                    SelectedIndex = 7;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                return;
            }
            // With 3 rows, pressing 9 gives Items.Count - 1 = 2.
            case Key.D9 or Key.NumPad9: {
                if (Items.Count > 8)
                    SelectedIndex = 8;
                else
                    SelectedIndex = Items.Count - 1;
                e.Handled = true;
                break;
            }
        }
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e) {
        base.OnSelectionChanged(e);

        // A new immutable snapshot is stored on each change; its callback then finds an equal
        // sequence and stops.
        SelectedItemsBindable = SelectedItems.Cast<object>().ToImmutableList();

        // Brings newly selected rows into view, for example after a wrap or a digit jump.
        foreach (var item in e.AddedItems) ScrollIntoView(item);
    }
}
