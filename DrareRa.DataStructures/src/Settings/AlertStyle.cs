using System;

namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// The defaults are a news ticker in BlueBulletin, size 3, with normal case.
    /// </summary>
    [Serializable()]
    public class AlertStyle
    {
        public AlertTypes AlertType { get; set; }
        public AlertColours AlertColour { get; set; }
        public Int32 Size { get; set; }
        public bool CapitalLetters { get; set; }

        public AlertStyle()
        {
            AlertType = AlertTypes.NewsTicker;
            AlertColour = AlertColours.BlueBulletin;
            Size = 3;
            CapitalLetters = false;
        }
    }
}
