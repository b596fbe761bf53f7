/*
 * Defines the messages sent through the messenger to the screen controller. They cover applying
 * display settings with a transition, changing the display state, logo, margins and screen size,
 * showing or hiding alerts, refreshing, and setting the video preview level and the clock overlay.
 * Most are plain carriers whose fields are set once by the constructor.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using System.Threading;

namespace DrareRa.ScreenController
{
    /// <summary>
    /// Each recipient answers with the display it handles and a ManualResetEvent that the requester
    /// can wait on for that display.
    /// </summary>
    public record ApplySettingsResponse(DisplayTypes Display, ManualResetEvent SettingsApplied);
    /// <summary>
    /// As an async collection request, it gathers one reply from each recipient that answers, not
    /// just a single reply.
    /// </summary>
    public class ApplySettingsMessage : AsyncCollectionRequestMessage<ApplySettingsResponse>
    {
        public DisplaySettings DisplaySettings;
        public TransitionDescription Transition;
        public double TransitionDuration;
        public DisplayTypes Type;

        /// <summary>
        /// Without a duration argument, TransitionDuration is 0.
        /// </summary>
        public ApplySettingsMessage(DisplayTypes type, DisplaySettings displaySettings, TransitionDescription transition, double duration = 0)
        {
            Type = type;
            DisplaySettings = displaySettings;
            Transition = transition;
            TransitionDuration = duration;
        }
    }

    public class SetDisplayStateMessage
    {
        public DisplayState State;
        public double Seconds;

        public SetDisplayStateMessage(DisplayState state, double seconds)
        {
            State = state;
            Seconds = seconds;
        }
    }

    public class SetLogoMessage
    {
        public string FilePath;
        public ImageFillType FillType;

        public SetLogoMessage(string filePath, ImageFillType fillType)
        {
            FilePath = filePath;
            FillType = fillType;
        }
    }

    public class SetMarginsMessage
    {
        public MarginsPercentage Margins;

        public SetMarginsMessage(MarginsPercentage margins)
        {
            Margins = margins;
        }
    }

    public class SetPresentationDisplayScreenMessage
    {
        public double ScreenWidth;
        public double ScreenHeight;

        public SetPresentationDisplayScreenMessage(double width, double height)
        {
            ScreenWidth = width;
            ScreenHeight = height;
        }
    }

    public class DisplayAlertMessage
    {
        public AlertSettings Alert;
        public bool StageAlert;

        public DisplayAlertMessage(AlertSettings alert, bool stageAlert)
        {
            StageAlert = stageAlert;
            Alert = alert;
        }
    }

    /// <summary>
    /// Carries no data, so receiving this message type is the whole signal.
    /// </summary>
    public class HideAllAlertsMessage
    {
        public HideAllAlertsMessage() { }
    }

    /// <summary>
    /// Like the alert-hiding message, it carries no fields.
    /// </summary>
    public class RefreshDisplayMessage
    {
        public RefreshDisplayMessage() { }
    }

    public class SetVideoPreviewLevelMessage
    {
        public DisplayTypes PreviewLevel;
        public SetVideoPreviewLevelMessage(DisplayTypes previewLevel)
        {
            PreviewLevel = previewLevel;
        }
    }

    public class SetClockOverlaySettingsMessage
    {
        public bool Enabled;
        public TimeLayerSettings Settings;

        public SetClockOverlaySettingsMessage(bool enabled, TimeLayerSettings settings)
        {
            Enabled = enabled;
            Settings = settings;
        }
    }
}
