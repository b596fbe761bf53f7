/*
 * Lists the kinds of item a rundown can hold, with a type converter attached.
 */
using System.ComponentModel;

namespace DrareRa.ServiceList
{
    /// <summary>
    /// Different types of media
    /// </summary>
    [TypeConverter(typeof(RundownItemTypesConverter))]
    public enum RundownItemTypes
    {
        /// <summary>
        /// As the first member, None has the value zero, which is the enum's default.
        /// </summary>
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
        GoogleSlides,
    }
}
