using System;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    /// <summary>
    /// This will be called when a search interface wants to update its parent.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        /// <summary>
        /// Verse text to fill out.
        /// </summary>
        public string Verse { get; set; }

        /// <summary>
        /// Event arguments for when a search interface wants to update its parent.
        /// </summary>
        /// <param name="verse">Verse text to update search parent with.</param>
        public SearchEventArgs(string verse)
        {
            // Stored as given with no check, so handlers receive whatever verse text the search
            // passed in, including null or empty.
            Verse = verse;
        }
    }
}
