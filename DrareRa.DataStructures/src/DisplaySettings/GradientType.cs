/*
 * Gradient fill kinds with ResourceEnum labels; here Solid is 0, so Linear is 1, whereas
 * FW2.GradientType numbers Linear 0.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.DisplaySettings
{
    [TypeConverter(typeof(GradientTypeConverter))]
    public enum GradientType
    {
        [ResourceEnum("Solid")]
        Solid,
        [ResourceEnum("Linear")]
        Linear,
        [ResourceEnum("Radial")]
        Radial
    }
}
