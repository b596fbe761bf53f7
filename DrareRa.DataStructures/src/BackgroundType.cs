namespace DrareRa.DataStructures
{
    /// <summary>
    /// Defines the background type constants.
    /// </summary>
    public enum BackgroundType
    {
        /// <summary>
        /// Defines the solid background type constant.
        /// </summary>      
        Solid,

        /// <summary>
        /// Defines the gradient background type constant.
        /// </summary>      
        Gradient,

        /// <summary>
        /// Defines the image background type constant.
        /// </summary>      
        Image,

        /// <summary>
        /// Defines the video background type constant.
        /// </summary>      
        Video
    }
}
