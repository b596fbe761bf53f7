using DrareRa.Model;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Common surface for window view models, which are bound to windows through RequestClose and
    /// the shared commands.
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Exposed as a command so the skin can be switched from XAML bindings.
        /// </summary>
        ICommand ChangeSkinCommand { get; }
        ICommand CloseCommand { get; }

        /// <summary> The displayed name of the window </summary>
        string DisplayName { get; set; }

        /// <summary> If viewing form the XAML designer, this will be true </summary>
        bool IsInDesignMode { get; }

        /// <summary> Handle to the state manager class </summary>
        IModel Model { get; set; }

        /// <summary>
        /// Typed as the toolkit RelayCommand rather than ICommand, so callers can reach its members
        /// such as NotifyCanExecuteChanged.
        /// </summary>
        CommunityToolkit.Mvvm.Input.RelayCommand PurchaseProCommand { get; }

        /// <summary> Event that should be raised when the view is done and should close. This will close the binded window </summary>
        event EventHandler RequestClose;
    }
}
