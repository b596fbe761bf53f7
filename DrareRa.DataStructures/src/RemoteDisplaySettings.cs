/*
 * Holds remote display start-up settings, defaulting to a non-maximised window and CommPort 3000.
 * CheckForNulls replaces a zero CommPort with 3000, while AddDefaults sets 3000 unconditionally.
 */
using System.Xml.Serialization;

namespace DrareRa.DataStructures
{
    public class RemoteDisplaySettings
    {
        public bool StartMaximised { get; set; }
        public int CommPort { get; set; }

        public RemoteDisplaySettings()
        {
            StartMaximised = false;
            CommPort = 3000;

            CheckForNulls();
        }

        public void CheckForNulls()
        {
            if (CommPort == 0)
            {
                CommPort = 3000;
            }
        }

        public void AddDefaults()
        {
            CommPort = 3000;
        }
    }
}
