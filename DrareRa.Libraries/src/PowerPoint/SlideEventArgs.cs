namespace DrareRa.Libraries.PowerPoint;

/// <summary>
/// Arguments for the SlideChanged event
/// </summary>
public class SlideEventArgs : EventArgs
{
    /// <summary>
    /// Get the number of the current slide
    /// </summary>
    public int SlideNumber { get; set; }

    /// <summary>
    /// Gets the current step of the slide
    /// </summary>
    public int SlideStep { get; set; }

    /// <summary>
    /// Gets the path to the slide data (jpeg, FlashCard, etc.)
    /// </summary>
    public string Path { get; set; }

    /// <summary>
    /// Initializes the event arguments
    /// </summary>
    /// <param name="path">Path to the slide data</param>
    /// <param name="number">The slide number</param>
    /// <param name="step">The slide step</param>
    public SlideEventArgs(string path, int number, int step)
    {
        // The setters are public, so handlers that share one instance can overwrite these values
        // after construction; the constructor stores each argument as given, with no range or null
        // check.
        Path = path;
        SlideNumber = number;
        SlideStep = step;
    }
}
