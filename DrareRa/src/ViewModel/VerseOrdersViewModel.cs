/*
 * Holds a song's verse orders for selection. There is one default order, a list of custom orders,
 * a combined list with the default first, and the currently selected order. In design mode, sample
 * orders are filled in so the view can be previewed. The two-argument constructor sets the default
 * and custom orders.
 */
using DrareRa.DataStructures.Database.Songs;
using System.Collections.Immutable;

namespace DrareRa.ViewModel;

public class VerseOrdersViewModel : BaseViewModel
{
	private NamedVerseOrder defaultVerseOrder;
	public NamedVerseOrder DefaultVerseOrder
	{
		get { return defaultVerseOrder; }

		set { SetProperty(ref defaultVerseOrder, value); }
	}

	private ImmutableList<NamedVerseOrder> customVerseOrders;
	public ImmutableList<NamedVerseOrder> CustomVerseOrders
	{
		get { return customVerseOrders; }

		set
		{
			SetProperty(ref customVerseOrders, value);
			// AllVerseOrders is derived from CustomVerseOrders, so replacing the custom list must
			// also notify that the combined list changed.
			OnPropertyChanged(nameof(AllVerseOrders));
		}
	}

	/// <summary>
	/// Builds a new list on every read, and CustomVerseOrders is left unchanged. For example, two
	/// custom orders give three entries, with the default at index 0.
	/// </summary>
	public ImmutableList<NamedVerseOrder> AllVerseOrders => CustomVerseOrders.Insert(0, DefaultVerseOrder);

	private NamedVerseOrder selectedVerseOrder;
	public NamedVerseOrder SelectedVerseOrder
	{
		get { return selectedVerseOrder; }

		set { SetProperty(ref selectedVerseOrder, value); }
	}


	/// <summary>
	/// Outside design mode, the parameterless constructor sets nothing, so every order property
	/// stays at its default value.
	/// </summary>
	public VerseOrdersViewModel()
	{
		if (IsInDesignMode)
		{
			DefaultVerseOrder = new NamedVerseOrder(
			[
				new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
				new VerseDescriptor(SongVerseTypes.Chorus, 2, "a"),
				new VerseDescriptor(SongVerseTypes.Bridge, 2, "a"),
				new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
			], true);

#pragma warning disable CA1861 // Avoid constant arrays as arguments

			CustomVerseOrders = ImmutableList.Create(
				new NamedVerseOrder([
					new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
					new VerseDescriptor(SongVerseTypes.Bridge, 1, "a"),
					new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
				], false)
				{
					Name = "First Custom order",
				},
				new NamedVerseOrder([
					new VerseDescriptor(SongVerseTypes.Verse, 1, "a"),
					new VerseDescriptor(SongVerseTypes.Verse, 2, "a"),
					new VerseDescriptor(SongVerseTypes.Bridge, 1, "a"),
				], false)
				{
					Name = "Second Custom order",
				}
			);
#pragma warning restore CA1861 // Avoid constant arrays as arguments
			SelectedVerseOrder = DefaultVerseOrder;
		}
	}


	public VerseOrdersViewModel(NamedVerseOrder defaultOrder, ImmutableList<NamedVerseOrder> customOrders)
	{
		DefaultVerseOrder = defaultOrder;
		CustomVerseOrders = customOrders;
	}
}
