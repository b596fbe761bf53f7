/*
 * Shows the selected Bible service item's verses for editing and going live, with a style editor
 * for its foreground text. A style change in the editor is written back to
 * Model.SelectedServiceItem.Style and the preview is rebuilt. A change of the advanced BibleToUse
 * setting reloads the passage. Four commands grow or shrink the passage by one verse at either
 * end, and their enabled state is re-queried whenever the item's Verses changes. Model changes are
 * forwarded only while this item is the selected one.
 */
#region Using Directives

using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.ServiceList;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion Using Directives

namespace DrareRa.ViewModel
{
	public class BiblePassageListViewModel : ServiceItemDisplayViewModel
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The constructor casts AdvancedSettingsVM back to BibleAdvancedStyleViewModel, so it must
		/// stay that type.
		/// </summary>
		private ForegroundStyleEditorViewModel foregroundStyleEditorViewModel = new ForegroundStyleEditorViewModel()
		{
			AdvancedSettingsVM = new BibleAdvancedStyleViewModel()
		};

		private RelayCommand applyPreviewCommand, extendUpCommand, extendDownCommand, unExtendUpCommand, unExtendDownCommand;

		public BibleServiceItem? BibleItemToDisplay
		{
			get
			{
				return ItemToDisplay as BibleServiceItem;
			}
		}

		public bool StylingVisible
		{
			get
			{
				// Hidden for exported lists. Otherwise it is shown unless both StylingHidden is
				// set and the user is a pro user; StylingHidden with a non-pro user still shows
				// it.
				return !Model.ServiceList.IsExported && (!Model.CurrentSettings.BasicMode.StylingHidden || !Model.ActivationManager.IsProUser);
			}
		}

		public BibleStyle Style
		{
			get
			{
				// Reads the selected service item's style, not ItemToDisplay's; a null style falls
				// back to the Bible default style.
				return (BibleStyle)Model.SelectedServiceItem.Style ?? Model.CurrentSettings.Bibles.DefaultStyle;
			}
			set
			{
				DrareRaApp.Model.SelectedServiceItem.Style = value;
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<BibleVerseDTO> Verses
		{
			get
			{
				return BibleItemToDisplay.Verses;
			}
		}

		public List<BibleVerseDTO>? LiveVerses
		{
			get
			{
				// Returns the live sub-item only when this very item object is live and the
				// sub-item's exact runtime type is List<BibleVerseDTO>; otherwise it returns null.
				if (ReferenceEquals(Model.LiveServiceItem, ItemToDisplay) &&
					Model.LiveServiceSubItem != null &&
					Model.LiveServiceSubItem.GetType() == typeof(List<BibleVerseDTO>))
				{
					return Model.LiveServiceSubItem as List<BibleVerseDTO>;
				}

				return null;
			}
		}

		public ForegroundStyleEditorViewModel ForegroundStyleEditorViewModel
		{
			get
			{
				return foregroundStyleEditorViewModel;
			}
			private set
			{
				if (ReferenceEquals(foregroundStyleEditorViewModel, value))
				{
					return;
				}

				foregroundStyleEditorViewModel = value;

				OnPropertyChanged(nameof(ForegroundStyleEditorViewModel));
			}
		}

		public BiblePassageListViewModel() : this(new BibleServiceItem("Genesis 1:1-12", "gen-1:1-1:12")) // Design time
		{
			// Constructing without an item at run time throws; only the designer may use this
			// path.
			if (!IsInDesignMode) { throw new Exception("The parameterless constructor is for design time only"); }
		}

		public BiblePassageListViewModel(BibleServiceItem item) : base(item)
		{
			// In design mode no handlers are attached and no settings are read from the Model.
			if (!IsInDesignMode)
			{
				ForegroundStyleEditorViewModel.PropertyChanged += ForegroundStyleEditorViewModel_PropertyChanged;
				ForegroundStyleEditorViewModel.ListRefreshRequested += ForegroundStyleEditorViewModel_ListRefreshRequested;
				ForegroundStyleEditorViewModel.DefaultStyle = Model.CurrentSettings.Bibles.DefaultStyle;
				// The "as" cast gives the editor null when the selected item's style is not a
				// TextStyle.
				ForegroundStyleEditorViewModel.Style = Model.SelectedServiceItem.Style as TextStyle;
				((BibleAdvancedStyleViewModel)ForegroundStyleEditorViewModel.AdvancedSettingsVM).PropertyChanged += BibleAdvancedStyleViewModel_PropertyChanged;
			}
		}

		protected override void ItemToDisplay_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Each extend command's CanExecute reads Verses, so a new verse list must re-query
				// all four.
				case nameof(BibleServiceItem.Verses):
					OnPropertyChanged(nameof(Verses));
					
					ExtendUpCommand.NotifyCanExecuteChanged();
					ExtendDownCommand.NotifyCanExecuteChanged();
					UnExtendUpCommand.NotifyCanExecuteChanged();
					UnExtendDownCommand.NotifyCanExecuteChanged();
					break;
			}
		}

		private void ForegroundStyleEditorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(ForegroundStyleEditorViewModel.Style):
					// The editor's style is stored on the selected item before the preview is
					// rebuilt, so the rebuilt preview uses the new style; the cast throws if the
					// style is not a BibleStyle.
					Style = (BibleStyle)ForegroundStyleEditorViewModel.Style;

					Model.RebuildPreview();
					break;
			}
		}

		private void ForegroundStyleEditorViewModel_ListRefreshRequested(object? sender, EventArgs e)
		{
			Style = (BibleStyle)ForegroundStyleEditorViewModel.Style;

			// The item is reloaded before the preview rebuild, so the preview is built from the
			// reloaded content.
			ItemToDisplay.Reload();

			Model.RebuildPreview();
		}

		private void BibleAdvancedStyleViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(BibleAdvancedStyleViewModel.BibleToUse):
					// Changing which Bible is used reloads the passage's verses from that Bible.
					BibleItemToDisplay.Reload();
					break;
			}
		}

		protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Events are ignored while another item is selected, since the properties raised here
			// read the selected item's state.
			if (!ReferenceEquals(Model.SelectedServiceItem, ItemToDisplay)) { return; }

			switch (e.PropertyName)
			{
				case nameof(DrareRa.Model.Model.LiveServiceSubItem):
					OnPropertyChanged(nameof(LiveVerses));
					break;

				case nameof(DrareRa.Model.Model.ServiceList):
					OnPropertyChanged(nameof(StylingVisible));
					break;

				case nameof(DrareRa.Model.Model.CurrentSettings):
					OnPropertyChanged(nameof(StylingVisible));
					break;
			}
		}

		public RelayCommand ApplyPreviewCommand
		{
			get
			{
				applyPreviewCommand ??= new RelayCommand(() => Model.GoLive());

				return applyPreviewCommand;
			}
		}

		public RelayCommand ExtendUpCommand
		{
			get
			{
				extendUpCommand ??= new RelayCommand(() =>
				{
					BibleItemToDisplay.ExtendPassage(false, 1);
				},
				() =>	{
							// An empty list disables the command. Otherwise it stays enabled
							// unless the first verse is 1:1; for example, a passage starting at
							// 1:5 or 2:1 can grow upward.
							if (Verses.Count == 0)
							{
								return false;
							}

							return Verses.First().Chapter > 1 || Verses.First().Verse > 1;
						});

				return extendUpCommand;
			}
		}

		public RelayCommand ExtendDownCommand
		{
			get
			{
				extendDownCommand ??= new RelayCommand(() =>
				{
					BibleItemToDisplay.ExtendPassage(true, 1);
				},
				() =>	{
							if (Verses.Count == 0)
							{
								return false;
							}

							// The book comes from the whole passage; the last entries of Chapters
							// and of that chapter's Verses are taken as the book's end. With a
							// last chapter of 50 and a last verse of 26, a passage ending 49:33 or
							// 50:20 can grow, but one ending 50:26 cannot.
							int book = BibleItemToDisplay.Passage.GetWholePassage().Num;

							return	Verses.Last().Chapter < BibleItemToDisplay.Bible.Books[book].Chapters.Last().Key ||
									Verses.Last().Verse < BibleItemToDisplay.Bible.Books[book].Chapters.Last().Value.Verses.Last().Key;
						});

				return extendDownCommand;
			}
		}

		public RelayCommand UnExtendUpCommand
		{
			get
			{
				unExtendUpCommand ??= new RelayCommand(() =>
				{
					BibleItemToDisplay.ExtendPassage(false, -1);
				},
				() =>	{
							// At least two verses are needed, so shrinking from either end never
							// leaves the passage empty.
							return Verses.Count > 1;
						});

				return unExtendUpCommand;
			}
		}

		public RelayCommand UnExtendDownCommand
		{
			get
			{
				unExtendDownCommand ??= new RelayCommand(() =>
				{
					BibleItemToDisplay.ExtendPassage(true, -1);
				},
				() =>	{
							return Verses.Count > 1;
						});

				return unExtendDownCommand;
			}
		}
	}
}
