/*
 * A list view item that carries an IsLive flag and turns each change of it into a SetLive or
 * UnsetLive routed event, raised with the item itself as source. The property and both events come
 * from LiveListView through AddOwner, so handlers and bindings use the same identifiers on either
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace DrareRa.Controls { 
    public class LiveListViewItem : ListViewItem
    {
		/// <summary>
		/// Defaults to false, binds two-way by default so a bound source receives changes, and is
		/// marked for journaling.
		/// </summary>
		public static readonly DependencyProperty IsLiveProperty = LiveListView.IsLiveProperty.AddOwner(
			typeof(LiveListViewItem), new FrameworkPropertyMetadata(new bool(), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,onIsLiveChanged));
		public static readonly RoutedEvent SetLiveEvent = LiveListView.SetLiveEvent.AddOwner(typeof(LiveListViewItem));
		public static readonly RoutedEvent UnsetLiveEvent = LiveListView.UnsetLiveEvent.AddOwner(typeof(LiveListViewItem));
		static LiveListViewItem()
        {// Override FE's default DefaultStyleKey value.

            DefaultStyleKeyProperty.OverrideMetadata(typeof(LiveListViewItem), new FrameworkPropertyMetadata(typeof(LiveListViewItem)));
			// Arrow-key navigation treats the item and its children as one stop, while Tab moves
			// through them in local order.
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(LiveListViewItem),new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));
			KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(LiveListViewItem), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
		}
		public bool IsLive
		{
			get { return (bool)GetValue(IsLiveProperty); }
			set { SetValue(IsLiveProperty, value); }
		}

		/// <summary>
		/// A true new value raises SetLive and false raises UnsetLive; the property system calls
		/// this only when the value actually changes.
		/// </summary>
		private static void onIsLiveChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
		{
			LiveListViewItem item = d as LiveListViewItem;
			if ((bool)e.NewValue)
				item.OnSetLive(new RoutedEventArgs(SetLiveEvent, item));
			else
				item.OnUnsetLive(new RoutedEventArgs(UnsetLiveEvent, item));

		}
		public event RoutedEventHandler SetLive
		{
			add { AddHandler(SetLiveEvent, value); }
			remove { RemoveHandler(SetLiveEvent, value); }
		}
		public event RoutedEventHandler UnsetLive
		{
			add { AddHandler(UnsetLiveEvent, value); }
			remove { RemoveHandler(UnsetLiveEvent, value); }
		}
		/// <summary>
		/// Overrides can react around the event, but the event is raised only through this base
		/// implementation.
		/// </summary>
		protected virtual void OnSetLive(RoutedEventArgs e)
		{
			handleIsLiveChanged(e);
		}
		protected virtual void OnUnsetLive(RoutedEventArgs e)
		{
			handleIsLiveChanged(e);
		}
		private void handleIsLiveChanged(RoutedEventArgs e)
		{
			RaiseEvent(e);
		}
	}
}
