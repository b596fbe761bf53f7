using DrareRa.Model;

namespace DrareRa.ViewModel {
    /// <summary>
    /// ViewModel for presenting a list of background items
    /// </summary>
    public class CuelistViewModel : BaseViewModel {
        /// <summary>
        /// Create the background items list VM
        /// </summary>
        /// <param name="model">Reference to the "real" presentation tree</param>
        public CuelistViewModel(IModel model) : base(model) {
        }
    }
}
