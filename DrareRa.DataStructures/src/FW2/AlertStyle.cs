/*
 * Holds an FW2 alert style (type, colour, size and capitals) and converts it to the Settings
 * AlertStyle. ToFW3 maps type and colour through FW2Converter and copies size and the capitals
 * flag unchanged.
 */
using System;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class AlertStyle
    {
        public AlertTypes AlertType { get; set; }
        public AlertColours AlertColour { get; set; }
        public int Size { get; set; }
        public bool CapitalLetters { get; set; }

        public AlertStyle()
        {
            AlertType = AlertTypes.NewsTicker;
            AlertColour = AlertColours.BlueBuletin;
            Size = 3;
            CapitalLetters = false;
        }

        public DrareRa.DataStructures.Settings.AlertStyle ToFW3()
        {
            return new DrareRa.DataStructures.Settings.AlertStyle()
            {
                AlertColour = FW2Converter.ConvertAlertColour(this.AlertColour),
                AlertType = FW2Converter.ConvertAlertType(this.AlertType),
                CapitalLetters = this.CapitalLetters,
                Size = this.Size,
            };
        }
    }
}
