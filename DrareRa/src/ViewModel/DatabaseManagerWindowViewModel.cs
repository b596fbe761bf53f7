/*
 * Backs a database manager window with commands for browsing, searching, adding, editing,
 * importing and deleting songs, Bibles and slide sets, and for moving the database folder. Every
 * list it exposes is read from the shared DrareRaApp.Model databases on each get, so commands
 * change the model and then raise PropertyChanged so the view reads the list again. A song search
 * is started through SongSearch, and its completion event fills songResults, which SongList then
 * uses to filter the song database. The Bible list is different: it is an ObservableCollection
 * built by UpdateBibleList, which merges purchasable Bibles with installed ones. For each
 * database, files that failed to load can be deleted after a per-file prompt with Yes/No/All
 * answers.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Bibles;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Dialogs;
using DrareRa.Languages;
using DrareRa.Model;
using DrareRa.ServiceList;
using DrareRa.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;

#nullable enable
namespace DrareRa.ViewModel;

public class DatabaseManagerWindowViewModel : BaseViewModel
{
    /// <summary>
    /// Null means no search is active and SongList shows the whole database; a non-null (even
    /// empty) list means SongList shows only these matches.
    /// </summary>
    private List<SongSearchResult>? songResults;
    private Song? selectedSong;
    private SongSearch? songSearchController;
    private string? songSearchText;

    public string? DatabaseLocation => DrareRaApp.Model.CurrentSettings.RawDatabaseLocation;

    public List<Song> SongList
    {
        get
        {
            // Matches are kept only if their index still exists in the database, so a song deleted
            // after the search ran drops out instead of failing the lookup. The final order is by
            // name in both branches, whatever order songResults holds.
            if(songResults != null)
                return songResults.Where(d => DrareRaApp.Model.SongDatabase.ItemExists(d.Index)).Select(d => DrareRaApp.Model.SongDatabase[d.Index]).OrderBy(x => x.Name).ToList();
            else
                return DrareRaApp.Model.SongDatabase.Items.Select(d => d.Value).OrderBy(x => x.Name).ToList();
        }
    }

    /// <summary>
    /// Returns the database's own list rather than a copy, so ErrorSongsCommand removing entries
    /// from it also changes what the model holds.
    /// </summary>
    public List<string> ErrorSongs => DrareRaApp.Model.SongDatabase.ErrorFiles;

    public Song? SelectedSong
    {
        get => selectedSong;
        // Changing the selected song does not refresh EditSongCommand or DeleteSongCommand; the
        // view does that through SongSelectionChangedCommand.
        set
        {
            if(selectedSong == value) return;
            selectedSong = value;
            OnPropertyChanged("SelectedSong");
        }
    }

    public string? SongSearchText
    {
        get => songSearchText;
        // Each real change of the text starts a new search, or clears the results if the text is
        // empty.
        set
        {
            if(songSearchText == value) return;
            songSearchText = value;
            OnPropertyChanged("SongSearchText");

            RunSearch();
        }
    }

    public DatabaseManagerWindowViewModel()
    {
        DisplayName = "Database Manager";

        // EditSongCommand and DeleteSongCommand depend on the selection, so this command only
        // re-evaluates whether they can run.
        SongSelectionChangedCommand = new RelayCommand(() =>
        {
            EditSongCommand.NotifyCanExecuteChanged();
            DeleteSongCommand.NotifyCanExecuteChanged();
        });
        // Can run only when at least one item is selected; a null selection gives null, which
        // compares as false.
        DeleteSongCommand = new RelayCommand<IEnumerable<object>?>(deleteSong,
            selectedSongs => selectedSongs?.Count() > 0);

        SlideSetSelectionChangedCommand = new RelayCommand(() =>
        {
            DeleteSlideSetCommand.NotifyCanExecuteChanged();
        });
        // This check passes for any non-null selection, including an empty one, in which case
        // deleteSlideSet walks no items.
        DeleteSlideSetCommand = new RelayCommand<IEnumerable<object>?>(deleteSlideSet,
            selectedSlideSets => selectedSlideSets != null);

        // The search object is created once and reused; each completed search arrives through
        // onSongSearchCompleted.
        songSearchController = new SongSearch();
        songSearchController.SearchCompleted += onSongSearchCompleted;

        // Fills BibleList once at construction; UpdateBibleList only adds or updates entries and
        // never removes them.
        UpdateBibleList();
    }


    #region Song Db Commands

    public ICommand SongSelectionChangedCommand { get; }

    private ICommand? addSongCommand;

    public ICommand AddSongCommmand
    {
        get
        {
            // The command is created on first access and cached, so the view always binds to the
            // same instance.
            return addSongCommand ?? (addSongCommand = new RelayCommand(() =>
            {
                var editSongWindowModel = new EditSongWindowViewModel();
                ViewModelLocator.DialogService.ShowDialog<EditSongWindow>(this, editSongWindowModel);

                // The song is added to the service list only when the dialog left a filename and
                // the database accepted it. AddItem is checked first, so the indexer lookup on the
                // next line runs only for an entry the database now holds.
                if(!string.IsNullOrEmpty(editSongWindowModel.Song.Filename) && DrareRaApp.Model.SongDatabase.AddItem(editSongWindowModel.Song.Filename))
                {
                    DrareRaApp.Model.AddItemToServiceList(new SongServiceItem(DrareRaApp.Model.SongDatabase[editSongWindowModel.Song.Filename].Name, editSongWindowModel.Song.Filename));
                }
                OnPropertyChanged("SongList");
            }));
        }
    }

    private RelayCommand? editSongCommand;

    public RelayCommand EditSongCommand
    {
        get
        {
            return editSongCommand ?? (editSongCommand = new RelayCommand(() =>
            {
                // The dialog edits the selected song; the can-execute check below keeps this from
                // running with no selection.
                var editSongWindowModel = new EditSongWindowViewModel(SelectedSong);
                ViewModelLocator.DialogService.ShowDialog<EditSongWindow>(this, editSongWindowModel);

                OnPropertyChanged("SongList");
            }, () => SelectedSong != null));
        }
    }

    public RelayCommand<IEnumerable<object>?> DeleteSongCommand { get; }
    private void deleteSong(IEnumerable<object>? selectedSongs)
    {
        // Close stands for no answer yet, so the first song always gets a prompt.
        var result = MessageBoxResult.Close;
        // The selection is copied first, so deleting songs (which raises SongList) cannot
        // change the sequence being walked.
        var list = selectedSongs.ToList();
        for(var i = 0; i < list.Count; i++)
        {
            // Each selected item is cast to Song with 'as'; the code then reads its Name and
            // Filename directly.
            var song = list[i] as Song;
            var msg = string.Format(MessageBoxes.MsgBx_DeleteSongDatabase, song.Name);
            var caption = MessageBoxes.MsgBx_DeleteSongDatabaseTitle;
            // Once the user answers Yes to all or No to all, that answer is reused for every later
            // song without asking. For example, with three songs, answering Yes deletes the first
            // and prompts again; answering No to all then skips the second and third silently.
            switch(result)
            {
                case MessageBoxResult.YesAll: break;
                case MessageBoxResult.NoAll: break;
                default: result = ViewModelLocator.DialogService.ShowMessageBox(msg, caption, MessageBoxButtons.YesNoAll); break;
            }

            if(result == MessageBoxResult.Yes || result == MessageBoxResult.YesAll)
            {
                DrareRaApp.Model.SongDatabase.DeleteItem(song.Filename);
                // The list is raised after each deletion, so the view updates song by song rather
                // than once at the end.
                OnPropertyChanged("SongList");
            }
        }
    }

    private ICommand? importSongCommand;

    public ICommand ImportSongCommand
    {
        get
        {
            return importSongCommand ?? (importSongCommand = new RelayCommand(() =>
            {
                var importerModel = new SongImporterWindowViewModel();
                ViewModelLocator.DialogService.ShowDialog<SongImporterWindow>(this, importerModel);

                // The importer may have added songs, so the list is always raised after the dialog
                // closes.
                OnPropertyChanged("SongList");
            }));
        }
    }

    private ICommand? errorSongsCommand;

    public ICommand ErrorSongsCommand
    {
        get
        {
            return errorSongsCommand ?? (errorSongsCommand = new RelayCommand(
                () =>
                {
                    // The same Yes/No/All prompting as deleteSong, here applied to files the song
                    // database could not read.
                    var result = MessageBoxResult.Close;
                    for(var i = 0; i < ErrorSongs.Count; i++)
                    {
                        if(result != MessageBoxResult.NoAll && result != MessageBoxResult.YesAll)
                            result = ViewModelLocator.DialogService.ShowMessageBox(this,
                                                                                   string.Format(MessageBoxes.MsgBx_SongReadError, ErrorSongs[i]),
                                                                                   MessageBoxes.MsgBx_SongReadErrorTitle,
                                                                                   MessageBoxButtons.YesNoAll,
                                                                                   MessageBoxImage.Error);

                        if(result == MessageBoxResult.Yes || result == MessageBoxResult.YesAll)
                        {
                            // The path is built by plain concatenation, so FullDatabasePath must
                            // end with a separator for the file to be found inside the folder.
                            File.Delete(DrareRaApp.Model.SongDatabase.FullDatabasePath + ErrorSongs[i]);
                            ErrorSongs.RemoveAt(i);
                            // RemoveAt shifts the later entries down one place, so the index steps
                            // back to visit the item that moved into this slot. For example, with
                            // [a, b], deleting a at i = 0 moves b to 0; i becomes -1 and the loop
                            // increment brings it back to 0.
                            i--;
                        }
                    }
                    // ErrorSongs hands out the model's own list, so raising this is enough for the
                    // view to show the shortened list.
                    OnPropertyChanged("ErrorSongs");
                }));
        }
    }

    #endregion
    #region General Db commands

    private ICommand? changeDatabaseLocationCommand;

    public ICommand ChangeDatabaseLocationCommand
    {
        get
        {
            return changeDatabaseLocationCommand ?? (changeDatabaseLocationCommand = new RelayCommand(() =>
            {

                // A folder picker that starts in the current database folder and allows only one
                // real file-system folder; FileName then holds the chosen folder path.
                var dialog = new CommonOpenFileDialog();
                dialog.IsFolderPicker = true;
                dialog.InitialDirectory = DrareRaApp.Model.CurrentSettings.DatabaseLocation;
                dialog.DefaultDirectory = DrareRaApp.Model.CurrentSettings.DatabaseLocation;
                dialog.AddToMostRecentlyUsedList = false;
                dialog.AllowNonFileSystemItems = false;
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;

                if(dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    changeDatabaseLocation(dialog.FileName);
                }
            }));
        }
    }

    private ICommand? setDatabaseLocationDefaultCommand;

    public ICommand SetDatabaseLocationDefaultCommand
    {
        get
        {
            return setDatabaseLocationDefaultCommand ?? (setDatabaseLocationDefaultCommand = new RelayCommand(() =>
            {
                // Routed through the same method as a picked folder, so choosing the default when
                // it is already set does nothing.
                changeDatabaseLocation(DrareRaApp.Model.CurrentSettings.DefaultDatabaseLocation);
            }));
        }
    }

    private void changeDatabaseLocation(string location)
    {
        // Re-selecting the current location returns early, which skips saving settings and
        // reloading the database.
        if(location == DrareRaApp.Model.CurrentSettings.RawDatabaseLocation) return;

        DrareRaApp.Model.CurrentSettings.RawDatabaseLocation = location;
        // The new location is saved to settings before the database is reloaded from it.
        DrareRaApp.Model.UpdateSettings();
        DrareRaApp.Model.LoadDatabase();
        // Clearing the text goes through the setter, which runs RunSearch with an empty string and
        // drops songResults, so indices from the old database are not looked up in the new one.
        SongSearchText = "";
        OnPropertyChanged("SongList");
        OnPropertyChanged("BibleList");
        OnPropertyChanged("DatabaseLocation");
    }

    private ICommand? openDatabaseInExplorerCommand;

    public ICommand OpenDatabaseInExplorerCommand
    {
        get
        {
            return openDatabaseInExplorerCommand ?? (openDatabaseInExplorerCommand = new RelayCommand(() =>
            {
                // Opens the folder in Windows Explorer by passing the database path as Explorer's
                // argument.
                Process.Start("explorer.exe", DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            }));
        }
    }


    #endregion
    #region Song Db Functions

    /// <summary>
    /// The existing list is reused when there is one, so a completed search always replaces earlier
    /// results instead of adding to them.
    /// </summary>
    private void onSongSearchCompleted(object? sender, SearchResultsArgs<ISearchResult> e)
    {
        // Clear out current search results
        if(songResults != null)
            songResults.Clear();
        else
            songResults = new List<SongSearchResult>();

        // Sort in reverse order
        e.Results.Sort();
        // Sorting uses the results' own comparison, and reversing it puts the highest-ranked
        // result first; SongList later reorders by name for display.
        e.Results.Reverse();

        // Add to results collection
        foreach(SongSearchResult result in e.Results)
            songResults.Add(result);

        // The foreach above casts each result to SongSearchResult, so this handler expects the
        // search to return only song results.
        OnPropertyChanged("SongList");
    }

    /// <summary>
    /// Public so the view can rerun a search; the setter of SongSearchText calls it on every
    /// change.
    /// </summary>
    public void RunSearch()
    {
        // Check if we need to search or just clear out the results
        if(SongSearchText.Length > 0)
        {
            // Searches authors, songbooks, themes and titles but not lyrics, using a lowercased
            // copy of the text.
            var settings = new DrareRa.DataStructures.Settings.SongSearchSettings()
            {
                Authors = true,
                Lyrics = false,
                Songbooks = true,
                Themes = true,
                Titles = true,
            };
            songSearchController.StartSearch(SongSearchText.ToLower(), settings);
        }
        else
        {
            // Setting null, rather than clearing the list, tells SongList to show the whole
            // database again.
            songResults = null;
            OnPropertyChanged("SongList");
        }
    }

    #endregion
    #region Bible Db commands

    public ObservableCollection<BibleInfoVM> BibleList { get; private set; } = new ObservableCollection<BibleInfoVM>();

    /// <summary>
    /// Builds the list in two passes. First, each purchasable Bible is added by its short name.
    /// Then each installed Bible is merged into the entry with the same ID, or added if none
    /// exists. A purchasable Bible that is not installed keeps only its name and purchase link; an
    /// installed one also gets its filename and size.
    /// </summary>
    public void UpdateBibleList()
    {
        // Add in all the purchaseable bibles
        foreach(var bible in AllPurchasableBibles.List)
        {
            var bibleInfo = new BibleInfoVM()
            {
                ID = bible.ShortName,
                Name = bible.LongName,
                PurchaseLink = bible.PurchaseLink
            };
            BibleList.Add(bibleInfo);
        }
        // Add all the existing bibles
        foreach(var bibleKeyPair in DrareRaApp.Model.BibleDatabase.Items)
        {
            var bible = bibleKeyPair.Value;
            BibleInfoVM bibleInfo;
            // Check if we need to update an existing entry
            if(BibleList.Any(bib => bib.ID == bible.ID))
                bibleInfo = BibleList.Single(bib => bib.ID == bible.ID);
            else
            {
                bibleInfo = new BibleInfoVM();
                BibleList.Add(bibleInfo);
            }
            // Update values
            bibleInfo.ID = bible.ID;
            bibleInfo.Filename = bible.Filename;
            bibleInfo.Filesize = bible.FileSize;
            bibleInfo.Name = bible.Name;
            bibleInfo.IsPurchased = bible.IsPurchased;
            // Check if we purchased this from elsewhere
            if(DrareRaApp.Model.ActivationManager.ActivatedPlugins.Contains(bibleInfo.ID))
                bibleInfo.IsPurchased = true;
        }
    }

    private RelayCommand<BibleInfoVM>? purchaseBibleCommand;

    public RelayCommand<BibleInfoVM>? PurchaseBibleCommand
    {
        get
        {
            return purchaseBibleCommand ?? (purchaseBibleCommand = new RelayCommand<BibleInfoVM>(
                bibleInfo =>
                {
                    // Someone who is not logged in is shown the activation dialog first; the
                    // purchase dialog opens afterwards either way.
                    if(!DrareRaApp.Model.ActivationManager.IsLoggedIn)
                    {
                        var activationModel = new ActivateWindowViewModel(DrareRaApp.Model.ActivationManager);
                        ViewModelLocator.DialogService.ShowDialog<ActivateWindow>(this, activationModel);
                    }
                    var model = new PurchasePluginViewModel(bibleInfo.ID);
                    ViewModelLocator.DialogService.ShowDialog<PurchasePluginWindow>(this, model);
                    // The database is reloaded only after a completed payment, so the newly bought
                    // Bible can be read.
                    if(model.HasPaid)
                        DrareRaApp.Model.LoadDatabase();
                }));
        }
    }

    private RelayCommand? deleteBibleCommand;

    public RelayCommand DeleteBibleCommand
    {
        get
        {
            return deleteBibleCommand ?? (deleteBibleCommand = new RelayCommand(
                () =>
                {
                    // Deleting removes the file through the Bible database and then rebuilds
                    // BibleList from scratch. It is cleared first because UpdateBibleList only
                    // adds and updates, and would leave the deleted Bible's entry in place.
                    if(ViewModelLocator.DialogService.ShowMessageBox(
                        string.Format(MessageBoxes.MsgBx_DeleteBible, this.SelectedBible.Name),
                        MessageBoxes.MsgBx_DeleteBibleTitle,
                        MessageBoxButtons.YesNo)
                            == MessageBoxResult.Yes)
                    {
                        DrareRaApp.Model.BibleDatabase.DeleteItem(this.SelectedBible.Filename);
                        BibleList.Clear();
                        UpdateBibleList();
                        this.OnPropertyChanged("BibleList");
                    }
                }, () => this.SelectedBible != null && (!this.SelectedBible.IsAvailableToPurchase || this.SelectedBible.IsPurchased)));
        }
    }

    private ICommand? errorBiblesCommand;

    public ICommand ErrorBiblesCommand
    {
        get
        {
            return errorBiblesCommand ?? (errorBiblesCommand = new RelayCommand(
                () =>
                {
                    var result = MessageBoxResult.Close;
                    // The same Yes/No/All prompting and index adjustment as ErrorSongsCommand,
                    // here applied to Bible files the database could not read.
                    for(var i = 0; i < ErrorBibles.Count; i++)
                    {
                        if(result != MessageBoxResult.NoAll && result != MessageBoxResult.YesAll)
                            result = ViewModelLocator.DialogService.ShowMessageBox(this,
                                                                                       string.Format(MessageBoxes.MsgBx_BibleReadError, ErrorBibles[i]),
                                                                                       MessageBoxes.MsgBx_BibleReadErrorTitle,
                                                                                       MessageBoxButtons.YesNoAll,
                                                                                       MessageBoxImage.Error);

                        if(result == MessageBoxResult.Yes || result == MessageBoxResult.YesAll)
                        {
                            File.Delete(DrareRaApp.Model.BibleDatabase.FullDatabasePath + ErrorBibles[i]);
                            ErrorBibles.RemoveAt(i);
                            i--;
                        }
                    }
                    OnPropertyChanged("ErrorBibles");
                })
            );
        }
    }

    private ICommand? importBibleCommand;

    public ICommand ImportBibleCommand
    {
        get => importBibleCommand ?? (
            importBibleCommand = new RelayCommand(() =>
            {
                var importerModel = new BibleImporterWindowViewModel();
                ViewModelLocator.DialogService.ShowDialog<BibleImporterWindow>(this, importerModel);

                // Only the BibleList property is raised here; the collection's contents are not
                // rebuilt after an import.
                OnPropertyChanged("BibleList");
            }));
    }


    private RelayCommand? setDefaultBibleCommand;

    public List<string> ErrorBibles => DrareRaApp.Model.BibleDatabase.ErrorFiles;

    public string? DefaultBible => DrareRaApp.Model.DefaultBible?.ID;

    public RelayCommand SetDefaultBibleCommand
    {
        get => setDefaultBibleCommand ?? (setDefaultBibleCommand = new RelayCommand(
            () =>
            {
                // The choice is written into the settings' default style first, then the model is
                // asked to update its default Bible from those settings.
                DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle.BibleToUse = this.SelectedBible.ID;
                this.OnPropertyChanged("DefaultBible");
                DrareRaApp.Model.UpdateDefaultBible();
            }, () => SelectedBible != null && SelectedBible.IsAvailableToPurchase == SelectedBible.IsPurchased));
    }

    public BibleInfoVM? SelectedBible
    {
        get => selectedBible;
        set
        {
            if(selectedBible == value) return;
            selectedBible = value;
            OnPropertyChanged("SelectedBible");

            // Both commands' can-execute checks read SelectedBible, so they are refreshed on every
            // change of selection.
            DeleteBibleCommand.NotifyCanExecuteChanged();
            SetDefaultBibleCommand.NotifyCanExecuteChanged();
        }
    }
    private BibleInfoVM? selectedBible;
    #endregion
    #region Slide Set Db commands

    public ICommand SlideSetSelectionChangedCommand { get; }

    /// <summary>
    /// Unlike SongList, this list is not sorted and is never filtered by a search.
    /// </summary>
    public List<SlideSet> SlideSetList => DrareRaApp.Model.SlideSetDatabase.Items.Select(d => d.Value).ToList();

    public RelayCommand<IEnumerable<object>?> DeleteSlideSetCommand { get; }
    private void deleteSlideSet(IEnumerable<object>? slideSets)
    {
        var list = slideSets.ToList();
        var result = MessageBoxResult.Close;
        // The foreach casts each selected item to SlideSet. Prompting follows the same Yes/No/All
        // rules as deleteSong.
        foreach(SlideSet slideSet in list)
        {
            var msg = string.Format(MessageBoxes.MsgBx_DeleteSlideSet, slideSet.Name);
            var caption = MessageBoxes.MsgBx_DeleteSlideSetTitle;
            switch(result)
            {
                case MessageBoxResult.YesAll: break;
                case MessageBoxResult.NoAll: break;
                default: result = ViewModelLocator.DialogService.ShowMessageBox(msg, caption, MessageBoxButtons.YesNoAll); break;
            }

            if(result == MessageBoxResult.Yes || result == MessageBoxResult.YesAll)
            {
                // Slide sets are deleted from their database by Name, not by a filename.
                DrareRaApp.Model.SlideSetDatabase.DeleteItem(slideSet.Name);
                OnPropertyChanged("SlideSetList");
            }
        }
    }

    private ICommand? errorSlideSetsCommand;

    public ICommand ErrorSlideSetsCommand
    {
        get
        {
            return errorSlideSetsCommand ?? (errorSlideSetsCommand = new RelayCommand(
                () =>
                {
                    var result = MessageBoxResult.Close;
                    for(var i = 0; i < ErrorSlideSets.Count; i++)
                    {
                        if(result != MessageBoxResult.NoAll && result != MessageBoxResult.YesAll)
                            result = ViewModelLocator.DialogService.ShowMessageBox(this,
                                                                                       string.Format(MessageBoxes.MsgBx_SlideSetReadError, ErrorSlideSets[i]),
                                                                                       MessageBoxes.MsgBx_SlideSetReadErrorTitle,
                                                                                       MessageBoxButtons.YesNoAll,
                                                                                       MessageBoxImage.Error);

                        if(result == MessageBoxResult.Yes || result == MessageBoxResult.YesAll)
                        {
                            // Slide sets are folders, so the entry is deleted recursively with
                            // everything inside it; the index then steps back as in
                            // ErrorSongsCommand.
                            Directory.Delete(DrareRaApp.Model.SlideSetDatabase.FullDatabasePath + ErrorSlideSets[i], true);
                            ErrorSlideSets.RemoveAt(i);
                            i--;
                        }
                    }
                    OnPropertyChanged("ErrorSlideSets");
                })
            );
        }
    }

    public List<string> ErrorSlideSets => DrareRaApp.Model.SlideSetDatabase.ErrorFiles;

    /// <summary>
    /// The setter raises only its own property change; the delete command is refreshed through
    /// SlideSetSelectionChangedCommand instead.
    /// </summary>
    public SlideSet? SelectedSlideSet
    {
        get => selectedSlideSet;
        set
        {
            if(selectedSlideSet == value) return;
            selectedSlideSet = value;
            OnPropertyChanged("SelectedSlideSet");
        }
    }
    private SlideSet? selectedSlideSet;
    #endregion
}
