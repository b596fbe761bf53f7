/*
 * Wraps an alert's display settings with a remaining show count and a display-immediately flag,
 * all as observable properties so bound views refresh when they change.
 */
using DrareRa.DataStructures.DisplaySettings;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DrareRa.Model
{
    public partial class AlertDetails : ObservableObject
    {
        [ObservableProperty]
        private AlertSettings alertSettings;
        /// <summary>
        /// Defaults to 5 when a constructor leaves it unset, and -1 marks an alert that repeats
        /// without limit; the attribute below also raises DisplayInfinitely whenever this value
        /// changes.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(DisplayInfinitely))]
        private int remainingDisplayCount = 5;
        [ObservableProperty]
        private bool displayImmediately;

        public bool DisplayInfinitely => RemainingDisplayCount == -1;


        public AlertDetails(AlertSettings settings, int displayCount, bool displayImmediately)
        {
            AlertSettings = settings;
            RemainingDisplayCount = displayCount;
            DisplayImmediately = displayImmediately;
        }

        public AlertDetails(AlertSettings settings, int displayCount)
        {
            AlertSettings = settings;
            RemainingDisplayCount = displayCount;
        }

        public AlertDetails(AlertSettings settings)
        {
            AlertSettings = settings;
        }

    }
}
