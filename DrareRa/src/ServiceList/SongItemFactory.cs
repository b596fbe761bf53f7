/*
 * Supplies song rundown items: GenerateItem returns a new empty SongRundownItemDTO, ItemType
 * reports SongRundownItem, and generateViewModel takes a LyricsListViewModel from the app's
 * Ninject container and points it at the item. The default background and style are read from the
 * Songs section of the model's current settings each time they are asked for. The model given to
 * the constructor is the one used for those reads; GenerateItem does not read its own model
 * argument.
 */
using System;

using Ninject;

using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.Database;
using DrareRa.Model;
using DrareRa.ViewModel;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Fundamental implementation of RundownItemFactory
    /// </summary>
    public class SongItemFactory : RundownItemFactory
    {
        /// <summary>
        /// Kept for the default-settings lookups, which read CurrentSettings on every call, so they
        /// return whatever the settings hold at that moment.
        /// </summary>
        private IModel model;

        public override string IconKey => "Image.SongRundownItemSmall";
        public override string IconLargeKey => "Image.SongRundownItemLarge";
        public override bool BackgroundHidden { get; } = false;
        public override bool LowPriorityBackground { get; } = false;

        public override RundownItemTypes RundownItemType => RundownItemTypes.Song;

        public override bool InstantAdd { get; } = false;

        /// <summary>
        /// Whether the item will be added to the Rundown
        /// </summary>
        public override bool AddHidden { get; } = false;

        public SongItemFactory(IModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// The type of item that this factory generates
        /// </summary>
        /// <returns></returns>
        public override Type ItemType()
        {
            return typeof(SongRundownItem);
        }

        /// <summary>
        /// Generates a new item
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override RundownItemDTO GenerateItem(IModel model)
        {
            // Returns a DTO with only its constructor defaults.
            return new SongRundownItemDTO();
        }

        protected override CuelistViewModel generateViewModel(RundownItem item)
        {
            LyricsListViewModel lyricsListVM = DrareRaApp.IocContainer.Get<LyricsListViewModel>();
            // The `as` cast yields null for an item that is not a SongRundownItem, so the view
            // model then gets nothing to display instead of an exception.
            lyricsListVM.ItemToDisplay = item as SongRundownItem;
            return lyricsListVM;
        }

        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            return model.CurrentSettings.Songs.DefaultBackground;
        }

        public override Style DefaultStyleFromSettings()
        {
            return model.CurrentSettings.Songs.DefaultStyle;
        }
    }
}
