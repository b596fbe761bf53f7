/*
 * Generic base for cuelist view models, parameterised by rundown item, its data, cue types and
 * style. It tracks one displayed rundown item. Whenever that item is replaced, it moves its event
 * subscriptions to the new item and pushes the item's style into a foreground style editor. That
 * editor is created in the constructor. Subclasses react to item, data, display or style-editor
 * changes by overriding the empty virtual handlers. AutoApply mirrors the current settings and is
 * raised again when those settings are replaced.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.Song;
using DrareRa.Messaging.ServiceList;
using DrareRa.Messaging.Song;
using DrareRa.Model;
using DrareRa.ServiceList;
using DrareRa.ServiceList.RundownItems;
using DrareRa.ServiceList.RundownItems.Bible;
using DrareRa.ServiceList.RundownItems.Bible.BiblePassageCue;
using DrareRa.ServiceList.RundownItems.Song;
using DrareRa.ServiceList.RundownItems.Song.SongComponentCue;
using DrareRa.Songs;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace DrareRa.ViewModel {
    /// <summary>
    /// ViewModel for the cuelist
    /// </summary>
    public abstract partial class GenericCuelistViewModel<TData, TRundownItem, TCue, TCueSelection, TStyle> : CuelistViewModel
       where TData : GenericRundownItemDTO<TStyle>
       where TRundownItem : RundownItem<TData, TCue, TCueSelection, TStyle>
       where TCue : ICue
       where TCueSelection : ICue
       where TStyle : Style, new() {
        /// <summary>
        /// The toolkit generates the public ItemToDisplay property from this field and calls the
        /// partial OnItemToDisplayChanged after each change.
        /// </summary>
        [ObservableProperty]
        private TRundownItem itemToDisplay;
        /// <summary>
        /// Foreground Style editor for the Style associated with this rundownItem
        /// </summary>
        public ForegroundStyleEditorViewModel ForegroundStyleEditorViewModel { get; }

        public bool AutoApply {
            get {
                // Gives false when there is no model.
                return Model?.CurrentSettings.AutoApplyPreview ?? false;
            }
        }

        /// <summary>
        /// Create the Cuelist VM
        /// </summary>
        /// <param name="model">Reference to the "real" presentation tree</param>
        public GenericCuelistViewModel(IModel model) : base(model) {
            // Created once per instance; its changes reach the virtual handler, which subclasses
            // can override.
            ForegroundStyleEditorViewModel = new ForegroundStyleEditorViewModel(model);
            ForegroundStyleEditorViewModel.PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;
        }

        protected virtual void ForegroundStyleEditorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        /// <summary>
        /// AutoApply is read through CurrentSettings, so replacing the settings must announce
        /// AutoApply; other model properties are ignored here.
        /// </summary>
        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(Model.CurrentSettings)) {
                OnPropertyChanged(nameof(AutoApply));
            }
        }

        partial void OnItemToDisplayChanged(TRundownItem? oldValue, TRundownItem newValue) {
            // Detaching the old item first stops a replaced item from still calling into this view
            // model.
            if (oldValue != null) {
                oldValue.PropertyChanged -= ItemToDisplay_PropertyChanged;
                oldValue.DataPropertyChanged -= ItemToDisplay_DataPropertyChanged;
                oldValue.DisplayInvalidated -= ItemToDisplay_DisplayInvalidated;
            }
            if (newValue != null) {
                newValue.PropertyChanged += ItemToDisplay_PropertyChanged;
                newValue.DataPropertyChanged += ItemToDisplay_DataPropertyChanged;
                newValue.DisplayInvalidated += ItemToDisplay_DisplayInvalidated;
            }
            // Also runs when the new value is null, in which case PropagateNewItemValues returns
            // early and the style editor keeps the previous item's style.
            PropagateNewItemValues(newValue);
        }

        protected virtual void PropagateNewItemValues(TRundownItem? newItem) {
            if (newItem == null) {
                return;
            }
            // The cast exposes the DTO's Style; "as TextStyle" yields null when the style is not a
            // TextStyle, so the editor is then given null.
            ForegroundStyleEditorViewModel.Style = ((GenericRundownItemDTO<TStyle>)newItem.Data).Style as TextStyle;
        }


        /// <summary>
        /// Override me if you need to update things
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ItemToDisplay_PropertyChanged(object? sender, PropertyChangedEventArgs e) {
        }
        /// <summary>
        /// Override me if you need to update things
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ItemToDisplay_DisplayInvalidated(object? sender, EventArgs e) {
        }
        /// <summary>
        /// Override me if you need to update things
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ItemToDisplay_DataPropertyChanged(object? sender, PropertyChangedEventArgs e) {
        }
    }
}
