/*
 * Contract a display window implements so it can be driven by settings messages. Each method takes
 * one message object for state, logo, margins, alerts, video preview level or clock overlay, and
 * GetPresentationDisplaySize reports the size as a Point.
 */
using System.Windows;
using DrareRa.DataStructures.Settings;

namespace DrareRa.ScreenController
{
    public interface IDisplay
    {
        Point GetPresentationDisplaySize();
        void SetPresentationDisplaySize(SetPresentationDisplayScreenMessage args);
        void SetDisplayState(SetDisplayStateMessage args);
        void SetLogo(SetLogoMessage args);
        void RefreshDisplay(RefreshDisplayMessage args);
        void SetMargins(SetMarginsMessage args);
        void DisplayAlert(DisplayAlertMessage args);
        void HideAllAlertBars(HideAllAlertsMessage args);
        void SetVideoPreviewLevel(SetVideoPreviewLevelMessage args);
        void SetClockOverlaySettings(SetClockOverlaySettingsMessage args);
    }
}
