/*
 * Names three orderings for an image set, each with two StringValue strings; Alphabetical is the
 * zero value.
 */
namespace DrareRa.DataStructures
{
    public enum ImageSetOrder
    {
        [StringValue("Alphabetical", "ImageSetOrder_Alphabetical")]
        Alphabetical,
        [StringValue("Last Created", "ImageSetOrder_LastCreated")]
        LastCreated,
        [StringValue("Last Modified", "ImageSetOrder_LastModified")]
        LastModified
    }
}
