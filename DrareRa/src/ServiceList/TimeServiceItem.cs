/*
 * Describes a clock or timer entry in the service list and turns it into display settings. Its
 * times are stored as tick counts, and the TimeSpan wrappers are excluded from XML, so only plain
 * longs are serialized. Reload runs from the constructor to set defaults. BuildDisplaySettings
 * combines the item's own fields with its style, or the app-wide default time style, into a
 * foreground time layer and then adds a background. The item has a single sub-item, so every
 * navigation method returns Index and it counts as both first and last.
 */
using System;
using System.Xml.Serialization;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Managers;
using NLog;
using DisplaySettings = DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.ServiceList;

[Serializable]
public class TimeServiceItem : ServiceItem
{
    private long startTimeTicks;
    private long endTimeTicks;

    private ClockFaceType clockFaceType;
    private TimeType timeType;
    private bool targetTimeEnabled;

    /// <summary>
    /// Raises change notices for both the tick value and StartTime, because StartTime is computed
    /// from these ticks and raises nothing of its own.
    /// </summary>
    public long StartTimeTicks
    {
        get => startTimeTicks;
        set
        {
            if (startTimeTicks == value) return;
            startTimeTicks = value;
            OnPropertyChanged(nameof(StartTimeTicks));
            OnPropertyChanged(nameof(StartTime));
        }
    }
    public long EndTimeTicks
    {
        get => endTimeTicks;
        set
        {
            if (endTimeTicks == value) return;
            endTimeTicks = value;
            OnPropertyChanged(nameof(EndTimeTicks));
            OnPropertyChanged(nameof(EndTime));
        }
    }
    
    /// <summary>
    /// Not serialized. Reading builds a TimeSpan from the stored ticks, and writing stores
    /// value.Ticks through StartTimeTicks, so the change notices fire there.
    /// </summary>
    [XmlIgnore]
    public TimeSpan StartTime
    {
        get => new TimeSpan(StartTimeTicks);
        set => StartTimeTicks = value.Ticks;
    }

    [XmlIgnore]
    public TimeSpan EndTime
    {
        get => new TimeSpan(EndTimeTicks);
        set => EndTimeTicks = value.Ticks;
    }

    public ClockFaceType ClockFaceType
    {
        get => clockFaceType;
        set
        {
            if (clockFaceType == value) return;
            
            clockFaceType = value;
            OnPropertyChanged(nameof(ClockFaceType));
        }
    }
    
    public TimeType TimeType
    {
        get => timeType;
        set
        {
            if (timeType == value) return;
            
            timeType = value;
            OnPropertyChanged(nameof(TimeType));
        }
    }
    
    public bool TargetTimeEnabled
    {
        get => targetTimeEnabled;
        set
        {
            if (targetTimeEnabled == value) return;
            
            targetTimeEnabled = value;
            OnPropertyChanged(nameof(TargetTimeEnabled));
        }
    }

    /// <summary>
    /// Reload runs after the base constructor, so a new item starts with an analog face, clock
    /// mode, a one-minute start time, a zero end time and target time off.
    /// </summary>
    public TimeServiceItem(string name, string index) : base(name, index)
    {
        this.Reload();
    }

    /// <summary>
    /// XmlSerializer needs this parameterless form. It uses the localized clock label as the name
    /// and an empty index.
    /// </summary>
    public TimeServiceItem() : this(BasicView.AltText_Item_Clock, "") { }

    public override void Reload()
    {
        ClockFaceType = ClockFaceType.Analog;
        TimeType = TimeType.Clock;
        StartTime = TimeSpan.FromMinutes(1);
        EndTime = TimeSpan.Zero;
        TargetTimeEnabled = false;
    }

    protected override bool checkItemExists()
    {
        // The content is static, and built into the app.
        return true;
    }


    // Builds the visuals for the global timer.
    public override DisplaySettings.DisplaySettings BuildDisplaySettings(object subItem)
    {
        // Select the style for this service item.
        TimeStyle itemStyle = (TimeStyle)Style ?? DrareRaApp.Model.CurrentSettings.DefaultTimeStyle;

        DisplaySettings.DisplaySettings displaySettings = new ()
        {
            Title = Title
        };

        // Time settings come from the item itself, while font, auto-size, margins and wrap come
        // from the chosen style. The cast above requires Style to be a TimeStyle or null, and null
        // selects the default time style.
        DisplaySettings.TimeLayerSettings timeLayerSettings = new()
        {
            Level = DisplaySettings.LayerLevel.Foreground,
            ClockFaceType = ClockFaceType,
            TimeType = TimeType,
            TargetTimeEnabled = TargetTimeEnabled,
            StartTime = StartTime,
            EndTime = EndTime,
            
            // Text
            TextFont = itemStyle.Font,
            AutoSize = itemStyle.AutoSize,
            Margin = itemStyle.Margins,
            Wrap = itemStyle.Wrap
        };
        
        // The time layer is added before the background call below, which falls back to the
        // default time background when Background is null.
        displaySettings.Layers.Add(timeLayerSettings);
        
        // Add the background.
        displaySettings.AddBackgroundLayer(Background ?? DrareRaApp.Model.CurrentSettings.DefaultTimeBackground, DrareRaApp.Model.CurrentSettings.DatabaseLocation);

        return displaySettings;
    }

    
    /// <summary>
    /// There is only one sub-item, so the result is Index whatever the current sub-item or wrap
    /// flag.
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

    /// <summary>
    /// With one sub-item, any sub-item counts as both the first and the last.
    /// </summary>
    public override bool IsLastItem(object subItem)
    {
        return true;
    }

    public override bool IsFirstItem(object subItem)
    {
        return true;
    }
}
