/*
 * Shows a UIElementDropAdorner over the element while something is dragged across it, and detaches
 * it on drop or when the drag leaves the element's bounds. The adorner field holds the one live
 * overlay. Every handler detaches the old instance before replacing or clearing it, and marks its
 * event handled.
 */
using GongSolutions.Wpf.DragDrop;
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace DrareRa.Helpers
{
    public class UIElementDropBehavior : Behavior<UIElement>
    {
        DropTargetAdorner adorner;

        protected override void OnAttached()
        {
            base.OnAttached();
            // Without AllowDrop the element raises none of the drag events wired below.
            AssociatedObject.AllowDrop = true;
            AssociatedObject.DragEnter += AssociatedObject_DragEnter;
            AssociatedObject.DragOver += AssociatedObject_DragOver;
            AssociatedObject.DragLeave += AssociatedObject_DragLeave;
            AssociatedObject.Drop += AssociatedObject_Drop;
        }

        private void AssociatedObject_Drop(object sender, DragEventArgs e)
        {
            if (adorner is not null)
            {
                adorner.Detatch();
                adorner = null;
            }
            e.Handled = true;
        }

        private void AssociatedObject_DragLeave(object sender, DragEventArgs e)
        {
            if (adorner is not null)
            {
                IInputElement inputElement = sender as IInputElement;
                if (inputElement is not null)
                {
                    // DragLeave also fires when the pointer moves onto a child element, so the
                    // overlay is removed only when this position, relative to the element, falls
                    // outside its RenderSize.
                    Point point = e.GetPosition(inputElement);
                    UIElement uiElement = sender as UIElement;
                    if (uiElement is not null
                        && !point.Within(uiElement.RenderSize))
                    {
                        adorner.Detatch();
                        adorner = null;
                    }
                }
            }
            e.Handled = true;
        }

        private void AssociatedObject_DragOver(object sender, DragEventArgs e)
        {
            UIElement uiElement = sender as UIElement;
            if (uiElement is not null)
            {
                // Recreated on every DragOver, detaching the previous one first so overlays never
                // pile up.
                if (adorner is not null)
                {
                    adorner.Detatch();
                    adorner = null;
                }
                adorner = new UIElementDropAdorner(uiElement, null);
            }
            e.Handled = true;
        }

        private void AssociatedObject_DragEnter(object sender, DragEventArgs e)
        {
            // Creates one only when none exists, so a repeated DragEnter keeps the current
            // overlay.
            if (adorner is null)
            {
                UIElement uiElement = sender as UIElement;
                if (uiElement is not null)
                {
                    adorner = new UIElementDropAdorner(uiElement, null);
                }
            }
            e.Handled = true;
        }
    }
}
