/*
 * An abstract WPF text box that searches as the user types and shows the ranked hits in a popup
 * list under the box. Each text change updates HasText and calls runSearch, which either starts
 * the TSearcher with the current text and SearchSettings or hides the popup and clears Results.
 * The searcher's SearchCompleted event feeds OnSearchCompleted, which sorts, reverses and trims
 * the hits before showing them. One Popup is shared by two lists, the results list and a sections
 * list opened from a template button, and showPopup swaps which one it holds. Derived classes
 * supply RaiseItemSelectedEvent and may rebuild the sections when SearchSettings or the UI culture
 * change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using DrareRa.Languages;
using DrareRa.Model;
using DrareRa.DataStructures.Settings;
using System.Collections.Generic;
using System.Windows.Media;
using DrareRa.Helpers;
using Style = System.Windows.Style;

namespace DrareRa.Controls
{
	/// <summary>
	/// This class is used as the base class for all the components which will
	/// enable a search, for more specific search functionality, more code should
	/// be added to the derived classes.
	/// </summary>
	public abstract class SearchTextBox<TSearcher> : FWTextBox
		where TSearcher : GenericSearcher, new()
	{
		#region " Enums "

		public enum SectionsStyles
		{
			/// <summary>
			/// These numbers are cast straight to ListBoxEx.ItemStyles in the constructor and in
			/// SectionsStyle, so each value must match the member of that enum it is meant to
			/// select.
			/// </summary>
			NormalStyle = 0,
			CheckBoxStyle = 1,
			RadioBoxStyle = 2
		}

		#endregion

		#region " Dependence Properties "

		public static DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(String), typeof(SearchTextBox<TSearcher>));
		public static DependencyProperty LabelTextColorProperty = DependencyProperty.Register("LabelTextColor", typeof(Brush), typeof(SearchTextBox<TSearcher>));
		private static DependencyPropertyKey HasTextPropertyKey = DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(SearchTextBox<TSearcher>), new PropertyMetadata());
		public static DependencyProperty HasTextProperty = HasTextPropertyKey.DependencyProperty;
		private static DependencyPropertyKey IsMouseLeftButtonDownPropertyKey = DependencyProperty.RegisterReadOnly("IsMouseLeftButtonDown", typeof(bool), typeof(SearchTextBox<TSearcher>), new PropertyMetadata());
		public static DependencyProperty IsMouseLeftButtonDownProperty = IsMouseLeftButtonDownPropertyKey.DependencyProperty;
		public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent("ItemSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox<TSearcher>));
		public static DependencyPropertyKey ResultsPropertyKey = DependencyProperty.RegisterReadOnly("Results", typeof(ObservableCollection<ISearchResult>), typeof(SearchTextBox<TSearcher>), new PropertyMetadata());
		public static DependencyProperty ResultsProperty = ResultsPropertyKey.DependencyProperty;

		protected TSearcher SearchController;

		public static DependencyProperty SearchSettingsProperty = DependencyProperty.Register(
			"SearchSettings",
			typeof(ISearchSettings),
			typeof(SearchTextBox<TSearcher>),
			new PropertyMetadata(null, new PropertyChangedCallback(SearchSettings_Changed)));

		public static DependencyProperty SectionsListProperty = DependencyProperty.Register(
			"SectionsList",
			typeof(ObservableCollection<CheckedListItem>),
			typeof(SearchTextBox<TSearcher>),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, onSectionsListChanged));

		public static DependencyProperty ResultsStyleProperty = DependencyProperty.Register(
			"ResultsStyle",
			typeof(Style),
			typeof(SearchTextBox<TSearcher>),
			new FrameworkPropertyMetadata(null,
										  FrameworkPropertyMetadataOptions.AffectsRender,
										  onResultsViewStyleChanged));

		public static DependencyProperty ResultsItemContainerStyleProperty = DependencyProperty.Register(
			"ResultsItemContainerStyle",
			typeof(Style),
			typeof(SearchTextBox<TSearcher>),
			new FrameworkPropertyMetadata(null,
										  FrameworkPropertyMetadataOptions.AffectsRender,
										  onResultsListItemContainerStyleChanged));

		public static DependencyProperty ResultsItemTemplateProperty = DependencyProperty.Register(
			"ResultsItemTemplate",
			typeof(DataTemplate),
			typeof(SearchTextBox<TSearcher>),
			new FrameworkPropertyMetadata(null,
										  FrameworkPropertyMetadataOptions.AffectsRender,
										  onResultsListItemtemplateChanged));

		static SearchTextBox()
		{
			// A static constructor runs once per closed generic type, so each TSearcher gets its
			// own default style key, and derived controls reuse it unless they override the key
			// again.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchTextBox<TSearcher>), new FrameworkPropertyMetadata(typeof(SearchTextBox<TSearcher>)));
		}

		public string LabelText
		{
			get { return (String)GetValue(LabelTextProperty); }
			set { SetValue(LabelTextProperty, value); }
		}

		public Brush LabelTextColor
		{
			get { return (Brush)GetValue(LabelTextColorProperty); }
			set { SetValue(LabelTextColorProperty, value); }
		}

		public bool HasText
		{
			get { return (bool)GetValue(HasTextProperty); }
			// The setter goes through the private key, so bindings can read HasText but only
			// OnTextChanged changes it.
			private set { SetValue(HasTextPropertyKey, value); }
		}

		public string SelectedIndex =>
			m_listResults.SelectedItem == null
				? ""
				: ((ISearchResult)m_listResults.SelectedItem).Index;

		/// <summary>
		/// Gets or sets the <see cref="ISearchSettings"/> object that defines at run-time
		/// the search behavior of this <see cref="SearchTextBox{T}"/> object.
		/// </summary>
		public ISearchSettings SearchSettings
		{
			get { return (ISearchSettings)GetValue(SearchSettingsProperty); }
			set { SetValue(SearchSettingsProperty, value); }
		}

		public ObservableCollection<ISearchResult> Results
		{
			get { return (ObservableCollection<ISearchResult>)GetValue(ResultsProperty); }
			// Results is created once in the constructor and then cleared and refilled in place,
			// so the results list's ItemsSource never has to be reassigned.
			private set { SetValue(ResultsPropertyKey, value); }
		}

		public bool IsMouseLeftButtonDown
		{
			get { return (bool)GetValue(IsMouseLeftButtonDownProperty); }
			private set { SetValue(IsMouseLeftButtonDownPropertyKey, value); }
		}

		/// <summary>
		/// Occurs when an item in the search results is selected.
		/// </summary>         
		public event RoutedEventHandler OnItemSelected
		{
			// The event is registered with a bubbling strategy, so handlers on ancestor elements
			// also receive it.
			add { AddHandler(ItemSelectedEvent, value); }
			remove { RemoveHandler(ItemSelectedEvent, value); }
		}

		public ObservableCollection<CheckedListItem> SectionsList
		{
			get { return (ObservableCollection<CheckedListItem>)GetValue(SectionsListProperty); }
			set
			{
				// Bindings and styles call SetValue directly and skip this setter, so
				// onSectionsListChanged is what keeps the sections list in step in those cases.
				SetValue(SectionsListProperty, value);
				if (m_listSection is not null)
				{
					m_listSection.ItemsSource = SectionsList;
				}
			}
		}

		private static void onSectionsListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchTextBox<TSearcher> searchTextBox = (SearchTextBox<TSearcher>)d;
			// Guards against a value arriving before the constructor has created the sections
			// list.
			if (searchTextBox.m_listSection is not null)
			{
				searchTextBox.m_listSection.ItemsSource = (ObservableCollection<CheckedListItem>)e.NewValue;
			}
		}

		public Style ResultsStyle
		{
			get { return (Style)GetValue(ResultsStyleProperty); }
			set { SetValue(ResultsStyleProperty, value); }
		}

		private static void onResultsViewStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchTextBox<TSearcher> searchTextBox = (SearchTextBox<TSearcher>)d;
			Style newStyle = (Style)e.NewValue;
			// The results list lives in the popup rather than in the control template, so styles
			// reach it only through this forwarding; a null value clears its style.
			searchTextBox.m_listResults.Style = newStyle;
		}

		public Style ResultsItemContainerStyle
		{
			get { return (Style)GetValue(ResultsItemContainerStyleProperty); }
			set { SetValue(ResultsItemContainerStyleProperty, value); }
		}

		private static void onResultsListItemContainerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchTextBox<TSearcher> searchTextBox = (SearchTextBox<TSearcher>)d;
			Style newStyle = (Style)e.NewValue;
			// Forwarded by hand for the same reason as ResultsStyle.
			searchTextBox.m_listResults.ItemContainerStyle = newStyle;
		}

		public DataTemplate ResultsItemTemplate
		{
			get { return (DataTemplate)GetValue(ResultsItemTemplateProperty); }
			set { SetValue(ResultsItemTemplateProperty, value); }
		}

		private static void onResultsListItemtemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SearchTextBox<TSearcher> searchTextBox = (SearchTextBox<TSearcher>)d;
			DataTemplate newTemplate = (DataTemplate)e.NewValue;
			// Later template changes arrive here; the constructor copies only the value present
			// when it runs.
			searchTextBox.m_listResults.ItemTemplate = newTemplate;
		}

		#endregion

		private bool mShowSectionButton = true;
		private SectionsStyles mItemStyle = SectionsStyles.CheckBoxStyle;

		#region " Private Methods "

		private const int MAX_SEARCH_RESULTS = 30;

		/// <summary>
		/// Popup window.
		/// </summary>
		private Popup m_listPopup = new Popup();

		/// <summary>
		/// List of Sections for the search.
		/// </summary>
		private ListBoxEx m_listSection;

		/// <summary>
		/// List for search result.
		/// </summary>
		private ListView m_listResults;

		/// <summary>
		/// Creates the searcher and sets up the popup, the sections list
		/// and the results list.
		/// </summary>
		protected SearchTextBox()
		{
			// The new() constraint lets the control build its own searcher, and the handler is
			// attached before any text change can call runSearch.
			SearchController = new();
			SearchController.SearchCompleted += OnSearchCompleted;

			m_listPopup.PopupAnimation = PopupAnimation.Fade;
			m_listPopup.Placement = PlacementMode.Relative;
			m_listPopup.PlacementTarget = this;
			m_listPopup.Focusable = false;

			// Starts the sections list in CheckBoxStyle, the initial value of mItemStyle.
			m_listSection = new((ListBoxEx.ItemStyles)((int)this.mItemStyle + 0));
			m_listSection.MouseLeave += ListSection_MouseLeave;
			// SectionsList is still null at this point, so the sections list stays empty until the
			// property is set.
			m_listSection.ItemsSource = SectionsList;
			m_listSection.SelectionChanged += ListSection_SelectionChanged;

			// Results must exist before it is bound as the results list's ItemsSource below.
			Results = new();
			m_listResults = new();
			m_listResults.MouseDoubleClick += ListResults_MouseDoubleClick;
			m_listResults.SelectionChanged += m_listResults_SelectionChanged;
			m_listResults.ItemsSource = Results;
			m_listResults.ItemTemplate = ResultsItemTemplate;
			// Keeping the list unfocusable leaves keyboard focus in the text box, so typing keeps
			// driving the search while the popup is open.
			m_listResults.Focusable = false;

			// CultureManager's event is static, so this subscription keeps the control reachable
			// until it is removed on Unloaded or by the handler itself.
			CultureManager.UICultureChanged += new EventHandler(CultureManager_UICultureChanged);
			Unloaded += SearchTextBox_Unloaded;
		}

		private void SearchTextBox_Unloaded(object sender, RoutedEventArgs e)
		{
			// A new delegate over the same method and instance compares equal to the one added, so
			// this removes the earlier subscription.
			CultureManager.UICultureChanged -= new EventHandler(CultureManager_UICultureChanged);
		}

		private void m_listResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Moves the GotFocus hook from deselected rows to selected ones, so a row that takes
			// focus hands it back to the text box; items with no generated container give null and
			// are skipped.
			foreach (ISearchResult r in e.RemovedItems)
			{
				var l = m_listResults.ItemContainerGenerator.ContainerFromItem(r) as ListBoxItem;
				if (l is not null)
				{
					l.GotFocus -= item_GotFocus;
				}
			}

			foreach (ISearchResult r in e.AddedItems)
			{
				var l = m_listResults.ItemContainerGenerator.ContainerFromItem(r) as ListBoxItem;
				if (l is not null)
				{
					l.GotFocus += item_GotFocus;
				}
			}

			// Background priority defers the refocus until the selection change and its input have
			// been processed, so focus ends up back in the text box.
			Dispatcher.BeginInvoke(new System.Action(setFocus), System.Windows.Threading.DispatcherPriority.Background);
		}

		private void item_GotFocus(object sender, RoutedEventArgs e) => Focus();

		private void setFocus() => Focus();

		private void CultureManager_UICultureChanged(object sender, EventArgs e)
		{
			// A control with no parent unhooks itself but still regenerates its sections for this
			// change.
			if (Parent is null)
			{
				CultureManager.UICultureChanged -= new EventHandler(CultureManager_UICultureChanged);
			}

			generateListSections();
		}

		protected virtual void generateListSections() { }

		/// <summary>
		/// Part of the process of hooking up the search.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);

			// HasText has to be set before runSearch, which branches on it.
			HasText = Text.Length != 0;

			runSearch();
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			base.OnMouseDown(e);

			// A press whose source is an Image keeps the popup open; any other press inside the
			// box closes it.
			if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.Image))
			{
				hidePopup();
			}
		}

		/// <summary>
		/// Part of the WPF lifecycle.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			double controlHeight = 0;

			// ShowSectionButton is read only here and in buildPopup, so changing it after the
			// template is applied neither rehooks the button nor resizes the image.
			if (ShowSectionButton)
			{
				if (GetTemplateChild("PART_SpecifySearchType") is Button specifySearchTypeButton)
				{
					specifySearchTypeButton.Click += ChooseSection_Click;
				}
				controlHeight = 15;
			}

			if (GetTemplateChild("SpecifySearchType") is Image specifySearchTypeImage)
			{
				// The image is 15 by 15 when the section button is shown and 0 by 0, taking no
				// room, when it is not.
				specifySearchTypeImage.Width = specifySearchTypeImage.Height = controlHeight;
			}
		}

		/// <summary>
		/// Runs the search.
		/// </summary>
		protected void runSearch()
		{
			if (HasText)
			{
				// Hits do not come back from this call; they arrive through SearchCompleted in
				// OnSearchCompleted.
				SearchController.StartSearch(Text, SearchSettings);
			}
			else
			{
				hidePopup();
				// Clearing the text also empties the results list, so stale hits are not shown
				// when the popup next opens.
				Results.Clear();
			}
		}

		/// <summary>
		/// Called once the search is complete.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnSearchCompleted(object sender, SearchResultsArgs<ISearchResult> e)
		{
			Results.Clear();

			// Make sure they are sorted in ascending order so the highest scoring
			// item will appear at the bottom of the list.
			e.Results.Sort();

			// We now want to reverse the order so the highest scoring item appears at the top.
			e.Results.Reverse();

			// Add up to MAX_SEARCH_RESULTS to the Results property.
			foreach (var searchResult in e.Results.Take(MAX_SEARCH_RESULTS).ToList())
			{
				// With 45 hits only the 30 highest-ranked after the reverse are shown; with 12,
				// all 12 are.
				Results.Add(searchResult);
			}

			// A query with no hits leaves the popup closed instead of showing an empty list.
			if (Results.Count != 0)
			{
				showPopup(m_listResults);
			}
			else
			{
				hidePopup();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.Key)
			{
				// Enter raises the selection event even when no row is selected, in which case
				// SelectedIndex reads as an empty string.
				case Key.Enter:
					hidePopup();
					RaiseItemSelectedEvent();
					break;
				case Key.Escape:
					// Clearing the text runs OnTextChanged, which sets HasText to false and so
					// closes the popup and empties Results.
					Text = "";
					break;
				default:
					base.OnKeyDown(e);
					break;
			}
		}

		protected abstract void RaiseItemSelectedEvent();

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			// Handled in the preview phase, before the text box acts on the key, so Up and Down
			// step through the results.
			if (e.Key == Key.Down)
			{
				// From no selection (index -1) Down selects row 0; with 3 results it stops at
				// index 2 because 2 > 2 is false.
				if (Results.Count > 0 && Results.Count - 1 > m_listResults.SelectedIndex)
				{
					m_listResults.SelectedIndex = m_listResults.SelectedIndex + 1;
					m_listResults.ScrollIntoView(m_listResults.SelectedItem);
				}
			}

			else if (e.Key == Key.Up)
			{
				// Up stops at row 0 and does nothing while no row is selected.
				if (Results.Count > 0 && 0 < m_listResults.SelectedIndex)
				{
					m_listResults.SelectedIndex = m_listResults.SelectedIndex - 1;
					m_listResults.ScrollIntoView(m_listResults.SelectedItem);
				}
			}

			else
			{
				base.OnPreviewKeyDown(e);
			}
		}

		#endregion

		#region " Things that i think could add additional funcitonality to the class "

		protected static void SearchSettings_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) => (d as SearchTextBox<TSearcher>).generateListSections();

		public bool ShowSectionButton
		{
			get => mShowSectionButton;
			// This is a plain property, not a dependency property, so it cannot be bound and must
			// be set before the template is applied to take effect there.
			set { this.mShowSectionButton = value; }
		}

		/// <summary>
		/// Defines how the list will appear when it's popped up.
		/// </summary>
		public SectionsStyles SectionsStyle
		{
			get
			{
				return this.mItemStyle;
			}
			set
			{
				this.mItemStyle = value;
				// The constructor always creates m_listSection, so the new style applies to the
				// sections list at once.
				m_listSection.ExtendedStyle = (ListBoxEx.ItemStyles)((int)this.mItemStyle + 0);
			}
		}

		#endregion

		#region " Helper methods Popup Window "

		/// <summary>
		/// Build the popup window based on the width of the control.
		/// </summary>
		private void buildPopup()
		{
			// Placement is relative to the box, so a top edge at ActualHeight opens the popup
			// along the box's bottom edge, matching its rendered width.
			m_listPopup.PlacementRectangle = new Rect(0, ActualHeight, 30, 30);
			m_listPopup.Width = ActualWidth;
			if (ShowSectionButton)
			{
				m_listSection.Width = Width;
			}
			m_listResults.Width = Width;
		}

		/// <summary>
		/// Hides the Popup window.
		/// </summary>
		private void hidePopup()
		{
			m_listPopup.IsOpen = false;
		}

		/// <summary>
		/// Displays the popup window.
		/// </summary>
		/// <param name="item">The list to display. Either m_listResults or m_listSection.</param>
		private void showPopup(UIElement item)
		{
			// With StaysOpen false, a click outside the popup closes it.
			m_listPopup.StaysOpen = false;
			// The popup is not made its own focus scope, so focus tracking stays with the scope
			// the text box belongs to.
			FocusManager.SetIsFocusScope(m_listPopup, false);
			// Only one list can be the child, so opening the sections list replaces the results
			// and the other way round.
			m_listPopup.Child = item;
			m_listPopup.IsOpen = true;
		}

		#endregion

		#region " Events "

		private void ListResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// A double click acts like Enter: close the popup and report the selection.
			hidePopup();

			// Notify outter most link in chain that an item has been selected.
			RaiseItemSelectedEvent();
		}

		private void ListSection_MouseLeave(object sender, MouseEventArgs e)
		{
			// The sections list closes as soon as the pointer leaves it.
			hidePopup();
		}

		protected virtual void ListSection_SelectionChanged(object sender, SelectionChangedEventArgs e) { }

		/// <summary>
		/// Event handler when the info button is clicked. Displays the Popup.
		/// </summary>
		private void ChooseSection_Click(object sender, RoutedEventArgs e)
		{
			// With no sections set, or an empty list, the button does nothing.
			if (SectionsList is null)
			{
				return;
			}

			if (SectionsList.Count != 0)
			{
				showPopup(m_listSection);
			}
		}

		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);
			// Skipping the search while the popup is open stops setFocus, after a selection, from
			// rerunning the search and rebuilding the list under the user.
			if (!m_listPopup.IsOpen)
			{
				runSearch();
			}
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
			// The popup and both lists are resized on every size change, so they keep matching the
			// box's width.
			buildPopup();
		}

		#endregion
	}
}
