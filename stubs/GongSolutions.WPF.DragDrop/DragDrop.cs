// Stand-in for gong-wpf-dragdrop: the drop-handler interfaces, the drop adorner base and the
// DragDrop attached properties (IsDragSource, IsDropTarget, DropHandler), with only the members
// DrareRa calls. Dragging runs on WPF's own DragDrop events: an item of a drag source ItemsControl
// is carried in the data object, and a drop target hands a DropInfo to its IDropTarget.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);
        void Drop(IDropInfo dropInfo);
    }

    public interface IDragInfo
    {
        IEnumerable SourceCollection { get; }
        int SourceIndex { get; }
        UIElement VisualSource { get; }
    }

    public interface IDropInfo
    {
        object Data { get; }
        IDragInfo DragInfo { get; }
        int InsertIndex { get; }
        IEnumerable TargetCollection { get; }
        DragDropEffects Effects { get; set; }
        Type DropTargetAdorner { get; set; }
    }

    public class DragInfo : IDragInfo
    {
        public object Data { get; set; }
        public IEnumerable SourceCollection { get; set; }
        public int SourceIndex { get; set; }
        public UIElement VisualSource { get; set; }
    }

    public class DropInfo : IDropInfo
    {
        public object Data { get; set; }
        public IDragInfo DragInfo { get; set; }
        public int InsertIndex { get; set; }
        public IEnumerable TargetCollection { get; set; }
        public DragDropEffects Effects { get; set; }
        public Type DropTargetAdorner { get; set; }

        /// <summary>Bounds of the item under the cursor in the target, and which side of it the drop goes.</summary>
        public Rect TargetItemBounds { get; set; } = Rect.Empty;
        public bool InsertAfterTargetItem { get; set; }
    }

    public abstract class DropTargetAdorner : Adorner
    {
        private readonly AdornerLayer adornerLayer;

        protected DropTargetAdorner(UIElement adornedElement, DropInfo dropInfo) : base(adornedElement)
        {
            DropInfo = dropInfo;
            adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
            adornerLayer?.Add(this);
            IsHitTestVisible = false;
        }

        public DropInfo DropInfo { get; set; }

        public void Detatch() => adornerLayer?.Remove(this);
    }

    /// <summary>Draws a line where the dragged item will be inserted.</summary>
    public class DropTargetInsertionAdorner : DropTargetAdorner
    {
        public DropTargetInsertionAdorner(UIElement adornedElement, DropInfo dropInfo) : base(adornedElement, dropInfo)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect bounds = DropInfo?.TargetItemBounds ?? Rect.Empty;
            if (bounds.IsEmpty)
                return;
            double y = DropInfo.InsertAfterTargetItem ? bounds.Bottom : bounds.Top;
            drawingContext.DrawLine(new Pen(SystemColors.HighlightBrush, 2), new Point(bounds.Left, y), new Point(bounds.Right, y));
        }
    }

    public static class DropTargetAdorners
    {
        public static Type Insert => typeof(DropTargetInsertionAdorner);
        /// <summary>
        /// Points at the abstract base, so the drag-over code never creates it and a Highlight
        /// request draws nothing; the gong library maps Highlight to a concrete adorner that
        /// outlines the target item.
        /// </summary>
        public static Type Highlight => typeof(DropTargetAdorner);
    }

    public static class DragDropExtensions
    {
        /// <summary>True when the point lies inside a box of the given size at the origin.</summary>
        public static bool Within(this Point point, Size size) => point.X >= 0 && point.Y >= 0 && point.X <= size.Width && point.Y <= size.Height;
    }

    public static class DragDrop
    {
        private const string DataFormat = "GongSolutions.Wpf.DragDrop";

        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop), new UIPropertyMetadata(false, isDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop), new UIPropertyMetadata(false, isDropTargetChanged));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        private static readonly DependencyProperty adornerProperty =
            DependencyProperty.RegisterAttached("Adorner", typeof(DropTargetAdorner), typeof(DragDrop));

        public static bool GetIsDragSource(UIElement target) => (bool)target.GetValue(IsDragSourceProperty);
        public static void SetIsDragSource(UIElement target, bool value) => target.SetValue(IsDragSourceProperty, value);
        public static bool GetIsDropTarget(UIElement target) => (bool)target.GetValue(IsDropTargetProperty);
        public static void SetIsDropTarget(UIElement target, bool value) => target.SetValue(IsDropTargetProperty, value);
        public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);
        public static void SetDropHandler(UIElement target, IDropTarget value) => target.SetValue(DropHandlerProperty, value);

        private static DragInfo pendingDrag;
        private static Point dragStart;

        private static void isDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element)
                return;
            element.PreviewMouseLeftButtonDown -= dragSource_PreviewMouseLeftButtonDown;
            element.PreviewMouseMove -= dragSource_PreviewMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += dragSource_PreviewMouseLeftButtonDown;
                element.PreviewMouseMove += dragSource_PreviewMouseMove;
            }
        }

        private static void isDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element)
                return;
            element.PreviewDragEnter -= dropTarget_PreviewDragOver;
            element.PreviewDragOver -= dropTarget_PreviewDragOver;
            element.PreviewDragLeave -= dropTarget_PreviewDragLeave;
            element.PreviewDrop -= dropTarget_PreviewDrop;
            element.AllowDrop = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                element.PreviewDragEnter += dropTarget_PreviewDragOver;
                element.PreviewDragOver += dropTarget_PreviewDragOver;
                element.PreviewDragLeave += dropTarget_PreviewDragLeave;
                element.PreviewDrop += dropTarget_PreviewDrop;
            }
        }

        /// <summary>Remembers the item pressed on; the drag starts once the mouse has moved far enough.</summary>
        private static void dragSource_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            pendingDrag = null;
            var element = (UIElement)sender;
            var container = itemContainer(element as ItemsControl, e.OriginalSource as DependencyObject);
            if (container == null)
                return;
            var itemsControl = (ItemsControl)element;
            pendingDrag = new DragInfo
            {
                Data = itemsControl.ItemContainerGenerator.ItemFromContainer(container),
                SourceCollection = itemsControl.ItemsSource ?? itemsControl.Items,
                SourceIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(container),
                VisualSource = element,
            };
            dragStart = e.GetPosition(element);
        }

        private static void dragSource_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            if (pendingDrag == null || pendingDrag.VisualSource != element || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector moved = e.GetPosition(element) - dragStart;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            var dragInfo = pendingDrag;
            pendingDrag = null;
            // Always offers Copy and Move because no drag handler is consulted; the gong library
            // lets a drag handler decide which effects a drag allows.
            System.Windows.DragDrop.DoDragDrop(element, new DataObject(DataFormat, dragInfo), DragDropEffects.Copy | DragDropEffects.Move);
        }

        private static void dropTarget_PreviewDragOver(object sender, DragEventArgs e)
        {
            var element = (UIElement)sender;
            var handler = GetDropHandler(element);
            // Without a DropHandler the target leaves the event unhandled and the drop is refused;
            // the gong library falls back to a default drop handler that moves or copies items
            // between the collections.
            if (handler == null)
                return;
            var dropInfo = createDropInfo(element, e);
            handler.DragOver(dropInfo);
            e.Effects = dropInfo.Effects;
            e.Handled = true;

            var adorner = (DropTargetAdorner)element.GetValue(adornerProperty);
            Type adornerType = dropInfo.Effects == DragDropEffects.None ? null : dropInfo.DropTargetAdorner;
            if (adorner != null && adorner.GetType() == adornerType)
            {
                adorner.DropInfo = dropInfo;
                adorner.InvalidateVisual();
                return;
            }
            removeAdorner(element);
            if (adornerType != null && !adornerType.IsAbstract && typeof(DropTargetAdorner).IsAssignableFrom(adornerType))
                element.SetValue(adornerProperty, Activator.CreateInstance(adornerType, element, dropInfo));
        }

        /// <summary>DragLeave also fires on moving onto a child, so only a real leave removes the adorner.</summary>
        private static void dropTarget_PreviewDragLeave(object sender, DragEventArgs e)
        {
            var element = (UIElement)sender;
            if (!e.GetPosition(element).Within(element.RenderSize))
                removeAdorner(element);
        }

        private static void dropTarget_PreviewDrop(object sender, DragEventArgs e)
        {
            var element = (UIElement)sender;
            removeAdorner(element);
            var handler = GetDropHandler(element);
            if (handler == null)
                return;
            var dropInfo = createDropInfo(element, e);
            handler.DragOver(dropInfo);
            if (dropInfo.Effects != DragDropEffects.None)
                handler.Drop(dropInfo);
            e.Effects = dropInfo.Effects;
            e.Handled = true;
        }

        private static void removeAdorner(UIElement element)
        {
            (element.GetValue(adornerProperty) as DropTargetAdorner)?.Detatch();
            element.ClearValue(adornerProperty);
        }

        /// <summary>
        /// A drag from a drag source carries its item and DragInfo; anything else (files, text from
        /// other programs) arrives as the data object itself, with no DragInfo.
        /// </summary>
        private static DropInfo createDropInfo(UIElement target, DragEventArgs e)
        {
            var dragInfo = e.Data.GetDataPresent(DataFormat) ? e.Data.GetData(DataFormat) as DragInfo : null;
            var dropInfo = new DropInfo
            {
                Data = dragInfo != null ? dragInfo.Data : e.Data,
                DragInfo = dragInfo,
                Effects = DragDropEffects.None,
            };

            if (target is ItemsControl itemsControl)
            {
                dropInfo.TargetCollection = itemsControl.ItemsSource ?? itemsControl.Items;
                dropInfo.InsertIndex = itemsControl.Items.Count;
                var container = itemContainer(itemsControl, e.OriginalSource as DependencyObject);
                if (container != null)
                {
                    int index = itemsControl.ItemContainerGenerator.IndexFromContainer(container);
                    Point position = e.GetPosition(container);
                    // Before or after is decided by the vertical half alone. For example, a point
                    // 30 down a 40-high item gives index + 1, and one 10 down gives index. The
                    // gong library also checks the panel's orientation and uses the horizontal
                    // half for horizontal lists.
                    dropInfo.InsertAfterTargetItem = position.Y > container.ActualHeight / 2;
                    dropInfo.InsertIndex = dropInfo.InsertAfterTargetItem ? index + 1 : index;
                    dropInfo.TargetItemBounds = container.TransformToVisual(target).TransformBounds(new Rect(container.RenderSize));
                }
            }
            return dropInfo;
        }

        private static FrameworkElement itemContainer(ItemsControl itemsControl, DependencyObject source)
        {
            // Text runs and other content elements are walked up to the visual that holds them.
            while (source != null && source is not Visual)
                source = LogicalTreeHelper.GetParent(source);
            if (itemsControl == null || source == null)
                return null;
            return ItemsControl.ContainerFromElement(itemsControl, source) as FrameworkElement;
        }
    }
}
