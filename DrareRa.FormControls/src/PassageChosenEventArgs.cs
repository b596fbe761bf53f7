namespace DrareRa.FormControls
{
    using System;

    /// <summary>
    ///     The event arguments for when a passage/verse is chosen.
    /// </summary>
    public class PassageChosenEventArgs : EventArgs
    {
        /// <summary>
        ///     Gets or sets the verse of the chosen passage..
        /// </summary>
        public string Verse { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PassageChosenEventArgs"/> class.
        /// </summary>
        /// <param name="verse">
        ///     A string representation of the verse that was chosen.
        /// </param>
        public PassageChosenEventArgs(string verse)
        {
            // Stored as given with no check, so Verse may be null or empty; handlers should test
            // it before use. The setter is public, so any handler can replace the text.
            this.Verse = verse;
        }
    }
}
