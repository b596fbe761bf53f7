/*
 * Licence kinds None, CCLI and Custom, each labelled through ResourceEnum and converted by
 * LicenceTypeConverter.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Settings
{
    [TypeConverter(typeof(LicenceTypeConverter))]
    public enum LicenceType
    {
        [ResourceEnum("None")]
        None,
        [ResourceEnum("CCLI")]
        CCLI,
        [ResourceEnum("Custom")]
        Custom,
    }
}
