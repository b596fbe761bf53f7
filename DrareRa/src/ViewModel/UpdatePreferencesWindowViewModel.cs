/*
 * Offers a command that opens the preferences dialog on its error-reporting page, then updates the
 * model's settings and asks this view model's window to close.
 */
using DrareRa.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace DrareRa.ViewModel
{
    public class UpdatePreferencesWindowViewModel : BaseViewModel
    {
        public UpdatePreferencesWindowViewModel() : base() {
            DisplayName = "Update Preferences";
        }

        private ICommand openPreferencesCommand;
        /// <summary>
        /// Built on first access and kept in the field, so each later read returns the same command
        /// instance.
        /// </summary>
        public ICommand OpenPreferencesCommand => openPreferencesCommand ?? (openPreferencesCommand = new RelayCommand(() =>
        {
            var PreferencesViewModel = new PreferencesWindowViewModel();
            PreferencesViewModel.SelectPage(PreferencesPageType.ErrorReporting);
            ViewModelLocator.DialogService.ShowDialog<PreferencesWindow>(this, PreferencesViewModel);
            DrareRaApp.Model.UpdateSettings();
            OnRequestClose();
        }));
    }
}
