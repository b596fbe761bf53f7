/*
 * Describes the slides service item type to the rest of the application: icon keys, display flags,
 * the item type, defaults read from the current settings, and factories for new items and view
 * models. GenerateNewSlide combines those defaults to build a ready-to-use slide.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;
using System;

namespace DrareRa.ServiceList
{
    public class SlidesItemController : ServiceItemController
    {
        public override string IconKey => "Image.SlidesServiceItemSmall";
        public override string IconLargeKey => "Image.SlidesServiceItemLarge";

        public override bool AddHidden => false;
        public override bool BackgroundHidden => false;
        public override bool InstantAdd => false;
        public override bool LowPriorityBackground => false;

        public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Slides;

        public override BackgroundSettings DefaultBackgroundFromSettings()
        {
            // Returns the settings object itself, not a copy, so changes made through it affect
            // the shared default.
            return DrareRaApp.Model.CurrentSettings.Slides.DefaultBackground;
        }

        public override Style DefaultStyleFromSettings()
        {
            // Cloned, so editing the returned style leaves the default in settings unchanged.
            return (Style)DrareRaApp.Model.CurrentSettings.Slides.DefaultStyle.Clone();
        }

        public override ServiceItem GenerateItem()
        {
            return new SlidesServiceItem();
        }

        public override Type ItemType()
        {
            return typeof(SlidesServiceItem);
        }

        protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item)
        {
            // Items whose ItemExists is false get no view model and return null.
            if(item.ItemExists)
                return new SlidesListViewModel((SlidesServiceItem)item);
            return null;
        }

        public Slide GenerateNewSlide(string text = "")
        {
            // The default style is cast to TextStyle, so a default of any other style type makes
            // this throw InvalidCastException.
            return new Slide()
            {
                Text = text,
                Background = DefaultBackgroundFromSettings(),
                Style = (TextStyle)DefaultStyleFromSettings(),
                Time = DrareRaApp.Model.CurrentSettings.Slides.DefaultTime
            };
        }
    }
}
