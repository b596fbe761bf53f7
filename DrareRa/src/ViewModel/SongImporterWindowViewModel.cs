/*
 * Drives a three-page song import wizard: the user picks an import format, chooses files in an
 * embedded file browser, then watches results while a background thread reads each file.
 * StartCommand copies the selected format and file list into a struct and hands it to a new
 * thread. That thread reads songs one at a time, saves each to the song database and posts a
 * result line to Results through the UI dispatcher. The shared cancelled flag, set by Stop and
 * Cancel, is checked between files and between songs. ImporterThreadAlive is switched on the UI
 * thread when the thread starts and ends, and it decides which commands can run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.ImportExportResources;
using NLog;

namespace DrareRa.ViewModel
{
    public class SongImporterWindowViewModel : BaseViewModel
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private SongImporterPage page;
        private Thread importerThread;
        /// <summary>
        /// Only changed through ImporterThreadAlive, so that the four dependent commands re-query
        /// CanExecute.
        /// </summary>
        private bool importerThreadAlive;
        // Set by Stop and Cancel; the importer thread ends after the song in hand.
        private bool cancelled;
        private ISongImportFormat selectedImporter;
        private RelayCommand cancelCommand;
        private RelayCommand nextCommand;
        private RelayCommand backCommand;
        private System.Collections.IList selectedFiles;
        private RelayCommand stopCommand;
        private RelayCommand finishCommand;
        private RelayCommand startCommand;

        public SongImporterPage Page
        {
            get => page;
            set
            {
                if (page == value)
                    return;

                page = value;
                OnPropertyChanged(nameof(Page));
                // BackCommand can only run on the Files page, so each page change must re-evaluate
                // it.
                BackCommand.NotifyCanExecuteChanged();
            }
        }

        public bool ImporterThreadAlive
        {
            get => importerThreadAlive;
            set
            {
                if (importerThreadAlive == value)
                    return;

                importerThreadAlive = value;
                OnPropertyChanged(nameof(ImporterThreadAlive));
                // Cancel and Stop are enabled only while a thread runs and Start and Finish only
                // while none does, so all four re-query here.
                CancelCommand.NotifyCanExecuteChanged();
                StartCommand.NotifyCanExecuteChanged();
                StopCommand.NotifyCanExecuteChanged();
                FinishCommand.NotifyCanExecuteChanged();
            }
        }

        public List<ISongImportFormat> SongImporters { get; set; }

        public ISongImportFormat SelectedImporter
        {
            get => selectedImporter;
            set
            {
                if (selectedImporter == value)
                    return;

                selectedImporter = value;
                OnPropertyChanged(nameof(SelectedImporter));
                // NextCommand requires a selected importer, so it is re-queried whenever the
                // selection changes.
                NextCommand.NotifyCanExecuteChanged();
            }
        }

        public ObservableCollection<string> Results { get; set; }

        /// <summary>
        /// Reads through to the file browser's current selection rather than holding a copy;
        /// FileBrowserVM_PropertyChanged raises its change event.
        /// </summary>
        public List<string> Files => FileBrowserVM.SelectedFiles;
        public FileBrowserViewModel FileBrowserVM { get; set; }

        public SongImporterWindowViewModel()
        {
            FileBrowserVM = new FileBrowserViewModel
            {
                ShowFileNames = true,
            };
            // The saved state is restored before the handler below is attached, so this assignment
            // does not write straight back to settings.
            FileBrowserVM.State = DrareRaApp.Model.CurrentSettings.FileBrowserStates.SongImporter;
            FileBrowserVM.PropertyChanged += FileBrowserVM_PropertyChanged;
            // A double-click on a file starts the import, still subject to StartCommand's
            // CanExecute.
            FileBrowserVM.LeftDoubleClickFileCommand = StartCommand;

            // Each entry is one reader instance kept for the life of the window and reused for
            // every import run from it.
            SongImporters = new List<ISongImportFormat>
            {
                new ReadOpenLyrics(),
                new ReadCCLIFile(),
                new ReadDreamBeam(),
                new ReadEasyWorship6(),
                new ReadEasyWorship(),
                new ReadMediaShout(),
                new ReadMissionPraise(),
                new ReadOpenSong(),
                new ReadSongPro(),
                new ReadSongShowPlus(),
                new ReadWoW(),
            };
            Results = new ObservableCollection<string>();
            // The wizard always opens on the format-choice page.
            Page = SongImporterPage.Type;
        }

        private void FileBrowserVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(FileBrowserViewModel.SelectedFiles):
                    OnPropertyChanged(nameof(Files));
                    // StartCommand needs at least one file, so a selection change re-queries it.
                    StartCommand.NotifyCanExecuteChanged();
                    break;
                case nameof(FileBrowserViewModel.State):
                    // Writes browser state changes back into the settings, mirroring the restore
                    // in the constructor.
                    Model.CurrentSettings.FileBrowserStates.SongImporter = FileBrowserVM.State;
                    break;
            }
        }

        public RelayCommand CancelCommand
        {
            get => cancelCommand
                ?? (cancelCommand = new RelayCommand(
                    () =>
                    {
                        // Setting the flag lets a running import thread stop at its next check
                        // after the window is asked to close.
                        cancelled = true;
                        OnRequestClose();
                    },
                    () => ImporterThreadAlive));
        }

        public RelayCommand NextCommand
        {
            get => nextCommand
                ?? (nextCommand = new RelayCommand(
                    () =>
                    {
                        // Configures the browser for the chosen format: its filter and, when the
                        // format reports default files, the first file's folder and selection.
                        Page = SongImporterPage.Files;
                        FileBrowserVM.Filter = SelectedImporter.Filter;
                        var defaultFiles = SelectedImporter.GetDefaultFiles();
                        // Only the first default file is checked and preselected; if it does not
                        // exist, the browser keeps its previous path.
                        if (defaultFiles.Count > 0 && File.Exists(defaultFiles[0]))
                        {
                            FileBrowserVM.BrowserPath = Path.GetDirectoryName(defaultFiles[0]);
                            FileBrowserVM.SelectedFile = defaultFiles[0];
                        }
                        // Selecting a default file may have changed Files, so Start re-queries.
                        StartCommand.NotifyCanExecuteChanged();
                    },
                    () => SelectedImporter != null));
        }

        public RelayCommand BackCommand
        {
            get => backCommand
                ?? (backCommand = new RelayCommand(
                    () =>
                    {
                        Page = SongImporterPage.Type;
                    },
                    () => Page == SongImporterPage.Files));
        }

        public System.Collections.IList SelectedFiles
        {
            get => selectedFiles;
            set
            {
                if (selectedFiles == value)
                    return;

                selectedFiles = value;
                OnPropertyChanged(nameof(SelectedFiles));
            }
        }

        public RelayCommand StopCommand
        {
            get => stopCommand
                ?? (stopCommand = new RelayCommand(
                    () => cancelled = true,
                    () => ImporterThreadAlive));
        }

        public RelayCommand FinishCommand
        {
            get => finishCommand
                ?? (finishCommand = new RelayCommand(
                    () =>
                    {
                        OnRequestClose();
                    },
                    () => !ImporterThreadAlive));
        }

        public RelayCommand StartCommand
        {
            get => startCommand
                ?? (startCommand = new RelayCommand(
                    () =>
                    {
                        Page = SongImporterPage.Import;
                        // The flag must be cleared before each run, because a previous Stop leaves
                        // it set and the new thread would exit at its first check.
                        cancelled = false;
                        importerThread = new Thread(songImporterThreadFunction);
                        // ToArray gives the thread its own array, so later selection changes in
                        // the browser do not alter the list being imported.
                        var importerArgs = new songImportThreadArgs
                        {
                            Importer = this.SelectedImporter,
                            Files = this.Files.ToArray(),
                        };
                        importerThread.Start(importerArgs);
                    },
                    () => !ImporterThreadAlive && Files.Count > 0));
        }

        /// <summary>
        /// Bundles both arguments into the single object that a parameterised thread start accepts.
        /// </summary>
        private struct songImportThreadArgs
        {
            public ISongImportFormat Importer;
            public string[] Files;
        }

        private void songImporterThreadFunction(object args)
        {
            // Invoke blocks until the UI thread has marked the import as running and refreshed the
            // database, so reading starts only after that refresh.
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                ImporterThreadAlive = true;
                Model.SongDatabase.RefreshDatabase();
            });

            // A unique temporary file name is turned into a directory by deleting the file and
            // creating a folder at the same path; importers get it as scratch space, and it is
            // removed with its contents at the end.
            var extractLocation = Path.GetTempFileName();
            File.Delete(extractLocation);
            Directory.CreateDirectory(extractLocation);

            foreach (string filename in ((songImportThreadArgs)args).Files)
            {
                // Cancellation is checked before each file as well as after each song.
                if (cancelled)
                    break;

                // The same importer instance is re-initialised for every file.
                var importer = ((songImportThreadArgs)args).Importer;

                try
                {
                    importer.Initialise(filename, extractLocation);
                    // If initialisation does not succeed, the file is skipped without adding a
                    // result line.
                    if (importer.Initialised)
                    {
                        // Reads until the importer reports completion, so one file may yield many
                        // songs.
                        while (!importer.Completed)
                        {
                            try
                            {
                                logger.Info("Reading song");
                                Song song = importer.ReadSong();
                                // A null song adds nothing, and the loop asks for the next one.
                                if (song != null)
                                {
                                    logger.Info("Read song " + song.Name + ", now adding to databse");
                                    // Saving names the file, and the database keys songs by file name.
                                    Model.SongDatabase.Save(song, Model.SongDatabase.FullDatabasePath);
                                    Model.SongDatabase.AddItem(song.Filename, song);

                                    // An empty song name is reported with the failure message even
                                    // though the song was already saved and added; otherwise the
                                    // message uses the first title stored under the song's file
                                    // name.
                                    DispatcherHelper.UIDispatcher.Invoke(() => Results.Add(song.Name == ""
                                        ? string.Format(Languages.MessageBoxes.MsgBx_SongImportFail, filename)
                                        : string.Format(Languages.ImportWizard.Import_AddedSong, Path.GetFileName(filename), Model.SongDatabase[song.Filename].Titles[0].Content)));
                                }
                            }
                            catch (FileFormatException e)
                            {
                                // A format error affects only the current song; the loop goes on
                                // reading from the same file.
                                DispatcherHelper.UIDispatcher.Invoke(() => Results.Add(Languages.ImportWizard.Import_SongAddedFailed + " : " + e.Message));
                                logger.Warn("Could not read song in " + importer.Name + " file" + filename, "Error", e);
                            }

                            // Checked after each song so that Stop takes effect partway through a
                            // file.
                            if (cancelled)
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any other exception abandons the rest of this file; when the file exists the
                    // message shows its short name followed by the full path in brackets, e.g.
                    // a.xml(C:\x\a.xml), otherwise just the name as given.
                    string feedbackFilename = filename;
                    if (File.Exists(filename))
                        feedbackFilename = Path.GetFileName(filename) + "(" + filename + ")";

                    DispatcherHelper.UIDispatcher.Invoke(() => Results.Add(string.Format(Languages.MessageBoxes.MsgBx_SongImportFail, feedbackFilename)));
                    logger.Warn("Could not read " + importer.Name + " file" + filename, "Error", e);
                }
            }

            // Cleanup runs once the loop ends, whether every file was read or a cancellation broke
            // out early.
            Directory.Delete(extractLocation, true);
            // Resetting on the UI thread re-enables Start and Finish and disables Stop and Cancel.
            DispatcherHelper.UIDispatcher.Invoke(() => ImporterThreadAlive = false);
        }
    }
}
