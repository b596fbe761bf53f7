using CommunityToolkit.Mvvm.ComponentModel;

using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers.GoogleSlides;
using DrareRa.ServiceList;

using NLog;

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Xml.Serialization;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// A Google Slides presentation; its sub-items are the sub-slides, loaded from the presentation.
    /// </summary>
    [Serializable]
    public partial class GoogleSlidesServiceItem : ServiceItem
    {
        private GoogleSlidesManager googleSlidesManager => DrareRaApp.Model.GoogleSlidesManager;

        /// <summary>
        /// Index holds the presentation id that this preview URL is built from.
        /// </summary>
        private string previewUrl => $"https://docs.google.com/presentation/d/{Index}/preview";

        [ObservableProperty]
        [property: XmlIgnore]
        private ObservableCollection<SubSlide> slides = new();

        public GoogleSlidesServiceItem(string name, string index)
            : base(name, index)
        {
        }

        public GoogleSlidesServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.GoogleSlides)), "") { }

        /// <summary>
        /// async void: exceptions from the manager are not returned to the caller, and the method
        /// returns before the title and slides are filled in.
        /// </summary>
        public async void RetrieveSlideInfoAsync(int screenWidth, int screenHeight, GoogleSlidesMode mode)
        {
            Title = await googleSlidesManager.RetrievePresentationTitleAsync(Index);

            // Slides is filled in place, so views bound to the observable collection update as it
            // grows.
            await googleSlidesManager.PopulateSlidesCollectionAsync(Index, Slides, mode, screenWidth, screenHeight);
        }

        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            // Anything but a sub-slide gives an empty display.
            if (subItem is not SubSlide cue)
                return new DisplaySettings();

            // The display is only the slide layer; no text, background or title is set.
            return new DisplaySettings()
            {
                Layers =
                {
                    new GoogleSlideLayerSettings(cue)
                }
            };
        }
    
        /// <summary>
        /// The presentation is loaded when it is shown, so there is nothing to reload here.
        /// </summary>
        public override void Reload() { }

        // The presentation is online and cannot be checked here.
        protected override bool checkItemExists() => true;

        /// <summary>
        /// Null when there are no sub-slides.
        /// </summary>
        public override object SelectFirstSubItem() => Slides.FirstOrDefault();

        public override object SelectLastSubItem() => Slides.LastOrDefault();

        /// <summary>
        /// Null once past the end; a sub-slide not in the list gives the first one.
        /// </summary>
        public override object SelectNextSubItem(object currentSubItem, bool wrapSelection)
        {
            int nextIndex = Slides.IndexOf(currentSubItem as SubSlide) + 1;
            return nextIndex >= Slides.Count ? null : Slides[nextIndex];
        }

        public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection)
        {
            int previousIndex = Slides.IndexOf(currentSubItem as SubSlide) - 1;
            return previousIndex < 0 ? null : Slides[previousIndex];
        }

        public override bool IsFirstItem(object subItem) => Slides.IndexOf(subItem as SubSlide) <= 0;

        public override bool IsLastItem(object subItem) => Slides.IndexOf(subItem as SubSlide) == Slides.Count - 1;
    }
}
