using DrareRa.Managers.GoogleSlides;
using DrareRa.ProActivation;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using System;
using DrareRa.Managers.Images;
using DrareRa.ServiceList;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers.Videos;
using System.Threading.Tasks;
using System.ComponentModel;

namespace DrareRa.Model
{
    /// <summary>
    /// Contains the interface specification for <see cref="Model"></see>.
    /// </summary>
    public interface IModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The licence activation manager.
        /// </summary>
        IActivationManager ActivationManager { get; set; }

        /// <summary>
        /// The alerter to display alerts with.
        /// </summary>
        Alerter Alerter { get; set; }

        /// <summary>
        /// Whether or not the service is ready to proceed to the next slide.
        /// </summary>
        /// <remarks>Used only when a timer is set</remarks>
        bool AutoProgressActive { get; set; }

        /// <summary>
        /// The bible textual information.
        /// </summary>
        BibleDatabase BibleDatabase { get; set; }

        /// <summary>
        /// The application settings.
        /// </summary>
        ApplicationSettings CurrentSettings { get; set; }

        /// <summary>
        /// The default bible version.
        /// </summary>
        Bible DefaultBible { get; }

        /// <summary>
        /// Keeps track of displays.
        /// </summary>
        DisplaysController DisplaysController { get; }

        /// <summary>
        /// The manager for Google Slides.
        /// </summary>
        GoogleSlidesManager GoogleSlidesManager { get; set; }

        /// <summary>
        /// Image thumbnail manager.
        /// </summary>
        ThumbnailManager ThumbnailManager { get; set; }

        /// <summary>
        /// Controller for the presentation of image service items.
        /// </summary>
        ImageItemController ImageItemController { get; }

        /// <summary>
        /// The display settings currently being used.
        /// </summary>
        DisplaySettings LiveDisplaySettings { get; set; }

        /// <summary>
        /// The service item currently live.
        /// </summary>
        ServiceItem LiveServiceItem { get; set; }

        /// <summary>
        /// The service sub-item currently live.
        /// </summary>
        object LiveServiceSubItem { get; set; }
        
        /// <summary>
        /// The notifier to display notifications against.
        /// </summary>
        Notifier Notifier { get; set; }

        /// <summary>
        /// The power point controller.
        /// </summary>
        PowerpointController PowerPointController { get; }

        /// <summary>
        /// Controller for PowerPoint service items.
        /// </summary>
        PowerPointItemController PowerPointItemController { get; }

        /// <summary>
        /// The display settings currently being used.
        /// </summary>
        DisplaySettings PreviewDisplaySettings { get; set; }

        /// <summary>
        /// The current service item controller.
        /// </summary>
        ServiceItemController SelectedItemController { get; }

        /// <summary>
        /// The current service item currently being edited.
        /// </summary>
        ServiceItem SelectedServiceItem { get; set; }

        /// <summary>
        /// The current service sub-item being edited.
        /// </summary>
        object SelectedServiceSubItem { get; set; }

        /// <summary>
        /// The current transition being used.
        /// </summary>
        TransitionDescription SelectedTransition { get; set; }

        /// <summary>
        /// The service list currently being worked on.
        /// </summary>
        ServiceList.ServiceList ServiceList { get; set; }

        /// <summary>
        /// The path and name of the settings file.
        /// </summary>
        string SettingsPath { get; }

        /// <summary>
        /// The latest slide set textual information.
        /// </summary>
        SlideSetDatabase SlideSetDatabase { get; set; }

        /// <summary>
        /// Controller for slide set service items.
        /// </summary>
        SlidesItemController SlidesItemController { get; }

        /// <summary>
        /// The latest song textual information.
        /// </summary>
        SongDatabase SongDatabase { get; set; }

        /// <summary>
        /// Controller for song service items.
        /// </summary>
        SongItemController SongItemController { get; }

        /// <summary>
        /// Handler for spellchecking.
        /// </summary>
        SpellCheckHandler SpellCheckHandler { get; }

        /// <summary>
        /// Controller for the bible service items.
        /// </summary>
        BibleItemController BibleItemController { get; }

        /// <summary>
        /// Controller for video stream service items.
        /// </summary>
        StreamItemController StreamItemController { get; }

        /// <summary>
        /// Controller for the time service items.
        /// </summary>
        TimeItemController TimeItemController { get; }

        /// <summary>
        /// The transition duration to use in the application.
        /// </summary>
        double TransitionDuration { get; set; }

        /// <summary>
        /// Controller for the video service items.
        /// </summary>
        VideoItemController VideoItemController { get; }

        /// <summary>
        /// The video manager.
        /// </summary>
        VideoManager VideoManager { get; set; }

        /// <summary>
        /// Controller for the webpage service items.
        /// </summary>
        WebpageItemController WebpageItemController { get; }

        /// <summary>
        /// Adds a service item to the current service list.
        /// </summary>
        /// <param name="serviceItem">The service item to be added.</param>
        void AddItemToServiceList(ServiceItem serviceItem);

        /// <summary>
        /// Adds a song to the current service list.
        /// </summary>
        /// <param name="serviceItem">The song to be added.</param>
        /// <param name="autoVerseItem">A verse item to use to automatically present the first verse of the song or null.</param>
        void AddSongToServiceList(ServiceItem serviceItem, DrareRa.DataStructures.Database.Songs.Verse autoVerseItem);

        /// <summary>
        /// Go to the service item after the current live item.
        /// </summary>
        void ClickerSelectAfterLive();

        /// <summary>
        /// Go to the previously selected service item before the current live item.
        /// </summary>
        void ClickerSelectBeforeLive();

        /// <summary>
        /// Event raised when the selected service item property is changed.
        /// </summary>
        event EventHandler<PropertyChangedEventArgs> SelectedServiceItemPropertyChanged;

        /// <summary>
        /// Commences the presentation of the selected service item.
        /// </summary>
        void GoLive();

        /// <summary>
        /// Commences the presentation of the specified live service item instantaneously.
        /// </summary>
        /// <param name="liveServiceItem">The service item to start presenting live.</param>
        /// <param name="liveServiceSubItem">The service subitem to start presenting live.</param>
        /// <param name="liveSettings">The settings that should be received.</param>
        void GoLiveWithoutSelectionInstant(ServiceItem liveServiceItem, object liveServiceSubItem, DisplaySettings liveSettings);

        /// <summary>
        /// Loads the application database into the model.
        /// </summary>
        void LoadDatabase();

        /// <summary>
        /// Loads any bibles that the user has purchased from Drarera.
        /// </summary>
        void LoadPurchasedBibles();

        /// <summary>
        /// Loads the application settings into the model.
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Rebuilds the preview output from the current selection.
        /// </summary>
        void RebuildPreview();

        /// <summary>
        /// Swaps oldItem for newItem in the current service list.
        /// </summary>
        void ReplaceServiceItem(ServiceItem oldItem, ServiceItem newItem);

        /// <summary>
        /// Saves the current settings to disk.
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Applies the style to every service item of the given type.
        /// </summary>
        void SetAllItemStyle(Type itemType, Style style);

        /// <summary>
        /// Checks for updates to Drarera.
        /// </summary>
        Task TryCheckForUpdatesAsync(bool shouldShowNoUpdateNotification = true);

        /// <summary>
        /// Updates the default bible.
        /// </summary>
        void UpdateDefaultBible();

        /// <summary>
        /// Updates the application settings.
        /// </summary>
        void UpdateSettings();
    }
}
