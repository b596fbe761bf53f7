/*
 * Lists five basher modes, each tagged with two StringValue strings; Default is declared last, so
 * its underlying value is 4.
 */
namespace DrareRa.DataStructures
{
    public enum BasherModes
    {
        [StringValue("Bible Basher", "BasherModes_Bible")]
        Bible,
        [StringValue("Note Basher", "BasherModes_Note")]
        Note,
        [StringValue("Alert Basher", "BasherModes_Alert")]
        Alert,
        [StringValue("Stage Alert Basher", "BasherModes_StageAlert")]
        StageAlert,
        [StringValue("Default", "BasherModes_Default")]
        Default
    }
}
