/*
 * Opens windows, modal dialogs, message boxes and file dialogs for view models, finding the WPF
 * window that should own each one. Views join a registry through the IsRegisteredView attached
 * property or Register. findOwnerWindow maps a view model to the registered view whose DataContext
 * it is, then climbs the visual tree to that view's window. New windows are created on that
 * window's dispatcher, or on the application's when there is no owner. Registration waits for
 * Loaded when a view is not yet in a window, and closing a window drops every view it contained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DrareRa.Dialogs.OpenFile;
using DrareRa.Dialogs.SaveFile;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using DrareRa.ViewModel;
using DrareRa.WindowViewModelMapping;

namespace DrareRa.Dialogs
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Setting this attached property to true in XAML registers the element with
        /// ViewModelLocator.DialogService; setting it to false unregisters it.
        /// </summary>
        public static readonly DependencyProperty IsRegisteredViewProperty =
            DependencyProperty.RegisterAttached(
                "IsRegisteredView", typeof (bool),
                typeof (DialogService), new UIPropertyMetadata(isRegisteredViewPropertyChanged));

        /// <summary>
        /// Registry of views used to find owner windows. It is a set, so a view registered twice is
        /// stored once.
        /// </summary>
        private readonly HashSet<FrameworkElement> views;

        /// <summary>
        /// The mappings argument is optional and may be null.
        /// </summary>
        public DialogService(IWindowViewModelMappings windowViewModelMappings = null)
        {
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
        /// A view not yet in a visual tree has no window, so registration is retried from its
        /// Loaded event. Once a window is found, its Closed event is hooked so the view leaves the
        /// registry when that window closes. Each view registered in the same window adds another
        /// Closed handler; after the first run of ownerClosed, later runs find nothing to remove.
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
        /// The search uses viewModel, not ownerViewModel. If a registered view already shows this
        /// view model, its window is brought forward and no new window opens. Otherwise the owner
        /// is ownerViewModel itself when it is a Window, or the window found for it. A null or
        /// unmatched owner view model gives a null window, and the application's dispatcher is
        /// used.
        /// </summary>
        public void ShowWindow<T>(object ownerViewModel, object viewModel) where T : Window
        {	// To simulate, e.g., VS behavior of only allowing one search window at a time
            try {
                // findOwnerWindow returns null when no registered view or window matches, and
                // execution then falls through to creating a new window.
                var existWindow = findOwnerWindow(viewModel);
                if (existWindow != null) {
                    existWindow.Activate();
                    return;
                }
            } catch (ArgumentException) {
                // Just means we couldn't find a view which had the viewModel as its DataContext.  Since that's 
                // what we want to happen in that case, we do nothing.
            }

            var targetWindow = (ownerViewModel as Window) ?? findOwnerWindow(ownerViewModel);
            // Invoke runs synchronously on the owner's UI thread (or the application's when there is
            // no owner), so the new window belongs to that dispatcher even when called from a worker thread.
            getDispatcher(targetWindow).Invoke(() => InstantiateAndActivateWindow(viewModel, typeof (T)));
        }

        /// <summary>
        /// Create a window and show it to the user.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="dialogType"></param>
        /// <param name="showWindow">In some cases you might not want to show the window right away during instantiation.  Workaround for need to 
        /// instantiate before displaying; sometimes there's weirdness you don't want to present to the user. Set as false, then call .Show()
        /// explicitly on the returned window. </param>
        public Window InstantiateAndActivateWindow(object viewModel, Type dialogType, bool showWindow = true)
        {
            // Activator.CreateInstance needs a public parameterless constructor on dialogType. The
            // cast throws InvalidCastException if the created object is not a Window.
            var window = (Window) Activator.CreateInstance(dialogType);
            // DataContext is set before Show, so bindings already see the view model when the
            // window loads.
            window.DataContext = viewModel;
            if (showWindow)
            {
                window.Show();
            }
            // Activate runs even when showWindow is false; the caller then shows the window
            // itself.
            window.Activate();

            return window;
        }

        /// <summary>
        /// Creates a window of type T on the owner's dispatcher and shows it modally; see
        /// showDialog.
        /// </summary>
        public bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window
        {
            return showDialog(ownerViewModel, viewModel, typeof (T));
        }

        /// <summary>
        /// The owner is the window found for ownerViewModel. It is null when ownerViewModel is null
        /// or no window is found for it.
        /// </summary>
        public MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBox.Show(findOwnerWindow(ownerViewModel), caption, messageBoxText, button, icon);
        }

        public MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption, string details,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBox.Show(findOwnerWindow(ownerViewModel), caption, messageBoxText, details, button, icon);
        }

        /// <summary>
        /// The overloads without an owner view model show the box with no owner window.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBox.Show(caption, messageBoxText, button, icon);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, string details,
            MessageBoxButtons button, MessageBoxImage icon)
        {
            return MessageBox.Show(caption, messageBoxText, details, button, icon);
        }

        /// <summary>
        /// The request object is wrapped in an OpenFileDialog. That dialog is shown with the window
        /// found for ownerViewModel, or null when none is found.
        /// </summary>
        public bool? ShowOpenFileDialog(object ownerViewModel, IOpenFileDialog openFileDialog)
        {
            var dialog = new OpenFileDialog(openFileDialog);
            return dialog.ShowDialog(findOwnerWindow(ownerViewModel));
        }

        /// <summary>
        /// Same as ShowOpenFileDialog, using a SaveFileDialog built from the request object.
        /// </summary>
        public bool? ShowSaveFileDialog(object ownerViewModel, ISaveFileDialog saveFileDialog)
        {
            var dialog = new SaveFileDialog(saveFileDialog);
            return dialog.ShowDialog(findOwnerWindow(ownerViewModel));
        }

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
        /// ViewModelLocator.DialogService rather than this instance. Targets that are not
        /// FrameworkElements are ignored.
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
        /// Dispatcher.Invoke is synchronous, so the lambda has finished and result holds the value
        /// of window.ShowDialog() before it is returned. Running on the owner's dispatcher keeps
        /// the new window on the same UI thread as its Owner, which setting Owner requires.
        /// </summary>
        private bool? showDialog(object ownerViewModel, object viewModel, Type dialogType)
        {
            bool? result = false;
            var targetWindow = (ownerViewModel as Window) ?? findOwnerWindow(ownerViewModel);

            getDispatcher(targetWindow).Invoke((Action) (() =>
            {
                var window = (Window) Activator.CreateInstance(dialogType);
                // A null targetWindow leaves the dialog without an owner.
                window.Owner = targetWindow;
                window.DataContext = viewModel;
                result = window.ShowDialog();
            }));

            return result;
        }

        /// <summary>
        /// Class-wide logger used by findOwnerWindow.
        /// </summary>
        static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns null instead of throwing when the view model is null, matches no registered
        /// view, or leads to an element with no Window ancestor. SingleOrDefault still throws
        /// InvalidOperationException when two registered views share the view model as DataContext.
        /// Example: a view model bound to a UserControl inside a Grid of MainWindow climbs from the
        /// UserControl through the Grid and any further parents until it reaches MainWindow.
        /// </summary>
        private Window findOwnerWindow(object viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            var frameWorkElement = (viewModel as DependencyObject) ??
                                   views.SingleOrDefault(v => v.DataContext == viewModel);

            if (frameWorkElement == null)
                return null;
            DependencyObject DO = frameWorkElement;
            while (!(DO is Window))
            {
                // A null parent means the top of the visual tree was reached without a Window, as
                // with an element that is not yet loaded.
                if (VisualTreeHelper.GetParent(DO) == null)
                    return null;
                DO = VisualTreeHelper.GetParent(DO);
            }
            var owner = DO as Window;
            if (owner == null)
            {
                logger.Warn("View is not contained within a Window");
                return null;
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
        /// Unregister changes the HashSet being enumerated, and changing it during enumeration
        /// throws.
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

        /// <summary>
        /// Without a window, this falls back to the application's dispatcher. When there is no
        /// Application object, it uses Dispatcher.CurrentDispatcher, which belongs to the calling
        /// thread.
        /// </summary>
        private static Dispatcher getDispatcher(Window window)
        {
            if (window != null)
                return window.Dispatcher;
            return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }
    }
}
