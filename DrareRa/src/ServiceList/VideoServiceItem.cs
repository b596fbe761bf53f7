/*
 * Represents a video entry, either a file under the database folder or a network source, with
 * playback range, volume, loop and picture adjustments. Start and end times are stored as nullable
 * ticks for serialization and kept in order by clamping in the TimeSpan setters.
 * BuildDisplaySettings adds a video layer only when Index is set and the source is network or the
 * path is a video. It then always adds a background. Like the other single-content items, it has
 * one sub-item, reported as Index.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers;
using DrareRa.Managers.Videos;
using NLog;
using DisplaySettings = DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ServiceList;

[Serializable]
public partial class VideoServiceItem : ServiceItem
{
    private static Logger logger = LogManager.GetCurrentClassLogger();
    private MediaTypes mediaType;
    
    public int Volume { get; set; }
    public bool Loop { get; set; }

    /// <summary>
    /// The toolkit source generator turns these fields into Brightness, Contrast and Saturation
    /// properties with change notification. Their values reach the display only for pro users.
    /// </summary>
    [ObservableProperty]
    private float brightness;

    [ObservableProperty]
    private float contrast;

    [ObservableProperty]
    private float saturation;
    
    /// <summary>
    /// Public fields that hold the serialized form of the time range, where null leaves that side
    /// unset. The TimeSpan setters pass them by ref to SetProperty.
    /// </summary>
    public Nullable<long> StartTimeTicks;
    public Nullable<long> EndTimeTicks;

    [XmlIgnore]
    public Nullable<TimeSpan> StartTime
    {
        get => StartTimeTicks == null ? null : new(StartTimeTicks.Value);
        set
        {
            Nullable<long> newTicks = value?.Ticks;
            
            // A start later than the current end is pulled back to the end: with the end at 30 s,
            // setting 45 s stores 30 s. If either side is null, the lifted comparison is false and
            // nothing is clamped.
            if (EndTime?.Ticks < newTicks)
                newTicks = EndTime.Value.Ticks;
                
            // SetProperty writes the field and raises a change for StartTime only when the new
            // ticks differ from the stored ones.
            SetProperty(ref StartTimeTicks, newTicks, nameof(StartTime));
        }
    }
    
    [XmlIgnore]
    public Nullable<TimeSpan> EndTime
    {
        get => EndTimeTicks == null ? null : new(EndTimeTicks.Value);
        set
        {
            Nullable<long> newTicks = value?.Ticks;
            
            // Mirrors the StartTime setter: an end earlier than the start is raised to it, so with
            // the start at 10 s, setting 5 s stores 10 s.
            if (StartTime?.Ticks > newTicks)
                newTicks = StartTime.Value.Ticks;
                
            SetProperty(ref EndTimeTicks, newTicks, nameof(EndTime));
        }
    }

    public MediaTypes MediaType
    {
        get => mediaType;
        set
        {
            if (mediaType == value) return;
            
            mediaType = value;
            OnPropertyChanged(nameof(MediaType));
        }
    }

    public VideoServiceItem(string name, string index) : base(name, index)
    {
        // Ensure that all variables are set a value.
        Reload();
    }

    public VideoServiceItem() : this(string.Format(BasicView.AltText_NewObject, ResourceEnumConverter.ConvertToString(ServiceItemTypes.Video)), "") { }

    public override void Reload()
    {
        MediaType = MediaTypes.File;
        // Both times are cleared, start first, so neither setter clamps against a leftover value.
        StartTime = null;
        EndTime = null;
        Volume = 1;
        Loop = false;
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, non-file media always count as present. A file
    /// item needs a non-empty Index whose database-relative path exists on disk.
    /// </summary>
    protected override bool checkItemExists()
    {
        // If a custom media type, it doesn't need to exist.
        return MediaType != MediaTypes.File || !string.IsNullOrEmpty(Index) && File.Exists(FileSystemUtilities.PathFromDatabaseRelative(Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation));
    }

    public override DisplaySettings.DisplaySettings BuildDisplaySettings(object subItem)
    {
        // Select the style for this service item.
        VideoStyle itemStyle = (VideoStyle)Style ?? DrareRaApp.Model.CurrentSettings.Media.DefaultVideoStyle;
        
        DisplaySettings.DisplaySettings displaySettings = new ()
        {
            Title = Title
        };

        // 1. Build the foreground.
        if (!string.IsNullOrEmpty(Index))
        {
            // Index is resolved from a path relative to the database location. A network source
            // skips the video-file check.
            string path = FileSystemUtilities.PathFromDatabaseRelative(Index, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
            if (MediaType == MediaTypes.Network || VideoManager.IsVideo(path, true))
            {
                DisplaySettings.VideoLayerSettings videoLayerSettings = new(path)
                {
                    VideoDisplayArgs =
                    {
                        Loop = Loop,
                        StartTime = StartTime,
                        EndTime = EndTime,
                        Volume = Volume,
                        Type = MediaType
                    },

                    FillType = itemStyle.FillType,

                    Level = DisplaySettings.LayerLevel.Foreground,
                    
                    // Position and size.
                    Margin = itemStyle.Margins
                };

                // Non-pro users get 0 for each adjustment, whatever the stored values are.
                videoLayerSettings.VideoDisplayArgs.Brightness = DrareRaApp.Model.ActivationManager.IsProUser ? Brightness : 0;
                videoLayerSettings.VideoDisplayArgs.Contrast = DrareRaApp.Model.ActivationManager.IsProUser ? Contrast : 0;
                videoLayerSettings.VideoDisplayArgs.Saturation = DrareRaApp.Model.ActivationManager.IsProUser ? Saturation : 0;

                displaySettings.Layers.Add(videoLayerSettings);
            }
        }
        else
        {
            // Reached only when Index is empty. A non-empty Index that is not a video adds no
            // layer and logs nothing.
            logger.Info($@"Video item {Index} doesn't exist so not adding a video layer");
        }


        // 2. Background
        if (Background != null)
        {
            // A background is added in every case, so an item without a video layer still shows
            // its own background or the default video background.
            displaySettings.AddBackgroundLayer(Background, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
        }
        else
        {
            displaySettings.AddBackgroundLayer(DrareRaApp.Model.CurrentSettings.Media.DefaultVideoBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);
        }

        return displaySettings;
    }

    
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
