using CommunityToolkit.Mvvm.ComponentModel;

using DrareRa.Core.Exceptions;
using DrareRa.Core.Interfaces;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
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
    public partial class GoogleSlidesRundownItem : RundownItemSingleCue<GoogleSlidesRundownItemDTO, SubSlide, Style>
    {
        private readonly GoogleSlidesManager googleSlidesManager;

        /// <summary>
        /// Data.Index holds the presentation id that this preview URL is built from.
        /// </summary>
        private string previewUrl => $"https://docs.google.com/presentation/d/{Data.Index}/preview";

        [ObservableProperty]
        private ObservableCollection<SubSlide> slides = new();

        public GoogleSlidesRundownItem(GoogleSlidesRundownItemDTO data, DataStructures.Database.IDatabase database, Preferences preferences, GoogleSlidesManager googleSlidesManager)
            : base(data, database, preferences)
        {
            this.googleSlidesManager = googleSlidesManager;
        }

        /// <summary>
        /// async void: exceptions from the manager are not returned to the caller, and the method
        /// returns before the title and slides are filled in.
        /// </summary>
        public async void RetrieveSlideInfoAsync(int screenWidth, int screenHeight, GoogleSlidesMode mode)
        {
            var dto = Data;
            var title = await googleSlidesManager.RetrievePresentationTitleAsync(Data.Index);
            dto.Title = title;

            // Slides is filled in place, so views bound to the observable collection update as it
            // grows.
            await googleSlidesManager.PopulateSlidesCollectionAsync(Data.Index, Slides, mode, screenWidth, screenHeight);
        }

        public override DisplaySettings BuildDisplaySettings(SubSlide cue)
        {
            // The display is only the slide layer; no text, background or title is set.
            return new DisplaySettings()
            {
                Layers =
                {
                    new GoogleSlideLayerSettings(cue)
                }
            };
        }
    }
}
