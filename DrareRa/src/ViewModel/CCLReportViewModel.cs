/*
 * Enumerates the pages and control states used by the CCL report view model.
 */
using DrareRa.Model;

namespace DrareRa.ViewModel
{
    public enum CCLReportPage
    {
        Songs,
        Login,
        Search
    }

    public enum CCLReportControlState
    {
        Begin,
        Loaded,
        Report,
        Cancel,
        Close
    }
}
