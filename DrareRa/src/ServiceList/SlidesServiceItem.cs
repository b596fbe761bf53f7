/*
 * Represents a slide set in the service list by its database index, and resolves the set from the
 * slide set database on every read of SlideSet instead of holding it. A weak handler on the
 * database's item-changed event keeps Index and Title in step when the set is renamed, and
 * refreshes the exists flag on any change to that index. The sub-items are the set's Slide
 * objects. The navigation methods step through SlideSet.Slides, and BuildDisplaySettings turns one
 * slide into display layers.
 */
using System.Linq;
using System.Windows;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.Languages;

namespace DrareRa.ServiceList
{
    [Serializable]
    public class SlidesServiceItem: ServiceItem
    {
        /// <summary>
        /// Looked up through Index on each read, so after a rename or delete the result follows
        /// whatever the database then holds for that index.
        /// </summary>
        [XmlIgnore]
        public SlideSet SlideSet => DrareRaApp.Model.SlideSetDatabase[Index];
        public SlidesServiceItem(string name, string index) : base(name, index)
        {
            // WeakEventManager lets the database raise events to this item without the database
            // holding a strong reference to it.
            WeakEventManager<SlideSetDatabase, DatabaseItemEventArgs>.AddHandler(DrareRaApp.Model.SlideSetDatabase, nameof(SlideSetDatabase.ItemChanged), SlideSetDatabase_SlideSetUpdated);

            Reload();
        }

        /// <summary>
        /// The default name is the localized new-object text filled with the localized Slides type
        /// name, and the index is empty.
        /// </summary>
        public SlidesServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Slides)), "")
        {

        }

        public override void Reload()
        {

        }

        private void SlideSetDatabase_SlideSetUpdated(object? sender, DatabaseItemEventArgs e)
        {
            if (e.Index == Index)
            {
                if (e.EventType == EditEventType.Rename)
                {
                    // A renamed set is followed, so both the lookup key and the shown title take
                    // the new index.
                    Index = e.NewIndex;
                    Title = e.NewIndex;
                }

                // Runs for every change so the exists flag tracks the database.
                CheckItemExistsChanged();
            }
        }

        protected override bool checkItemExists()
        {
            return DrareRaApp.Model.SlideSetDatabase.ItemExists(Index);
        }

        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            DisplaySettings returner = new() { Title = Title };

            // A slide that is not in the current set, or a sub-item of another type, yields
            // settings with only the title and no layers.
            if (subItem is Slide s && SlideSet.Slides.Contains(subItem))
            {
                returner.Layers.AddRange(s.BuildSlideLayers(DrareRaApp.Model.CurrentSettings.DatabaseLocation));
            }

            return returner;
        }

        public override object? SelectNextSubItem(object? currentSubItem, bool wrapSelection)
        {
            var slide = currentSubItem as Slide;

            if (SlideSet == null || SlideSet.Slides == null || SlideSet.Slides.Count == 0)
            {
                return null;
            }
            if (slide == null)
            {
                return SelectFirstSubItem();
            }

            int index = SlideSet.Slides.IndexOf(slide);
            // Steps forward unless already on the last slide with wrapping off, where it stays
            // put. With 3 slides at index 2 and wrapping on, (2 + 1) % 3 gives 0. A slide missing
            // from the set has an IndexOf of -1, which moves it to 0, the first slide.
            if (index < SlideSet.Slides.Count - 1 || wrapSelection)
            {
                index = (index + 1) % SlideSet.Slides.Count;
            }

            return SlideSet.Slides[index];
        }

        public override object? SelectPreviousSubItem(object? currentSubItem, bool wrapSelection)
        {
            var slide = currentSubItem as Slide;

            if (SlideSet == null || SlideSet.Slides == null || SlideSet.Slides.Count == 0)
            {
                return null;
            }
            if (slide == null)
            {
                return SelectLastSubItem();
            }

            int index = SlideSet.Slides.IndexOf(slide);
            // A slide no longer in the set is treated like no selection and goes to the last
            // slide.
            if (index < 0)
            {
                return SelectLastSubItem();
            }
            // At the first slide without wrapping it stays; with wrapping, 3 slides at index 0
            // give (0 - 1 + 3) % 3 = 2, the last slide.
            if (index > 0 || wrapSelection)
            {
                index = (index - 1 + SlideSet.Slides.Count) % SlideSet.Slides.Count;
            }

            return SlideSet.Slides[index];
        }

        public override object? SelectFirstSubItem()
        {
            if (SlideSet != null && SlideSet.Slides != null && SlideSet.Slides.Count > 0)
            {
                return SlideSet.Slides[0];
            }

            return null;
        }

        public override object? SelectLastSubItem()
        {
            if (SlideSet != null && SlideSet.Slides != null && SlideSet.Slides.Count > 0)
            {
                return SlideSet.Slides[SlideSet.Slides.Count - 1];
            }

            return null;
        }

        public override bool IsLastItem(object? subItem)
        {
            var slide = subItem as Slide;

            return SlideSet.Slides.IndexOf(slide) == SlideSet.Slides.Count - 1;
        }

        public override bool IsFirstItem(object? subItem)
        {
            var slide = subItem as Slide;

            return SlideSet.Slides.IndexOf(slide) == 0;
        }
    }
}
