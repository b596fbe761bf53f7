/*
 * Chooses where licence text is displayed: none, all, first or last. Each member's
 * SerializationValue pairs its name with a flag that is false only for None.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(LicenseDisplayConverter))]
    public enum LicenseDisplay
    {
        [ResourceEnum("None")]
        [Attributes.SerializationValue("None", false)]
        None,
        [ResourceEnum("All")]
        [Attributes.SerializationValue("All", true)]
        All,
        [ResourceEnum("First")]
        [Attributes.SerializationValue("First", true)]
        First,
        [ResourceEnum("Last")]
        [Attributes.SerializationValue("Last", true)]
        Last
    }
}
