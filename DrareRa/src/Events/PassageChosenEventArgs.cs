/*
 * Routed event arguments that carry the chosen passage as the Verse string.
 */
using System.Windows;

namespace DrareRa.Events
{
    public class PassageChosenEventArgs : RoutedEventArgs
    {
        public string Verse { get; set; }

        /// <summary>
        /// The verse is stored exactly as given; null is not replaced.
        /// </summary>
        public PassageChosenEventArgs(string verse)
            :base()
        {
            this.Verse = verse;
        }

        public PassageChosenEventArgs(string verse, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.Verse = verse;
        }
    }
}
