using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Core;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.Database;
using DrareRa.Libraries.CueLists;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Represents a set of slides in a presentation
    /// </summary>
    public class SlidesRundownItem : RundownItemSingleCue<SlidesRundownItemDTO, Slide, SlideStyle>
    {
        /// <summary>
        /// The slide set for this item
        /// </summary>
        public SlideSet? SlideSet => database?.SlideSets[Data.Index];

        public SlidesRundownItem(SlidesRundownItemDTO data, IDatabase? database, Preferences preferences) : base(data, database, preferences)
        {

        }

        /// <summary>
        /// Refreshes the cuelist
        /// </summary>
        public override void RefreshCuelist()
        {
            // Without a database there is nothing to look up, so the cuelist and existence flag
            // keep their previous values.
            if (database == null) return;

            ItemExists = database.SlideSets.ItemExists(Data.Index);

            var slideSet = ItemExists ? database.SlideSets[Data.Index] : null;

            // Each slide becomes one cue; the list is an immutable copy, so later edits to the
            // slide set are only seen after another refresh.
            Cuelist = slideSet == null ? ImmutableList<ICue>.Empty : ImmutableList.ToImmutableList<ICue>(slideSet.Slides);

            if (database.SlideSets is not null)
            {
                // A weak handler lets the database event not keep this item alive; each refresh
                // registers it again.
                WeakEventManager<SlideSetDatabase, DatabaseItemEventArgs>.AddHandler(database.SlideSets, nameof(SlideSetDatabase.ItemChanged), SlideSetDatabase_SlideSetUpdated);
            }
        }

        /// <summary>
        /// event listener for when the slide set is updated in the database
        /// i.e. if the title has been changed so we can update the index (because the index is the title)
        /// </summary>
        private void SlideSetDatabase_SlideSetUpdated(object? sender, DatabaseItemEventArgs e)
        {
            // Only renames of this item's own set are followed, since the index is the set's title
            // and would otherwise point at a missing entry.
            if (e.ItemIndex == Data.Index && e.EventType == EditEventType.Rename)
            {
                Data.Index = e.NewIndex;
                // The displayed title is kept equal to the new index so the item shows the renamed
                // set's name.
                Data.Title = e.NewIndex;
            }
        }

        /// <summary>
        /// Builds display settings for the given cue.
        /// </summary>
        /// <param name="cue"></param>
        public override DisplaySettings BuildDisplaySettings(Slide cue)
        {
            var settings = new DisplaySettings()
            {
                Title = Data.Title,
            };

            settings.Layers.AddRange(cue.BuildSlideLayers(preferences.DatabaseLocation));

            return settings;
        }
        /// <summary>
        /// Returns the slide matching the given one rather than the one after it; looping runs in
        /// single cue mode based on the selection.
        /// </summary>
        public override Slide? GetNextCue(Slide? currentCue)
        {
            Slide? selection = currentCue;

            // cuelist looping is always in single cue mode based on the selection
            if (SlideSet?.Slides?.Count is null or 0) return null;

            if(selection == null)
            {
                return GetFirstCueTyped();
            }

            // If the given slide is not in the set, IndexOf gives -1 and the first slide is given.
            int indexOfSelection = SlideSet.Slides.IndexOf(selection);
            if (indexOfSelection < 0) return GetFirstCueTyped();

            return SlideSet.Slides[indexOfSelection];
        }

        /// <summary>
        /// Like GetNextCue, returns the slide matching the given one; with no selection it starts
        /// from the last slide.
        /// </summary>
        public override Slide? GetPreviousCue(Slide? currentCue)
        {
            Slide? selection = currentCue;

            // cuelist looping is always in single cue mode based on the selection
            if (SlideSet == null || SlideSet.Slides == null || SlideSet.Slides.Count == 0) return null;

            if (selection == null)
            {
                return GetLastCueTyped();
            }

            int indexOfSelection = SlideSet.Slides.IndexOf(selection);
            if (indexOfSelection < 0) return GetLastCueTyped();

            return SlideSet.Slides[indexOfSelection];
        }
    }
}
