/*
 * Edits a BasicMode settings object through a working copy. The constructor copies its six flags
 * into local fields, the properties change only those copies and raise change notifications, and
 * UpdateSettings writes all six back. The settings are not affected until UpdateSettings is
 * called, so dropping the view model discards the edits.
 */
using DrareRa.DataStructures.Settings;

namespace DrareRa.ViewModel {
    public class BasicModeVM: BaseViewModel {
        /// <summary>
        /// The settings instance passed to the constructor; UpdateSettings writes back into this
        /// same object.
        /// </summary>
        private BasicMode basicMode;


        private bool enabled;
        public bool Enabled {
            get => enabled;
            set {
                if(enabled == value) {
                    return;
                }
                enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        private bool hideStyling;
        public bool HideStyling {
            get => hideStyling;
            set {
                if(hideStyling == value) {
                    return;
                }
                hideStyling = value;
                OnPropertyChanged(nameof(HideStyling));
            }
        }

        private bool hideBackgrounds;
        public bool HideBackgrounds {
            get => hideBackgrounds;
            set {
                if(hideBackgrounds == value) {
                    return;
                }
                hideBackgrounds = value;
                OnPropertyChanged(nameof(HideBackgrounds));
            }
        }


        private bool hideTransitions;
        public bool HideTransitions {
            get => hideTransitions;
            set {
                if(hideTransitions == value) {
                    return;
                }
                hideTransitions = value;
                OnPropertyChanged(nameof(HideTransitions));
            }
        }

        private bool hideUserManagement;
        public bool HideUserManagement {
            get => hideUserManagement;
            set {
                if(hideUserManagement == value) {
                    return;
                }
                hideUserManagement = value;
                OnPropertyChanged(nameof(HideUserManagement));
            }
        }

        private bool disablePreferences;
        public bool DisablePreferences {
            get => disablePreferences;
            set {
                if(disablePreferences == value) {
                    return;
                }
                disablePreferences = value;
                OnPropertyChanged(nameof(DisablePreferences));
            }
        }


        public BasicModeVM(BasicMode settings) {
            this.basicMode = settings;
            // Backing fields are set directly, so construction raises no change notifications.
            enabled = settings.Enabled;
            hideTransitions = settings.HideTransitions;
            hideBackgrounds = settings.HideBackgrounds;
            hideStyling = settings.HideStyling;
            hideUserManagement = settings.HideUserManagement;
            disablePreferences = settings.DisablePreferences;

        }

        /// <summary>
        /// Copies every flag back, overwriting any change made to the settings object by other code
        /// since construction.
        /// </summary>
        public void UpdateSettings() {
            basicMode.Enabled = this.Enabled;
            basicMode.HideTransitions = this.HideTransitions;
            basicMode.HideBackgrounds = this.HideBackgrounds;
            basicMode.HideStyling = this.HideStyling;
            basicMode.HideUserManagement = this.HideUserManagement;
            basicMode.DisablePreferences = this.DisablePreferences;
        }
    }
}
