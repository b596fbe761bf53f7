/*
 * Sets how video entries behave in the service list: icon keys, flags for the add and background
 * controls, and the Video type. Default background and style come from the current media settings,
 * and factories create a VideoServiceItem and a SingleMediaViewModel for it.
 */
using System;
using DrareRa.DataStructures.Settings;
using DrareRa.ViewModel;

namespace DrareRa.ServiceList;

public class VideoItemController : ServiceItemController
{
    public override string IconKey => "Image.VideoServiceItemSmall";
    public override string IconLargeKey => "Image.VideoServiceItemLarge";
    public override bool AddHidden => false;
    public override bool BackgroundHidden => false;
    public override bool InstantAdd => true;
    public override bool LowPriorityBackground => true;

    public override ServiceItemTypes ServiceItemType => ServiceItemTypes.Video;
    
    /// <summary>
    /// Read from the current settings on each call, so later changes to the media defaults are
    /// picked up.
    /// </summary>
    public override BackgroundSettings DefaultBackgroundFromSettings() => DrareRaApp.Model.CurrentSettings.Media.DefaultVideoBackground;
    
    public override Style DefaultStyleFromSettings() => DrareRaApp.Model.CurrentSettings.Media.DefaultVideoStyle;
    
    public override ServiceItem GenerateItem() => new VideoServiceItem();
    
    public override Type ItemType() => typeof(VideoServiceItem);
    
    protected override ServiceItemDisplayViewModel generateViewModel(ServiceItem item) => new SingleMediaViewModel(item);
}
