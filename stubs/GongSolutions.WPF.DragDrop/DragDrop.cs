// Stand-in for gong-wpf-dragdrop: the drop-handler interfaces and the drop adorner base, with
// only the members DrareRa calls. It attaches no drag and drop behaviour to any control.
using System.Collections;
using System.Windows;
using System.Windows.Documents;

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

    public class DropInfo : IDropInfo
    {
        public object Data { get; set; }
        public IDragInfo DragInfo { get; set; }
        public int InsertIndex { get; set; }
        public IEnumerable TargetCollection { get; set; }
        public DragDropEffects Effects { get; set; }
        public Type DropTargetAdorner { get; set; }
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

    public static class DropTargetAdorners
    {
        public static Type Insert => typeof(DropTargetAdorner);
        public static Type Highlight => typeof(DropTargetAdorner);
    }

    public static class DragDropExtensions
    {
        /// <summary>True when the point lies inside a box of the given size at the origin.</summary>
        public static bool Within(this Point point, Size size) => point.X >= 0 && point.Y >= 0 && point.X <= size.Width && point.Y <= size.Height;
    }
}
