namespace DrareRa.Managers.GoogleSlides
{
    /// <summary>
    /// Basic moves slides by reloading the page; Full drives the page's own script.
    /// </summary>
    public enum GoogleSlidesMode
    {
        Basic,
        Full,
        // The view model's name for Full.
        Advanced = Full
    }
}
