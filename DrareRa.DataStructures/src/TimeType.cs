/*
 * Two time modes, Clock (zero) and Timer, each with StringValue strings.
 */
namespace DrareRa.DataStructures
{
    public enum TimeType
    {
        [StringValue("Clock", "TimeType_Clock")]
        Clock,
        [StringValue("Timer", "TimeType_Timer")]
        Timer
    }
}
