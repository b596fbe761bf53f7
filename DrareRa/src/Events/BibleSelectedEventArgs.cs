/*
 * Routed event arguments that carry the selected Bible as an index string and a key string.
 */
using System.Windows;

namespace DrareRa.Events
{
    public class BibleSelectedEventArgs : RoutedEventArgs
    {
        public string BibleIndex { get; set; }
        public string BibleKey { get; set; }

        /// <summary>
        /// Both constructors start BibleIndex and BibleKey as empty strings, never null.
        /// </summary>
        public BibleSelectedEventArgs()
            : base()
        {
            this.BibleIndex = "";
            this.BibleKey = "";
        }

        public BibleSelectedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.BibleIndex = "";
            this.BibleKey = "";
        }
    }
}
