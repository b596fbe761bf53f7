/*
 * Wraps a Song in bindable properties that load from the song on first read, hold edits locally
 * and copy them back only when UpdateSong runs. Titles, authors and songbooks become collections
 * of nested view models. Each item's PropertyChanged feeds SongVM_PropertyChanged, and each
 * collection's CollectionChanged moves that subscription onto added items and off removed ones.
 * The object also listens to its own PropertyChanged, so any property change except IsModified
 * itself sets IsModified. Save runs UpdateSong and refreshes the database entry only when
 * modified, then always passes the song to the database's Save.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Represents a song for viewing or editing.
    /// <para>
    /// <c>SongVM</c> is a proxy class for <see cref="Song"/>.  It exposes properties that are bindable
    /// to interfaces (WPF or winforms).  It also handles event raising, so that any view that opens
    /// <c>Song</c> will be notified of changes via INotifyPropertyChanged.
    /// </para>
    /// </summary>
    public class SongVM : ObservableObject
    {
        /// <summary>
        /// Set once by the constructor, which rejects null. The lazy getters read from it and
        /// UpdateSong writes back into it.
        /// </summary>
        Song song;

        /// <summary>
        /// Set to true by the change handlers and reset to false by the constructor and UpdateSong.
        /// </summary>
        bool isModified;
        /// <summary>
        /// The setter raises PropertyChanged even when the value is unchanged.
        /// SongVM_PropertyChanged skips this property name, so setting the flag cannot set it again
        /// in a loop.
        /// </summary>
        public bool IsModified
        {
            get { return isModified; }
            set
            {
                isModified = value;
                OnPropertyChanged(nameof(IsModified));
            }
        }

        ObservableCollection<TitleVM> titles;
        public ObservableCollection<TitleVM> Titles
        {
            get
            {
                // Built once on first read and cached, so later changes to song.Titles are not
                // picked up by this collection.
                if (titles != null) { return titles; }

                titles = new ObservableCollection<TitleVM>();
                foreach (var title in song.Titles)
                {
                    titles.Add(new TitleVM(title));
                }
                // A song with no titles gets one blank TitleVM so an editor has a row to fill.
                // UpdateSong enumerates Titles, so that blank title is written back into the song.
                if (titles.Count == 0)
                {
                    titles.Add(new TitleVM());
                }

                foreach (TitleVM title in titles)
                {
                    title.PropertyChanged += SongVM_PropertyChanged;
                }
                // CollectionChanged is attached only after the initial fill, so building the list
                // does not set IsModified.
                titles.CollectionChanged += collections_CollectionChanged;
                return titles;
            }
            set
            {
                if (titles == value) { return; }

                // A collection assigned here is stored as is; the item and CollectionChanged
                // handlers are attached only to collections the getter builds.
                titles = value;
                OnPropertyChanged("Titles");
            }
        }

        ObservableCollection<AuthorVM> authors;
        public ObservableCollection<AuthorVM> Authors
        {
            get
            {
                if (authors != null) { return authors; }

                // Built the same way as Titles: cached on first read, one blank AuthorVM when the
                // song has none, and handlers attached after filling.
                authors = new ObservableCollection<AuthorVM>();
                foreach (var author in song.Authors)
                {
                    authors.Add(new AuthorVM(author));
                }
                if (authors.Count == 0)
                {
                    authors.Add(new AuthorVM());
                }

                foreach (AuthorVM author in authors)
                {
                    author.PropertyChanged += SongVM_PropertyChanged;
                }
                authors.CollectionChanged += collections_CollectionChanged;
                return authors;
            }
            set
            {
                if (authors == value) { return; }

                authors = value;
                OnPropertyChanged("Authors");
            }
        }

        /// <summary>
        /// Replaced in the constructor by a copy of song.Words. Being immutable, it changes only by
        /// assigning a new list, which raises PropertyChanged and so marks the song modified.
        /// </summary>
        ImmutableList<Verse> songVerses = ImmutableList<Verse>.Empty;
        public ImmutableList<Verse> SongVerses
        {
            get { return songVerses; }
            set { SetProperty(ref songVerses, value, nameof(SongVerses)); }
        }


        NamedVerseOrder defaultVerseOrder;
        public NamedVerseOrder DefaultVerseOrder
        {
            get
            {
                // On first read this holds the value returned by the song order's DeepClone. When
                // the song has no default order, it holds a new order with IsDefault set.
                // UpdateSong assigns this same instance to the song.
                return defaultVerseOrder ?? (defaultVerseOrder = song?.DefaultVerseOrder?.DeepClone() ?? new NamedVerseOrder { IsDefault = true });
            }
            set { SetProperty(ref defaultVerseOrder, value, nameof(DefaultVerseOrder)); }
        }


        ImmutableList<NamedVerseOrder> customVerseOrders;
        public ImmutableList<NamedVerseOrder> CustomVerseOrders
        {
            get
            {
                if (customVerseOrders == null)
                {
                    // Each custom order passes through DeepClone. Edits must assign a whole new
                    // list through the setter, since an ImmutableList cannot change in place.
                    var listCopy = song.CustomVerseOrders.Select(o => o.DeepClone());
                    customVerseOrders = ImmutableList<NamedVerseOrder>.Empty.AddRange(listCopy);
                }
                return customVerseOrders;
            }
            set { SetProperty(ref customVerseOrders, value, nameof(CustomVerseOrders)); }
        }


        ObservableCollection<VerseDescriptor> alternativeVerseOrder;
        public ObservableCollection<VerseDescriptor> AlternativeVerseOrder
        {
            get
            {
                // Created empty on first read.
                return alternativeVerseOrder ?? (alternativeVerseOrder = new ObservableCollection<VerseDescriptor>());
            }
        }

        
        string copyright;
        public string Copyright
        {
            get
            {
                return copyright ?? (copyright = song.Copyright);
            }
            set
            {
                if (copyright == value) { return; }

                copyright = value;
                OnPropertyChanged("Copyright");
            }
        }

        string ccliNo;
        public string CcliNo
        {
            get
            {
                return ccliNo ?? (ccliNo = song.CcliNo);
            }
            set
            {
                if (ccliNo == value) { return; }

                ccliNo = value;
                OnPropertyChanged("CcliNo");
            }
        }

        string variant;
        public string Variant
        {
            get
            {
                return variant ?? (variant = song.Variant);
            }
            set
            {
                if (variant == value) { return; }

                variant = value;
                OnPropertyChanged("Variant");
            }
        }

        string publisher;
        public string Publisher
        {
            get
            {
                return publisher ?? (publisher = song.Publisher);
            }
            set
            {
                if (publisher == value) { return; }

                publisher = value;
                OnPropertyChanged("Publisher");
            }
        }

        string released;
        public string Released
        {
            get
            {
                return released ?? (released = song.Released);
            }
            set
            {
                if (released == value) { return; }

                released = value;
                OnPropertyChanged("Released");
            }
        }

        string key;
        public string Key
        {
            get
            {
                return key ?? (key = song.Key);
            }
            set
            {
                if (key == value) { return; }

                key = value;
                OnPropertyChanged("Key");
            }
        }

        string tempo;
        public string Tempo
        {
            get
            {
                // Reads TempoData.Content, so TempoData must be non-null on first read. Unlike the
                // other setters, this one has no equality check: assigning the current value still
                // raises and sets IsModified.
                return tempo ?? (tempo = song.TempoData.Content);
            }
            set
            {
                tempo = value;
                OnPropertyChanged("Tempo");
            }
        }

        ObservableCollection<string> themes;
        public ObservableCollection<string> Themes
        {
            get
            {
                if (themes != null) { return themes; }

                themes = new ObservableCollection<string>();
                // Only each theme's Content is kept here and its Lang is dropped; UpdateSong
                // recovers the language by matching content.
                foreach (var theme in song.Themes)
                {
                    themes.Add(theme.Content);
                }

                // Plain strings raise no property events, so only adds, removes and replacements
                // in the list set IsModified.
                themes.CollectionChanged += simpleCollection_CollectionChanged;
                return themes;
            }
            set
            {
                if (themes == value) { return; }

                themes = value;
                OnPropertyChanged("Themes");
            }
        }

        ObservableCollection<SongbookVM> songbooks;
        public ObservableCollection<SongbookVM> Songbooks
        {
            get
            {
                if (songbooks != null) { return songbooks; }

                songbooks = new ObservableCollection<SongbookVM>();
                foreach (var songbook in song.Songbooks)
                {
                    songbooks.Add(new SongbookVM(songbook));
                }

                // As with titles and authors, a song with no songbooks gets one blank SongbookVM,
                // which UpdateSong writes back.
                if (songbooks.Count == 0)
                {
                    songbooks.Add(new SongbookVM());
                }

                foreach (SongbookVM songbook in songbooks)
                {
                    songbook.PropertyChanged += SongVM_PropertyChanged;
                }
                songbooks.CollectionChanged += collections_CollectionChanged;
                return songbooks;
            }
            set
            {
                if (songbooks == value) { return; }

                songbooks = value;
                OnPropertyChanged("Songbooks");
            }
        }

        string transposition;
        public string Transposition
        {
            get
            {
                return transposition ?? (transposition = song.Transposition);
            }
            set
            {
                if (transposition == value) { return; }

                transposition = value;
                OnPropertyChanged("Transposition");
            }
        }

        string version;
        public string Version
        {
            get
            {
                return version ?? (version = song.Version);
            }
            set
            {
                if (version == value) { return; }

                version = value;
                OnPropertyChanged("Version");
            }
        }

        string keywords;
        public string Keywords
        {
            get
            {
                return keywords ?? (keywords = song.Keywords);
            }
            set
            {
                if (keywords == value) { return; }

                keywords = value;
                OnPropertyChanged("Keywords");
            }
        }

        string comments;
        public string Comments
        {
            get
            {
                if (comments != null) { return comments; }

                // Each comment is followed by Environment.NewLine, so ["a", "b"] becomes "a⏎b⏎". A
                // song with no comments caches "", which is non-null and is not rebuilt.
                comments = "";
                foreach (var comment in song.Comments)
                {
                    comments += comment + Environment.NewLine;
                }

                return comments;
            }
            set
            {
                if (comments == value) { return; }

                comments = value;
                OnPropertyChanged("Comments");
            }
        }

        public const string FilenamePropertyName = "Filename";
        /// <summary>
        /// Read straight from the song on every access, with no backing field and no setter.
        /// </summary>
        public string Filename
        {
            get
            {
                return song.Filename;
            }
        }


        public SongVM(Song song)
        {
            // Checked first because every lazy getter dereferences song.
            if (song == null)
            {
                throw new ArgumentException("Song cannot be null", "song");
            }

            this.song = song;
            // Assigned before the self-subscription below, so this PropertyChanged does not set
            // IsModified.
            this.SongVerses = ImmutableList.CreateRange(song.Words);

            PropertyChanged += SongVM_PropertyChanged;
            // Raises PropertyChanged, which the handler now attached ignores for this name.
            IsModified = false;
        }

        /// <summary>
        /// Shared by the view model itself and by every nested item it has subscribed to.
        /// </summary>
        void SongVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IsModified))
            {
                IsModified = true;
            }
        }

        /// <summary>
        /// Added items gain the handler and removed items lose it, so edits inside any item
        /// currently in the list still count as changes. Each item is cast to ObservableObject,
        /// which TitleVM, AuthorVM and SongbookVM all derive from.
        /// </summary>
        void collections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ObservableObject item in e.NewItems)
                {
                    item.PropertyChanged += SongVM_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ObservableObject item in e.OldItems)
                {
                    item.PropertyChanged -= SongVM_PropertyChanged;
                }
            }
            IsModified = true;
        }

        /// <summary>
        /// Used for Themes, whose string items have nothing to subscribe to.
        /// </summary>
        void simpleCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsModified = true;
        }

        /// <summary>
        /// Update the song object to match the current values in this view model.  This does not
        /// save anything, just makes the song object ready to save.
        /// </summary>
        public void UpdateSong()
        {
            // Reading Titles, Authors and the other properties forces their lazy load. Untouched
            // values therefore come back from the song unchanged, and empty lists gain their
            // placeholder entry. Each list is replaced with a new one rather than cleared.
            song.Titles = new List<Song.Title>();
            foreach (var title in Titles)
            {
                song.Titles.Add(title.GetTitle());
            }

            song.Authors = new List<Song.Author>();
            foreach (var author in Authors)
            {
                song.Authors.Add(author.GetAuthor());
            }

            song.Copyright = Copyright;
            song.CcliNo = CcliNo;
            song.Variant = Variant;
            song.Publisher = Publisher;
            song.Released = Released;
            song.Key = Key;
            song.TempoData = new Song.Tempo(Tempo);

            // The old theme list is kept so each theme string can take the Lang of the first old
            // theme with the same content. For example, old ("Grace", "en") and current ["Grace",
            // "Hope"] give Theme("Grace", "en") and Theme("Hope"). A renamed theme loses its
            // language.
            var oldThemes = song.Themes;
            song.Themes = new List<Song.Theme>();
            foreach (var theme in Themes)
            {
                var themeLang = oldThemes.Where(t => t.Content == theme).Select(t => t.Lang).FirstOrDefault();
                song.Themes.Add(themeLang != null ? new Song.Theme(theme, themeLang) : new Song.Theme(theme));
            }            
            song.Songbooks = new List<Song.Songbook>();
            foreach (var songbook in Songbooks)
            {
                song.Songbooks.Add(songbook.GetSongbook());
            }                        

            song.Words = SongVerses.ToList();
            // The view model's own instances are assigned, so the song and this view model now
            // refer to the same verse order objects.
            song.DefaultVerseOrder = DefaultVerseOrder;
            song.CustomVerseOrders = CustomVerseOrders;
            song.Transposition = Transposition;
            song.Version = Version;
            song.Keywords = Keywords;
            // Splitting on CR and LF separately with empty entries removed turns "a\r\n\r\nb\r\n"
            // into ["a", "b"]. Blank lines between comments are lost.
            song.Comments = Comments.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Reset after copying back, so a following Save with no edits skips UpdateSong.
            IsModified = false;
        }

        /// <summary>
        /// When nothing is modified, the in-memory database entry is left alone but the song is
        /// still saved. A song with an empty Filename is saved without being stored in Items.
        /// </summary>
        public void Save(string directory)
        {
            if (IsModified)
            {
                UpdateSong();
                if (!string.IsNullOrEmpty(song.Filename))
                {
                    // Replaces the database entry keyed by filename, then raises an Update
                    // notification for that key.
                    DrareRaApp.Model.SongDatabase.Items[song.Filename] = song;
                    DrareRaApp.Model.SongDatabase.NotifyItemChanged(song.Filename, DataStructures.EditEventType.Update);
                }
            }
            DrareRaApp.Model.SongDatabase.Save(song, directory);
        }

        #region Nested classes

        /// <summary>
        /// Editable copy of a Song.Title whose setters raise only on a real change. GetTitle builds
        /// a new Song.Title from the current values and does not modify the one passed in.
        /// </summary>
        public class TitleVM : ObservableObject
        {
            string content;
            public string Content
            {
                get { return content; }
                set
                {
                    if (content != value)
                    {
                        content = value;
                        OnPropertyChanged(nameof(Content));
                    }
                }
            }

            string lang;
            public string Lang
            {
                get { return lang; }
                set
                {
                    if (lang != value)
                    {
                        lang = value;
                        OnPropertyChanged(nameof(Lang));
                    }
                }
            }

            bool original;
            public bool Original
            {
                get { return original; }
                set
                {
                    if (original != value)
                    {
                        original = value;
                        OnPropertyChanged(nameof(Original));
                    }
                }
            }

            public TitleVM(Song.Title title)
            {
                Content = title.Content;
                Lang = title.Lang;
                Original = title.Original;
            }

            /// <summary>
            /// Starts from a default Song.Title, giving the blank placeholder row used by SongVM.
            /// </summary>
            public TitleVM()
                : this(new Song.Title())
            { }

            public Song.Title GetTitle()
            {
                return new Song.Title(Content, Lang, Original);
            }
        }

        public class AuthorVM : ObservableObject
        {
            string content;
            public string Content
            {
                get { return content; }
                set
                {
                    if (content != value)
                    {
                        content = value;
                        OnPropertyChanged(nameof(Content));
                    }
                }
            }

            SongAuthorType type;
            public SongAuthorType Type
            {
                get { return type; }
                set
                {
                    if (type != value)
                    {
                        type = value;
                        OnPropertyChanged(nameof(Type));
                    }
                }
            }

            string lang;
            public string Lang
            {
                get { return lang; }
                set
                {
                    if (lang != value)
                    {
                        lang = value;
                        OnPropertyChanged(nameof(Lang));
                    }
                }
            }

            public AuthorVM(Song.Author author)
            {
                // A null author content becomes "", so bindings see an empty string.
                Content = author.Content ?? "";
                Type = author.Type;
                Lang = author.Lang;
            }

            public AuthorVM()
                : this(new Song.Author())
            { }

            public Song.Author GetAuthor()
            {
                return new Song.Author(Content, Type, Lang);
            }
        }

        /// <summary>
        /// Editable copy of a Song.Theme, with the same raise-on-change setters and a GetTheme that
        /// builds a new Song.Theme.
        /// </summary>
        public class ThemeVM : ObservableObject
        {
            string content;
            public string Content
            {
                get { return content; }
                set
                {
                    if (content == value) { return; }

                    content = value;
                    OnPropertyChanged(nameof(Content));
                }
            }

            string lang;
            public string Lang
            {
                get { return lang; }
                set
                {
                    if (lang == value) { return; }

                    lang = value;
                    OnPropertyChanged(nameof(Lang));
                }
            }

            public ThemeVM(Song.Theme theme)
            {
                Content = theme.Content;
                Lang = theme.Lang;
            }

            public ThemeVM()
                : this(new Song.Theme())
            { }

            public Song.Theme GetTheme()
            {
                return new Song.Theme(Content, Lang);
            }
        }

        /// <summary>
        /// Editable copy of a Song.Songbook. GetSongbook rebuilds one from the current Name and
        /// Entry.
        /// </summary>
        public class SongbookVM : ObservableObject
        {
            string name;
            public string Name
            {
                get { return name; }
                set
                {
                    if (name == value) { return; }

                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }

            string entry;
            public string Entry
            {
                get { return entry; }
                set
                {
                    if (entry == value) { return; }

                    entry = value;
                    OnPropertyChanged(nameof(Entry));
                }
            }

            public SongbookVM(Song.Songbook songbook)
            {
                Name = songbook.Name;
                Entry = songbook.Entry;
            }

            public SongbookVM()
                : this(new Song.Songbook())
            { }

            public Song.Songbook GetSongbook()
            {
                return new Song.Songbook(Name, Entry);
            }
        }

        #endregion
    }
}
