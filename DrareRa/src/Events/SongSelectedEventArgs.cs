/*
 * Routed event arguments for a song selection. They carry the song's index string, an optional
 * AutoVerseItem and a MatchedTitleIndex.
 */
using DrareRa.DataStructures.Database.Songs;
using System.Windows;

namespace DrareRa.Events
{
    public class SongSelectedEventArgs : RoutedEventArgs
    {
        public string SongIndex { get; set; }
        public Verse? AutoVerseItem { get; set; }
        public int MatchedTitleIndex { get; set; }

        /// <summary>
        /// Both constructors set the same defaults: an empty SongIndex, MatchedTitleIndex 0, and a
        /// null AutoVerseItem.
        /// </summary>
        public SongSelectedEventArgs()
            :base()
        {
            this.SongIndex = "";
            this.MatchedTitleIndex = 0;
            this.AutoVerseItem = null;
        }

        public SongSelectedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.SongIndex = "";
            this.MatchedTitleIndex = 0;
            this.AutoVerseItem = null;
        }
    }
}
