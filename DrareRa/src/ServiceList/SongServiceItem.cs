/*
 * Presents one song from the song database as a service item whose sub-items are verse view
 * models. Reload fetches the song by Index, announces a new Lyrics list and fixes the title; it
 * runs from the constructor, whenever Index changes, and when the database reports a change to
 * this song. Lyrics is built fresh on each read from the song's words, an optional title slide and
 * the chosen verse order, and both the navigation methods and BuildDisplaySettings work on that
 * list. BuildDisplaySettings turns one verse into a text layer, optional licence text and a
 * background.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.ViewModel;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using System.Windows;

namespace DrareRa.ServiceList
{
    [Serializable]
    public partial class SongServiceItem : ServiceItem
    {
        /// <summary>
        /// The song itself is not written out by any of the serializers; Reload fetches it again by
        /// Index.
        /// </summary>
        [NonSerialized]
        Song? song;
        [XmlIgnore]
        [JsonIgnore]
        public Song? Song
        {
            get { return song; }
            set { song = value; OnPropertyChanged("Song"); }
        }
        [XmlIgnore]
        [JsonIgnore]
        public ImmutableList<SongVerseDisplayVM> Lyrics
        {
            get
            {
                if (Song == null) {
                    return ImmutableList.Create<SongVerseDisplayVM>();
                }

                ObservableCollection<VerseDescriptor>? verses;
                var returner = new List<SongVerseDisplayVM>();
                // The title slide carries the song's first title as its lyrics, or null when the
                // song has no titles, and gets 0 as its counter value.
                if (IncludeTitleSlide)
                {
                    string titleString = song.Titles.Select(x => x.Content).FirstOrDefault();
                    Verse title = new(SongVerseTypes.Verse, null, "a", "") { IsTitle = true, Lyrics = titleString };
                    returner.Add(new SongVerseDisplayVM(title, 0));
                }

                // A custom order whose name matches SelectedVerseOrderName wins; otherwise the
                // song's default order is used, and with neither the words are shown in their
                // stored order.
                verses = song?.CustomVerseOrders.FirstOrDefault(order => order.Name == SelectedVerseOrderName)?.Order;
                verses ??= song?.DefaultVerseOrder?.Order;
                
                if (verses == null)
                {
                    var res = song.Words.Select(verse => new SongVerseDisplayVM(verse, 0));
                    returner.AddRange(res);
                }
                else
                {
                    var orderedVerses = SongParser.Singleton.GetOrderedVerses(song.Words, verses, false);

                    // Counts how often each descriptor has appeared so repeated verses get
                    // distinct counter values: an order V1 C V2 C gives the chorus 0 the first
                    // time and 1 the second.
                    Dictionary<string, int> dict = [];
                    foreach (Verse v in orderedVerses)
                    {
                        if (!dict.ContainsKey(v.Descriptor.ToString()))
                        {
                            dict.Add(v.Descriptor.ToString(), 0);
                        }
                        var vm = new SongVerseDisplayVM(v, dict[v.Descriptor.ToString()]);
                        returner.Add(vm);

                        dict[v.Descriptor.ToString()]++;
                    }
                }

                return returner.ToImmutableList();
            }
        }

        [NonSerialized]
        private string selectedVerseOrderName;
        public string SelectedVerseOrderName
        {
            get
            {
                return selectedVerseOrderName;
            }
            set
            {
                // Lyrics depends on the selected order name, so a real change also announces a new
                // Lyrics list; setting the same name raises nothing.
                if (selectedVerseOrderName != value)
                {
                    selectedVerseOrderName = value;
                    OnPropertyChanged(nameof(SelectedVerseOrderName));
                    OnPropertyChanged(nameof(Lyrics));
                }
            }
        }
        [XmlIgnore]
        public NamedVerseOrder? SelectedVerseOrder {
            get
            {
                // Same lookup that Lyrics uses: the named custom order, else the default order,
                // else null when there is no song.
                return Song?.CustomVerseOrders.FirstOrDefault(order => order.Name == SelectedVerseOrderName) ?? song?.DefaultVerseOrder;

            }
        }

        public SongServiceItem(string name, string index) : base(name, index)
        {
            // Listens to its own property changes so that setting Index reloads the song.
            this.PropertyChanged += SongServiceItem_PropertyChanged;

            // Without a loaded model or song database, neither the subscription nor the first
            // Reload happens, and Song stays null until Reload is called.
            if (DrareRaApp.Model?.SongDatabase != null)
            {
                WeakEventManager<SongDatabase, DatabaseItemEventArgs>.AddHandler(DrareRaApp.Model.SongDatabase, nameof(SongDatabase.ItemChanged), SongDatabase_SongUpdated);
                Reload();
            }
        }

        public SongServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Song)), "")
        {
        }

        public override void Reload()
        {
            Song = DrareRaApp.Model.SongDatabase[Index];


            // ReloadLyrics only raises PropertyChanged for Lyrics; the list itself is rebuilt when
            // it is next read.
            ReloadLyrics();
            updateTitle();
        }

        private void updateTitle()
        {
            if (Song == null)
            {
                return;
            }

            // A title that matches any of the song's titles is kept, so a title set to one of them
            // survives reloads; otherwise the first title replaces it.
            bool titleExists = false;
            foreach (var title in Song.Titles)
            {
                if (Title == title.Content)
                {
                    titleExists = true;
                }
            }

            if (!titleExists)
            {
                Title = Song.Titles[0].Content;
            }
        }

        protected override bool checkItemExists()
        {
            return DrareRaApp.Model.SongDatabase.ItemExists(Index);
        }

        private void SongDatabase_SongUpdated(object? sender, DatabaseItemEventArgs e)
        {
            if (e.Index == Index)
            {
                // A delete clears the song and announces empty lyrics without going back to the
                // database, while any other change reloads from it. Either way the exists flag is
                // refreshed.
                if (e.EventType == EditEventType.Delete)
                {
                    Song = null;
                    ReloadLyrics();
                }
                else
                {
                    Reload();
                }

                CheckItemExistsChanged();
            }
        }

        public void ReloadLyrics()
        {
            OnPropertyChanged(nameof(Lyrics));
        }

        private void SongServiceItem_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Index")
            {
                Reload();
            }
        }

        public override DisplaySettings BuildDisplaySettings(object subItem)
        {
            // The item's own style wins over the song default, and it must be a SongStyle for the
            // cast to succeed.
            SongStyle style = (SongStyle)(Style ?? DrareRaApp.Model.CurrentSettings.Songs.DefaultStyle);
            DisplaySettings returner = new() { Title = Title };

            if (subItem is SongVerseDisplayVM songVerse)
            {
                returner.Title += " - " + songVerse.Verse.TranslateTitle(true);
                returner.SubTitle = songVerse.Verse.Lyrics.Split('\n')[0];
                // Works on a clone so the italics and size changes for this verse do not alter the
                // item's style or the default style.
                SongStyle songStyle = (SongStyle)style.Clone();

                if (songStyle.ForceChorusInItalics && songVerse.Verse.Type == SongVerseTypes.Chorus)
                {
                    songStyle.Font.Italic = true;
                }

                if (songVerse.Verse.IsTitle)
                {
                    songStyle.Font.Italic = true;
                    // Title slides are italic and 6 larger, so a size of 40 becomes 46.
                    songStyle.Font.FontSize += 6;
                }

                returner.AddTextLayer(getSelectedLyrics(songVerse.Verse, songStyle), songStyle);
                if (showSongLicence(DrareRaApp.Model.CurrentSettings.Songs.CopyrightDisplay, songVerse))
                {
                    FontSettings copyrightFont;
                    if (DrareRaApp.Model.CurrentSettings.Songs.LinkSongTextStyleToLicence)
                    {
                        // With text style linked, the licence uses the song's font but takes the
                        // licence size and the licence style's vertical and horizontal alignment;
                        // the with expression makes a copy and leaves style.Font unchanged.
                        copyrightFont = style.Font with { FontSize = DrareRaApp.Model.CurrentSettings.Songs.CopyrightFontSize,
                            VerticalAlignment = DrareRaApp.Model.CurrentSettings.Songs.DefaultSongLicenceStyle.Font.VerticalAlignment,
                            FontAlignment = DrareRaApp.Model.CurrentSettings.Songs.DefaultSongLicenceStyle.Font.FontAlignment};
                    }
                    else
                    {
                        copyrightFont = DrareRaApp.Model.CurrentSettings.Songs.DefaultSongLicenceStyle.Font;
                    }

                    MarginsPercentage copyrightMargins = DrareRaApp.Model.CurrentSettings.Songs.LinkSongMarginStyleToLicence ? style.Margins : DrareRaApp.Model.CurrentSettings.Songs.DefaultSongLicenceStyle.Margins;
                    returner.AddCopyrightInformation(Song, songVerse.Verse, 
                        DrareRaApp.Model.CurrentSettings.Songs.Licence, 
                        copyrightFont, 
                        copyrightMargins, 
                        DrareRaApp.Model.CurrentSettings.Songs.BuildSongCopyrightToken());
                }
            }

            // The background layer is added on every call, even when the sub-item is not a verse,
            // using the item's own background or the song default.
            returner.AddBackgroundLayer(Background ?? DrareRaApp.Model.CurrentSettings.Songs.DefaultBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

            return returner;
        }

        /// <summary>
        /// None never shows the licence, First and Last show it only on the first or last sub-item
        /// of Lyrics, and any other value shows it on every verse.
        /// </summary>
        private bool showSongLicence(LicenseDisplay displayLevel, SongVerseDisplayVM songVerse)
        {
            switch(displayLevel)
            {
                case LicenseDisplay.None:
                    return false;
                case LicenseDisplay.First:
                    return IsFirstItem(songVerse);
                case LicenseDisplay.Last:
                    return IsLastItem(songVerse);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Builds a header line above the verse text from the style flags. For verse 2 of a song
        /// whose highest verse number is 3, with verse name and number on, the header is the
        /// localized verse name, a space and 2/3, and it is upper-cased when caps are on. A verse
        /// number of 0 or less shows no number, and an empty header adds no line break.
        /// </summary>
        private string getSelectedLyrics(Verse? selectedVerse, SongStyle style)
        {
            if (selectedVerse == default)
            {
                return "";
            }

            string name = "";

            if (selectedVerse.Type == SongVerseTypes.Verse)
            {
                if (style.ShowVerseName)
                {
                    name += ResourceEnumConverter.ConvertToString(SongVerseTypes.Verse) + " ";
                }

                if (style.ShowVerseNumber)
                {
                    if (selectedVerse.Number > 0)
                    {
                        name += selectedVerse.Number.ToString() + "/" + Song.MaxVerseNumber.ToString();
                    }
                }
            }

            if (style.ShowChorusName && selectedVerse.Type == SongVerseTypes.Chorus)
            {
                name += ResourceEnumConverter.ConvertToString(SongVerseTypes.Chorus) + " ";
            }

            if (style.ShowVerseChorusNamesInCaps)
            {
                name = name.ToUpper();
            }

            if (name != "")
            {
                name += Environment.NewLine;
            }

            return name + selectedVerse.Lyrics;
        }

        /// <summary>
        /// Lyrics is rebuilt on every read, so each access in these navigation methods works on a
        /// freshly built list.
        /// </summary>
        public override object? SelectNextSubItem(object? currentSubItem, bool wrapSelection)
        {
            var verse = currentSubItem as SongVerseDisplayVM;

            if (Lyrics == null || Lyrics.Count == 0)
            {
                return null;
            }
            if (verse == null)
            {
                return SelectFirstSubItem();
            }

            int index = Lyrics.IndexOf(verse);
            // Moves forward unless on the last verse with wrapping off; with 4 verses at index 3
            // and wrapping on, (3 + 1) % 4 gives 0.
            if (index < Lyrics.Count - 1 || wrapSelection)
            {
                index = (index + 1) % Lyrics.Count;
            }

            return Lyrics[index];
        }

        public override object? SelectPreviousSubItem(object? currentSubItem, bool wrapSelection)
        {
            var verse = currentSubItem as SongVerseDisplayVM;

            if (Lyrics == null || Lyrics.Count == 0)
            {
                return null;
            }
            if (verse == null)
            {
                return SelectLastSubItem();
            }

            int index = Lyrics.IndexOf(verse);
            // With 4 verses at index 0 and wrapping on, (0 - 1 + 4) % 4 gives 3, the last verse.
            if (index > 0 || wrapSelection)
            {
                index = (index - 1 + Lyrics.Count) % Lyrics.Count;
            }

            return Lyrics[index];
        }

        public override object? SelectFirstSubItem()
        {
            if (Lyrics != null && Lyrics.Count > 0)
            {
                return Lyrics[0];
            }

            return null;
        }

        public override object? SelectLastSubItem()
        {
            if (Lyrics != null && Lyrics.Count > 0)
            {
                return Lyrics[Lyrics.Count - 1];
            }

            return null;
        }

        public override bool IsLastItem(object? subItem)
        {
            var verse = subItem as SongVerseDisplayVM;

            return Lyrics.IndexOf(verse) == (Lyrics.Count - 1);
        }

        public override bool IsFirstItem(object? subItem)
        {
            var verse = subItem as SongVerseDisplayVM;

            return Lyrics.IndexOf(verse) == 0;
        }

        /// <summary>
        /// Only the self-subscription is removed here; the database handler was added through
        /// WeakEventManager.
        /// </summary>
        public override void UnregisterEvents()
        {
            this.PropertyChanged -= SongServiceItem_PropertyChanged;

        }

        /// <summary>
        /// The ObservableProperty attribute makes the toolkit generate the IncludeTitleSlide
        /// property, which Lyrics reads to decide whether to add a title slide first.
        /// </summary>
        [NonSerialized]
        [ObservableProperty]
        private bool includeTitleSlide;
    }
}
