/*
 * Holds stage margins, 0.2 top and 0.3 right by default. DuplicatePresentationDisplay returns a
 * new instance with both margins zero on every read.
 */
namespace DrareRa.DataStructures
{
    public class StageConfig
    {
        public double TopMargin;
        public double RightMargin;

        public StageConfig()
        {
            TopMargin = 0.2;
            RightMargin = 0.3;
        }

        public static StageConfig DuplicatePresentationDisplay
        {
            get
            {
                return new StageConfig()
                {
                    TopMargin = 0,
                    RightMargin = 0
                };
            }
        }
    }
}
