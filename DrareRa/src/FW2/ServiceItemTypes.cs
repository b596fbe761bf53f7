namespace DrareRa.FW2
{
    /// <summary>
    /// Type of a FW2 service item.
    /// </summary>
    public enum ServiceItemTypes
    {
        /// <summary>
        /// Separate from ServiceList.ServiceItemTypes; Slide and Note appear only here.
        /// </summary>
        None,
        Song,
        Image,
        Slide,
        Bible,
        Note,
        Video,
        VideoStream,
        Time,
        Header
    }
}
