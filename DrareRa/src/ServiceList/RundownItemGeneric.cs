/*
 * Layers typed generics over RundownItem: TData is the item's DTO, TCue the type held in the cue
 * list, and TCueSelection the unit a user selects and shows. The untyped overrides are sealed;
 * each pattern-matches the object cue and passes it to a typed abstract overload, so subclasses
 * only write typed code. Three bases follow: single cue (the selection is one cue), multi cue (the
 * selection is a MultiCue of cues) and default cue (one placeholder cue). The constructor
 * subscribes to the data object, so Index or Style changes invalidate the display and rebuild the
 * cues.
 */
using DrareRa.Core;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace DrareRa.ServiceList {

    /// <summary>
    /// TStyle must have a parameterless constructor and match the style type of the DTO, so
    /// DefaultStyle and Data.Style can be merged.
    /// </summary>
    public abstract class RundownItem<TData, TCue, TCueSelection, TStyle> : RundownItem where TData : GenericRundownItemDTO<TStyle>
                                                                                        where TCue : ICue
                                                                                        where TCueSelection : ICue
                                                                                        where TStyle : Style, new() {
        public TData Data { get; }

        public ImmutableList<TCue> CuelistTyped {
            get {
                // Filters and copies on every access; cache the result in a local when indexing it
                // more than once.
                return Cuelist.OfType<TCue>().ToImmutableList();
            }
        }

        public abstract TStyle DefaultStyle { get; }

        public virtual TStyle AggregatedStyle {
            get {
                // Merges the subclass default with the per-item style through StyleAggregator,
                // recomputed on each read so later edits to Data.Style show up.
                return StyleAggregator.Aggregate<TStyle>(DefaultStyle, Data.Style);
            }
        }

        protected RundownItem(TData data, IDatabase database, Preferences preferences) : base(database, preferences) {
            Data = data ?? throw new ArgumentNullException(nameof(data));
            // Two handlers: the first forwards every data change to outside listeners, the second
            // reacts to the changes that affect display.
            data.PropertyChanged += RaiseDataPropertyChanged;
            data.PropertyChanged += Data_PropertyChanged;
        }

        protected virtual void Data_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Matched by property name string, so renaming Index or Style on the DTO would stop
            // these refreshes. Listeners are told to invalidate before the cue list is rebuilt.
            if (e.PropertyName == "Index" || e.PropertyName == "Style") {
                RaiseDisplayInvalidated(this, e);
                RefreshCuelist();
            }
        }

        public sealed override DisplaySettings BuildDisplaySettings(object cue) {
            // A cue of any other type, including null, yields an empty DisplaySettings instead of
            // an exception.
            if (cue is TCueSelection typedCue) {
                return BuildDisplaySettings(typedCue);
            } else {
                return new DisplaySettings();
            }
        }

        public abstract DisplaySettings BuildDisplaySettings(TCueSelection cue);

        public sealed override ICue GetFirstCue() {
            return GetFirstCueTyped();
        }

        public abstract TCueSelection GetFirstCueTyped();

        public sealed override ICue GetLastCue() {
            return GetLastCueTyped();
        }

        public abstract TCueSelection GetLastCueTyped();

        /// <summary>
        /// A cue of the wrong type returns null, just as when there is no next cue.
        /// </summary>
        public sealed override ICue GetNextCue(object cue) {
            if (cue is TCueSelection typedCue) {
                return GetNextCue(typedCue);
            } else {
                return null;
            }
        }

        public abstract TCueSelection GetNextCue(TCueSelection currentCue);

        public sealed override ICue GetPreviousCue(object cue) {
            if (cue is TCueSelection typedCue) {
                return GetPreviousCue(typedCue);
            } else {
                return null;
            }
        }

        public abstract TCueSelection GetPreviousCue(TCueSelection currentCue);
    }

    /// <summary>
    /// For items whose selection is one cue; navigation walks CuelistTyped by position.
    /// </summary>
    public abstract class RundownItemSingleCue<TData, TCue, TStyle> : RundownItem<TData, TCue, TCue, TStyle> where TData : GenericRundownItemDTO<TStyle>
                                                                                                             where TCue : ICue
                                                                                                             where TStyle : Style, new() {
        protected RundownItemSingleCue(TData data, IDatabase database, Preferences preferences) : base(data, database, preferences) { }

        public override TCue GetFirstCueTyped() {
            // First and Last throw InvalidOperationException when the cue list holds no TCue.
            return CuelistTyped.First();
        }

        public override TCue GetLastCueTyped() {
            return CuelistTyped.Last();
        }

        public override TCue GetNextCue(TCue currentCue) {
            // With cues [a, b, c], current b gives 2 and returns c, while current c gives 3, which
            // reaches the count, so default is returned. A cue not in the list gives -1 + 1 = 0
            // and returns the first cue.
            int? nextIndex = CuelistTyped.IndexOf(currentCue) + 1;

            if (nextIndex >= Cuelist.Count) {
                return default;
            } else {
                return CuelistTyped[nextIndex.Value];
            }
        }

        public override TCue GetPreviousCue(TCue currentCue) {
            // Current a gives -1, so default is returned. A cue not in the list gives -2, which
            // also returns default.
            int? nextIndex = CuelistTyped.IndexOf(currentCue) - 1;

            if (nextIndex < 0) {
                return default;
            } else {
                return CuelistTyped[nextIndex.Value];
            }
        }
    }
    
    /// <summary>
    /// For items where one selection groups several cues as a MultiCue; subclasses supply the
    /// navigation.
    /// </summary>
    public abstract class RundownItemMultiCue<TData, TCue, TStyle> : RundownItem<TData, TCue, MultiCue<TCue>, TStyle> where TData : GenericRundownItemDTO<TStyle>
                                                                                                                                     where TCue : ICue
                                                                                                                                     where TStyle : Style, new() {
        protected RundownItemMultiCue(TData data, IDatabase database, Preferences preferences) : base(data, database, preferences) { }
    }
    
    /// <summary>
    /// For items with nothing to step through: the selection is always a fresh DefaultCue, and next
    /// or previous is always null.
    /// </summary>
    public abstract class RundownItemDefaultCue<TData, TStyle> : RundownItem<TData, DefaultCue, DefaultCue, TStyle> where TData : GenericRundownItemDTO<TStyle>
                                                                                                                                                        where TStyle : Style, new() {
        protected RundownItemDefaultCue(TData data, IDatabase database, Preferences preferences) : base(data, database, preferences) { }

        /// <summary>
        /// Rebuilds nothing; it only raises a Cuelist change notification so bindings re-read the
        /// list.
        /// </summary>
        public override void RefreshCuelist() {
            OnPropertyChanged("Cuelist");
        }

        public override DefaultCue GetFirstCueTyped() {
            // A new instance each call, still equal to any other DefaultCue by record value
            // equality.
            return new DefaultCue();
        }

        public override DefaultCue GetLastCueTyped() {
            return new DefaultCue();
        }

        public override DefaultCue GetNextCue(DefaultCue currentCue) {
            return null;
        }

        public override DefaultCue GetPreviousCue(DefaultCue currentCue) {
            return null;
        }
    }
}
