/*
 * Declares the contract for driving a presentation application: starting and closing it, loading
 * and closing presentations by file name, rendering slide images, reading version and slide data,
 * and raising slide-change and focus events.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using NetOffice.PowerPointApi;

namespace DrareRa.Libraries.PowerPoint;

/// <summary>
/// Controls a presentation application and its presentations
/// </summary>
public interface IPowerpointController
{
    string TempFolder { get; set; }

    event EventHandler FadeOutSelfEvent;

    /// <summary>
    /// Handlers receive the slide path, number and step through SlideEventArgs.
    /// </summary>
    event EventHandler<SlideEventArgs> OnSlideChanged;

    event EventHandler ReturnFocus;

    int CalculateSteps(Slide slide);

    double CalculateTransitionDuration(Slide slide, int step);

    void ClosePowerPoint();

    void ClosePresentation(string filename);

    BitmapImage DrawOnStep(string thumbnailPath, int step);

    string GenerateSlideImage(string filename, int number, bool reloaded = false);

    string GetFullVersion();

    PresentationInfo GetPresentationInfo(string filename);

    /// <summary>
    /// The element type is nested in the concrete PowerpointController class, so this interface
    /// depends on that class.
    /// </summary>
    List<PowerpointController.SlideData> GetSlideData(string filename, bool reloaded = false);

    string getVersion();

    int GetVersionAsInteger();

    void LoadPresentation(string filename);

    bool StartPowerPointApplication();
}
