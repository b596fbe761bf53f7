using System;

using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using Ninject;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Creates PowerPoint items; background option hidden, no settings defaults, instant add.
    /// </summary>
    public class PowerPointItemFactory : RundownItemFactory
    {
        private readonly IModel model;

        public PowerPointItemFactory(IModel model)
        {
            this.model = model;
        }

        public override string IconKey => "Image.PowerPointRundownItemSmall";
        public override string IconLargeKey => "Image.PowerPointRundownItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => true;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;
        public override RundownItemTypes RundownItemType => RundownItemTypes.PowerPoint;

        public override BackgroundSettings? DefaultBackgroundFromSettings() => null;
        public override Style? DefaultStyleFromSettings() => null;

        public override RundownItemDTO GenerateItem(IModel model) => new PowerPointRundownItemDTO();

        public override Type ItemType() => typeof(PowerPointRundownItem);

        protected override CuelistViewModel generateViewModel(RundownItem item)
        {
            // The item is passed as PowerPointRundownItem; another type gives the view model null.
            PowerPointListViewModel viewModel = DrareRaApp.IocContainer.Get<PowerPointListViewModel>();
            viewModel.ItemToDisplay = item as PowerPointRundownItem;
            return viewModel;
        }
    }
}
