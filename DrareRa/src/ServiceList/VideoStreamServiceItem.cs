/*
 * Represents a live video stream entry whose Index is the stream source, passed unchanged to the
 * layer. There is nothing to reload or check on disk, and the single sub-item is Index.
 * BuildDisplaySettings adds a foreground stream layer when Index is non-empty. It always adds a
 * background, either the item's own or the default stream background.
 */
using System;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers.Images;
using DisplaySettings = DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ServiceList;

[Serializable]
public class VideoStreamServiceItem : ServiceItem
{
    public VideoStreamServiceItem(string Name, string Index) : base(Name, Index) { }

    public VideoStreamServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.VideoStream)), "")
    { }

    /// <summary>
    /// Left empty because this type keeps no fields of its own to reset.
    /// </summary>
    public override void Reload()
    {
    }

    protected override bool checkItemExists()
    {
        // The content is static, and built into the app.
        return true;
    }

    public override DisplaySettings.DisplaySettings BuildDisplaySettings(object subItem)
    {
        DisplaySettings.DisplaySettings displaySettings = new()
        {
            Title = Title
        };

        // An empty Index produces settings with only the background layer.
        if (!string.IsNullOrEmpty(Index))
        {
            // FillType comes from a StreamStyle; a null or other style falls back to StretchToFill
            // instead of throwing.
            DisplaySettings.VideoStreamLayerSettings videoLayerSettings = new(Index)
            {
                FillType = Style is StreamStyle ? (Style as StreamStyle).FillType : ImageFillType.StretchToFill,

                Level = DisplaySettings.LayerLevel.Foreground
            };

            displaySettings.Layers.Add(videoLayerSettings);
        }

        displaySettings.AddBackgroundLayer(Background ?? DrareRaApp.Model.CurrentSettings.Media.DefaultStreamBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

        return displaySettings;
    }

    /// <summary>
    /// There is a single sub-item, so navigation returns Index and both IsFirstItem and IsLastItem
    /// report true.
    /// </summary>
    public override object SelectNextSubItem(object currentSubItem, bool wrapSelection)
    {
        // Just return this item.
        return Index;
    }

    public override object SelectPreviousSubItem(object currentSubItem, bool wrapSelection)
    {
        return Index;
    }

    public override object SelectFirstSubItem()
    {
        return Index;
    }

    public override object SelectLastSubItem()
    {
        return Index;
    }

    public override bool IsLastItem(object subItem)
    {
        return true;
    }

    public override bool IsFirstItem(object subItem)
    {
        return true;
    }
}
