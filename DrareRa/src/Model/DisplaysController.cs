/*
 * Keeps the projection window and the optional stage window sized, shown and in step with
 * application settings. SetDisplayWindow and SetStageDisplayWindow each pick a rectangle, either
 * from custom bounds or by matching a device name in AllScreens. Each then resizes its window and
 * resends the settings that depend on the area. Display state, margins, logo, alerts and overlays
 * are broadcast as WeakReferenceMessenger messages rather than set on the windows. AllScreens is
 * filled by ReloadDisplayInformation, which also runs on every Windows display settings change; it
 * must be set before either layout method iterates the list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Libraries.PowerPoint;
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Videos;
using DrareRa.ScreenController;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DrareRa.Model;

public partial class DisplaysController : ObservableObject
{
    /// <summary>
    /// Assigned only in the constructor; it is shown and hidden by fading through
    /// ProjectionWindowDisplayed.
    /// </summary>
    public PresentationWindow ProjectionWindow { get; private set; }
    /// <summary>
    /// Rectangle of the projection monitor chosen by SetDisplayWindow. It is still an empty Rect
    /// when the constructor builds the window.
    /// </summary>
    public Rect WorkingArea { get; set; }

    /// <summary>
    /// Generates the observable ScreenRatio property, which holds WorkingArea width divided by
    /// height, e.g. 1920 x 1080 gives about 1.78.
    /// </summary>
    [ObservableProperty]
    private double screenRatio;

    /// <summary>
    /// Null until the stage display is first shown. ShowStageDisplay creates it then, and it is
    /// kept afterwards.
    /// </summary>
    public StageDisplayWindow? StageDisplayWindow { get; private set; }
    public Rect WorkingStageArea { get; set; }

    private static Logger logger = NLog.LogManager.GetCurrentClassLogger();

    public DisplaysController(VideoManager videoManager, PowerpointController powerPointController, GoogleSlidesManager googleSlidesManager)
    {
        PracticeMode = false;

        // 16:9 value used until SetDisplayWindow computes the real ratio.
        ScreenRatio = 1.77777777;

        // The window gets its real size later from ChangeSize in SetDisplayWindow.
        ProjectionWindow = new PresentationWindow(WorkingArea, videoManager, powerPointController, googleSlidesManager);
        ProjectionWindow.FadeOutSelfEvent += OnProjectionFadeOutSelf;
        // A self fade-out from either the window or the PowerPoint controller clears
        // ProjectionWindowDisplayed, keeping the flag matched to the screen.
        powerPointController.FadeOutSelfEvent += OnProjectionFadeOutSelf;

        // A monitor hotplug or resolution change re-enumerates screens and lays out both windows
        // again.
        SystemEvents.DisplaySettingsChanged += WindowsDisplaySettingsChanged;
        // Both backing fields already default to false, so these assignments start no fade and
        // create no stage window.
        ProjectionWindowDisplayed = false;
        StageWindowDisplayed = false;
    }

    private void WindowsDisplaySettingsChanged(object? sender, EventArgs e)
    {
        ReloadDisplayInformation();
    }

    #region Display Controls

    #region Public Properties

    public bool ProjectionWindowDisplayed
    {
        get
        {
            return projectionWindowDisplayed;
        }
        set
        {
            // The guard stops repeated assignments of the same value from refading or raising
            // change notifications.
            if (projectionWindowDisplayed != value)
            {
                projectionWindowDisplayed = value;

                // Invoke Fade In or Fade Out
                ProjectionWindow.Dispatcher.Invoke(() =>
                {
                    if (projectionWindowDisplayed)
                    {
                        ProjectionWindow.FadeInWindow(DrareRaApp.Model.CurrentSettings.FadeScreen);
                    }
                    else
                    {
                        ProjectionWindow.FadeOutWindow(DrareRaApp.Model.CurrentSettings.FadeScreen);
                    }
                });

                OnPropertyChanged(nameof(ProjectionWindowDisplayed));
            }
        }
    }

    public string DisplayMonitor
    {
        get
        {
            return DrareRaApp.Model.CurrentSettings.DisplayMonitor;
        }
        set
        {
            if (DrareRaApp.Model.CurrentSettings.DisplayMonitor != value)
            {
                DrareRaApp.Model.CurrentSettings.DisplayMonitor = value;
                // Changing the monitor name immediately re-runs monitor selection, resizing and
                // the dependent messages.
                SetDisplayWindow();
                OnPropertyChanged(nameof(DisplayMonitor));
            }
        }
    }

    public bool StageWindowDisplayed
    {
        get
        {
            return stageWindowDisplayed;
        }
        set
        {
            if (stageWindowDisplayed != value)
            {
                stageWindowDisplayed = value;

                // Showing creates the stage window on first use. Hiding only fades it, so the same
                // window is reused later.
                if (stageWindowDisplayed)
                {
                    ShowStageDisplay();
                }
                else
                {
                    HideStageDisplay();
                }

                OnPropertyChanged(nameof(StageWindowDisplayed));
            }
        }
    }

    /// <summary>
    /// Second monitor
    /// </summary>
    public string StageDisplayMonitor
    {
        get
        {
            return DrareRaApp.Model.CurrentSettings.StageDisplayMonitor;
        }
        set
        {
            if (DrareRaApp.Model.CurrentSettings.StageDisplayMonitor != value)
            {
                DrareRaApp.Model.CurrentSettings.StageDisplayMonitor = value;
                SetStageDisplayWindow();
                OnPropertyChanged(nameof(StageDisplayMonitor));
            }
        }
    }

    public event EventHandler? DisplayDisconnected;

    public bool PracticeMode { get; set; }

    /// <summary>
    /// Null until it is assigned or ReloadDisplayInformation fills it.
    /// </summary>
    public List<Screen> AllScreens { get; set; }

    public DisplayState CurrentState
    {
        get
        {
            return currentState;
        }
        set
        {
            if (currentState != value)
            {
                currentState = value;
                // The new state is broadcast with the FadeToBlack setting as the transition time
                // in seconds.
                SetDisplayState(CurrentState, DrareRaApp.Model.CurrentSettings.FadeToBlack);
                OnPropertyChanged(nameof(CurrentState));
                logger.Info("Display state set to {displayState}", value);
            }
        }
    }

    /// <summary>
    /// Content is the starting state, so assigning Content first sends no message.
    /// </summary>
    private DisplayState currentState = DisplayState.Content;

    public VideoPreviewLevels VideoPreviewLevel
    {
        get => videoPreviewLevel;
        set
        {
            if (videoPreviewLevel != value)
            {
                videoPreviewLevel = value;
                OnPropertyChanged(nameof(VideoPreviewLevel));
                // SetDisplayWindow also resends this level on every layout change, so the level
                // survives monitor changes.
                SetVideoPreviewLevel(videoPreviewLevel);
                DrareRaApp.Model.RebuildPreview();
            }
        }
    }
    private VideoPreviewLevels videoPreviewLevel;

    #endregion Public Properties

    #region Internal Procedures

    private bool projectionWindowDisplayed;
    private bool stageWindowDisplayed;

    private void OnProjectionFadeOutSelf(object? sender, EventArgs e)
    {
        // Going through the property keeps bindings informed of the change.
        ProjectionWindowDisplayed = false;
    }

    public void SetPresentationDisplaySize(double width, double height)
    {
        WeakReferenceMessenger.Default.Send(new SetPresentationDisplayScreenMessage(width, height));
    }

    public void SetDisplayWindow()
    {
        // The reset stops a monitor that is gone from leaving a stale rectangle behind.
        WorkingArea = new Rect();

        // If Custom Display Settings are Used
        if (DrareRaApp.Model.CurrentSettings.UsesCustomDisplay)
        {
            WorkingArea = DrareRaApp.Model.CurrentSettings.DisplayBounds;
        }
        else // Determine Display Based On Primary Setting
        {
            Rect LargestScreenBounds = new();

            // Each pass can do two things. The first non-primary screen is remembered as a
            // fallback, and any screen whose name equals DisplayMonitor becomes the working area;
            // if names repeat, the later screen wins.
            foreach (Screen screen in AllScreens)
            {
                // Get wxh of secondary screen. This replicates old behavior where the secondary is used as the projection screen if available.
                if (!screen.Primary && LargestScreenBounds.Width == 0 && LargestScreenBounds.Height == 0)
                {
                    LargestScreenBounds = screen.MonitorArea;
                }

                // Sometimes the screen.DeviceName is having NULLs embedded in it.
                var myDeviceName = screen.DeviceName;
                if (myDeviceName.Contains('\0'))
                {
                    // The name is cut at its first NUL and trimmed, so trailing padding does not
                    // stop it from equalling the stored monitor name.
                    myDeviceName = myDeviceName[..myDeviceName.IndexOf('\0')].Trim();
                }

                if (myDeviceName == DrareRaApp.Model.CurrentSettings.DisplayMonitor)
                {
                    WorkingArea = screen.MonitorArea;
                }
            }

            // If Zero area (In case of hotplug) use last screen available
            if (WorkingArea.Width == 0 && WorkingArea.Height == 0)
            {
                // If Secondary monitor is applicable then use that size
                if (LargestScreenBounds.Width != 0 && LargestScreenBounds.Height != 0)
                {
                    // This is reached only when no name matched, i.e. width and height are both
                    // still zero. The first non-primary screen is then used.
                    WorkingArea = LargestScreenBounds;
                }
                else

                // Fall back on dummy because no secondary display is available
                {
                    // With no match and no non-primary screen, a fixed 640 x 320 area is used,
                    // giving a ScreenRatio of 2.
                    WorkingArea = new Rect(0, 0, 640, 320);
                }
            }
        }

        // Update ratio
        ScreenRatio = WorkingArea.Width / WorkingArea.Height;

        // Update display
        ProjectionWindow.ChangeSize(WorkingArea);

        // After resizing, everything tied to the area is resent. That covers the logo path
        // resolved against the database location, the margins (which recompute the presentation
        // size), the current preview level and the clock overlay.
        SetLogo(FileSystemUtilities.PathFromDatabaseRelative(DrareRaApp.Model.CurrentSettings.LogoPath, DrareRaApp.Model.CurrentSettings.DatabaseLocation), DrareRaApp.Model.CurrentSettings.LogoFillType);
        SetScreenMargins(DrareRaApp.Model.CurrentSettings.DisplayMargins);
        SetVideoPreviewLevel(VideoPreviewLevel);

        SetClockOverlaySettings(DrareRaApp.Model.CurrentSettings.ClockOverlayEnabled, DrareRaApp.Model.CurrentSettings.ClockOverlayStyle);
    }

    private void SetClockOverlaySettings(bool enabled, TimeStyle style)
    {
        // The overlay is always a foreground digital clock with no target time; only font, auto
        // size, margins and wrap come from the user's style.
        TimeLayerSettings layer = new()
        {
            Level = LayerLevel.Foreground,
            ClockFaceType = ClockFaceType.Digital,
            TimeType = TimeType.Clock,
            TargetTimeEnabled = false,
            TextFont = style.Font,
            AutoSize = style.AutoSize,
            Margin = style.Margins,
            Wrap = style.Wrap
        };
        // In .NET time format notation H:mm is a 24-hour hour without a leading zero, e.g. 9:05 or
        // 21:05.
        layer.EscapeFormat("H:mm");
        WeakReferenceMessenger.Default.Send(new SetClockOverlaySettingsMessage(enabled, layer));
    }

    /// <summary>
    /// Sets current display state.
    /// </summary>
    /// <param name="state">Display state to set.</param>
    public void SetDisplayState(DisplayState state, double seconds)
    {
        WeakReferenceMessenger.Default.Send(new SetDisplayStateMessage(state, seconds));
    }

    /// <summary>
    /// Set Current Display Size
    /// </summary>
    /// <param name="width">Display width</param>
    /// <param name="height">Display height</param>
    public void SetPresentationDisplaySize(int width, int height)
    {
        WeakReferenceMessenger.Default.Send(new SetPresentationDisplayScreenMessage(width, height));
    }

    /// <summary>
    /// Applies Display Settings
    /// </summary>
    /// <param name="displayType"></param>
    /// <param name="settings"></param>
    /// <param name="transitionSettings"></param>
    /// <param name="duration"></param>
    public void ApplyDisplaySettings(DisplayTypes displayType, DisplaySettings settings, TransitionDescription transitionSettings, double duration)
    {
        WeakReferenceMessenger.Default.Send(new ApplySettingsMessage(displayType, settings, transitionSettings, duration));
    }

    /// <summary>
    /// Changes Screen Margins
    /// </summary>
    /// <param name="thickness"></param>
    public void SetScreenMargins(MarginsPercentage thickness)
    {
        WeakReferenceMessenger.Default.Send(new SetMarginsMessage(thickness));
        // Margins are percentages of the working area. For example, 1920 wide with 5 left and 5
        // right gives 1920 * 90 / 100 = 1728; 1080 high with 10 top and 0 bottom gives 972. The
        // arithmetic is double, so the double overload is called.
        SetPresentationDisplaySize(((WorkingArea.Width) * (100 - thickness.Left - thickness.Right) / 100),
                                    ((WorkingArea.Height) * (100 - thickness.Top - thickness.Bottom) / 100));
    }

    /// <summary>
    /// Changes Stage Screen Margins
    /// </summary>
    /// <param name="thickness"></param>
    public void SetStageScreenMargins(MarginsPercentage? thickness)
    {
        WeakReferenceMessenger.Default.Send(new SetStageMarginsMessage(thickness));
    }

    /// <summary>
    /// Sets Logo Path
    /// </summary>
    /// <param name="filePath"></param>
    public void SetLogo(string filePath, Managers.Images.ImageFillType fillType)
    {
        WeakReferenceMessenger.Default.Send(new SetLogoMessage(filePath, fillType));
    }

    public void SetVideoPreviewLevel(VideoPreviewLevels previewLevel)
    {
        // The preview level is translated to a display type before it is broadcast.
        var displayType = VideoPreviewLevelsConverter.ConvertToDisplayType(previewLevel);
        WeakReferenceMessenger.Default.Send(new SetVideoPreviewLevelMessage(displayType));
    }

    #endregion Internal Procedures

    #endregion Display Controls

    #region Display Information

    public void ConfigureStageDisplay()
    {
        WeakReferenceMessenger.Default.Send(new StageConfigMessage(DrareRaApp.Model.CurrentSettings.StageDisplayConfiguration));
    }

    public void SetStageDisplayWindow()
    {
        // Same selection as SetDisplayWindow, but against StageDisplayMonitor and the stage
        // settings, and ScreenRatio is not updated.
        WorkingStageArea = new Rect();

        // If Custom Display Settings are Used
        if (DrareRaApp.Model.CurrentSettings.UsesCustomStageDisplay)
        {
            WorkingStageArea = DrareRaApp.Model.CurrentSettings.StageDisplayBounds;
        }
        else // Determine Display Based On Primary Setting
        {
            Rect LargestScreenBounds = new();

            foreach (Screen screen in AllScreens)
            {
                // Get wxh of secondary screen. This replicates old behavior where the secondary is used as the projection screen if available.
                if (!screen.Primary && LargestScreenBounds.Width == 0 && LargestScreenBounds.Height == 0 && AllScreens.Count > 2)
                {
                    LargestScreenBounds = screen.MonitorArea;
                }

                // Sometimes the screen.DeviceName is having NULLs embedded in it.
                var myDeviceName = screen.DeviceName;
                if (myDeviceName.Contains('\0'))
                {
                    myDeviceName = myDeviceName[..myDeviceName.IndexOf('\0')].Trim();
                }

                if (myDeviceName == DrareRaApp.Model.CurrentSettings.StageDisplayMonitor)
                {
                    WorkingStageArea = screen.MonitorArea;
                }
            }

            // If Zero area (In case of hotplug) use last screen available
            if (WorkingStageArea.Width == 0 && WorkingStageArea.Height == 0)
            {
                // If Secondary monitor is applicable then use that size
                if (LargestScreenBounds.Width != 0 && LargestScreenBounds.Height != 0)
                {
                    WorkingStageArea = LargestScreenBounds;
                }
                else

                // Fall back on dummy because no secondary display is available
                {
                    WorkingStageArea = new Rect(0, 0, 640, 320);
                }
            }
        }

        // Update display
        if (StageDisplayWindow is not null)
        {
            StageDisplayWindow.ChangeSize(WorkingStageArea);
        }
        SetStageScreenMargins(DrareRaApp.Model.CurrentSettings.StageDisplayMargins);
        ConfigureStageDisplay();
    }

    #endregion Display Information

    #region Stage Display Controls

    private void ShowStageDisplay()
    {
        // Create Window if it doesn't exist
        if (StageDisplayWindow is null)
        {
            // Built with the current WorkingStageArea and the shared video, PowerPoint and Google
            // Slides managers.
            StageDisplayWindow = new StageDisplayWindow(WorkingStageArea, DrareRaApp.Model.VideoManager, DrareRaApp.Model.PowerPointController, DrareRaApp.Model.GoogleSlidesManager);
            StageDisplayWindow.FadeOutSelfEvent += OnStageDisplayFadeOutSelf;
            // The current display state is copied with zero seconds, so the new window matches at
            // once without a transition.
            StageDisplayWindow.SetDisplayState(new SetDisplayStateMessage(CurrentState, 0));
            // Reloading applies the size, because SetStageDisplayWindow skipped ChangeSize while
            // the window was null. It also lays out the projection window again.
            ReloadDisplayInformation();
        }

        // Fade In Window
        StageDisplayWindow!.FadeInWindow(DrareRaApp.Model.CurrentSettings.FadeScreen);
    }

    private void HideStageDisplay()
    {
        // Window must be created already, fade it out
        if (StageDisplayWindow is not null)
        {
            // The window is only faded, not closed, so the next show reuses it.
            StageDisplayWindow.FadeOutWindow(DrareRaApp.Model.CurrentSettings.FadeScreen);
        }
    }

    private void OnStageDisplayFadeOutSelf(object? sender, EventArgs e)
    {
        StageWindowDisplayed = false;
    }

    #endregion Stage Display Controls

    #region Alert Functions

    /// <summary>
    /// Display Alert On Screen(s)
    /// </summary>
    /// <param name="alertSettings">Alert to display.</param>
    /// <param name="isStageAlert">Show on stage screen if applicable.</param>
    public void DisplayAlert(AlertSettings alertSettings, bool isStageAlert)
    {
        WeakReferenceMessenger.Default.Send(new DisplayAlertMessage(alertSettings, isStageAlert));
    }

    /// <summary>
    /// Hide Display Alert Bars
    /// </summary>
    public void HideAlertBars()
    {
        WeakReferenceMessenger.Default.Send<HideAllAlertsMessage>(new HideAllAlertsMessage());
    }

    #endregion Alert Functions

    public void ReloadDisplayInformation()
    {
        // Screens are re-enumerated first because both layout methods below iterate AllScreens;
        // the stage is laid out before the projection.
        AllScreens = Screen.EnabledScreens();
        SetStageDisplayWindow();
        SetDisplayWindow();
    }

    public void ShowPresentationDisplayIfNoOverlap(Rect window)
    {
        // The projection rectangle is shrunk by 9 pixels on each side, with its size clamped at
        // zero, so a window that barely reaches its edge is not counted as overlap. E.g. a
        // projection at 1920,0 sized 1920 x 1080 is tested as 1929,9 sized 1902 x 1062.
        if (!window.IntersectsWith(new Rect(ProjectionWindow.Left + 9, ProjectionWindow.Top + 9, Math.Max(0, ProjectionWindow.ActualWidth - 18), Math.Max(0, ProjectionWindow.ActualHeight - 18))))
        {
            // This only shows the window; an overlapping window leaves the current display flag
            // unchanged.
            ProjectionWindowDisplayed = true;
        }
    }
}
