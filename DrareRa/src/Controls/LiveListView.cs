/*
 * Adds a "live" marking to a WPF ListView that is kept apart from the selection, plus keyboard and
 * mouse shortcuts that move the selection and raise PreviewApplyTriggered. Writes to LiveIndex,
 * LiveItem or the LiveItems collection are routed into one LiveChanger. It queues pending sets and
 * unsets between Begin and End, keeps items not yet in Items in a deferred list, and on End
 * commits the queue to the ordered _liveItems store. End then marks item containers through the
 * IsLive attached property, copies the result back into the public properties and raises
 * LiveChanged with the items actually unset and set. Those write-backs happen while the session is
 * still active, so each change callback first checks IsActive and returns, which stops the control
 * from reacting to its own updates; CanSetLiveMultiple, kept in a bit vector with the coerce-skip
 * flag, decides whether more than one item may be live at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DrareRa.Controls;

/// <summary>
/// 在清單中附加「排程」的概念，以便使用者可以標記預定播放的項目，同時不影響使用者已選取的選擇範圍。
/// </summary>
[StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(LiveListViewItem))]
public class LiveListView : ListView
{
    /// <summary>
    /// The list raises this bubbling event on a double-click over the selected row, on a mouse
    /// press over the selected row while AutoApply is on, and on Enter or Space with no modifier;
    /// the list registers no handler of its own for it.
    /// </summary>
    public static readonly RoutedEvent PreviewApplyTriggeredEvent = EventManager.RegisterRoutedEvent("PreviewApplyTriggered", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LiveListView));
    /// <summary>
    /// When true, hovering a row selects it and pressing the mouse over the selected row raises
    /// PreviewApplyTriggered.
    /// </summary>
    public static readonly DependencyProperty AutoApplyProperty = DependencyProperty.Register("AutoApply", typeof(bool), typeof(LiveListView), new PropertyMetadata(false));
    /// <summary>
    /// When true, the digit keys are left alone: their cases neither change the selection nor mark
    /// the key handled, and because only the default case calls base.OnKeyDown they also skip the
    /// ListView's own handling.
    /// </summary>
    public static readonly DependencyProperty UsingTextInputProperty = DependencyProperty.Register("UsingTextInput", typeof(bool), typeof(LiveListView), new PropertyMetadata(false));

    public event RoutedEventHandler PreviewApplyTriggered
    {
        add
        {
            AddHandler(PreviewApplyTriggeredEvent, value);
        }
        remove
        {
            RemoveHandler(PreviewApplyTriggeredEvent, value);
        }
    }

    public bool AutoApply
    {
        get => (bool)GetValue(AutoApplyProperty);
        set => SetValue(AutoApplyProperty, value);
    }

    public bool UsingTextInput
    {
        get => (bool)GetValue(UsingTextInputProperty);
        set => SetValue(UsingTextInputProperty, value);
    }

    /// <summary>
    /// Masks for cacheValid; each is a distinct power of two so one BitVector32 can hold every flag
    /// independently.
    /// </summary>
    [Flags]
    private enum cacheBits
    {
        SyncingSelectionAndCurrency = 0x00000001,
        CanSelectMultiple = 0x00000002,
        IsSynchronizedWithCurrentItem = 0x00000004,
        SkipCoerceSelectedItemCheck = 0x00000008,
        SelectedValueDrivesSelection = 0x00000010,
        CanSetLiveMultiple = 0x00000020,
        SkipCoerceLiveItemCheck = 0x00000040,
    }

    /// <summary>
    /// Committed live items in the order they became live; index 0 is what InternalLiveItem and
    /// InternalLiveIndex report. The int constructor always builds the dictionary, so this store
    /// starts with UsesItemHashCodes on.
    /// </summary>
    internal InternalLiveItemsStorage _liveItems = new InternalLiveItemsStorage(1);
    /// <summary>
    /// Starts with only the CanSetLiveMultiple bit set, so several items may be live by default and
    /// coercion checks are not skipped.
    /// </summary>
    private BitVector32 cacheValid = new BitVector32((int)cacheBits.CanSetLiveMultiple);

    /// <summary>
    /// Setting LiveItems here runs onLiveItemsChanged before the handler below is attached. The
    /// CollectionChanged subscription is made once and only on this collection, so later Add,
    /// Remove, Replace and Reset edits on it go through onLiveItemsCollectionChanged.
    /// </summary>
    public LiveListView()
    {
        ObservableCollection<object> col = new LiveItemCollection(this);
        SetValue(LiveItemsProperty, col);
        col.CollectionChanged += onLiveItemsCollectionChanged;
    }
    #region Static Constructor

    /// <summary>
    /// Static field initializers run before this body, so the routed events declared with
    /// initializers, including SetLiveEvent and UnsetLiveEvent, already exist when
    /// RegisterClassHandlers uses them; the dependency property fields are assigned here instead.
    /// </summary>
    static LiveListView()
    {
        IsLiveProperty = DependencyProperty.RegisterAttached("IsLive",
            typeof(bool),
            typeof(LiveListView),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        // -1 is the "none" value; validateLiveIndex rejects anything lower and coerceLiveIndex
        // discards indexes at or beyond Items.Count.
        LiveIndexProperty = DependencyProperty.Register("LiveIndex",
             typeof(int),
             typeof(LiveListView),
             new FrameworkPropertyMetadata(-1,
                         FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                         onLiveIndexChanged,
                         coerceLiveIndex),
             validateLiveIndex);

        // The coerce callback refuses values that are not in Items unless internal code has set
        // skipCoerceLiveItemCheck.
        LiveItemProperty = DependencyProperty.Register("LiveItem",
                               typeof(object),
                               typeof(LiveListView),
                               new FrameworkPropertyMetadata(null,
                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                             onLiveItemChanged,
                                                             coerceLiveItem));

        // Its identifier field is private, so LiveItems is reachable only through the CLR
        // property; coerceLiveItems checks only the first element of an assigned list.
        LiveItemsProperty = DependencyProperty.Register("LiveItems",
                               typeof(IList),
                               typeof(LiveListView),
                               new FrameworkPropertyMetadata(null,
                                                             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                             onLiveItemsChanged,
                                                             coerceLiveItems));

        RegisterClassHandlers();
    }

    private static void RegisterClassHandlers()
    {
        // Class handlers see SetLive and UnsetLive as they bubble up from any element inside a
        // LiveListView, before instance handlers do.
        EventManager.RegisterClassHandler(typeof(LiveListView), SetLiveEvent, new RoutedEventHandler(onSetLive));
        EventManager.RegisterClassHandler(typeof(LiveListView), UnsetLiveEvent, new RoutedEventHandler(onUnsetLive));
    }
    #endregion
    #region 事件

    /// <summary>
    /// Triggers when the LiveIndex or LiveItem of the list view is changed.
    /// </summary>
    [Category("Behavior")]
    public event LiveChangedEventHandler LiveChanged
    {
        add
        {
            AddHandler(LiveChangedEvent, value);
        }
        remove
        {
            RemoveHandler(LiveChangedEvent, value);
        }
    }

    /// <summary>
    /// Raised when the set of live items changes.
    /// </summary>
    public static readonly RoutedEvent LiveChangedEvent = EventManager.RegisterRoutedEvent("LiveChanged", RoutingStrategy.Bubble, typeof(LiveChangedEventHandler), typeof(LiveListView));
    public static readonly RoutedEvent SetLiveEvent = EventManager.RegisterRoutedEvent("SetLive", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LiveListView));
    public static readonly RoutedEvent UnsetLiveEvent = EventManager.RegisterRoutedEvent("UnsetLive", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LiveListView));

    /// <summary>
    /// 判斷指定的項目是否為 LiveListView 中的「現正選用」狀態。
    /// </summary>
    public static readonly DependencyProperty IsLiveProperty;

    /// <summary>
    /// 指定在清單中正選用的項目。
    /// </summary>
    public static readonly DependencyProperty LiveIndexProperty;

    /// <summary>
    /// 指定在清單中正選用的項目。
    /// 該項目可來自 <see cref="ListView.Items"/> 或 <see cref="ListView.ItemsSource"/> ，取決於<see cref="ItemsControl.ItemsSource"/> 是否為 <see langword="null"/>。
    /// </summary>
    public static readonly DependencyProperty LiveItemProperty;
    #endregion
    private LiveChanger liveChangeInstance = null;

    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
        //只有對現行選取的Item 進行 double-click 才視為影響文字呈現結果。
        int idx = indexFromMouseEvent(e);
        // idx -1 means the pointer is over no generated row, such as empty space below the last
        // item; a double-click on any row other than the selected one is also ignored.
        if (idx == -1) return;
        if (idx != SelectedIndex) return;
        RaiseEvent(new RoutedEventArgs(PreviewApplyTriggeredEvent));
    }

    protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
    {
        // The index is read before base.OnPreviewMouseDown runs, so it is the selection from
        // before this press: pressing a different row does not raise the event, while pressing the
        // already selected row does.
        int idx = SelectedIndex;
        if (AutoApply && isMouseOverIndex(idx, e))
            RaiseEvent(new RoutedEventArgs(PreviewApplyTriggeredEvent));
        base.OnPreviewMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // With AutoApply on, hovering changes the selection, so a following press over the hovered
        // row finds it selected and OnPreviewMouseDown raises PreviewApplyTriggered.
        base.OnMouseMove(e);

        //滑鼠只有拖過項目時才視為 intended to change text of display
        if (AutoApply)
        {
            int idx = indexFromMouseEvent(e);
            if (idx > -1 && SelectedIndex != idx)
                SelectedIndex = idx;
        }
    }

    private int indexFromMouseEvent(MouseEventArgs e)
    {
        int idxMouseOver = -1;
        // Linear scan from the top; the first row whose container contains the pointer wins, and
        // rows without a generated container never match, so the result is -1 when the pointer is
        // outside all realized rows.
        for (int i = 0; i < Items.Count; i++)
        {
            if (isMouseOverIndex(i, e))
            {
                idxMouseOver = i;
                break;
            }
        }
        return idxMouseOver;
    }

    private bool isMouseOverIndex(int index, MouseEventArgs e)
    {
        // ContainerFromIndex yields null for rows that have no container, for example rows
        // scrolled away under virtualization; such rows count as not under the pointer.
        LiveListViewItem item = ItemContainerGenerator.ContainerFromIndex(index) as LiveListViewItem;
        if (item == null) return false;
        return isMouseOverTarget(item, e.GetPosition(item));
    }

    private static bool isMouseOverTarget(Visual target, System.Windows.Point point)
    {
        // GetDescendantBounds is in the target's own coordinates, matching the point taken with
        // e.GetPosition(item).
        System.Windows.Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
        return bounds.Contains(point);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        switch (e.Key)
        {
            // 按下 Enter 或 Space 時套用 Live 設定
            case Key.Enter:
            case Key.Space:
                // Enter or Space with any modifier neither raises the event nor reaches
                // base.OnKeyDown, because only the default case calls base.
                if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    RaiseEvent(new RoutedEventArgs(PreviewApplyTriggeredEvent));
                    e.Handled = true;
                }
                break;

            // 按住 Shift 時可新增一個選取項目
            case Key.Up:
                // Shift+Up in Extended mode grows the selection by the row above its topmost
                // member: selection {3,5} becomes {2,3,5}. When the topmost is row 0 or nothing is
                // selected, nothing changes.
                if ((e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift)) && SelectionMode == SelectionMode.Extended)
                {
                    if (Items.IndexOf(firstSelectedItem()) > 0)
                    {
                        //選取現有項目上方的下一個項目。
                        IList tmp = SelectedItems;
                        tmp.Add(Items[Items.IndexOf(firstSelectedItem()) - 1]);
                        SetSelectedItems(tmp);
                    }
                }
                else
                {
                    //清除現有的選取項目，並只選取現有的下一個項目。
                    IList tmp = SelectedItems;
                    // Without Shift, every selected row moves up by one and the spacing between
                    // rows is kept. If the topmost is row 0 the block wraps to the bottom instead:
                    // with 10 items and selection {0,2}, the offset is 10 - 2 - 1 = 7 and the
                    // result is {7,9}; otherwise {4,6} becomes {3,5}. With nothing selected the
                    // loop adds nothing and the selection stays empty.
                    List<object> tmpselforlower = new List<object>();
                    int iprePos = -1;
                    if (Items.IndexOf(firstSelectedItem()) == 0)
                        iprePos = Items.Count - Items.IndexOf(lastSelectedItem()) - 1;

                    for (int i = 0; i < tmp.Count; i++)
                    {
                        tmpselforlower.Add(Items[Items.IndexOf(tmp[i]) + iprePos]);
                    }
                    SetSelectedItems(tmpselforlower);
                }
                e.Handled = true;
                break;
            case Key.Down:
                // Shift+Down in Extended mode mirrors Shift+Up: the row below the bottommost
                // selected row is added, and nothing happens when that row is the last one.
                if ((e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift)) && SelectionMode == SelectionMode.Extended)
                {
                    if (Items.IndexOf(lastSelectedItem()) < (Items.Count - 1))
                    {
                        //選取現有項目下方的下一個項目。
                        IList tmp = SelectedItems;
                        tmp.Add(Items[Items.IndexOf(lastSelectedItem()) + 1]);
                        SetSelectedItems(tmp);
                    }
                }
                else
                {
                    //清除現有的選取項目，並只選取現有的下一個項目。
                    IList tmp = SelectedItems;
                    // Every selected row moves down by one; when the bottommost is the last row
                    // the block wraps to the top by subtracting the topmost index: with 10 items,
                    // {7,9} gets offset -7 and becomes {0,2}.
                    List<object> tmpselforlower = new List<object>();
                    int iprePos = 1;
                    if (Items.IndexOf(lastSelectedItem()) == Items.Count - 1)
                        iprePos = -Items.IndexOf(firstSelectedItem());

                    for (int i = 0; i < tmp.Count; i++)
                    {
                        tmpselforlower.Add(Items[Items.IndexOf(tmp[i]) + iprePos]);
                    }
                    SetSelectedItems(tmpselforlower);
                }
                e.Handled = true;
                break;

            // Digit keys 1 to 9, on the top row or the number pad, select the row at that position
            // counting from one, or the last row when the list is shorter: with 3 items, 5 selects
            // index 2. On an empty list Count - 1 is -1, which clears the selection.
            case Key.D1:
            case Key.NumPad1:
                if (!UsingTextInput)
                {
                    if (Items.Count > 0)
                        SelectedIndex = 0;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D2:
            case Key.NumPad2:
                if (!UsingTextInput)
                {
                    if (Items.Count > 1)
                        SelectedIndex = 1;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D3:
            case Key.NumPad3:
                if (!UsingTextInput)
                {
                    if (Items.Count > 2)
                        SelectedIndex = 2;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D4:
            case Key.NumPad4:
                if (!UsingTextInput)
                {
                    if (Items.Count > 3)
                        SelectedIndex = 3;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }

                break;
            case Key.D5:
            case Key.NumPad5:
                if (!UsingTextInput)
                {
                    if (Items.Count > 4)
                        SelectedIndex = 4;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D6:
            case Key.NumPad6:
                if (!UsingTextInput)
                {
                    if (Items.Count > 5)
                        SelectedIndex = 5;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D7:
            case Key.NumPad7:
                if (!UsingTextInput)
                {
                    if (Items.Count > 6)
                        SelectedIndex = 6;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D8:
            case Key.NumPad8:
                if (!UsingTextInput)
                {
                    if (Items.Count > 7)
                        SelectedIndex = 7;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            case Key.D9:
            case Key.NumPad9:
                if (!UsingTextInput)
                {
                    if (Items.Count > 8)
                        SelectedIndex = 8;
                    else
                        SelectedIndex = Items.Count - 1;
                    e.Handled = true;
                }
                break;
            default:
                // Only keys not listed above, such as Home, End or Page Up, reach the ListView's
                // own handling.
                base.OnKeyDown(e);
                break;
        }
    }

    private object firstSelectedItem()
    {
        // Returns the selected item with the lowest position in Items, or null when nothing is
        // selected. Each IndexOf is a linear search, so the cost grows with the item count times
        // the selection size.
        IList tmp = SelectedItems;
        object selitem = null;
        int selidx = int.MaxValue;

        foreach (object item in tmp)
        {
            if (selidx > Items.IndexOf(item))
            {
                selitem = item;
                selidx = Items.IndexOf(item);
            }
        }

        return selitem;
    }

    private object lastSelectedItem()
    {
        // Counterpart of firstSelectedItem: returns the selected item with the highest position in
        // Items, or null when nothing is selected.
        IList tmp = SelectedItems;
        object selitem = null;
        int selidx = -1;

        foreach (object item in tmp)
        {
            if (selidx < Items.IndexOf(item))
            {
                selitem = item;
                selidx = Items.IndexOf(item);
            }
        }

        return selitem;
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
        // After base processing, every item that just joined the selection is scrolled into view,
        // so keyboard moves and digit jumps bring their target on screen.
        base.OnSelectionChanged(e);

        //選取顯示在清單檢視中
        foreach (var items in e.AddedItems)
            ScrollIntoView(items);
    }

    #region ItemContainer
    /// <summary>
    /// Items that already are LiveListViewItem serve as their own containers; all others get a new
    /// LiveListViewItem, which is what isMouseOverIndex expects when it casts the container.
    /// </summary>
    protected override bool IsItemItsOwnContainerOverride(object item) => item is LiveListViewItem;

    protected override DependencyObject GetContainerForItemOverride() => new LiveListViewItem();

    #endregion
    /// <summary>
    ///Return the value of the IsLive property.
    /// </summary>
    [AttachedPropertyBrowsableForChildren()]
    public static bool GetIsLive(DependencyObject element)
    {
        // Both accessors throw ArgumentNullException for a null element. IsLive can be read or set
        // on any DependencyObject, usually a row container or, when there is none, the item
        // itself.
        if (element == null)
        {
            throw new ArgumentNullException("element");
        }
        return (bool)element.GetValue(IsLiveProperty);
    }

    /// <summary>
    ///Modify the value of the IsLive property.
    /// </summary>
    public static void SetIsLive(DependencyObject element, bool isLive)
    {
        if (element == null)
        {
            throw new ArgumentNullException("element");
        }
        element.SetValue(IsLiveProperty, isLive);
    }

    /// <summary>
    /// 指定在清單中正選用的項目。
    /// </summary>
    [Bindable(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizability(LocalizationCategory.NeverLocalize)]
    public int LiveIndex
    {
        get { return (int)GetValue(LiveIndexProperty); }
        set { SetValue(LiveIndexProperty, value); }
    }

    private static void onLiveIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        LiveListView listView = (LiveListView)d;
        // Writes made by UpdatePublicLiveProperties during End arrive here while the session is
        // active and are ignored, so the committed state is not recomputed from its own echo.
        if (listView.LiveChange.IsActive)
            return;

        // -1 clears every live item. Any other index has passed validation and coercion, so
        // Items[idx] exists and becomes the only live item; assumeInItemsCollection is true
        // because the item was taken from Items.
        int idx = (int)e.NewValue;
        object foundItem = (idx == -1) ? null : listView.Items[idx];
        listView.LiveChange.SetLiveJustThisItem(foundItem, true);
    }

    private static bool validateLiveIndex(object o)
    {
        int index = (int)o;
        // Values below -1 make SetValue throw an ArgumentException; -1 itself means no live item.
        if (index < -1)
            return false;
        return true;
    }

    private static object coerceLiveIndex(DependencyObject d, object value)
    {
        LiveListView listView = (LiveListView)d;
        // An index at or beyond Items.Count is dropped and the property keeps its current value:
        // with 5 items, setting LiveIndex to 5 leaves it unchanged and no change callback runs.
        if ((value is int) && ((int)value >= listView.Items.Count))
            return DependencyProperty.UnsetValue;
        return value;
    }

    /// <summary>
    /// 指定在清單中正選用的項目。
    /// </summary>
    [Bindable(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object LiveItem
    {
        get { return GetValue(LiveItemProperty); }
        set { SetValue(LiveItemProperty, value); }
    }

    private static void onLiveItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        LiveListView listView = (LiveListView)d;
        // Same echo guard as onLiveIndexChanged. The new item becomes the only live item;
        // assumeInItemsCollection is false, so an item missing from Items would be deferred
        // instead of set.
        if (listView.LiveChange.IsActive)
            return;

        listView.LiveChange.SetLiveJustThisItem(e.NewValue, false);
    }

    private static object coerceLiveItem(DependencyObject d, object value)
    {
        LiveListView listView = (LiveListView)d;
        // null always passes, which lets LiveItem clear the live state; internal writes set
        // skipCoerceLiveItemCheck so their value is never refused here.
        if (value == null || listView.skipCoerceLiveItemCheck)
            return value;
        // Detect if new value is still in ItemsSource / Items
        int idx = listView.LiveIndex;
        // The LiveIndex test is a shortcut that avoids the linear Contains when the value sits at
        // the current live position. A value found in neither place is refused, and LiveItem keeps
        // its old value.
        if (((idx > -1) && (idx < listView.Items.Count) && (listView.Items[idx] == value))
            || listView.Items.Contains(value))
        {
            return value;
        }
        // Make sure nothing changes - except new value if it's still valid
        return DependencyProperty.UnsetValue;
    }

    /// <summary>
    /// Identifies the ItemsControl's LiveItems dependency property.
    /// </summary>
    private static readonly DependencyProperty LiveItemsProperty;

    /// <summary>
    /// The set of live items.
    /// </summary>
    public IList LiveItems
    {
        get { return (IList)GetValue(LiveItemsProperty); }
        set { SetValue(LiveItemsProperty, value); }
    }

    private static void onLiveItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        LiveListView listView = (LiveListView)d;
        bool success = false;
        // Ignored while a session is active, which covers UpdatePublicLiveProperties assigning
        // InternalLiveItems when LiveItems was null.
        if (listView.LiveChange.IsActive)
            return;

        // A new list replaces all earlier deferred items, so CleanupDeferLive runs right after
        // Begin.
        listView.LiveChange.Begin();
        listView.LiveChange.CleanupDeferLive();
        try
        {
            // Unset the items in the old collection
            if (null != e.OldValue)
            {
                // Old and new lists are merged through the queues: old {A,B} and new {B,C} first
                // queue A and B for unset, then SetLive(B) only removes B's pending unset and
                // SetLive(C) queues C, so End unsets A, sets C and leaves B live.
                foreach (object o in (IList)e.OldValue)
                {
                    listView.LiveChange.UnsetLive(o);
                }
            }
            // Set the items in the new collection. This is done
            // second because many of the old items may also be in the
            // new collection and this is more efficient.
            if (null != e.NewValue)
            {
                foreach (object o in (IList)e.NewValue)
                {
                    // SetLive returns false when the item is not in Items (it is then also put in
                    // the deferred list, which Cancel leaves intact), when it is already live
                    // without a pending unset, or when it is listed twice; any of these cancels
                    // the whole replacement.
                    if (!listView.LiveChange.SetLive(o, false))
                    {
                        // Given that assumeInItems is false there should only
                        // be an error if the user tries to set multiple
                        // items live - which isn't allowed.
                        listView.LiveChange.Cancel();
                        return;
                    }
                }
            }
            listView.LiveChange.End();
            success = true;
        }
        finally
        {
            // Cancel also runs when an exception leaves the loop, so IsActive does not stay true
            // after a failure.
            if (!success)
                listView.LiveChange.Cancel();
        }
    }
    private static object coerceLiveItems(DependencyObject d, object value)
    {
        LiveListView listView = (LiveListView)d;

        IList list = (IList)value;

        // Just return if showing class internal reasons for the change
        if (list == null || listView.skipCoerceLiveItemCheck)
            return list;

        // ListView doesn't support live multiselect in itemssource mode
        // so just look at the first item in the list

        int idx = listView.LiveIndex;
        // An empty list is accepted as it is. For a longer list only list[0] must be in Items,
        // checked first against the current LiveIndex position and then with Contains; otherwise
        // the assignment is dropped and the old list stays.
        if (list.Count <= 0)
            return list;

        // Detect if new value is still in ItemsSource / Items
        if (((idx > -1) && (idx < listView.Items.Count) && (listView.Items[idx] == list[0])) ||
             listView.Items.Contains(list[0]))
        {
            return list;
        }

        // Restore old value as new value is invalid.
        return DependencyProperty.UnsetValue;
    }

    // Collection Changed
    private void onLiveItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // updateLiveItems edits this collection during End, and those notifications land here
        // while the session is active and are ignored.
        if (LiveChange.IsActive)
            return;

        // Edits to the collection are rejected with InvalidOperationException when
        // CanSetLiveMultiple is false; the throw comes before Begin, so no session is left open.
        if (!CanSetLiveMultiple)
            throw new InvalidOperationException();

        LiveChange.Begin();
        bool success = false;
        try
        {
            object changedObject = null;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only single-item Add, Remove and Replace, plus Reset, are accepted. Move,
                    // batch changes and any other action throw NotSupportedException inside the
                    // try, so the finally cancels the session.
                    if (e.NewItems.Count != 1)
                        throw new NotSupportedException();
                    changedObject = e.NewItems[0];
                    // Each accepted action jumps to the Reset case, whose inner switch dispatches
                    // on the real e.Action, so End and the success flag are shared by all of them.
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems.Count != 1)
                        throw new NotSupportedException();
                    changedObject = e.OldItems[0];
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Replace:
                    if (e.NewItems.Count == 1 && e.OldItems.Count == 1)
                        goto case NotifyCollectionChangedAction.Reset;
                    else
                        throw new NotSupportedException();

                case NotifyCollectionChangedAction.Reset:
                    switch (e.Action)
                    {
                        // The collection already holds the new element when this runs. If the
                        // element is not in Items it is only deferred, and End's updateLiveItems
                        // removes it from the collection again because it is not in _liveItems.
                        case NotifyCollectionChangedAction.Add:
                            // Items not yet in the Items collection are deferred
                            // until they appear there.
                            LiveChange.SetLive(changedObject, false);
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            LiveChange.UnsetLive(changedObject);
                            break;
                        case NotifyCollectionChangedAction.Reset:
                            // Reset rebuilds from scratch: deferred items are dropped, every
                            // committed live item is queued for unset, and every element now in
                            // the collection is set, which cancels the unset for items present in
                            // both.
                            LiveChange.CleanupDeferLive();
                            foreach (object o in _liveItems)
                            {
                                LiveChange.UnsetLive(o);
                            }
                            foreach (object o in (ObservableCollection<object>)sender)
                            {
                                LiveChange.SetLive(o, false);
                            }
                            break;
                        case NotifyCollectionChangedAction.Replace:
                            // Replace is an unset of the old element followed by a set of the new
                            // one, so the new element is appended at the end of _liveItems rather
                            // than taking the old one's position.
                            LiveChange.UnsetLive(e.OldItems[0]);
                            LiveChange.SetLive(e.NewItems[0], false);
                            break;
                    }
                    LiveChange.End();
                    success = true;
                    return;
                default:
                    throw new NotSupportedException();
            }
        }
        finally
        {
            if (!success)
                LiveChange.Cancel();
        }
    }

    internal bool CanSetLiveMultiple
    {
        get { return cacheValid[(int)cacheBits.CanSetLiveMultiple]; }
        set
        {
            // Only a real change of the flag does anything. Turning it off while more than one
            // item is live runs an empty session whose End keeps the first live item: {A,B,C}
            // becomes {A}, and LiveChanged reports B and C as unset.
            if (cacheValid[(int)cacheBits.CanSetLiveMultiple] != value)
            {
                cacheValid[(int)cacheBits.CanSetLiveMultiple] = value;
                if (_liveItems.Count > 1 && !value)
                {
                    LiveChange.Validate();
                }
            }
        }
    }
    /// <summary>
    /// This method is invoked when the LiveChanged event is raised.
    /// For instance when the user changes the LiveIndex or LiveItem
    /// properties.  Classes that derive from LiveListView should also
    /// call this method when their state changes to something that
    /// is not necessarily in the LiveListView code path.
    /// </summary>
    /// <param name="e">LiveChangedEventArgs describing what changed</param>
    protected virtual void OnLiveChanged(LiveChangedEventArgs e)
    {
        // Raises LiveChanged as a bubbling routed event; an override that does not call base stops
        // the event from being raised.
        RaiseEvent(e);
    }
    /// <summary>
    /// Set only around internal SetValue calls on LiveItem and LiveItems so their coerce callbacks
    /// accept the value as it is; cleared in finally blocks so a throwing write cannot leave
    /// coercion off.
    /// </summary>
    private bool skipCoerceLiveItemCheck
    {
        get { return cacheValid[(int)cacheBits.SkipCoerceLiveItemCheck]; }
        set { cacheValid[(int)cacheBits.SkipCoerceLiveItemCheck] = value; }
    }
    #region internal stuff

    private void updateLiveItems()
    {
        // Brings the public LiveItems list in line with _liveItems by editing it in place rather
        // than replacing it; nothing happens when it is null.
        IList realLiveItems = LiveItems;
        if (realLiveItems == null)
            return;

        InternalLiveItemsStorage newLiveItems = new InternalLiveItemsStorage(realLiveItems.Count);
        // The temporary store copies the hashing mode of _liveItems so lookups behave the same
        // way.
        newLiveItems.UsesItemHashCodes = _liveItems.UsesItemHashCodes;

        for (int i = 0; i < realLiveItems.Count; i++)
        {
            object o = realLiveItems[i];
            // An entry stays only if it is live and not already kept; stale and repeated entries
            // are removed, and i is stepped back so the element that shifted into slot i is
            // examined next.
            if (_liveItems.Contains(o) && !newLiveItems.Contains(o))
            {
                newLiveItems.Add(o);
            }
            else
            {
                realLiveItems.RemoveAt(i);
                i--;
            }
        }

        // Live items not yet in the list are appended at the end. Example: list [A,X,A] with
        // _liveItems {A,C} becomes [A] after the first loop and [A,C] after this one. The edits
        // raise CollectionChanged, which onLiveItemsCollectionChanged ignores while End is
        // running.
        foreach (object o in _liveItems)
        {
            if (!newLiveItems.Contains(o))
            {
                realLiveItems.Add(o);
            }
        }
    }

    // Update the public live properties with their correct new values.
    internal void UpdatePublicLiveProperties()
    {
        // Reference comparison. LiveItems is assigned below only when it is null, and is
        // otherwise reconciled in place.
        if (LiveItem != InternalLiveItem)
        {
            // Runs from End with the session still active, so each property callback below returns
            // early. LiveItem becomes the first live item, or null, with coercion skipped because
            // the value comes from the committed store.
            try
            {
                skipCoerceLiveItemCheck = true;
                SetValue(LiveItemProperty, InternalLiveItem);
            }
            finally
            {
                skipCoerceLiveItemCheck = false;
            }
        }

        // LiveIndex follows the first live item's position in Items, which is -1 when nothing is
        // live or that item is not in Items.
        if (LiveIndex != InternalLiveIndex)
            SetValue(LiveIndexProperty, InternalLiveIndex);

        // A null LiveItems gets a fresh copy of the live items; a non-null one is left in place
        // and reconciled by updateLiveItems.
        if (LiveItems == null)
        {
            try
            {
                skipCoerceLiveItemCheck = true;
                SetValue(LiveItemsProperty, InternalLiveItems);
            }
            finally
            {
                skipCoerceLiveItemCheck = false;
            }
        }

        updateLiveItems();
    }

    /// <summary>
    /// Reports the two delta lists from End with this list as source; End calls it only when at
    /// least one list is non-empty.
    /// </summary>
    public void InvokeLiveChanged(List<object> unsetLiveItems, List<object> setLiveItems)
    {
        // Construct the event args with what we have.
        LiveChangedEventArgs args = new LiveChangedEventArgs(unsetLiveItems, setLiveItems)
        {
            Source = this
        };
        OnLiveChanged(args);
    }

    // Go through the item generator to set the IsLive property of a
    // given item. Needs to be done after the item is likely in the
    // panel layout so the item generator actually has it.
    private void itemSetIsLive(object item, bool value)
    {
        // A null item has no container and nothing to mark.
        if (item == null)
            return;

        // Need this or the generated containers don't reuse DataTemplates properly
        UpdateLayout();

        // When a container exists the flag goes on the container, and the comparison avoids a
        // SetValue when the value already matches. Without a container, an item that is itself a
        // DependencyObject carries the flag, and any other item is left unmarked.
        DependencyObject uie = ItemContainerGenerator.ContainerFromItem(item);
        if (uie != null)
        {
            if (GetIsLive(uie) != value)
                uie.SetValue(IsLiveProperty, value);
        }
        // 若找不到項目容器，則在項目本身（若為 DependencyObject）上設定 IsLive。
        else
        {
            DependencyObject d = item as DependencyObject;
            if (d == null)
                return;
            if (GetIsLive(d) != value)
                d.SetValue(IsLiveProperty, value);
        }
    }

    /// <summary>
    /// Handles the SetLive routed event.
    /// </summary>
    private static void onSetLive(object sender, RoutedEventArgs e)
    {
        ((LiveListView)sender).NotifyIsLiveChanged(e.OriginalSource as FrameworkElement,
                                                  true, e);
    }

    /// <summary>
    /// Handles the UnsetLive routed event.
    /// </summary>
    private static void onUnsetLive(object sender, RoutedEventArgs e)
    {
        ((LiveListView)sender).NotifyIsLiveChanged(e.OriginalSource as FrameworkElement,
                                                  false, e);
    }
    /// <summary>
    /// While a LiveChanger session runs, SetLive and UnsetLive events arriving from inside the list
    /// are marked handled so they stop bubbling past it; outside a session they pass through
    /// untouched.
    /// </summary>
    internal void NotifyIsLiveChanged(FrameworkElement container, bool live, RoutedEventArgs e)
    {
        // Mark the event handled while a live change is in progress.
        if (LiveChange.IsActive)
        {
            e.Handled = true;
            return;
        }
    }

    internal LiveChanger LiveChange
    {
        get
        {
            // Created on first use and kept for the life of the list, so IsActive is one flag
            // shared by all callbacks of this instance.
            return liveChangeInstance ??= new LiveChanger(this);
        }
    }

    internal object InternalLiveItem
    {
        get
        {
            // Null when nothing is live; otherwise the oldest remaining live item, since
            // _liveItems keeps insertion order.
            if (_liveItems.Count == 0)
                return null;
            return _liveItems[0];
        }
    }

    internal object InternalLiveItems
    {
        get
        {
            // Returns a new List<object> snapshot, so later changes to _liveItems do not show in
            // the returned list.
            IList foo = new List<object>();
            foreach (object o in _liveItems)
            {
                foo.Add(o);
            }
            return foo;
        }
    }

    internal int InternalLiveIndex
    {
        get
        {
            if (_liveItems.Count == 0)
                return -1;
            // IndexOf yields -1 when the first live item is no longer in Items.
            return Items.IndexOf(_liveItems[0]);
        }
    }
    #endregion
    /// <summary>
    /// Batches changes to the live set. A session runs Begin, then any number of SetLive and
    /// UnsetLive calls, then End to commit or Cancel to drop them. toSetLive and toUnsetLive last
    /// for one session, while toDeferLive carries items not yet in Items across sessions until End
    /// finds them there, UnsetLive removes them or CleanupDeferLive clears them.
    /// </summary>
    internal class LiveChanger
    {
        internal LiveChanger(LiveListView s)
        {
            _owner = s;
            _active = false;
            // We don't know how many things will going to be set here,
            // but we're going to hope that it's probably too small to
            // be helped by a hashtable (this is why we can't use
            // InternalLiveItemsStorage(0)).
            toSetLive = new InternalLiveItemsStorage(1);
            toUnsetLive = new InternalLiveItemsStorage(1);
            toDeferLive = new InternalLiveItemsStorage(1);
        }

        /// <summary>
        /// True from Begin until Cleanup; the owner's callbacks read it to ignore changes the
        /// session itself causes.
        /// </summary>
        internal bool IsActive
        {
            get { return _active; }
        }

        // Starting up.  Use this if you are about to have several calls to SetLive
        // / UnsetLive, at the end of which you will call End.
        internal void Begin()
        {
            // Begin does not touch toDeferLive, so deferred items survive into the new session.
            _active = true;
            toSetLive.Clear();
            toUnsetLive.Clear();
        }

        // Call this to finish a session or to be atomic.
        internal void End()
        {
            // We sort each of these out at the end of a session of sets and
            // unsets since we know that our list is up to date then.

            List<object> tmpUnsetLive = new List<object>();
            List<object> tmpSetLive = new List<object>();

            // Pruning for single-live mode must be queued before the delta is applied, and the
            // public properties are written while IsActive is still true so their callbacks ignore
            // the writes. Cleanup runs in finally, so a throw cannot leave the session open.
            try
            {
                applyCanSetLiveMultiple();
                CreateDeltaLiveChange(tmpUnsetLive, tmpSetLive);
                _owner.UpdatePublicLiveProperties();
            }
            finally
            {
                Cleanup();
            }

            // The event is raised after Cleanup, so handlers see IsActive false and may start a
            // new change; when the commit threw, no event is raised.
            if (tmpUnsetLive.Count > 0 || tmpSetLive.Count > 0)
                _owner.InvokeLiveChanged(tmpUnsetLive, tmpSetLive);
        }


        // This is a helper method. It ensures that if the
        // LiveListView.CanSetLiveMultiple property is false,
        // only one item is going to be live.
        // This is done by:
        // (1) If we are going to have a single live item, that
        // is specified by toSetLive, ensure that all other live
        // items are added to toUnsetLive.
        // or
        // (2) Otherwise keep the first live item and make sure
        // that all other live items are represented in toUnsetLive.
        private void applyCanSetLiveMultiple()
        {
            if (_owner.CanSetLiveMultiple)
                return;

            // One pending set in single mode means every current live item gets unset: live {A}
            // with toSetLive {B} gives toUnsetLive {A}, which replaces any earlier unset queue.
            if (toSetLive.Count == 1)
            {
                toUnsetLive = new InternalLiveItemsStorage(_owner._liveItems);
                return;
            }

            // if (we are setting only a live item or we want none),
            if (_owner._liveItems.Count <= 1 ||
                _owner._liveItems.Count == toUnsetLive.Count + 1)
            {
                return;
            }

            // Otherwise the first live item is kept and every other one is queued for unset,
            // replacing the caller's queue: live {A,B,C} with toUnsetLive {A} becomes toUnsetLive
            // {B,C}, so A stays live.
            object liveItem = _owner._liveItems[0];
            toUnsetLive.Clear();

            foreach (object o in _owner._liveItems)
            {
                if (o != liveItem)
                    toUnsetLive.Add(o);
            }
        }


        // Compute the change to the live items and apply it to the owner's list.

        private void CreateDeltaLiveChange(List<object> unsetLiveItems, List<object> setLiveItems)
        {
            // Deferred items that are now in Items are promoted to pending sets; i is stepped back
            // because Remove shifts the next item into slot i.
            for (int i = 0; i < toDeferLive.Count; i++)
            {
                object deferItem = toDeferLive[i];
                if (_owner.Items.Contains(deferItem))
                {
                    toSetLive.Add(deferItem);
                    toDeferLive.Remove(deferItem);
                    i--;
                }
            }

            // With nothing pending, _liveItems stays as it is and both output lists stay empty, so
            // End raises no event.
            if (toUnsetLive.Count <= 0 && toSetLive.Count <= 0)
            {
                // No change, so we're done early.
                return;
            }

            // In hashing mode _liveItems is rebuilt instead of being edited item by item: a copy
            // is taken, the store is cleared and each old item not queued for unset is added back
            // in its old order. Only items that were really live are reported as unset.
            if (_owner._liveItems.UsesItemHashCodes)
            {
                InternalLiveItemsStorage oldLiveItems = new InternalLiveItemsStorage(_owner._liveItems);
                _owner._liveItems.Clear();
                foreach (object o in toUnsetLive)
                {
                    _owner.itemSetIsLive(o, false);
                    if (oldLiveItems.Contains(o))
                        unsetLiveItems.Add(o);
                }
                foreach (object o in oldLiveItems)
                {
                    if (!toUnsetLive.Contains(o))
                        _owner._liveItems.Add(o);
                }
            }
            else
            {
                // Without hashing, each queued item is removed directly and reported only if it
                // was live.
                foreach (object o in toUnsetLive)
                {
                    _owner.itemSetIsLive(o, false);
                    if (_owner._liveItems.Contains(o))
                    {
                        _owner._liveItems.Remove(o);
                        unsetLiveItems.Add(o);
                    }
                }
            }

            // Every pending item gets IsLive true, but only items not already live are appended
            // and reported. Example: live {A,B}, unset {A}, set {C} gives _liveItems {B,C}, unset
            // [A] and set [C], and LiveItem becomes B.
            foreach (object o in toSetLive)
            {
                _owner.itemSetIsLive(o, true);
                if (!_owner._liveItems.Contains(o))
                {
                    _owner._liveItems.Add(o);
                    setLiveItems.Add(o);
                }
            }
        }

        // Tell the Changer to make this object live. Items that are not yet
        // in the Items collection are deferred unless assumeInItemsCollection is set.

        internal bool SetLive(object o, bool assumeInItemsCollection)
        {
            // Returns false when the item is deferred, already live or already queued; true when a
            // pending unset is undone or the item is queued. An item outside Items goes to the
            // deferred list unless the caller vouches for it with assumeInItemsCollection.
            if (!assumeInItemsCollection && !_owner.Items.Contains(o))
            {
                // defer until the item appears in Items
                if (!toDeferLive.Contains(o))
                    toDeferLive.Add(o);
                return false;
            }

            // A pending unset of this item is undone.
            if (toUnsetLive.Remove(o))
                return true;

            if (_owner._liveItems.Contains(o)) // already live  ...
                return false;

            if (toSetLive.Contains(o))
                return false;

            // Only one item may be pending when multiple
            // live items are not permitted...
            if (!_owner.CanSetLiveMultiple && toSetLive.Count > 0)
            {
                // In single mode a new request replaces the earlier pending one: SetLive(A) then
                // SetLive(B) leaves toSetLive {B}, and A is marked not live.
                foreach (object item in toSetLive)
                {
                    _owner.itemSetIsLive(item, false);
                }
                toSetLive.Clear();
            }

            toSetLive.Add(o);
            return true;
        }

        // Tell the Changer not to make this item live.

        internal bool UnsetLive(object o)
        {
            // Any deferral is dropped first, so unsetting an item that never reached Items simply
            // forgets it. Undoing a pending set returns true; an item that is not live or is
            // already queued for unset returns false.
            toDeferLive.Remove(o);
            if (toSetLive.Remove(o))
                return true;

            if (!_owner._liveItems.Contains(o)) // not live already
                return false;

            if (toUnsetLive.Contains(o))
                return false;

            toUnsetLive.Add(o);
            return true;
        }

        internal void Validate()
        {
            // An empty session, used to apply the single-live rule and resync the public
            // properties after CanSetLiveMultiple is turned off.
            Begin();
            End();
        }
        internal void Cancel()
        {
            // Drops the pending sets and unsets and ends the session without touching _liveItems
            // or the deferred list and without raising LiveChanged.
            Cleanup();
        }
        internal void CleanupDeferLive()
        {
            // Called where a new full live state replaces the old one, so earlier deferrals cannot
            // become live later.
            if (toDeferLive.Count > 0)
            {
                toDeferLive.Clear();
            }
        }

        internal void Cleanup()
        {
            // Clears IsActive and the per-session queues; toDeferLive is kept.
            _active = false;
            if (toSetLive.Count > 0)
            {
                toSetLive.Clear();
            }
            if (toUnsetLive.Count > 0)
            {
                toUnsetLive.Clear();
            }
        }

        // supports what setting LiveItem or any related things do
        internal void SetLiveJustThisItem(object item, bool assumeInItemsCollection)
        {
            // Makes item the only live item, or clears the live set when item is null or
            // UnsetValue, after dropping earlier deferrals. The loop runs backwards over the
            // committed store, and UnsetLive only queues, so the store does not change during the
            // loop. Example: live {A,B} with item B queues A for unset, finds B already live and
            // sets nothing, leaving {B}. End sits in finally, so the session is closed even if a
            // step throws.
            Begin();
            CleanupDeferLive();
            try
            {
                bool alreadyLive = false;
                // Unset every live item except the requested one.

                for (int i = _owner._liveItems.Count - 1; i >= 0; i--)
                {
                    if (item != _owner._liveItems[i])
                        UnsetLive(_owner._liveItems[i]);
                    else
                        alreadyLive = true;
                }

                // set new value live, if it's not there and not unset
                if (!alreadyLive && item != null && item != DependencyProperty.UnsetValue)
                    SetLive(item, assumeInItemsCollection);
            }
            finally
            {
                End();
            }
        }

        private LiveListView _owner;
        /// <summary>
        /// Items queued to become live in the current session.
        /// </summary>
        private InternalLiveItemsStorage toSetLive;
        /// <summary>
        /// Committed live items queued to stop being live in the current session.
        /// </summary>
        private InternalLiveItemsStorage toUnsetLive;
        /// <summary>
        /// Items asked to become live before they appeared in Items; kept across sessions.
        /// </summary>
        private InternalLiveItemsStorage toDeferLive;

        private bool _active;
    }

    /// <summary>
    /// Ordered collection of unique items: the ArrayList keeps insertion order for indexing and
    /// enumeration, and the optional dictionary, keyed by item with null values, gives hashed
    /// membership tests. When the dictionary exists, both must hold the same items.
    /// </summary>
    internal class InternalLiveItemsStorage : System.Collections.IEnumerable
    {
        private ArrayList _list;
        private Dictionary<object, object> set;

        /// <summary>
        /// This constructor always creates the dictionary, so such a store hashes from the start
        /// whatever the capacity.
        /// </summary>
        internal InternalLiveItemsStorage(int capacity)
        {
            _list = new ArrayList(capacity);
            set = new Dictionary<object, object>(capacity);
        }

        internal InternalLiveItemsStorage(InternalLiveItemsStorage collection)
        {
            // We're already assuming that it's self-consistent, so now that
            // the assumption that the items are unique is explicit, let's just
            // trust the object we're cloning (which in our implementation is
            // all that this is used for.)
            _list = new ArrayList(collection._list);
            // The copy keeps the source's mode: the dictionary is copied only when the source has
            // one; otherwise set stays null and lookups scan the list.
            if (collection.UsesItemHashCodes)
            {
                set = new Dictionary<object, object>(collection.set);
            }
        }

        public void Add(object t)
        {
            // Adding to the dictionary first means a duplicate throws ArgumentException before the
            // list changes, so the two stay in step; without a dictionary, duplicates are not
            // rejected.
            if (set != null)
            {
                set.Add(t, null);
            }
            _list.Add(t);
        }
        public bool Remove(object t)
        {
            if (set != null)
            {
                // In hashing mode the list entry is removed only when the dictionary held the
                // item; both lookups rely on the item's Equals.
                if (set.Remove(t))
                {
                    _list.Remove(t);
                    return true;
                }
            }
            else
            {
                int idx = _list.IndexOf(t);
                if (idx >= 0)
                {
                    _list.RemoveAt(idx);
                    return true;
                }
            }
            return false;
        }
        public bool Contains(object t)
        {
            if (set == null)
                return _list.Contains(t);
            else
                return set.ContainsKey(t);
        }
        /// <summary>
        /// Index 0 is the earliest-added item still present.
        /// </summary>
        public object this[int index] { get => _list[index]; }
        public void Clear()
        {
            _list.Clear();
            if (set != null)
                set.Clear();
        }
        public int Count { get => _list.Count; }
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Enumerates the list in insertion order; adding or removing while a foreach is
            // running makes the ArrayList enumerator throw InvalidOperationException.
            return _list.GetEnumerator();
        }
        public bool UsesItemHashCodes
        {
            get { return set != null; }
            set
            {
                // Turning hashing on builds the dictionary from the list, which throws if the list
                // holds duplicates; turning it off drops the dictionary; asking for the mode
                // already in effect changes nothing.
                if (value && set == null)
                {
                    set = new Dictionary<object, object>(_list.Count);
                    foreach (object o in _list)
                    {
                        set.Add(o, null);
                    }
                }
                else if (!value)
                {
                    set = null;
                }
            }
        }
    }
}
