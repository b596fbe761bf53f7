/*
 * Abstract base for one entry in a rundown, holding an observable note, a collapsed flag and an
 * immutable cue list. Subclasses build the cue list, step through cues and turn a selected cue
 * into display settings. Two events report outward: DataPropertyChanged passes on changes from the
 * item's data object, and DisplayInvalidated signals that shown output must be rebuilt. The
 * generic subclass in RundownItemGeneric wires both to its data object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using System;
using System.Collections.Immutable;
using System.ComponentModel;

namespace DrareRa.ServiceList {

    public abstract partial class RundownItem : ObservableObject {
        protected readonly IDatabase database;

        protected readonly Preferences preferences;

        [ObservableProperty]
        private string _note;

        [ObservableProperty]
        private bool _collapsed;

        /// <summary>
        /// Starts empty, so Cuelist is never null even before a subclass fills it.
        /// </summary>
        private ImmutableList<ICue> _cuelist = ImmutableList<ICue>.Empty;

        public ImmutableList<ICue> Cuelist {
            get {
                return _cuelist;
            }
            // Because the list is immutable, the only way to change it is to assign a whole new
            // list, and SetProperty raises PropertyChanged only when the new reference differs.
            protected set => SetProperty(ref _cuelist, value);
        }

        public bool ItemExists { get; protected set; }

        public RundownItem(IDatabase database, Preferences preferences) {
            // Both dependencies are required; a null fails here instead of at first use by a
            // subclass.
            this.database = database ?? throw new ArgumentNullException(nameof(database));
            this.preferences = preferences ?? throw new ArgumentNullException(nameof(preferences));
        }

        public event PropertyChangedEventHandler DataPropertyChanged;

        protected void RaiseDataPropertyChanged(object sender, PropertyChangedEventArgs args) {
            DataPropertyChanged?.Invoke(sender, args);
        }

        public event EventHandler DisplayInvalidated;

        protected void RaiseDisplayInvalidated(object sender, EventArgs args) {
            DisplayInvalidated?.Invoke(sender, args);
        }

        public abstract void RefreshCuelist();

        /// <summary>
        /// Cue is typed object so callers can pass any selection; the generic subclass decides what
        /// to do with a cue of the wrong type.
        /// </summary>
        public abstract DisplaySettings BuildDisplaySettings(object cue);

        public abstract ICue GetFirstCue();

        public abstract ICue GetLastCue();

        /// <summary>
        /// Returns null (or the cue type's default) when there is no next cue, which callers use to
        /// detect the end of the item.
        /// </summary>
        public abstract ICue GetNextCue(object cue);

        public abstract ICue GetPreviousCue(object cue);
    }

    public class RundownItemEventArgs : EventArgs {
        public RundownItem Item { get; set; }

        public RundownItemEventArgs(RundownItem item) {
            Item = item;
        }
    }
}
