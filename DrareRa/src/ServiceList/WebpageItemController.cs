/*
 * Sets how webpage entries behave in the service list: the background control is hidden, the
 * default background and style are both null, and items are added instantly. Factories create a
 * WebpageServiceItem and its WebpageItemViewModel.
 */
using System;
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList;

public class WebpageItemController : ServiceItemController
{
    public override string IconKey => "Image.WebpageServiceItemSmall";
    public override string IconLargeKey => "Image.WebpageServiceItemLarge";
    public override bool AddHidden => false;
    public override bool BackgroundHidden => true;
    public override bool InstantAdd => true;
    public override bool LowPriorityBackground => false;
    
    public override BackgroundSettings DefaultBackgroundFromSettings() => null;

    public override Style DefaultStyleFromSettings() => null;
    
    public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Webpage;
    
    public override ServiceItem GenerateItem() => new WebpageServiceItem();
    
    public override Type ItemType() => typeof(WebpageServiceItem);
    
    /// <summary>
    /// The cast requires the item passed in to be a WebpageServiceItem, such as one made by
    /// GenerateItem.
    /// </summary>
    protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item) => new WebpageItemViewModel((WebpageServiceItem)item);
}
