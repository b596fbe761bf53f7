/*
 * Two event-argument carriers: one passes a ServiceItem to handlers, and the other passes a song
 * identified by a string index.
 */
using System;

namespace DrareRa.DataStructures
{
    public class ServiceItemEventArgs : EventArgs
    {
        public ServiceItem Item { get; set; }

        public ServiceItemEventArgs(ServiceItem item)
        {
            this.Item = item;
        }
    }
    public class SongEventArgs : EventArgs
    {
        public string SongIndex { get; set; }
        public SongEventArgs(string songIndex)
        {
            this.SongIndex = songIndex;
        }
    }
}
