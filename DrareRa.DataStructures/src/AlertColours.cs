/*
 * Lists four alert colour schemes, each tagged with two StringValue strings; their underlying
 * values run from 0 to 3 in declaration order.
 */
namespace DrareRa.DataStructures
{
    public enum AlertColours
    {
        [StringValue("Blue Buletin", "AlertColour_BlueBuletin")]
        BlueBuletin,
        [StringValue("Morning Sunrise", "AlertColour_MorningSunrise")]
        MorningSunrise,
        [StringValue("Black Tie", "AlertColour_BlackTie")]
        BlackTie,
        [StringValue("Red Letter", "AlertColour_RedLetter")]
        RedLetter
    }
}
