/*
 * Holds a feature's name and two flags, with no behavior.
 */
namespace DrareRa.ViewModel;

public class FeatureViewModel
{
    public string Name { get; set; }
    public bool InUse { get; set; }
    public bool HideTick { get; set; }
}
