/*
 * Settable holder for a feature's name and two display flags.
 */
namespace DrareRa.ViewModel {
    public class FeatureVM {
        public string Name { get; set; }

        public bool InUse { get; set; }

        public bool HideTick { get; set; }
    }
}
