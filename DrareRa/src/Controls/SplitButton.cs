/*
 * A button with an attached drop-down menu built on its ContextMenu. Items given in markup go into
 * a ContextMenu created on first use, and the placement and offset properties are forwarded to
 * that menu when they change. IsContextMenuOpen is kept in step with the menu both ways: setting
 * it opens or closes the menu, and the menu's Opened and Closed events write it back. In Dropdown
 * mode a click on the main face opens the menu, otherwise it is a normal click, while the
 * PART_DropDown template part toggles the menu in every mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using ContextMenuService = System.Windows.Controls.ContextMenuService;

namespace DrareRa.Controls;

[TemplatePart(Name = "PART_DropDown", Type = typeof(Button))]
[ContentProperty("Items")]
[DefaultProperty("Items")]
public class SplitButton : Button {
    #region Enums

    /// <summary>
    /// Only Dropdown changes behaviour in this class; Split and Button both give a normal click on
    /// the main face.
    /// </summary>
    public enum SplitButtonMode {
        Split,
        Dropdown,
        Button,
    }

    #endregion Enums

    #region Constructors

    /// <summary>
    /// Points default style lookup at SplitButton, so its theme template, which may supply
    /// PART_DropDown, is used.
    /// </summary>
    static SplitButton() {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitButton), new FrameworkPropertyMetadata(typeof(SplitButton)));
    }

    #endregion Constructors

    #region Implementation (Control)

    public override void OnApplyTemplate() {
        base.OnApplyTemplate();
        // The part is optional; if the template has no such button, the menu opens only through
        // Dropdown mode or IsContextMenuOpen.
        if (Template.FindName("PART_DropDown", this) is ButtonBase button) button.Click += Dropdown_Click;
    }

    protected override void OnClick() {
        if (Mode == SplitButtonMode.Dropdown) {
            onDropdown();
            return;
        }

        base.OnClick();
    }

    #endregion Implementation (Control)

    #region Dependency Properties

    /// <summary>
    /// As the content property, reading this creates the ContextMenu if needed, so child items in
    /// markup end up in the menu.
    /// </summary>
    public ItemCollection Items {
        get {
            ensureContextMenuIsValid();
            return ContextMenu.Items;
        }
    }

    /// <summary>
    /// Setting this to true on a menu with no items leaves the menu closed.
    /// </summary>
    public static readonly DependencyProperty IsContextMenuOpenProperty = DependencyProperty.Register("IsContextMenuOpen", typeof(bool), typeof(SplitButton), new FrameworkPropertyMetadata(false, onIsContextMenuOpenChanged));

    public bool IsContextMenuOpen {
        get => (bool)GetValue(IsContextMenuOpenProperty);
        set => SetValue(IsContextMenuOpenProperty, value);
    }

    public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(SplitButtonMode), typeof(SplitButton), new FrameworkPropertyMetadata(SplitButtonMode.Split));

    public SplitButtonMode Mode {
        get => (SplitButtonMode)GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    /// <summary>
    /// Shared with ContextMenuService and defaulting to Bottom; changes are copied to this button's
    /// own ContextMenu.
    /// </summary>
    public static readonly DependencyProperty PlacementProperty = ContextMenuService.PlacementProperty.AddOwner(typeof(SplitButton), new FrameworkPropertyMetadata(PlacementMode.Bottom, onPlacementChanged));

    public PlacementMode Placement {
        get => (PlacementMode)GetValue(PlacementProperty);
        set => SetValue(PlacementProperty, value);
    }

    public static readonly DependencyProperty PlacementRectangleProperty = ContextMenuService.PlacementRectangleProperty.AddOwner(typeof(SplitButton), new FrameworkPropertyMetadata(Rect.Empty, onPlacementRectangleChanged));

    public Rect PlacementRectangle {
        get => (Rect)GetValue(PlacementRectangleProperty);
        set => SetValue(PlacementRectangleProperty, value);
    }

    public static readonly DependencyProperty HorizontalOffsetProperty = ContextMenuService.HorizontalOffsetProperty.AddOwner(typeof(SplitButton), new FrameworkPropertyMetadata(0.0, onHorizontalOffsetChanged));

    public double HorizontalOffset {
        get => (double)GetValue(HorizontalOffsetProperty);
        set => SetValue(HorizontalOffsetProperty, value);
    }

    public static readonly DependencyProperty VerticalOffsetProperty = ContextMenuService.VerticalOffsetProperty.AddOwner(typeof(SplitButton), new FrameworkPropertyMetadata(0.0, onVerticalOffsetChanged));

    public double VerticalOffset {
        get => (double)GetValue(VerticalOffsetProperty);
        set => SetValue(VerticalOffsetProperty, value);
    }

    public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(SplitButton), new PropertyMetadata());

    public ImageSource ImageSource {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    /// <summary>
    /// IsOpen is checked first, so the write-back from the Opened or Closed handler finds the menu
    /// already in that state and does nothing.
    /// </summary>
    private static void onIsContextMenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        var source = (SplitButton)d;
        source.ensureContextMenuIsValid();
        if (!source.ContextMenu.HasItems) return;

        var isOpen = (bool)e.NewValue;
        if (isOpen && !source.ContextMenu.IsOpen) source.ContextMenu.IsOpen = true;
        else if (!isOpen && source.ContextMenu.IsOpen) source.ContextMenu.IsOpen = false;
    }

    private static void onPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        if (d is not SplitButton source) return;

        source.ensureContextMenuIsValid();
        source.ContextMenu.Placement = (PlacementMode)e.NewValue;
    }

    private static void onPlacementRectangleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        if (d is not SplitButton source) return;

        source.ensureContextMenuIsValid();
        source.ContextMenu.PlacementRectangle = (Rect)e.NewValue;
    }

    private static void onHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        if (d is not SplitButton source) return;

        source.ensureContextMenuIsValid();
        source.ContextMenu.HorizontalOffset = (double)e.NewValue;
    }

    private static void onVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        if (d is not SplitButton source) return;

        source.ensureContextMenuIsValid();
        source.ContextMenu.VerticalOffset = (double)e.NewValue;
    }

    /// <summary>
    /// Creates the menu lazily, with this button as PlacementTarget and the current Placement;
    /// PlacementRectangle and the offsets reach it only through their change callbacks. A
    /// ContextMenu set from outside is kept as it is and gets no Opened or Closed handlers here.
    /// </summary>
    private void ensureContextMenuIsValid() {
        if (ContextMenu != null) return;
        ContextMenu = new ContextMenu {
            PlacementTarget = this,
            Placement = Placement
        };

        // These handlers keep IsContextMenuOpen true exactly while the menu is shown, however it
        // was opened or closed.
        ContextMenu.Opened += (object sender, RoutedEventArgs routedEventArgs) => IsContextMenuOpen = true;

        ContextMenu.Closed += (object sender, RoutedEventArgs routedEventArgs) => IsContextMenuOpen = false;
    }

    #endregion Dependency Properties

    #region Handles Click

    /// <summary>
    /// Toggles by IsContextMenuOpen: when it is false the menu opens and the Opened handler sets it
    /// true, so a second call closes it.
    /// </summary>
    private void onDropdown() {
        ensureContextMenuIsValid();
        if (!ContextMenu.HasItems) return;

        ContextMenu.IsOpen = !IsContextMenuOpen;
    }

    private void Dropdown_Click(object sender, RoutedEventArgs e) {
        onDropdown();
        // Marking the part's Click handled stops it from bubbling on as a Click of this
        // SplitButton.
        e.Handled = true;
    }

    #endregion Handles Click
}
