/*
 * Backs the song editing window. It wraps a Song in a SongVM, keeps a plain-text verse editor in
 * step with the song's verses and default verse order, and exposes commands to add or remove
 * titles, authors, songbooks, themes and custom verse orders. Each edit of VerseText is parsed at
 * once into verses and a default order. Saving parses the text again, writes the song to the song
 * database and asks the window to close. Handlers on the song and its collections refresh the
 * CanExecute state of the save and remove commands, and two nested drop handlers let verse
 * descriptors be copied, reordered or binned.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Dialogs;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Languages;
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DrareRa.ViewModel
{
    public class EditSongWindowViewModel : BaseViewModel
    {
        private SongVM song;
        private string verseText;
        private bool saved = false;
        private RelayCommand saveCommand;
        private ICommand cancelCommand;
        private ICommand addSongbookCommand;
        private RelayCommand<SongVM.SongbookVM> removeSongbookCommand;
        private ICommand addTitleCommand;
        private RelayCommand<SongVM.TitleVM> removeTitleCommand;
        private ICommand addAuthorCommand;
        private RelayCommand<SongVM.AuthorVM> removeAuthorCommand;
        /// <summary>
        /// Holds the same text as the name of the AuthorTypes property below.
        /// </summary>
        public const string AuthorTypesPropertyName = "AuthorTypes";
        private ICommand addThemeCommand;
        private ICommand removeThemeCommand;
        private string newThemeText;
        /// <summary>
        /// Compared with the Tag of the element a drag starts from; a source carrying this tag
        /// counts as the default verse order, whose entries are copied rather than moved.
        /// </summary>
        public static string DefaultVerseOrderTag { get; set; } = "DefaultVerseOrder";
        /// <summary>
        /// Tag marking a drag source as a custom verse order; the bin accepts drops only from such
        /// a source.
        /// </summary>
        public static string CustomVerseOrderTag { get; set; } = "CustomVerseOrder";

        public SongVM Song
        {
            get { return song; }
            set
            {
                if (song != value)
                {
                    // Unhooks the old song first so its events stop refreshing this view model's
                    // commands once it is replaced.
                    if (song != null)
                    {
                        song.PropertyChanged -= song_PropertyChanged;
                        song.Titles.CollectionChanged -= Titles_CollectionChanged;
                        song.Authors.CollectionChanged -= Authors_CollectionChanged;
                        song.Songbooks.CollectionChanged -= Songbooks_CollectionChanged;
                    }
                    song = value;
                    // Hooks the new song's property and collection events; a null song is stored
                    // with no handlers attached.
                    if (song != null)
                    {
                        song.PropertyChanged += song_PropertyChanged;
                        song.Titles.CollectionChanged += Titles_CollectionChanged;
                        song.Authors.CollectionChanged += Authors_CollectionChanged;
                        song.Songbooks.CollectionChanged += Songbooks_CollectionChanged;
                    }
                    OnPropertyChanged(nameof(Song));
                }
            }
        }

        /// <summary>
        /// Song verses to create Song
        /// </summary>
        public string VerseText
        {
            get { return verseText; }
            // Each assignment re-parses the whole text: the song's verses are replaced, the
            // default order is emptied and refilled with the parsed order, and the song is flagged
            // modified so SaveCommand can become enabled. Song must already be set, as it is
            // dereferenced here.
            set
            {
                SetProperty(ref verseText, value, nameof(VerseText));
                SongParser.SongOrderParseResult result = SongParser.Singleton.ParseSongAndGetOrder(VerseText);
                song.SongVerses = result.Verses;
                song.DefaultVerseOrder.Order.Clear();
                song.DefaultVerseOrder.Order.AddRange(result.Order);
                song.IsModified = true;
            }
        }

        /// <summary>
        /// True when the window closed after a save, or by cancel with no pending changes; false
        /// when it closed discarding changes.
        /// </summary>
        public bool Saved
        {
            get { return saved; }
            set
            {
                if (saved == value)
                {
                    return;
                }
                saved = value;
                OnPropertyChanged(nameof(Saved));
            }
        }

        /// <summary>
        /// The remove commands may run only while more than one entry is left, so every count
        /// change in these collections must re-query their CanExecute.
        /// </summary>
        private void Songbooks_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            RemoveSongbookCommand.NotifyCanExecuteChanged();
        }

        private void Authors_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            RemoveAuthorCommand.NotifyCanExecuteChanged();
        }

        private void Titles_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            RemoveTitleCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// A change of IsModified re-checks SaveCommand. When a whole Titles, Authors or Songbooks
        /// collection is replaced, the new collection is hooked so its count changes keep
        /// refreshing the matching remove command.
        /// </summary>
        private void song_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SongVM.IsModified):
                    SaveCommand.NotifyCanExecuteChanged();
                    break;
                case nameof(SongVM.Titles):
                    Song.Titles.CollectionChanged += Titles_CollectionChanged;
                    break;
                case nameof(SongVM.Authors):
                    Song.Authors.CollectionChanged += Authors_CollectionChanged;
                    break;
                case nameof(SongVM.Songbooks):
                    Song.Songbooks.CollectionChanged += Songbooks_CollectionChanged;
                    break;
            }
        }

        public string NewThemeText
        {
            get => newThemeText;
            set
            {
                if (newThemeText == value)
                {
                    return;
                }
                newThemeText = value;
                OnPropertyChanged(nameof(NewThemeText));
            }
        }

        /// <summary>
        /// Outside design mode the given song is wrapped and its verses rendered to text; in design
        /// mode the argument is ignored and a fixed sample song is shown instead.
        /// </summary>
        public EditSongWindowViewModel(Song song)
        {
            if (IsInDesignMode)
            {
                // Sample data shown in design mode
                Song songDataToTest;
                songDataToTest = new Song()
                {
                    Authors = new List<Song.Author>
                    {
                        new Song.Author("Mr General", SongAuthorType.Words),
                        new Song.Author("Miss Melody", SongAuthorType.Music),
                    },
                    CcliNo = "1234",
                    Comments = new List<string>
                    {
                        "This is a test song",
                        "There are a couple of comments"
                    },
                    Copyright = "DrareRa 2014",
                    Key = "Eb",
                    Keywords = "Test, Design",
                    Publisher = "DrareRa Inc",
                    Released = "2014",
                    Songbooks = new List<Song.Songbook>
                    {
                        new Song.Songbook("Book of songs","13")
                    },
                    TempoData = new Song.Tempo("Adagio"),
                    Themes = new List<Song.Theme>
                    {
                        new Song.Theme("practice"),
                        new Song.Theme("fun"),
                        new Song.Theme("design")
                    },
                    Titles = new List<Song.Title>
                    {
                        new Song.Title("Test song"),
                        new Song.Title("Design test song")
                    },
                    Transposition = "D",
                    Variant = "WPF version",
                    DefaultVerseOrder = new(new List<VerseDescriptor>
                    {
                        new VerseDescriptor(SongVerseTypes.Chorus, 1, "a", true),
                        new VerseDescriptor(SongVerseTypes.Verse, 2, "a", true),
                        new VerseDescriptor(SongVerseTypes.PreChorus, 2, "a", true),
                        new VerseDescriptor(SongVerseTypes.Chorus, 2, "a", true),
                    }, true),
                    CustomVerseOrders = ImmutableList.Create(new[]
                    {
                        new NamedVerseOrder(new List<VerseDescriptor>
                        {
                            new VerseDescriptor(SongVerseTypes.Chorus, 1, "a", true),
                            new VerseDescriptor(SongVerseTypes.PreChorus, 1, "a", true),
                            new VerseDescriptor(SongVerseTypes.Chorus, 2, "a", true),
                        }, false)
                        {
                            Name = "First Custom order",
                        },
                        new NamedVerseOrder(new List<VerseDescriptor>
                        {
                            new VerseDescriptor(SongVerseTypes.Chorus, 1, "a", true),
                            new VerseDescriptor(SongVerseTypes.Chorus, 2, "a", true),
                            new VerseDescriptor(SongVerseTypes.PreChorus, 1, "a", true),
                        }, false)
                        {
                            Name = "Second Custom order",
                        }
                    }),
                    Version = "Original",
                    Words = new List<Verse>
                    {
                        new Verse(SongVerseTypes.Chorus,1,"a","Verse 1 text<br/>Ending line"),
                        new Verse(SongVerseTypes.Chorus,2,"a","Verse 2 text<br/>Ending line"),
                        new Verse(SongVerseTypes.PreChorus,null,"a","Chorus, chorus<br/>Always repeats"),
                    }
                };
                this.Song = new SongVM(songDataToTest);
            }
            else
            {
                this.Song = new SongVM(song);
                // Going through the VerseText setter parses the text back into the song, so the
                // wrapped song is flagged modified straight after construction.
                this.VerseText = SongParser.Singleton.UnparseSong(song);
            }
            this.DisplayName = "Edit Song";
        }

        /// <summary>
        /// Starts the editor on a new, empty Song.
        /// </summary>
        public EditSongWindowViewModel() : this(new Song())
        {
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created once and cached. Enabled only when the song is modified and its first
                // title has text; titles "" and "Hymn" leave it disabled because only index 0 is
                // checked, and no titles at all also disables it.
                return saveCommand ??= new RelayCommand(() =>
                {
                    // Parses VerseText again so the saved verses and default order match the text
                    // exactly as shown.
                    SongParser.SongOrderParseResult result = SongParser.Singleton.ParseSongAndGetOrder(VerseText);
                    song.SongVerses = result.Verses;
                    song.DefaultVerseOrder.Order.Clear();
                    song.DefaultVerseOrder.Order.AddRange(result.Order);
                    song.IsModified = true;
                    // Writes to the application's song database file; Saved is set and the close
                    // requested only after this call returns.
                    song.Save(DrareRaApp.Model.SongDatabase.FullDatabasePath);
                    Saved = true;
                    this.OnRequestClose();
                }, () => this.song.IsModified && this.song.Titles.Count > 0 && !String.IsNullOrEmpty(this.song.Titles[0].Content));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??= new RelayCommand(() =>
                {
                    // With no changes the window closes at once with Saved true. With changes the
                    // user is asked first: a Yes answer closes it with Saved left false, and any
                    // other answer keeps the editor open.
                    if (song.IsModified)
                    {
                        if (ViewModelLocator.DialogService.ShowMessageBox(this,
                            MessageBoxes.MsgBx_SaveSongChanges,
                            MessageBoxes.MsgBx_SaveChangesTitle,
                            MessageBoxButtons.YesNo,
                            DrareRa.Dialogs.MessageBoxImage.None) == DrareRa.Dialogs.MessageBoxResult.Yes)
                        {
                            Saved = false;
                            this.OnRequestClose();
                        }
                    }
                    else
                    {
                        Saved = true;
                        this.OnRequestClose();
                    }
                });
            }
        }

        public ICommand AddSongbookCommand
        {
            get
            {
                return addSongbookCommand ??= new RelayCommand(() =>
                {
                    // Appends a blank songbook entry for the user to fill in.
                    Song.Songbooks.Add(new SongVM.SongbookVM());
                });
            }
        }

        public RelayCommand<SongVM.SongbookVM> RemoveSongbookCommand
        {
            get
            {
                // Removes the given songbook; it can run only while more than one is present, so
                // this command cannot remove the last one.
                return removeSongbookCommand ??= new RelayCommand<SongVM.SongbookVM>((SongVM.SongbookVM sbvm) =>
                {
                    Song.Songbooks.Remove(sbvm);
                }, (SongVM.SongbookVM param) => Song.Songbooks.Count > 1);
            }
        }

        public ICommand AddTitleCommand
        {
            get
            {
                return addTitleCommand ??= new RelayCommand(() =>
                {
                    Song.Titles.Add(new SongVM.TitleVM());
                });
            }
        }

        public RelayCommand<SongVM.TitleVM> RemoveTitleCommand
        {
            get
            {
                // Same rule as songbooks: the last title cannot be removed here, which keeps a
                // title at index 0 for SaveCommand's check.
                return removeTitleCommand ??= new RelayCommand<SongVM.TitleVM>((SongVM.TitleVM tvm) =>
                {
                    Song.Titles.Remove(tvm);
                }, (SongVM.TitleVM tvm) => Song.Titles.Count > 1);
            }
        }

        public ICommand AddAuthorCommand
        {
            get
            {
                return addAuthorCommand ??= new RelayCommand(() =>
                {
                    song.Authors.Add(new SongVM.AuthorVM());
                });
            }
        }

        public RelayCommand<SongVM.AuthorVM> RemoveAuthorCommand
        {
            get
            {
                // The last author likewise stays.
                return removeAuthorCommand ??= new RelayCommand<SongVM.AuthorVM>((SongVM.AuthorVM avm) =>
                {
                    Song.Authors.Remove(avm);
                }, (SongVM.AuthorVM avm) => Song.Authors.Count > 1);
            }
        }

        public Array AuthorTypes
        {
            get
            {
                // Returns every SongAuthorType value, for a list of author types to pick from.
                return Enum.GetValues(typeof(SongAuthorType));
            }
        }

        public ICommand AddThemeCommand
        {
            get
            {
                // Adds whatever NewThemeText holds, then clears the box for the next entry.
                return addThemeCommand ??= new RelayCommand(() =>
                {
                    Song.Themes.Add(NewThemeText);
                    this.NewThemeText = "";
                });
            }
        }

        public ICommand RemoveThemeCommand
        {
            get
            {
                // Removes the theme string passed as parameter; unlike the other remove commands
                // it has no count condition, so the list can become empty.
                return removeThemeCommand ??= new RelayCommand<String>((String tvm) =>
                {
                    Song.Themes.Remove(tvm);
                });
            }
        }

        /// <summary>
        /// A new command is created on each read. CustomVerseOrders is an immutable list, so Add
        /// returns a new list that must be assigned back to the song; the new order is built from
        /// the current default order.
        /// </summary>
        public ICommand AddCustomVerseOrder =>
            new RelayCommand(() =>
            {
                song.CustomVerseOrders = song.CustomVerseOrders.Add(new("Custom verse order", song.DefaultVerseOrder.Order));
            });

        public ICommand DeleteCustomVerseOrder =>
            new RelayCommand<NamedVerseOrder>(orderToDelete =>
            {
                // Remove also returns a new immutable list; an order not in the list leaves it
                // unchanged.
                song.CustomVerseOrders = song.CustomVerseOrders.Remove(orderToDelete);
            });

        public ICommand DeleteVerseFromCustomVerseOrder =>
            new RelayCommand<object[]>(parameters =>
            {
                // Expects a two-element parameter array, the verse descriptor first and the custom
                // order holding it second; any other shape makes the command do nothing.
                if (parameters[0] is not VerseDescriptor verse || parameters[1] is not NamedVerseOrder order)
                {
                    return;
                }
                for (int i = 0; i < order.Order.Count(); i++)
                {
                    // Compares by reference, not by value, so among entries with equal contents
                    // only the exact instance passed in is removed.
                    if (ReferenceEquals(order.Order[i], verse))
                    {
                        order.Order.RemoveAt(i);
                    }
                }
            });

        /// <summary>
        /// Single handler instances for the view to bind its drop targets to; BinDropHandler also
        /// reports hover state through IsBeingDraggedOver.
        /// </summary>
        public BinDropHandler BinDropHandlerInstance { get; } = new();
        public CustomVerseOrderDropHandler CustomVerseOrderDropHandlerInstance { get; } = new();

        public class CustomVerseOrderDropHandler : IDropTarget
        {
            /// <summary>
            /// Allows three cases: inside the same list the drag is a move with an insert marker,
            /// from an element tagged DefaultVerseOrderTag it is a copy, and from anywhere else it
            /// is refused.
            /// </summary>
            public void DragOver(IDropInfo dropInfo)
            {
                bool sameCollection = dropInfo.TargetCollection == dropInfo.DragInfo.SourceCollection;
                string? sourceTarget = (dropInfo.DragInfo.VisualSource as FrameworkElement)?.Tag as string;
                bool comingFromDefaultOrder = sourceTarget != null && sourceTarget.Equals(DefaultVerseOrderTag);

                if (sameCollection)
                {
                    dropInfo.Effects = DragDropEffects.Move;
                    dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
                }
                else if (comingFromDefaultOrder)
                {
                    dropInfo.Effects = DragDropEffects.Copy;
                    dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
                }
                else
                {
                    dropInfo.Effects = DragDropEffects.None;
                }
            }

            public void Drop(IDropInfo dropInfo)
            {
                var targetList = dropInfo.TargetCollection;
                var sourcList = dropInfo.DragInfo.SourceCollection;


                string? sourceTarget = (dropInfo.DragInfo.VisualSource as FrameworkElement)?.Tag as string;
                // A drop from the default order inserts a copy and leaves the source untouched. If
                // the data is not a VerseDescriptor, it falls through to the reorder code below.
                if (sourceTarget != null && sourceTarget.Equals(DefaultVerseOrderTag))
                {
                    // Source collection is not an observable collection, create new item from it then insert copy
                    if (dropInfo.Data is VerseDescriptor item)
                    {
                        if (dropInfo.TargetCollection is IList<VerseDescriptor> l)
                        {
                            // The with expression makes a separate copy, so the custom order does
                            // not share the entry held by the default order.
                            l.Insert(dropInfo.InsertIndex, item with { });
                        }
                        return;
                    }
                }

                // Otherwise this is a reorder inside one list: the item is inserted at its new
                // place first and its old entry removed afterwards.
                IList<VerseDescriptor> list = (IList<VerseDescriptor>)dropInfo.TargetCollection;
                int sourceIndex = dropInfo.DragInfo.SourceIndex;
                int insertIndex = dropInfo.InsertIndex;
                list.Insert(dropInfo.InsertIndex, (VerseDescriptor)dropInfo.Data);
                // An insert before the old entry shifts it right by one. In [A,B,C,D], moving D
                // from 3 to index 1 gives [A,D,B,C,D], the old D now sits at 4, and removing it
                // leaves [A,D,B,C]. Moving A from 0 to index 3 gives [A,B,C,A,D], and removing
                // index 0 leaves [B,C,A,D].
                if (insertIndex < sourceIndex)
                {
                    sourceIndex++;
                }
                list.RemoveAt(sourceIndex);
            }
        }

        /// <summary>
        /// Drop target that deletes a verse dragged onto it from a custom order; IsBeingDraggedOver
        /// lets the view highlight the bin while a valid drag hovers.
        /// </summary>
        public class BinDropHandler : ObservableObject, IDropTarget
        {
            private bool isBeingDraggedOver;
            public bool IsBeingDraggedOver { get => isBeingDraggedOver; private set => SetProperty(ref isBeingDraggedOver, value, nameof(IsBeingDraggedOver)); }

            public void DragOver(IDropInfo dropInfo)
            {
                // Only a drag from an element tagged CustomVerseOrderTag that carries a
                // VerseDescriptor gets a move effect and raises the flag; a tagged drag with other
                // data leaves Effects unchanged.
                if (((dropInfo.DragInfo.VisualSource as FrameworkElement)?.Tag as String) == CustomVerseOrderTag)
                {
                    // Can drag from verse and this type works
                    if (dropInfo.Data is VerseDescriptor item)
                    {
                        dropInfo.Effects = DragDropEffects.Move;
                        IsBeingDraggedOver = true;
                    }
                }
                else
                {
                    // If data can't be dragged, don't show cursor
                    dropInfo.Effects = DragDropEffects.None;
                }
            }

            public void Drop(IDropInfo dropInfo)
            {
                // Clears the highlight, then deletes the dragged entry from its source list at its
                // original index; the source must be an IList<VerseDescriptor>, or the cast
                // throws.
                IsBeingDraggedOver = false;
                var sourceCollection = (IList<VerseDescriptor>)dropInfo.DragInfo.SourceCollection;
                sourceCollection.RemoveAt(dropInfo.DragInfo.SourceIndex);
            }

            public void DragLeave(IDropInfo dropInfo)
            {
                // Clears the highlight when the drag moves away without dropping.
                IsBeingDraggedOver = false;
            }
        }
    }
}
