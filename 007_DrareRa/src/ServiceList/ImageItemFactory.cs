using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using Ninject;

using System;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Creates image items; the image background is low priority and the defaults come from the
    /// current media settings.
    /// </summary>
    public class ImageItemFactory : RundownItemFactory
    {
        private readonly IModel model;

        public ImageItemFactory(IModel model)
        {
            this.model = model;
        }

        public override string IconKey => "Image.ImageRundownItemSmall";
        public override string IconLargeKey => "Image.ImageRundownItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => false;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => true;
        public override RundownItemTypes RundownItemType => RundownItemTypes.Image;

        /// <summary>
        /// Read from the current settings on each call, so later settings changes affect new items.
        /// </summary>
        public override BackgroundSettings? DefaultBackgroundFromSettings() => model.CurrentSettings.Media.DefaultImageBackground;
        public override Style? DefaultStyleFromSettings() => model.CurrentSettings.Media.DefaultImageStyle;

        public override RundownItemDTO GenerateItem(IModel model) => new ImageRundownItemDTO();

        public override Type ItemType() => typeof(ImageRundownItem);

        protected override CuelistViewModel generateViewModel(RundownItem item)
        {
            MediaCuelistViewModel viewModel = DrareRaApp.IocContainer.Get<MediaCuelistViewModel>();
            viewModel.ItemToDisplay = item;
            return viewModel;
        }
    }
}
