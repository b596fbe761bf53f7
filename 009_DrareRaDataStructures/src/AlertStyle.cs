using System;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// The defaults are a news ticker in BlueBuletin, size 3, with normal case.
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
            AlertColour = AlertColours.BlueBuletin;
            Size = 3;
            CapitalLetters = false;
        }
    }
}
