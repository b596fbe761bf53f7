/*
 * Holds editable copies of a LicenceSettings object's type, number and custom text, with change
 * notifications. Edits stay local until UpdateSettings writes all three back.
 */
using DrareRa.DataStructures.Settings;

namespace DrareRa.ViewModel
{
    public class LicenceSettingsVM : BaseViewModel
    {
        private LicenceSettings licenceSettings;

        private LicenceType type;
        private int number;
        private string custom;

        public LicenceType Type
        {
            get => type;
            set
            {
                if (type == value) return;
                type = value;
                OnPropertyChanged("Type");
            }
        }
        public int Number
        {
            get => number;
            set
            {
                if (number == value) return;
                number = value;
                OnPropertyChanged("Number");
            }
        }
        public string Custom
        {
            get => custom;
            set
            {
                if (custom == value) return;
                custom = value;
                OnPropertyChanged("Custom");
            }
        }

        /// <summary>
        /// The backing fields are filled directly, so no notifications are raised during
        /// construction.
        /// </summary>
        public LicenceSettingsVM(LicenceSettings licenceSettings)
        {
            this.licenceSettings = licenceSettings;

            type = licenceSettings.Type;
            number = licenceSettings.Number;
            custom = licenceSettings.Custom;
        }

        /// <summary>
        /// Copies the current values back onto the settings object passed to the constructor.
        /// Nothing is written until this call is made.
        /// </summary>
        public void UpdateSettings()
        {
            licenceSettings.Type = Type;
            licenceSettings.Number = Number;
            licenceSettings.Custom = Custom;
        }
    }
}
