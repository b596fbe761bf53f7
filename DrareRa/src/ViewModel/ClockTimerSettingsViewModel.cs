/*
 * Edits one clock or timer service item: its face (digital or analogue), its mode (clock or
 * timer), an optional target time with start and end, and its text style. The constructor copies
 * the item's values into backing fields, and each setter writes a changed value back to the item
 * and raises change notification. Style edits made in the embedded ForegroundStyleEditorViewModel
 * are routed back into the item's Style, and StylingVisible is re-announced when the model's
 * settings or service list change.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.ServiceList;
using System;
using System.ComponentModel;
using System.Windows.Input;
using NLog;
using DrareRa.Languages;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.ViewModel
{
    public class ClockTimerSettingsViewModel : ServiceItemDisplayViewModel
    {
        /// <summary>
        /// Null when the displayed item is not a TimeServiceItem. The setters below assume it is
        /// one.
        /// </summary>
        public TimeServiceItem? TimeItemToDisplay => ItemToDisplay as TimeServiceItem;

        /// <summary>
        /// Hidden for exported service lists. Otherwise it is shown unless styling is hidden in
        /// basic mode and the user is a pro user at the same time.
        /// </summary>
        public bool StylingVisible => !DrareRaApp.Model.ServiceList.IsExported && (!DrareRaApp.Model.CurrentSettings.BasicMode.StylingHidden || !DrareRaApp.Model.ActivationManager.IsProUser);

        public TimeStyle Style
        {
            // Falls back to the settings' default time style while the item has no style of its
            // own.
            get => ((TimeStyle)ItemToDisplay.Style) ?? DrareRaApp.Model.CurrentSettings.DefaultTimeStyle;
            set => ItemToDisplay.Style = value;
        }

        private ClockFaceType clockFaceType;
        public ClockFaceType ClockFaceType
        {
            get => clockFaceType;
            set
            {
                // The equality guard means setting the current value neither writes to the item
                // nor notifies.
                if (clockFaceType == value) return;
                clockFaceType = value;
                TimeItemToDisplay!.ClockFaceType = ClockFaceType;
                OnPropertyChanged(nameof(ClockFaceType));
            }
        }

        private TimeType timeType;
        public TimeType TimeType
        {
            get => timeType;
            set
            {
                if (timeType == value) return;
                timeType = value;
                TimeItemToDisplay!.TimeType = TimeType;
                OnPropertyChanged(nameof(TimeType));
            }
        }

        private bool targetTimeEnabled;
        public bool TargetTimeEnabled
        {
            get => targetTimeEnabled;
            set
            {
                if (targetTimeEnabled == value) return;
                targetTimeEnabled = value;
                TimeItemToDisplay!.TargetTimeEnabled = TargetTimeEnabled;
                OnPropertyChanged(nameof(TargetTimeEnabled));
            }
        }

        private TimeSpan startTime;
        public TimeSpan StartTime
        {
            get => startTime;
            set
            {
                if (startTime == value) return;
                startTime = value;
                TimeItemToDisplay!.StartTime = StartTime;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        private TimeSpan endTime;
        public TimeSpan EndTime
        {
            get => endTime;
            set
            {
                if (endTime == value) return;
                endTime = value;
                TimeItemToDisplay!.EndTime = EndTime;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        private ForegroundStyleEditorViewModel foregroundStyleEditorViewModel;
        public ForegroundStyleEditorViewModel ForegroundStyleEditorViewModel
        {
            get => foregroundStyleEditorViewModel;
            private set
            {
                if (foregroundStyleEditorViewModel == value) return;
                foregroundStyleEditorViewModel = value;
                OnPropertyChanged(nameof(ForegroundStyleEditorViewModel));
            }
        }

        public ClockTimerSettingsViewModel() : this(new TimeServiceItem("Timer", "123"))
        {
            // The chained constructor has already built a placeholder item before this check.
            // Outside the designer the object is then rejected.
            if (!IsInDesignMode) throw new Exception("The parameterless constructor is for design time only");
        }

        public ClockTimerSettingsViewModel(TimeServiceItem item) : base(item)
        {
            ForegroundStyleEditorViewModel = new ForegroundStyleEditorViewModel();

            // Values are copied from the item through the setters, so the item ends up holding the
            // same values it already had.
            StartTime = TimeItemToDisplay!.StartTime;
            EndTime = TimeItemToDisplay.EndTime;
            ClockFaceType = TimeItemToDisplay.ClockFaceType;
            TimeType = TimeItemToDisplay.TimeType;
            TargetTimeEnabled = TimeItemToDisplay.TargetTimeEnabled;
            // The handler is attached before the editor's Style is assigned, so a Style
            // notification from that assignment is routed back into this Style.
            ForegroundStyleEditorViewModel.PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;
            ForegroundStyleEditorViewModel.Style = ItemToDisplay.Style as TextStyle;
            // The settings' default time style is given to the editor as its DefaultStyle, the
            // same style the Style getter falls back to.
            ForegroundStyleEditorViewModel.DefaultStyle = DrareRaApp.Model.CurrentSettings.DefaultTimeStyle;
        }

        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentSettings")
            {
                OnPropertyChanged(nameof(StylingVisible));
            }
            if (e.PropertyName == "ServiceList")
            {
                OnPropertyChanged(nameof(StylingVisible));
            }
        }

        /// <summary>
        /// Left empty, so changes made to the item elsewhere after construction are not copied into
        /// the cached fields here.
        /// </summary>
        protected override void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
        }

        private void ForegroundStyleEditorViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Style":
                    // Casts the editor's style to TimeStyle and stores it as the item's Style.
                    Style = (TimeStyle)ForegroundStyleEditorViewModel.Style;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each of the four commands sets one face and mode pair, and each property setter writes
        /// to the item.
        /// </summary>
        public ICommand SelectDigitalClockCommand => selectDigitalClockCommand ??
         (selectDigitalClockCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
         {
             ClockFaceType = ClockFaceType.Digital;
             TimeType = TimeType.Clock;
         }));

        public ICommand SelectAnalogClockCommand => selectAnalogClockCommand ??
         (selectAnalogClockCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
         {
             ClockFaceType = ClockFaceType.Analog;
             TimeType = TimeType.Clock;
         }));

        public ICommand SelectDigitalTimerCommand => selectDigitalTimerCommand ??
         (selectDigitalTimerCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
         {
             ClockFaceType = ClockFaceType.Digital;
             TimeType = TimeType.Timer;
         }));

        public ICommand SelectAnalogTimerCommand => selectAnalogTimerCommand ??
         (selectAnalogTimerCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
         {
             ClockFaceType = ClockFaceType.Analog;
             TimeType = TimeType.Timer;
         }));

        private ICommand selectDigitalClockCommand;
        private ICommand selectAnalogClockCommand;
        private ICommand selectDigitalTimerCommand;
        private ICommand selectAnalogTimerCommand;
    }
}
