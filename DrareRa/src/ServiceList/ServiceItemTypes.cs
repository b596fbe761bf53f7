/*
 * Enumerates the kinds of service item, from None to GoogleSlides; the TypeConverter attribute
 * routes conversion through ServiceItemTypesConverter.
 */
using System.ComponentModel;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Type of a service item.
    /// </summary>
    [TypeConverter(typeof(ServiceItemTypesConverter))]
    public enum ServiceItemTypes
    {
        None,
        Song,
        Image,
        PowerPoint,
        Bible,
        Slides,
        Video,
        VideoStream,
        Time,
        Header,
        Webpage,
        DVD,
        GoogleSlides
    }
}
