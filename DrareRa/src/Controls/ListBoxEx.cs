using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DrareRa.Controls;

/// <summary>
/// List of CheckedListItems shown as plain names, check boxes or radio buttons. A row's selection
/// is bound to its item's IsChecked, so toggling a row raises SelectionChanged with IsChecked set.
/// </summary>
public class ListBoxEx : ListBox
{
    public enum ItemStyles
    {
        NormalStyle = 0,
        CheckBoxStyle = 1,
        RadioBoxStyle = 2
    }

    private ItemStyles extendedStyle;

    public ListBoxEx(ItemStyles style)
    {
        var containerStyle = new Style(typeof(ListBoxItem));
        containerStyle.Setters.Add(new Setter(ListBoxItem.IsSelectedProperty, new Binding(nameof(CheckedListItem.IsChecked)) { Mode = BindingMode.TwoWay }));
        ItemContainerStyle = containerStyle;
        ExtendedStyle = style;
    }

    public ItemStyles ExtendedStyle
    {
        get => extendedStyle;
        set
        {
            extendedStyle = value;
            SelectionMode = value == ItemStyles.CheckBoxStyle ? SelectionMode.Multiple : SelectionMode.Single;

            if (value == ItemStyles.NormalStyle)
            {
                ItemTemplate = null;
                DisplayMemberPath = nameof(CheckedListItem.Name);
                return;
            }

            // The box only shows the row's selection; clicks go to the row.
            var box = new FrameworkElementFactory(value == ItemStyles.CheckBoxStyle ? typeof(CheckBox) : typeof(RadioButton));
            box.SetBinding(ContentControl.ContentProperty, new Binding(nameof(CheckedListItem.Name)));
            box.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                new Binding(nameof(ListBoxItem.IsSelected)) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBoxItem), 1) });
            box.SetValue(IsHitTestVisibleProperty, false);
            DisplayMemberPath = null;
            ItemTemplate = new DataTemplate { VisualTree = box };
        }
    }
}
