/*
 * Stage display configuration holding an enabled flag with top and right margins.
 * DuplicatePresentationDisplay returns a new instance on every read, with the flag off and both
 * margins set to zero.
 */
namespace DrareRa.DataStructures.Settings
{
    public class StageConfig
    {
        public static StageConfig DuplicatePresentationDisplay
        {
            get
            {
                return new StageConfig
                {
                    Enabled = false,
                    TopMargin = 0,
                    RightMargin = 0
                };
            }
        }

        public bool Enabled { get; set; } = true;
        public double TopMargin { get; set; } = 0.2;
        public double RightMargin { get; set; } = 0.3;
    }
}
