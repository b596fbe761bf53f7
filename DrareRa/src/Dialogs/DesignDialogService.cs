/*
 * Implements IDialogService without opening any window. Each ShowDialog and file-dialog method
 * returns true, each message-box overload returns MessageBoxResult.Yes, and the ShowWindow methods
 * do nothing. The view registry still works as in DialogService. Views join a set through the
 * IsRegisteredView attached property or Register. When a view is not yet inside a window,
 * registration waits for its Loaded event. The Closed event of a view's window later removes every
 * view that window contains.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DrareRa.Dialogs.OpenFile;
using DrareRa.Dialogs.SaveFile;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;

namespace DrareRa.Dialogs
{
    internal class DesignDialogService : IDialogService
    {
        /// <summary>
        /// Attached property set on a view in XAML. Its change callback registers the element when
        /// the value becomes true and unregisters it when the value becomes false.
        /// </summary>
        public static readonly DependencyProperty IsRegisteredViewProperty =
            DependencyProperty.RegisterAttached(
                "IsRegisteredView", typeof (bool),
                typeof (DesignDialogService), new UIPropertyMetadata(isRegisteredViewPropertyChanged));

        /// <summary>
        /// Registry of views. It is a set, so a view registered twice is stored once.
        /// </summary>
        private readonly HashSet<FrameworkElement> views;
        private readonly IWindowViewModelMappings windowViewModelMappings;

        /// <summary>
        /// The mappings argument is optional and may be null.
        /// </summary>
        public DesignDialogService(IWindowViewModelMappings windowViewModelMappings = null)
        {
            this.windowViewModelMappings = windowViewModelMappings;
            views = new HashSet<FrameworkElement>();
        }

        /// <summary>
        /// Returns a copy taken at call time. Callers cannot change the registry through it, and
        /// later registrations do not appear in a list already returned.
        /// </summary>
        public ReadOnlyCollection<FrameworkElement> Views
        {
            get { return new ReadOnlyCollection<FrameworkElement>(views.ToList()); }
        }

        /// <summary>
        /// A view that is not yet in a visual tree has no window, so registration is retried from
        /// its Loaded event. Once a window is found, its Closed event is hooked so the view is
        /// dropped when that window closes. Each view registered in the same window adds another
        /// Closed handler; the first run of ownerClosed removes them all and later runs find
        /// nothing left.
        /// </summary>
        public void Register(FrameworkElement view)
        {
            var ownerWindow = getOwner(view);
            if (ownerWindow == null)
            {
                view.Loaded += lateRegister;
                return;
            }
            ownerWindow.Closed += ownerClosed;
            views.Add(view);
        }

        /// <summary>
        /// Removing a view that is not in the set does nothing.
        /// </summary>
        public void Unregister(FrameworkElement view)
        {
            views.Remove(view);
        }

        /// <summary>
        /// Returns true without creating or showing any window.
        /// </summary>
        public bool? ShowDialog(object ownerViewModel, object viewModel)
        {
            return true;
        }

        public bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window
        {
            return true;
        }

        public void ShowWindow(object ownerViewModel, object viewModel)
        {
        }

        public void ShowWindow<T>(object ownerViewModel, object viewModel) where T : Window
        {
        }

        /// <summary>
        /// Every message-box overload answers Yes without showing anything.
        /// </summary>
        public MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBoxResult.Yes;
        }

        public MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption,
            string details, MessageBoxButtons button,
            MessageBoxImage icon)
        {
            return MessageBoxResult.Yes;
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBoxResult.Yes;
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption,
            string details, MessageBoxButtons button,
            MessageBoxImage icon)
        {
            return MessageBoxResult.Yes;
        }

        public bool? ShowOpenFileDialog(object ownerViewModel, IOpenFileDialog openFileDialog)
        {
            return true;
        }

        public bool? ShowSaveFileDialog(object ownerViewModel, ISaveFileDialog saveFileDialog)
        {
            return true;
        }

        /// <summary>
        /// Standard attached-property accessors, through which XAML reads and writes
        /// IsRegisteredView.
        /// </summary>
        public static bool GetIsRegisteredView(FrameworkElement target)
        {
            return (bool) target.GetValue(IsRegisteredViewProperty);
        }

        public static void SetIsRegisteredView(FrameworkElement target, bool value)
        {
            target.SetValue(IsRegisteredViewProperty, value);
        }

        /// <summary>
        /// Does nothing inside the designer. Otherwise it registers with
        /// ViewModelLocator.DialogService rather than this instance, so the registry that changes
        /// is whichever service the locator holds. Targets that are not FrameworkElements are
        /// ignored.
        /// </summary>
        private static void isRegisteredViewPropertyChanged(DependencyObject target,
            DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(target))
            {
                return;
            }

            var frameWorkElement = target as FrameworkElement;
            if (frameWorkElement != null)
            {
                if ((bool) e.NewValue)
                {
                    ViewModelLocator.DialogService.Register(frameWorkElement);
                }
                else
                {
                    ViewModelLocator.DialogService.Unregister(frameWorkElement);
                }
            }
        }

        /// <summary>
        /// Resolves the window owning a view model. A DependencyObject is used as the starting
        /// element; otherwise the one registered view whose DataContext is the view model is used.
        /// SingleOrDefault throws when two registered views share that DataContext. The walk then
        /// climbs VisualTreeHelper parents until it reaches a Window.
        /// </summary>
        private Window findOwnerWindow(object viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            var frameWorkElement = (viewModel as DependencyObject) ??
                                   views.SingleOrDefault(v => v.DataContext == viewModel);

            // No matching element throws ArgumentException rather than returning null.
            if (frameWorkElement == null)
            {
                throw new System.ArgumentException("Viewmodel is not referenced by any registered View.");
            }

            while (!(frameWorkElement is Window))
            {
                frameWorkElement = VisualTreeHelper.GetParent(frameWorkElement);
            }
            var owner = frameWorkElement as Window;
            if (!(frameWorkElement is Window))
            {
                throw new System.InvalidOperationException("View is not contained within a Window.");
            }
            return owner;
        }

        /// <summary>
        /// The handler is removed before Register runs. A view that still has no window therefore
        /// subscribes again instead of stacking handlers.
        /// </summary>
        private void lateRegister(object sender, RoutedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded -= lateRegister;
                Register(fe);
            }
        }

        /// <summary>
        /// Views are matched by their current window. ToArray snapshots the matches first, because
        /// Unregister removes from the HashSet being enumerated, and changing the set during
        /// enumeration throws.
        /// </summary>
        private void ownerClosed(object sender, System.EventArgs e)
        {
            var owner = sender as Window;
            if (owner != null)
            {
                foreach (var element in views.Where(view => Window.GetWindow(view) == owner).ToArray())
                {
                    Unregister(element);
                }
            }
        }

        /// <summary>
        /// A Window is its own owner. Any other element gets the window it sits in, or null when it
        /// is not yet in one.
        /// </summary>
        private static Window getOwner(FrameworkElement view)
        {
            return (view as Window) ?? Window.GetWindow(view);
        }
    }
}
