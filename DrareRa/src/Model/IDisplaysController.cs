using DrareRa.DataStructures;
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.Managers.Images;
using DrareRa.ScreenController;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace DrareRa.Model
{
    /// <summary>
    /// Interface for the DisplayController that handles displaying screens and resizing the screens.
    /// </summary>
    public interface IDisplaysController : INotifyPropertyChanged
    {
        /// <summary>
        /// The screens known to the controller. Both windows are placed on these.
        /// </summary>
        List<Screen> AllScreens { get; set; }

        /// <summary>Identify the current displaying state of the displays. Whether, a song, verse, image, or slide is showing</summary>
        DisplayState CurrentState { get; set; }

        /// <summary>The monitor that the presentation display is shown on</summary>
        string DisplayMonitor { get; set; }

        /// <summary>
        /// Practice mode is a plain flag here. How it changes output is left to the implementation.
        /// </summary>
        bool PracticeMode { get; set; }

        /// <summary>Get the projection window, or throw exception if it is closed</summary>
        PresentationWindow ProjectionWindow { get; }

        /// <summary>True if the presentation window is being displayed</summary>
        bool ProjectionWindowDisplayed { get; set; }

        /// <summary>The ratio of the output screen resolution to display on a custom monitor that has a different set resolution to the actual physical one</summary>
        double ScreenRatio { get; set; }

        /// <summary>The monitor that the stage display is shown on</summary>
        string StageDisplayMonitor { get; set; }

        /// <summary>Window for showing song words for performing team members to reference</summary>
        StageDisplayWindow StageDisplayWindow { get; }

        /// <summary>True if the Stage window is being displayed</summary>
        bool StageWindowDisplayed { get; set; }

        /// <summary>The identified allowable area of the screen that would not obstruct the taskbar etc</summary>
        Rect WorkingArea { get; set; }

        /// <summary>The identified allowable area of the stage screen that would not obstruct the taskbar etc</summary>
        Rect WorkingStageArea { get; set; }

        /// <summary>Handle to the state manager class</summary>
        IModel Model { get; set; }

        /// <summary>Event that should be fired if changes of state means that a display monitor has been disconnected</summary>
        event EventHandler DisplayDisconnected;

        /// <summary>
        /// Apply settings to the appropriate displays. This will mean setting all aspects of the display accordingly,
        /// updating the settings application wide, and displaying the display state if appropriate
        /// </summary>
        /// <param name="displayType">The set of Displays that the settings should be applied to</param>
        /// <param name="settings">The settings object that should be used to configure the settings</param>
        /// <param name="transitionSettings">The transition effect that should be used if updating/setting states</param>
        /// <param name="duration">The duration in seconds that the transition state should take</param>
        Task ApplySettings(
            DisplayTypes displayType,
            DisplaySettings settings,
            TransitionDescription transitionSettings,
            double duration);

        /// <summary>Set the stage display window settings</summary>
        void ConfigureStageDisplay();

        /// <summary>Displays an alert over the bottom foot of the display</summary>
        /// <param name="alertSettings">how the message should work</param>
        /// <param name="isStageAlert">whether it be for the performers display</param>
        void DisplayAlert(AlertSettings alertSettings, bool isStageAlert);

        /// <summary>Hide any bottom alert UI elements</summary>
        void HideAlertBars();

        /// <summary>
        /// Reload display information including the resolution and location for each display.
        /// This will also reset the positions of each window
        /// </summary>
        void ReloadDisplayInformation();

        /// <summary>Set current state, and show screen that is displaying or hide all screens </summary>
        /// <param name="state">State that represents current on screen display</param>
        /// <param name="seconds">How long the transition into the new state should take</param>
        void SetDisplayState(DisplayState state, double seconds);

        /// <summary>Set which of the projection screens are being displayed to the projection output</summary>
        void SetDisplayWindow();

        /// <summary>
        /// Shows the image at filePath as a logo, scaled according to the given fill type.
        /// </summary>
        void SetLogo(string filePath, ImageFillType fillType);

        /// <summary> Update the projected display window size </summary>
        /// <param name="width">The width of the display</param>
        /// <param name="height">The height of the display</param>
        void SetPresentationDisplaySize(double width, double height);

        /// <summary>Set the projection display size </summary>
        /// <param name="width">The width of the output display</param>
        /// <param name="height">The height of the output display</param>
        void SetPresentationDisplaySize(int width, int height);

        /// <summary>Set the size of the margins that are applied the both presentation windows</summary>
        /// <param name="thickness">Thickness to set</param>
        void SetScreenMargins(MarginsPercentage thickness);

        /// <summary>Set which of the projection screens are being displayed to the projection output</summary>
        void SetStageDisplayWindow();

        /// <summary>Set the stage display screen size and position </summary>
        /// <param name="thickness">The margins to apply to the stage display</param>
        void SetStageScreenMargins(MarginsPercentage thickness);

        /// <summary>Show the overlap selection prompt if the displayrs overlap</summary>
        /// <param name="window">Display dimensions</param>
        void ShowPresentationDisplayIfNoOverlap(Rect window);
    }
}
