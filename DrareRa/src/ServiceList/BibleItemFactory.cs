/*
 * Supplies the Bible kind of rundown item. It fixes the icon resource keys and sets every option
 * flag to false. The default background and style come from the Bible section of the current
 * settings of the model given to the constructor. New items start as an empty BibleRundownItemDTO,
 * and an item is shown through a BiblePassageListViewModel taken from the app's Ninject container.
 */
using DrareRa.Controller;
using DrareRa.Controller.View;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.Repositories;
using DrareRa.ViewModel;
using Ninject;
using Ninject.Extensions.Conventions;
using System;

namespace DrareRa.ServiceList
{
    public class BibleItemFactory : RundownItemFactory
    {
        /// <summary>
        /// Used only for the settings defaults; GenerateItem gets its own model argument and does
        /// not use it.
        /// </summary>
        private IModel model;

        public BibleItemFactory(IModel model)
        {
            this.model = model;
        }
        
        public override string IconKey
        {
            get => "Image.BibleRundownItemSmall";
        }
        public override string IconLargeKey
        {
            get => "Image.BibleRundownItemLarge";
        }
        public override bool AddHidden
        {
            get => false;
        }
        public override bool BackgroundHidden
        {
            get => false;
        }
        public override bool InstantAdd
        {
            get => false;
        }
        public override bool LowPriorityBackground
        {
            get => false;
        }
        public override RundownItemTypes RundownItemType => RundownItemTypes.Bible;

        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            // Read from the model on each call, so a settings change applies to the next item
            // without rebuilding the factory.
            return model.CurrentSettings.Bibles.DefaultBackground;
        }

        public override DataStructures.Settings.Style DefaultStyleFromSettings()
        {
            return model.CurrentSettings.Bibles.DefaultStyle;
        }

        public override RundownItemDTO GenerateItem(IModel model)
        {
            return new BibleRundownItemDTO();
        }

        public override Type ItemType()
        {
            return typeof(BibleRundownItem);
        }

        protected override CuelistViewModel generateViewModel(RundownItem item)
        {
            var viewModel = DrareRaApp.IocContainer.Get<BiblePassageListViewModel>();
            // The `as` cast gives null for an item that is not a BibleRundownItem, so the view
            // model then gets no item instead of an exception.
            viewModel.ItemToDisplay = item as BibleRundownItem;
            return viewModel;
        }
    }
}
