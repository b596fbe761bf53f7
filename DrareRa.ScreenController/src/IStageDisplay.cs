using DrareRa.DataStructures.Settings;

namespace DrareRa.ScreenController
{
    /// <summary>
    /// Additional methods for stage display
    /// </summary>
    public interface IStageDisplay
    {
        /// <summary>
        /// Applies the layout sent for the stage screen.
        /// </summary>
        void ConfigureStageDisplay(StageConfigMessage msg);
        void SetStageDisplayMargins(SetStageMarginsMessage args);
    }
}
