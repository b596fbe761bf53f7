/*
 * Event arguments that carry a verse's lyrics as a settable string.
 */
using System;

namespace DrareRa.DataStructures
{
    public class VerseEventArgs : EventArgs
    {
        public VerseEventArgs(string lyrics)
        {
            Lyrics = lyrics;
        }

        public string Lyrics { get; set; }
    }
}
