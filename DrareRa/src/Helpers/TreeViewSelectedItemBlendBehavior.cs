using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace DrareRa.Helpers
{
    /// <summary>
    /// Attaches to a TreeView and exposes its selected item as a two-way bindable property, so a
    /// view model can both read and set the selection.
    /// </summary>
    public class TreeViewSelectedItemBlendBehavior : Behavior<TreeView>
    {
        #region selectedItem
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Binds two-way by default, so a plain binding both reports tree selection changes and
        /// pushes view model changes back into the tree.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeViewSelectedItemBlendBehavior),
            new FrameworkPropertyMetadata(null, OnSelectedItemChanged)
            { BindsTwoWayByDefault = true });

        /// <summary>
        /// Static, so every instance shares one tree view: with two behaviors attached, it holds the
        /// tree attached last. The change callback searches the sender's own tree instead.
        /// </summary>
        private static TreeView _treeView;

        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();

            // Hookup the handler to the tree view selectedItemChange
            AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
            // Records the most recently attached tree view.
            _treeView = AssociatedObject;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject is not null)
            {
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
            }
        }

        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Writing the property fires OnSelectedItemChanged, which searches for the item the
            // tree has just selected and selects it again; the property system skips the callback
            // when the value is unchanged.
            SelectedItem = e.NewValue;
        }

        /// <summary>
        /// Runs for changes from either side; a null or unknown item finds no container, so the
        /// tree selection is left as it is.
        /// </summary>
        static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            object newItem = e.NewValue;
            var treeViewItem = GetTreeViewItem((sender as TreeViewSelectedItemBlendBehavior)?.AssociatedObject, newItem);
            if (treeViewItem is not null)
            {
                treeViewItem.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
        }

        /// <summary>
        /// Depth-first search for the TreeViewItem whose DataContext is the item, matched by
        /// reference equality. It expands nodes on the way down so their child containers are
        /// generated.
        /// </summary>
        private static TreeViewItem GetTreeViewItem(ItemsControl container, object item)
        {
            // Expand the current container
            if (container is not null)
            {
                // The root TreeView can itself match, and the cast then gives null because it is
                // not a TreeViewItem.
                if (container.DataContext == item)
                {
                    return container as TreeViewItem;
                }

                // Remembers the original expanded state so a branch opened only for the search can
                // be collapsed again afterwards.
                bool isExpanded = true;
                if (container is TreeViewItem treeViewContainer && !treeViewContainer.IsExpanded)
                {
                    isExpanded = false;
                    container.SetValue(TreeViewItem.IsExpandedProperty, true);
                }

                // Try to generate the ItemsPresenter and the ItemsPanel.
                // by calling ApplyTemplate.  Note that in the
                // virtualizing case even if the item is marked
                // expanded we still need to do this step in order to
                // regenerate the visuals because they may have been virtualized away.

                container.ApplyTemplate();
                ItemsPresenter itemsPresenter = (ItemsPresenter?)container.Template.FindName("ItemsHost", container);
                if (itemsPresenter is not null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    // The Tree template has not named the ItemsPresenter,
                    // so walk the descendents and find the child.
                    itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    if (itemsPresenter is null)
                    {
                        container.UpdateLayout();
                        itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    }
                }

                if (itemsPresenter is null)
                {
                    return null;
                }

                // Assumes the presenter's first visual child is a Panel; any other item host fails
                // this cast.
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);

                UIElementCollection children = itemsHostPanel.Children;

                // Only this panel type gives index-based BringIntoView, which forces a container
                // to be made for an item that is off screen.
                var virtualizingPanel = itemsHostPanel as MyVirtualizingStackPanel;

                for (int i = 0, count = container.Items.Count; i < count; i++)
                {
                    TreeViewItem subContainer;
                    if (virtualizingPanel is not null)
                    {
                        // Bring the item into view so
                        // that the container will be generated.
                        virtualizingPanel.BringIntoView(i);

                        subContainer =
                            (TreeViewItem)container.ItemContainerGenerator.
                            ContainerFromIndex(i);
                    }
                    else
                    {
                        subContainer =
                            (TreeViewItem)container.ItemContainerGenerator.
                            ContainerFromIndex(i);

                        // Bring the item into view to maintain the
                        // same behavior as with a virtualizing panel.
                        subContainer?.BringIntoView();
                    }

                    if (subContainer is not null)
                    {
                        // Search the next level for the object.
                        TreeViewItem resultContainer = GetTreeViewItem(
                            subContainer, item);
                        if (resultContainer is not null)
                        {
                            return resultContainer;
                        }
                    }
                }

                // Reached only when the item was not found beneath this node, so it goes back to
                // its original expanded state; the path to a match stays expanded.
                if (container is TreeViewItem)
                {
                    container.SetValue(TreeViewItem.IsExpandedProperty,
                        isExpanded);
                }
            }

            return null;
        }

        /// <summary>
        /// Search for an element of a certain type in the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of element to find.</typeparam>
        /// <param name="visual">The parent element.</param>
        private static T? FindVisualChild<T>(Visual visual) where T : Visual
        {
            // Depth-first, so the first match in child order is returned, not the shallowest one.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual? child = (Visual?)VisualTreeHelper.GetChild(visual, i);

                if (child is not null)
                {
                    T? correctlyTyped = child as T;
                    if (correctlyTyped is not null)
                    {
                        return correctlyTyped;
                    }

                    T? descendent = FindVisualChild<T>(child);
                    if (descendent is not null)
                    {
                        return descendent;
                    }
                }
            }
            return null;
        }
    }
}
