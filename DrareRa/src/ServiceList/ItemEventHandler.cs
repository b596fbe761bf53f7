/*
 * Declares the handler signature for events carrying ServiceItemEventArgs.
 */
namespace DrareRa.ServiceList
{
    public delegate void ItemEventHandler(object sender, ServiceItemEventArgs e);
}
