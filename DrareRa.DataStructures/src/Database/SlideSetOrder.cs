/*
 * Lists the three orderings a slide set can use, each labelled through ResourceEnum and converted
 * by SlideSetOrderConverter.
 */
using DrareRa.Core;
using System.ComponentModel;

namespace DrareRa.DataStructures.Database
{
    [TypeConverter(typeof(SlideSetOrderConverter))]
    public enum SlideSetOrder
    {
        [ResourceEnum("Alphabetical")]
        Alphabetical,
        [ResourceEnum("Last Created")]
        LastCreated,
        [ResourceEnum("Last Modified")]
        LastModified
    }
}
