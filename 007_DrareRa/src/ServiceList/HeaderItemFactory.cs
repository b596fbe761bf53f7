using DrareRa.DataStructures.Settings;
using DrareRa.Model;
using DrareRa.ViewModel;

using Ninject;

using System;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Creates header items; they are instantly added, hidden from the add options, have no
    /// background or style defaults, and have no cue view.
    /// </summary>
    public class HeaderItemFactory : RundownItemFactory
    {
        private readonly IModel model;

        public HeaderItemFactory(IModel model)
        {
            this.model = model;
        }

        public override string IconKey => "Image.HeaderRundownItemSmall";
        public override string IconLargeKey => "Image.HeaderRundownItemLarge";

        public override bool AddHidden => true;
        public override bool BackgroundHidden => true;
        public override bool InstantAdd => true;

        public override bool LowPriorityBackground => false;
        public override RundownItemTypes RundownItemType => RundownItemTypes.Header;

        public override BackgroundSettings? DefaultBackgroundFromSettings() => null;
        public override Style? DefaultStyleFromSettings() => null;

        public override RundownItemDTO GenerateItem(IModel model) => new HeaderRundownItemDTO();

        public override Type ItemType() => typeof(HeaderRundownItem);

        protected override CuelistViewModel? generateViewModel(RundownItem item)
            => null;
    }
}
