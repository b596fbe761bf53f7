/*
 * Displays a song service item: its verse list, the selected and live verse, verse order choice,
 * text styling and quick editing of lyrics. The selected and live verse are stored on the shared
 * application model, and the matching model notifications are re-raised here. The advanced
 * quick-edit text is a round trip. UnparseSong turns the song into text, and setting that text
 * parses it back into the song's verses and default order, then reloads the lyrics. Quick editing
 * starts on a right-button release that followed a right-button press. It ends through
 * EndQuickEdit, which may save the song, rebuilds the preview and regenerates the text.
 */
using CommunityToolkit.Mvvm.Input;

using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.Settings;

using DrareRa.Languages;

using DrareRa.ServiceList;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.ViewModel
{
    public class LyricsListViewModel : ServiceItemDisplayViewModel
    {
        VerseOrdersViewModel verseOrdersViewModel = null;
        bool isQuickEditingLyrics = false;
        bool isAdvancedQuickEditingLyrics = false;
        /// <summary>
        /// Set while parsed text is being applied, so a nested set of AdvancedQuickEditLyrics does
        /// nothing.
        /// </summary>
        bool updatingAdvancedQuickEditLyrics = false;
        string advancedQuickEditLyrics = null;
        ForegroundStyleEditorViewModel foregroundStyleEditorViewModel = null;

        /// <summary>
        /// Records whether the right button was down at the last mouse-down, so StartQuickEdit
        /// reacts only to a full right click.
        /// </summary>
        bool rightMouse = false;
        /// <summary>
        /// Each command is created on first access and then reused.
        /// </summary>
        ICommand mouseDownEvent = null, startQuickEdit = null, endQuickEdit = null;

        /// <summary>
        /// Builds a sample song for the parameterless constructor: four verses, a default order of
        /// 1 to 4, and two custom orders that repeat verse 1.
        /// </summary>
        public static SongServiceItem generateDefaultItem()
        {
            var sItem = new SongServiceItem("Amazing Grace", "amazing grace.xml");

            sItem.Song = new Song();
            sItem.Song.Words = new List<Verse>()
             {
                 new Verse(SongVerseTypes.Verse, 1, "a", "Amazing Grace, how sweet the sound,<br/>That saved a wretch like me.<br/>I once was lost but now am found,<br/>Was blind, but now I see."),
                 new Verse(SongVerseTypes.Verse, 2, "a", "T'was Grace that taught my heart to fear.<br/>And Grace, my fears relieved.<br/>How precious did that Grace appear<br/>The hour I first believed."),
                 new Verse(SongVerseTypes.Verse, 3, "a", "The third verse"),
                 new Verse(SongVerseTypes.Verse, 4, "a", "The fourth verse"),
             };
            sItem.Song.DefaultVerseOrder = new NamedVerseOrder(
                    ImmutableList.Create(
                        new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                        new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
                        new VerseDescriptor(SongVerseTypes.Verse, 3, "a"),
                        new VerseDescriptor(SongVerseTypes.Verse, 4, "a")), true);
            sItem.Song.CustomVerseOrders = ImmutableList.Create(new NamedVerseOrder[]
                {
                        new NamedVerseOrder(new List<VerseDescriptor>() {
                            new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 3, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                        }, false) { Name = "First Custom order" },
                        new NamedVerseOrder(new List<VerseDescriptor>() {
                            new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 3, "a"),
                            new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
                        }, false) { Name = "Second Custom order" },
                });

            return sItem;
        }

        public SongServiceItem SongItemToDisplay => ItemToDisplay as SongServiceItem;
        /// <summary>
        /// True when there is no model. Otherwise the list must not be exported, and styling must
        /// either not be hidden or the user must not be pro. So a pro user with StylingHidden gets
        /// false, while a non-pro user gets true either way.
        /// </summary>
        public bool StylingVisible => DrareRaApp.Model == null ||
            !DrareRaApp.Model.ServiceList.IsExported && (!DrareRaApp.Model.CurrentSettings.BasicMode.StylingHidden || !DrareRaApp.Model.ActivationManager.IsProUser);
        public SongStyle Style
        {
            // Falls back to the songs default style from current settings when the item has no
            // style of its own.
            get { return (SongStyle)ItemToDisplay.Style ?? Model?.CurrentSettings.Songs.DefaultStyle; }
            set { ItemToDisplay.Style = value; }
        }
        public ImmutableList<SongVerseDisplayVM> Lyrics => SongItemToDisplay.Lyrics;
        public SongVerseDisplayVM SelectedVerse
        {
            get => DrareRaApp.Model?.SelectedServiceSubItem as SongVerseDisplayVM ?? null;
            set
            {
                if (DrareRaApp.Model == null) return;
                DrareRaApp.Model.SelectedServiceSubItem = value;
            }
        }
        public SongVerseDisplayVM LiveVerse
        {
            get
            {
                // A verse counts as live only when the live service item is this item and the live
                // sub-item's exact runtime type is SongVerseDisplayVM. Otherwise the result is
                // null.
                if (DrareRaApp.Model?.LiveServiceItem == ItemToDisplay)
                {
                    if (DrareRaApp.Model?.LiveServiceSubItem != null)
                    {
                        if (DrareRaApp.Model?.LiveServiceSubItem.GetType() == typeof(SongVerseDisplayVM))
                        {
                            return (SongVerseDisplayVM)DrareRaApp.Model?.LiveServiceSubItem;
                        }
                    }
                }
                return null;
            }
            set
            {
                if (DrareRaApp.Model != null) DrareRaApp.Model.LiveServiceSubItem = value;
            }
        }
        public VerseOrdersViewModel VerseOrdersViewModel
        {
            get => verseOrdersViewModel;
            set => SetProperty(ref verseOrdersViewModel, value);
        }

        public bool IsQuickEditingLyrics
        {
            get { return isQuickEditingLyrics; }
            private set
            {
                if (isQuickEditingLyrics == value) return;
                isQuickEditingLyrics = value;
                OnPropertyChanged();
            }
        }
        public bool IsAdvancedQuickEditingLyrics
        {
            get => isAdvancedQuickEditingLyrics;
            set => SetProperty(ref isAdvancedQuickEditingLyrics, value);
        }

        public string AdvancedQuickEditLyrics
        {
            get { return advancedQuickEditLyrics; }
            // Replaces the song's words with the parsed verses and the default order's contents
            // with the parsed order, then reloads the lyrics from them.
            set
            {
                if (updatingAdvancedQuickEditLyrics) return;

                updatingAdvancedQuickEditLyrics = true;
                try
                {

                SetProperty(ref advancedQuickEditLyrics, value);

                var parseResult = SongParser.Singleton.ParseSongAndGetOrder(value);

                SongItemToDisplay.Song.Words = parseResult.Verses.ToList();

                // A song without a default order gets a new one, so the Clear and AddRange below
                // have a list to work on.
                SongItemToDisplay.Song.DefaultVerseOrder ??= new NamedVerseOrder();
                SongItemToDisplay.Song.DefaultVerseOrder.Order.Clear();
                SongItemToDisplay.Song.DefaultVerseOrder.Order.AddRange(parseResult.Order);

                SongItemToDisplay.ReloadLyrics();

                }
                finally
                {
                    // Cleared in a finally block, so later edits still run if parsing throws.
                    updatingAdvancedQuickEditLyrics = false;
                }
            }
        }

        public ForegroundStyleEditorViewModel ForegroundStyleEditorViewModel
        {
            get { return foregroundStyleEditorViewModel; }
            private set
            {
                if (foregroundStyleEditorViewModel == value) return;
                foregroundStyleEditorViewModel = value;
                OnPropertyChanged();
            }
        }

        public ICommand ApplyPreviewCommand => new RelayCommand(() =>
        {
            Model?.GoLive();
        });
        public ICommand MouseDownEvent => mouseDownEvent ?? (mouseDownEvent = new RelayCommand<MouseEventArgs>((param) =>
        {
            rightMouse = param.RightButton == MouseButtonState.Pressed;
        }));
        /// <summary>
        /// Returns unless the last mouse-down had the right button pressed and this event has it
        /// released, or when editing is already on. For example, a left click leaves rightMouse
        /// false and does nothing.
        /// </summary>
        public ICommand StartQuickEdit => startQuickEdit ?? (startQuickEdit = new RelayCommand<MouseEventArgs>((param) =>
        {
            if (!(rightMouse && param.RightButton == MouseButtonState.Released) || IsQuickEditingLyrics) return;

            IsQuickEditingLyrics = true;
            param.Handled = true;
        }));
        public ICommand EndQuickEdit => endQuickEdit ?? (endQuickEdit = new RelayCommand(() =>
        {
            // Saving happens only when the songs setting asks for it, and uses the database's full
            // path.
            if (DrareRaApp.Model?.CurrentSettings.Songs.SaveSongOnQuickEdit == true)
                DrareRaApp.Model.SongDatabase.Save(SongItemToDisplay.Song, DrareRaApp.Model.SongDatabase.FullDatabasePath);

            DrareRaApp.Model?.RebuildPreview();

            // The backing field is written directly so the regenerated text is not parsed back
            // into the song. The notification on the next line still updates the view.
            advancedQuickEditLyrics = SongParser.Singleton.UnparseSong(SongItemToDisplay.Song);
            OnPropertyChanged(nameof(AdvancedQuickEditLyrics));

            OnPropertyChanged(nameof(Lyrics));

            IsQuickEditingLyrics = false;
        }));
        public ICommand ToggleAdvancedQuickEdit => new RelayCommand(() => IsAdvancedQuickEditingLyrics = !IsAdvancedQuickEditingLyrics);


        /// <summary>
        /// Uses the sample song from generateDefaultItem.
        /// </summary>
        public LyricsListViewModel() : this(generateDefaultItem()) { }

        /// <summary>
        /// Verse orders come from the song's default and custom orders. The item's chosen order is
        /// then selected.
        /// </summary>
        public LyricsListViewModel(SongServiceItem item) : base(item)
        {
            ForegroundStyleEditorViewModel = new ForegroundStyleEditorViewModel()
            {
                AdvancedSettingsVM = new SongAdvancedStyleViewModel(),
            };

            VerseOrdersViewModel = new VerseOrdersViewModel(item.Song.DefaultVerseOrder, item.Song.CustomVerseOrders);
            VerseOrdersViewModel.SelectedVerseOrder = item.SelectedVerseOrder;

            // Model links, culture and style subscriptions, and verse-order syncing are set up
            // only outside design mode.
            if (!IsInDesignMode)
            {
                Model = DrareRaApp.Model;

                // Update when culture is changed to force labels to refresh
                CultureManager.UICultureChanged += CultureManager_UICultureChanged;

                ForegroundStyleEditorViewModel.PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;
                ForegroundStyleEditorViewModel.Style = ItemToDisplay.Style as TextStyle;
                ForegroundStyleEditorViewModel.DefaultStyle = DrareRaApp.Model?.CurrentSettings?.Songs?.DefaultStyle;

                VerseOrdersViewModel.PropertyChanged += VerseOrdersViewModel_PropertyChanged;
            }

            // Seeds the text from the song without parsing it back.
            advancedQuickEditLyrics = SongParser.Singleton.UnparseSong(SongItemToDisplay.Song);
        }

        /// <summary>
        /// When the displayed item is replaced, the quick-edit text is regenerated from the new
        /// song.
        /// </summary>
        protected override void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ItemToDisplay):
                    advancedQuickEditLyrics = SongParser.Singleton.UnparseSong(SongItemToDisplay.Song);

                    OnPropertyChanged(nameof(AdvancedQuickEditLyrics));
                    break;
                default:
                    break;
            }
        }

        private void VerseOrdersViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Choosing the default order stores a null name on the item. Choosing any other
                // order stores that order's name, and no selection also gives null.
                case nameof(VerseOrdersViewModel.SelectedVerseOrder):
                    SongItemToDisplay.SelectedVerseOrderName =
                        verseOrdersViewModel.SelectedVerseOrder?.IsDefault == true ?
                           null : verseOrdersViewModel.SelectedVerseOrder?.Name;
                   break;
            }
        }

        protected override void ItemToDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //If the Lyrics of the selected item changes change in the view
            switch (e.PropertyName)
            {
                case "Lyrics":
                    // The selected verse is remembered by its descriptor's default text, so
                    // selection survives the lyrics being rebuilt.
                    var oldSelectedVerseTitle = SelectedVerse?.Verse.Descriptor.ToString(VerseDescriptorFormat.Default);

                    OnPropertyChanged(nameof(Lyrics));

                    var newSelectedVerse = Lyrics.FirstOrDefault((v) => v.Verse.Descriptor.ToString(VerseDescriptorFormat.Default) == oldSelectedVerseTitle);

                    // If no verse formats the same way, for example because verse 3 was removed,
                    // selection moves to the first verse, or to null when there are none.
                    if (newSelectedVerse != null)
                    {
                        SelectedVerse = newSelectedVerse;
                    }
                    else
                    {
                        SelectedVerse = Lyrics.FirstOrDefault();
                    }

                    // The verse orders are refreshed from the song, because a quick edit can
                    // replace the default order.
                    this.VerseOrdersViewModel.DefaultVerseOrder = SongItemToDisplay.Song.DefaultVerseOrder;
                    this.VerseOrdersViewModel.CustomVerseOrders = SongItemToDisplay.Song.CustomVerseOrders;
                    this.VerseOrdersViewModel.SelectedVerseOrder = SongItemToDisplay.SelectedVerseOrder;
                    break;
                case "Song":
                    advancedQuickEditLyrics = SongParser.Singleton.UnparseSong(SongItemToDisplay.Song);

                    OnPropertyChanged(nameof(AdvancedQuickEditLyrics));
                    break;
                default:
                    break;
            }
        }

        private void ForegroundStyleEditorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ForegroundStyleEditorViewModel.Style))
            {
                // The editor's style becomes the item's style, and the preview is rebuilt to show
                // it.
                Style = (SongStyle)ForegroundStyleEditorViewModel.Style;

                Model.RebuildPreview();
            }
        }

        /// <summary>
        /// Re-raising Lyrics makes bound verse labels re-read their text in the new UI culture.
        /// </summary>
        private void CultureManager_UICultureChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("Lyrics");
        }

        /// <summary>
        /// StylingVisible reads both the current settings and the service list, so a change to
        /// either re-evaluates it.
        /// </summary>
        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedServiceSubItem")
            {
                OnPropertyChanged("SelectedVerse");
            }
            if (e.PropertyName == "LiveServiceSubItem")
            {
                OnPropertyChanged("LiveVerse");
            }
            if (e.PropertyName == "CurrentSettings")
            {
                OnPropertyChanged("StylingVisible");
            }
            if (e.PropertyName == "ServiceList")
            {
                OnPropertyChanged("StylingVisible");
            }
        }
    }
}
