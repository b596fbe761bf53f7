/*
 * Runs a two-page Bible import wizard. The user picks files in an embedded file browser, and
 * StartCommand switches to the import page and hands a snapshot of the selection to a new
 * background thread. That thread imports the files one at a time and checks Cancelled before each
 * one. It passes every result line and the alive flag to the UI dispatcher, then reindexes the
 * database at the end. ImporterThreadAlive decides which of the four commands can run.
 */
#region Using Directives

using CommunityToolkit.Mvvm.Input;
using DrareRa.Core;
using DrareRa.Languages;
using NLog;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;

#endregion Using Directives

namespace DrareRa.ViewModel
{
	public class BibleImporterWindowViewModel : BaseViewModel
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Starts on the Files page in the constructor and moves to Import when StartCommand runs.
		/// </summary>
		private BibleImporterPage page;

		private Thread importerThread;
		/// <summary>
		/// Written only from dispatcher callbacks in the thread function, so the property's
		/// notifications and command refreshes happen on the UI thread.
		/// </summary>
		private bool importerThreadAlive;

		/// <summary>
		/// Set by Stop and Cancel; the importer thread ends after the file in hand.
		/// </summary>
		public bool Cancelled;

		private RelayCommand cancelCommand, stopCommand, finishCommand, startCommand;

		public BibleImporterPage Page
		{
			get
			{
				return page;
			}
			set
			{
				if (page == value)
				{
					return;
				}

				page = value;

				OnPropertyChanged(nameof(Page));
			}
		}

		public bool ImporterThreadAlive
		{
			get
			{
				return importerThreadAlive;
			}
			set
			{
				if (importerThreadAlive == value)
				{
					return;
				}

				importerThreadAlive = value;

				OnPropertyChanged(nameof(ImporterThreadAlive));

				// All four commands read ImporterThreadAlive in their CanExecute, so each must be
				// re-queried whenever the flag flips, or the buttons keep their old enabled state.
				CancelCommand.NotifyCanExecuteChanged();
				StartCommand.NotifyCanExecuteChanged();
				StopCommand.NotifyCanExecuteChanged();
				FinishCommand.NotifyCanExecuteChanged();
			}
		}

		public bool SelectMultiple { get; set; }
		public ObservableCollection<string> Results { get; set; }

		public FileBrowserViewModel FileBrowserVM { get; set; }

		public BibleImporterWindowViewModel()
		{
			FileBrowserVM = new FileBrowserViewModel() { ShowFileNames = true };
			FileBrowserVM.Filter = "Bible Files|*.xml;*.xmm;*.txt;Bible.*.dll";
			// The browser starts from the saved state, and the PropertyChanged handler below
			// writes each change back into CurrentSettings.
			FileBrowserVM.State = DrareRaApp.Model.CurrentSettings.FileBrowserStates.BibleImporter;
			FileBrowserVM.PropertyChanged += FileBrowserVM_PropertyChanged;

			Results = [];

			Page = BibleImporterPage.Files;
		}

		/// <summary>
		/// Start's CanExecute needs at least one selected file, so a change of selection must
		/// re-query it.
		/// </summary>
		private void FileBrowserVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(FileBrowserViewModel.State):
					DrareRaApp.Model.CurrentSettings.FileBrowserStates.BibleImporter = FileBrowserVM.State;
					break;

				case nameof(FileBrowserViewModel.SelectedFiles):
					StartCommand.NotifyCanExecuteChanged();
					break;
			}
		}

		public RelayCommand CancelCommand
		{
			get
			{
				// Cancel only sets the flag and closes the window; the worker still finishes the
				// file it is importing before it sees the flag.
				cancelCommand ??= new RelayCommand(() =>
						{
							Cancelled = true;
							OnRequestClose();
						},
					() => ImporterThreadAlive);

				return cancelCommand;
			}
		}

		public RelayCommand StopCommand
		{
			get
			{
				// Stop leaves the window open; after the current file the worker reindexes and
				// clears the alive flag, which enables Finish.
				stopCommand ??= new RelayCommand(() => Cancelled = true,
					() => ImporterThreadAlive);

				return stopCommand;
			}
		}

		public RelayCommand FinishCommand
		{
			get
			{
				finishCommand ??= new RelayCommand(() => OnRequestClose(),
					() => !ImporterThreadAlive);

				return finishCommand;
			}
		}

		public RelayCommand StartCommand
		{
			get
			{
				startCommand ??= new RelayCommand(() =>
						{
							Page = BibleImporterPage.Import;
							// Reset so that a Stop from an earlier run does not end this run
							// before its first file.
							Cancelled = false;
							importerThread = new Thread(bibleImporterThreadFunction);

							// The selection is copied into an array, so later changes in the
							// browser do not affect the list the worker loops over.
							importerThread.Start(new bibleImportThreadArgs()
							{
								Files = [.. FileBrowserVM.SelectedFiles],
							});
						},
					() => !ImporterThreadAlive && FileBrowserVM.SelectedFiles.Count > 0);

				return startCommand;
			}
		}

		private struct bibleImportThreadArgs
		{
			public string[] Files;
		}

		private void bibleImporterThreadFunction(object args)
		{
			// Invoke is synchronous, so the database refresh finishes before the first import
			// begins.
			DispatcherHelper.UIDispatcher.Invoke(() =>
					{
						ImporterThreadAlive = true;

						DrareRaApp.Model.BibleDatabase.RefreshDatabase();
					});

			foreach (string file in ((bibleImportThreadArgs)args).Files)
			{
				// Ends the loop early once Stop or Cancel is pressed; the remaining files get no
				// result line.
				if (Cancelled)
				{
					break;
				}

				try
				{
					// On success the code takes the last entry in Items as the Bible just imported
					// and reads its names for the result line.
					if (DrareRaApp.Model.BibleDatabase.ImportBible(file))
					{
						DispatcherHelper.UIDispatcher.Invoke(() =>
						{
							var bible = DrareRaApp.Model.BibleDatabase.Items.Last().Value;
							Results.Add(
								string.Format(ImportWizard.Import_AddedBible, Path.GetFileName(file), bible.ShortName, bible.Name)
								);
						});
					}
					else
					{
						// For example, an existing file "C:\b\kjv.xml" is shown as
						// "kjv.xml(C:\b\kjv.xml)"; a path that does not exist is shown as given.
						string feedbackFilename = file;

						// Only print the full path if we are sure it is a file
						if (File.Exists(file)) { feedbackFilename = Path.GetFileName(file) + "(" + file + ")"; }

						DispatcherHelper.UIDispatcher.Invoke(() =>
						{
							Results.Add(
								string.Format(MessageBoxes.MsgBx_BibleImportFail, feedbackFilename)
								);
						});

						logger.Info("Could not read Bible file", "filename", file);
					}
				}
				catch (Exception e)
				{
					// An exception is reported to the user like a false result but is logged with
					// its details, and the loop goes on to the next file.
					string feedbackFilename = file;

					// Only print the full path if we are sure it is a file
					if (File.Exists(file)) { feedbackFilename = Path.GetFileName(file) + "(" + file + ")"; }

					DispatcherHelper.UIDispatcher.Invoke(() =>
					{
						Results.Add(
							string.Format(MessageBoxes.MsgBx_BibleImportFail, feedbackFilename)
							);
					});

					logger.Info(e, "Could not read Bible file" + file);
				}
			}

			// Runs whether the loop ended or was stopped; clearing the alive flag re-enables Start
			// and Finish and disables Stop and Cancel.
			DispatcherHelper.UIDispatcher.Invoke(() =>
					{
						DrareRaApp.Model.ReindexDatabase();

						ImporterThreadAlive = false;
					});
		}
	}
}
