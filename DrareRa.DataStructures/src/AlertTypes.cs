/*
 * Lists four ways to display an alert, each tagged with two StringValue strings; NewsTicker is the
 * zero value.
 */
namespace DrareRa.DataStructures
{
    public enum AlertTypes
    {
        [StringValue("News Ticker", "AlertSettings_NewsTicker")]
        NewsTicker,
        [StringValue("Banner", "AlertSettings_Banner")]
        Banner,
        [StringValue("Toaster", "AlertSettings_Toaster")]
        Toaster,
        [StringValue("Flag", "AlertSettings_Flag")]
        Flag
    }
}
