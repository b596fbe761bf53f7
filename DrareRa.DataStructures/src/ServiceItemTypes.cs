namespace DrareRa.DataStructures
{
    /// <summary>
    /// Defines the service item type constants.
    /// </summary>
    public enum ServiceItemTypes
    {
        /// <summary>
        /// Defines the song item type constant.
        /// </summary>
        Song,

        /// <summary>
        /// Defines the image item type constant.
        /// </summary>
        Image,

        /// <summary>
        /// Defines the slide item type constant.
        /// </summary>
        Slide,

        /// <summary>
        /// Defines the bible item type constant.
        /// </summary>
        Bible,

        /// <summary>
        /// Defines the note item type constant.
        /// </summary>
        Note,

        /// <summary>
        /// Defines the video item type constant.
        /// </summary>
        Video,

        /// <summary>
        /// Defines the none item type constant.
        /// </summary>
        None
    }
}
