/*
 * Looks up the local host name, an IPv4 address, the machine name and the user name once, on first
 * use of the class. Message copies the address into every message it builds.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Net;
    using System.Net.Sockets;

    public class ConnectionInformation
    {
        public static string HostName;

        /// <summary>
        /// An IPv4 address packed into a long by IPAddress.Address. It stays 0 when the host entry
        /// has no IPv4 address.
        /// </summary>
        public static long IpAddress;

        public static string MachineName;

        public static string UserName;

        static ConnectionInformation()
        {
            HostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(HostName);

            // Each IPv4 entry overwrites the one before it, so with several addresses the last in
            // the list wins.
            foreach (IPAddress address in ipEntry.AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    IpAddress = address.Address;
                }
            }

            MachineName = System.Environment.MachineName;
            UserName = System.Environment.UserName;
        }
    }
}
