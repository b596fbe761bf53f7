/*
 * Builds the diagnostics view of activation state. On construction and after each login, logout or
 * licence refresh, UpdatePluginAndLicenceFields re-reads the model's ActivationManager. It then
 * republishes login status, a feature list with purchase ticks, the licensed username and
 * formatted licence dates through change-notifying properties. The three commands change
 * activation state first and then call that same refresh, so the bound fields are never updated on
 * their own. Every date passes through GetDateString, which adds an English ordinal suffix to the
 * day.
 */
using System.Windows;
using DrareRa.Bibles;
using DrareRa.ProActivation;
using DrareRa.Windows;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Managers.Videos;
using System.Threading.Tasks;
using System.Timers;
using System.Collections.Concurrent;

namespace DrareRa.ViewModel
{
    public class DiagnosticsWindowViewModel : BaseViewModel
    {
        private TaskScheduler mainThreadScheduler;

        #region Features
        private IEnumerable<FeatureViewModel> features;
        public IEnumerable<FeatureViewModel> Features
        {
            get
            {
                return features;
            }
            set
            {
                features = value;
                OnPropertyChanged();
            }
        }

        private bool isLoggedIn;
        public bool IsLoggedIn
        {
            get
            {
                return isLoggedIn;
            }
            set
            {
                isLoggedIn = value;
                OnPropertyChanged();
            }
        }

        private string username;

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
                OnPropertyChanged();
            }
        }


        #endregion

        #region Licence Details
        private string dateLastLicenseCheck;
        public string DateLastLicenseCheck
        {
            get
            {
                return dateLastLicenseCheck;
            }
            set
            {
                dateLastLicenseCheck = value;
                OnPropertyChanged();
            }
        }

        private string dateOfLastValidLicense;
        public string DateOfLastValidLicense
        {
            get
            {
                return dateOfLastValidLicense;
            }
            set
            {
                dateOfLastValidLicense = value;
                OnPropertyChanged();
            }
        }

        private string dateLicenseCheckExpires;
        public string DateLicenseCheckExpires
        {
            get
            {
                return dateLicenseCheckExpires;
            }
            set
            {
                dateLicenseCheckExpires = value;
                OnPropertyChanged();
            }
        }

        private bool isCheckingLicense;
        public bool IsCheckingLicense
        {
            get
            {
                return isCheckingLicense;
            }
            set
            {
                isCheckingLicense = value;
                OnPropertyChanged();
            }
        }
        #endregion

        private string displayMessage;
        public string DisplayMessage
        {
            get
            {
                return displayMessage;
            }
            set
            {
                displayMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Forwards to the application-wide video manager on every read, so the view sees whichever
        /// RunningVideos dictionary the manager holds at that moment. Its entries are keyed by a
        /// name and purpose pair.
        /// </summary>
        public ObservableConcurrentDictionary<(string key, VideoManager.VideoPurpose purpose), IVideoPlayer> RunningVideos => DrareRaApp.Model.VideoManager.RunningVideos;
        Timer updateTimer = new(1000);

        public PowerPointDiagnosticsViewModel PowerPointDiagnosticsViewModel { get; set; } = new PowerPointDiagnosticsViewModel();

        public DiagnosticsWindowViewModel()
        {
            DisplayName = "Diagnostics";
            // FromCurrentSynchronizationContext throws when the constructing thread has no
            // synchronization context, so this view model must be created on a thread that has
            // one, such as the UI thread.
            mainThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            UpdatePluginAndLicenceFields();
        }

        private void UpdatePluginAndLicenceFields()
        {
            // IsLoggedIn is set first because the feature list built below reads it to decide
            // HideTick.
            if (this.Model.ActivationManager is not null)
                IsLoggedIn = this.Model.ActivationManager.IsLoggedIn;
            else
                IsLoggedIn = false;

            // The Pro entry always comes first, followed by the bible short names sorted with the
            // default string comparer. ToList builds the list once, so checkIfFeatureIsPurchased
            // runs a single time per name rather than each time the view enumerates Features.
            Features = new string[] { "DrareRa Pro" }
            .Concat(
                    AllPurchasableBibles.List.Select(x => x.ShortName).OrderBy(x => x)
               ).Select(x => new FeatureViewModel()
               {
                   Name = x,
                   InUse = checkIfFeatureIsPurchased(x),
                   HideTick = !IsLoggedIn
               }).ToList();

            // Without a licence, the three licence fields are blanked, but DateLastLicenseCheck
            // below is still formatted from LastLicenceCheck.
            if (this.Model.ActivationManager.Licence == null)
            {
                DateOfLastValidLicense = string.Empty;
                Username = string.Empty;
                DateLicenseCheckExpires = string.Empty;
            }
            else
            {
                // The login date and the last-check date include the time of day; the expiry date
                // shows the day only.
                DateOfLastValidLicense = GetDateString(this.Model.ActivationManager.Licence.LoginDate, true);
                Username = this.Model.ActivationManager.Licence.Username;
                DateLicenseCheckExpires = GetDateString(this.Model.ActivationManager.Licence.ExpirationDate, false);

            }

            DateLastLicenseCheck = GetDateString(this.Model.ActivationManager.LastLicenceCheck, true);
        }

        private bool checkIfFeatureIsPurchased(string featureName)
        {

            // This literal must match the first entry added in UpdatePluginAndLicenceFields. The
            // Pro tier is answered by IsProUser, and every other name is looked up among
            // ActivatedPlugins by bible short name.
            if (featureName == "DrareRa Pro")
            {
                return this.Model.ActivationManager.IsProUser;
            }

            return this.Model.ActivationManager.ActivatedPlugins.Contains(featureName);

        }

        #region Commands

        private RelayCommand logoutCommand;
        public RelayCommand LogoutCommand
        {
            get
            {
                // Created on first read and cached. After logout, the refresh hides the feature
                // ticks and blanks the licence details.
                return logoutCommand ??= new RelayCommand(() =>
                {
                    this.Model?.ActivationManager?.Logout();
                    UpdatePluginAndLicenceFields();
                });
            }
        }

        private RelayCommand loginCommand;
        public RelayCommand LoginCommand
        {
            get
            {
                return loginCommand ??= new RelayCommand(() =>
                {
                    var window = new ActivateWindow();
                    var vm = new ActivateWindowViewModel(this.Model.ActivationManager);
                    window.DataContext = vm;

                    // The dialog is shown only when the activation server can be reached;
                    // otherwise an error message is set instead. Either way the fields are
                    // refreshed afterwards, since ShowDialog blocks until the window closes and
                    // activation may have changed in it.
                    if (ActivationManager.CanConnectToFWActivationServer())
                    {
                        window.Activate();
                        window.ShowDialog();
                        DisplayMessage = string.Empty;
                    }
                    else
                    {
                        DisplayMessage = "A web error has occurred connecting to DrareRa. Please try again.";
                    }

                    UpdatePluginAndLicenceFields();

                });
            }
        }

        private RelayCommand? licenceCheckCommand;
        public RelayCommand LicenceCheckCommand
        {
            get
            {
                return licenceCheckCommand ??= new(async () =>
                {
                    // IsCheckingLicense stays true for the whole server round trip and the
                    // following refresh. A failed result shows its ErrorMessage, and a successful
                    // one clears any earlier message.
                    IsCheckingLicense = true;
                    var result = await this.Model?.ActivationManager?.UpdateLicenceFromServerAsync();
                    DisplayMessage = result.ActivationSuccess ? string.Empty : result.ErrorMessage;
                    UpdatePluginAndLicenceFields();
                    IsCheckingLicense = false;
                });
            }
        }


        #endregion

        /// <summary>
        /// Formats with a literal '**' placeholder after the day, then replaces ' **', including
        /// its leading space, with the ordinal suffix. For example, day 22 turns '22 ** ' into
        /// '22nd '. MMM gives the current culture's abbreviated month name.
        /// </summary>
        private string GetDateString(System.DateTime date, bool includeTime)
        {
            string result = string.Empty;

            if (includeTime)
            {
                result = date.ToString("d ** MMM yyyy HH:mm");
            }
            else
            {
                result = date.ToString("d ** MMM yyyy");
            }

            return result.Replace(" **", GetDaySuffix(date.Day));

        }

        /// <summary>
        /// Days 11, 12 and 13 fall through to the default and get 'th', as does every day not
        /// listed.
        /// </summary>
        private string GetDaySuffix(int day)
        {
            switch (day)
            {
                case 1:
                case 21:
                case 31:
                    return "st";
                case 2:
                case 22:
                    return "nd";
                case 3:
                case 23:
                    return "rd";

                default:
                    return "th";
            }
        }
    }

}
