/*
 * Describes Google Slides rundown items to the rundown: icon keys, visibility and add flags, and
 * the item type. GenerateItem returns an empty GoogleSlidesRundownItemDTO, and generateViewModel
 * resolves a GoogleSlidesItemViewModel from the app's container and binds the given item to it.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using Ninject;

using System;

namespace DrareRa.ServiceList
{
    public class GoogleSlidesItemFactory : RundownItemFactory
    {
        private readonly IModel model;

        public GoogleSlidesItemFactory(IModel model)
        {
            this.model = model;
        }

        public override string IconKey => "Image.GoogleSlidesRundownItemSmall";
        public override string IconLargeKey => "Image.GoogleSlidesRundownItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => true;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;
        public override RundownItemTypes RundownItemType => RundownItemTypes.GoogleSlides;

        /// <summary>
        /// Both defaults are null, so these items get no background or style from settings.
        /// </summary>
        public override BackgroundSettings? DefaultBackgroundFromSettings() => null;
        public override Style? DefaultStyleFromSettings() => null;

        public override RundownItemDTO GenerateItem(IModel model) => new GoogleSlidesRundownItemDTO();

        public override Type ItemType() => typeof(GoogleSlidesRundownItem);

        protected override CuelistViewModel generateViewModel(RundownItem item)
        {
            GoogleSlidesItemViewModel viewModel = DrareRaApp.IocContainer.Get<GoogleSlidesItemViewModel>();
            // The as cast leaves ItemToDisplay null when the item is any other rundown item type.
            viewModel.ItemToDisplay = item as GoogleSlidesRundownItem;
            return viewModel;
        }
    }
}
