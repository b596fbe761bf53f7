/*
 * Presents a Google Slides service item by tying a presentation URL to the item's presentation ID.
 * When Url is set to a presentation edit address, the ID is taken from it, present mode is
 * switched on and, if the ID changed, the slide list is cleared and refilled through LoadSlides.
 * The selected and live slides live on the shared application model, and this class only forwards
 * change notifications for them. Any change to the slide collection or to the live slide rebuilds
 * PreviewableSubSlides.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Managers.GoogleSlides;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DrareRa.ServiceList;

namespace DrareRa.ViewModel
{
	public class GoogleSlidesItemViewModel : ServiceItemDisplayViewModel
	{
		/// <summary>
		/// Captures the ID segment just before "/edit". For example,
		/// ".../presentation/d/abc123/edit" gives presentationId "abc123", with "d" taken by the
		/// path class.
		/// </summary>
		private readonly string editUrlRegex = @"https:\/\/docs\.google.com\/presentation\/[a-z1-9\/]*\/(?<presentationId>[A-Za-z0-9_-]+?)\/edit";

		private string url;

		private bool isInPresentMode;
		private GoogleSlidesMode functionalityMode;

		public string PresentationSelectionUrl => @"https://docs.google.com/presentation/u/0";
		public string PresentationEditUrl => "https://docs.google.com/presentation/d/" + PresentationID + "/edit";
		public GoogleSlidesServiceItem GoogleSlidesItemToDisplay => ItemToDisplay as GoogleSlidesServiceItem;

		public ObservableCollection<SubSlide> Slides => ((GoogleSlidesServiceItem)ItemToDisplay).Slides;
		public ObservableCollection<SubSlide> PreviewableSubSlides { get; } = new ObservableCollection<SubSlide>();
		public ICollectionView SlidesView { get; set; }
		public bool IsPro => DrareRaApp.Model.ActivationManager.IsProUser;
		/// <summary>
		/// The ID is stored in the item's Index. Setting an empty string records it and raises the
		/// notification, but no slides are loaded.
		/// </summary>
		public string PresentationID
		{
			get => ItemToDisplay.Index;
			set
			{
				if (ItemToDisplay.Index == value) return;
				ItemToDisplay.Index = value;
				OnPropertyChanged(nameof(PresentationID));
				if (value != "")
				{
					ReloadSlides();
				}
			}
		}
		public string Url
		{
			get => url;
			set
			{
				if (value == url) return;
				SetProperty(ref url, value);

				// Only edit addresses change state. Any other URL, such as the selection page, is
				// just stored.
				Match editUrlMatch = Regex.Match(value, editUrlRegex);

				if (editUrlMatch.Success)
				{
					// While present mode is on, later edit URLs are ignored until
					// ShowPresentationSelectionScreenCommand clears the flag.
					if (IsInPresentMode) return;
					IsInPresentMode = true;
					string presentationId = editUrlMatch.Groups["presentationId"].Value;
					// Re-entering the same presentation that already has slides skips a reload.
					if (presentationId == PresentationID && GoogleSlidesItemToDisplay.Slides.Count > 0) return;

					PresentationID = presentationId;
				}
			}
		}

		public SubSlide SelectedSlide
		{
			get => DrareRaApp.Model.SelectedServiceSubItem as SubSlide;
			set
			{
				DrareRaApp.Model.SelectedServiceSubItem = value;
				OnPropertyChanged(nameof(SelectedSlide));
			}
		}
		public SubSlide LiveSlide
		{
			get => DrareRaApp.Model.LiveServiceSubItem as SubSlide;
			set
			{
				DrareRaApp.Model.LiveServiceSubItem = value;
				OnPropertyChanged(nameof(LiveSlide));

				UpdatePreviewableSubSlides();
			}
		}

		public bool IsInPresentMode
		{
			get => isInPresentMode;
			set => SetProperty(ref isInPresentMode, value);
		}
		public bool IsInBasicFunctionalityMode
		{
			get => functionalityMode == GoogleSlidesMode.Basic;
			set
			{
				GoogleSlidesMode mode = value ? GoogleSlidesMode.Basic : GoogleSlidesMode.Advanced;

				DrareRaApp.Model.GoogleSlidesManager.ConfigureFunctionality(mode);
				SetProperty(ref functionalityMode, mode);
			}
		}

		/// <summary>
		/// Url is set first: the selection address does not match the edit pattern, so the setter
		/// leaves present mode alone. The next line then clears it.
		/// </summary>
		public RelayCommand ShowPresentationSelectionScreenCommand
		{
			get
			{
				return new RelayCommand(() =>
				{
					Url = PresentationSelectionUrl;
					IsInPresentMode = false;
				});
			}
		}
		public RelayCommand GoLiveCommand
		{
			get
			{
				return new RelayCommand(
					() =>
					{
						DrareRaApp.Model.GoLive();
					});
			}
		}

		/// <summary>
		/// Used only by the designer. The item has an empty Index, so the selection page is shown.
		/// </summary>
		public GoogleSlidesItemViewModel() : this(new GoogleSlidesServiceItem("Google Slides", ""))
		{
			if (!IsInDesignMode)
			{
				throw new Exception("The parameterless constructor is for design time only");
			}
		}

		public GoogleSlidesItemViewModel(GoogleSlidesServiceItem item) : base(item)
		{
			PropertyChanged += GoogleSlidesItemViewModel_PropertyChanged;
			Slides.CollectionChanged += Slides_CollectionChanged;

			// Sample slides are two slides with two and four sub-slides. Present mode is set
			// before Url, so the Url setter returns early in design mode.
			if (IsInDesignMode)
			{
				Slides.Add(new SubSlide("", 0, "Slide1", 0, null));
				Slides.Add(new SubSlide("", 0, "Slide1", 1, null));
				Slides.Add(new SubSlide("", 1, "Slide2", 0, null));
				Slides.Add(new SubSlide("", 1, "Slide2", 1, null));
				Slides.Add(new SubSlide("", 1, "Slide2", 2, null));
				Slides.Add(new SubSlide("", 1, "Slide2", 3, null));

				IsInPresentMode = true;
			}

			if (ItemToDisplay is GoogleSlidesServiceItem && ItemToDisplay.Index != "")
			{
				// This passes through the Url setter with an ID equal to the current one, so
				// PresentationID is never reassigned and nothing loads from it. When there are no
				// slides, the explicit LoadSlides below is what fetches them.
				Url = PresentationEditUrl;

				if (GoogleSlidesItemToDisplay.Slides.Count <= 0)
				{
					LoadSlides();
				}
			}
			else
			{
				Url = PresentationSelectionUrl;
			}
		}

		private void Slides_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			UpdatePreviewableSubSlides();
		}

		private void GoogleSlidesItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedSlide")
			{
				DrareRaApp.Model.RebuildPreview();
			}
		}

		protected override void ItemToDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(GoogleSlidesServiceItem.Index):
					OnPropertyChanged(nameof(PresentationID));
					break;
				case nameof(GoogleSlidesServiceItem.Slides):
					OnPropertyChanged(nameof(Slides));
					break;
			}
		}

		protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "LiveServiceSubItem")
			{
				OnPropertyChanged("LiveSlide");
				UpdatePreviewableSubSlides();
			}
			else if (e.PropertyName == "SelectedServiceSubItem")
			{
				OnPropertyChanged("SelectedSlide");
			}
		}

		/// <summary>
		/// Clear raises CollectionChanged, so the preview list is emptied before loading starts.
		/// </summary>
		public void ReloadSlides()
		{
			GoogleSlidesItemToDisplay.Slides.Clear();

			LoadSlides();
		}
		/// <summary>
		/// Both requests use the projection window's current size, truncated to whole pixels, and
		/// the current Basic or Advanced mode.
		/// </summary>
		private void LoadSlides()
		{
			int width = (int)DrareRaApp.Model.DisplaysController.ProjectionWindow.ActualWidth;
			int height = (int)DrareRaApp.Model.DisplaysController.ProjectionWindow.ActualHeight;

			GoogleSlidesItemToDisplay.RetrieveSlideInfoAsync(width, height, functionalityMode);

			DrareRaApp.Model.GoogleSlidesManager.CreatePresenatationAsync(PresentationID, width, height, functionalityMode);
		}

		/// <summary>
		/// Keeps the sub-slides that are adjacent to or equal to the live one, plus sub-slide 0 of
		/// every other slide. With no live slide, the first test is false and the second is true
		/// for each slide, so only every index-0 sub-slide remains.
		/// </summary>
		private void UpdatePreviewableSubSlides()
		{
			PreviewableSubSlides.Clear();

			foreach (SubSlide slide in Slides)
			{
				if (LiveSlide?.IsAdjacentOrOrEqualTo(slide) ?? false)
				{
					PreviewableSubSlides.Add(slide);
				}

				if (LiveSlide?.SlideId != slide.SlideId && slide.SubSlideIndex == 0)
				{
					PreviewableSubSlides.Add(slide);
				}
			}

			OnPropertyChanged("PreviewableSubSlides");
		}
	}
}
