using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Used to store remembered transition settings
    /// </summary>
    public class TransitionSettings
    {
        /// <summary>
        /// The ID of the transition
        /// </summary>
        public int ID { get; set; } = 1;

        /// <summary>
        /// The duration to use for the transition
        /// </summary>
        public double Duration { get; set; } = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        public TransitionSettings()
        { }
    }
}
