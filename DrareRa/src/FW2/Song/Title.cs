/*
 * A service item title extended with a Lang string and an Original flag, which default to empty
 * and false.
 */
using System.Xml.Serialization;

namespace DrareRa.FW2.Song
{
    public class Title : ServiceItemTitle
    {
        public string Lang;
        public bool Original;

        public Title(string content)
            : base(content)
        {
            this.Lang = "";
            this.Original = false;
        }

        /// <summary>
        /// The parameterless constructor lets serializers such as XmlSerializer create instances;
        /// it sets the same defaults.
        /// </summary>
        public Title()
        {
            this.Lang = "";
            this.Original = false;
        }
    }
}
