/*
 * A presentation window whose only display is a StageDisplay. The constructor creates and
 * initialises it, gives it the same video, PowerPoint and Google Slides managers passed to the
 * base window, and replaces whatever the Displays panel held.
 */
using System.Windows;
using DrareRa.DataStructures;
using DrareRa.Managers.GoogleSlides;
using DrareRa.Managers.Videos;
using DrareRa.Libraries.PowerPoint;
using NLog;

namespace DrareRa.ScreenController;

public class StageDisplayWindow : PresentationWindow
{
    public StageDisplayWindow(Rect position, 
        VideoManager videoManager,
        PowerpointController powerPointController,
        GoogleSlidesManager googleSlidesManager) : base(position, videoManager, powerPointController, googleSlidesManager)
    {
        display = new StageDisplay();
        display.Initialise();

        display.VideoManager = videoManager;
        display.PowerPointController = powerPointController;
        display.GoogleSlidesManager = googleSlidesManager;

        Displays.Children.Clear();
        Displays.Children.Add(display);
    }
}
