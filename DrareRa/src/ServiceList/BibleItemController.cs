/*
 * Describes the Bible service item type. It supplies fixed icon keys and flags, reads the default
 * background and style from the current Bible settings, and creates BibleServiceItem instances
 * along with their passage list view models.
 */
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;
using NLog;

namespace DrareRa.ServiceList;

public class BibleItemController : ServiceItemController
{
	public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Bible;

	public override string IconKey => "Image.BibleServiceItemSmall";

	public override string IconLargeKey => "Image.BibleServiceItemLarge";

	public override bool LowPriorityBackground => false;

	public override bool AddHidden => false;

	public override bool BackgroundHidden => false;

	public override bool InstantAdd => false;


	public override BackgroundSettings DefaultBackgroundFromSettings()
	{
		return DrareRaApp.Model.CurrentSettings.Bibles.DefaultBackground;
	}

	public override Style DefaultStyleFromSettings()
	{
		return DrareRaApp.Model.CurrentSettings.Bibles.DefaultStyle;
	}

	public override ServiceItem GenerateItem()
	{
		return new BibleServiceItem();
	}

	public override Type ItemType()
	{
		return typeof(BibleServiceItem);
	}

	protected override ServiceItemDisplayViewModel? generateViewModel(ServiceItem item)
	{
		// Only an item whose ItemExists is true gets a passage list view model, and null is
		// returned otherwise. The cast expects the item to be a BibleServiceItem.
		return (item.ItemExists) ? new BiblePassageListViewModel((BibleServiceItem)item) : null;
	}
}
