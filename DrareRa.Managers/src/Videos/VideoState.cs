namespace DrareRa.Managers.Videos
{
    /// <summary>
    /// Opening comes before Loaded; the later states are playback states.
    /// </summary>
    public enum VideoState
    {
        Opening,
        Loaded,
        Playing,
        Stopped,
        Paused,
        // The view models' name for the state before loading.
        NotLoaded = Opening
    }
}
