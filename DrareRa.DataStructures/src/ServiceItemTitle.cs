/*
 * Holds a title's text; XML serialization also accepts Song.Title objects here, and the
 * parameterless constructor starts Content empty.
 */
using System.Xml.Serialization;

namespace DrareRa.DataStructures
{
    [XmlInclude(typeof(Database.Songs.Song.Title))]
    public class ServiceItemTitle
    {
        public string Content;

        public ServiceItemTitle(string name)
        {
            Content = name;
        }

        public ServiceItemTitle()
        {
            Content = "";
        }
    }
}
