/*
 * Holds an FW2 licence number and type, formats them for display, and copies them into the
 * settings LicenceSettings through FW2Converter.
 */
using System;
using DrareRa.Languages;
using DrareRa.DataStructures.Settings;

namespace DrareRa.DataStructures.FW2
{
    public class LicenceSettings
    {
        public int Number { get; set; }
        public LicenceType Type { get; set; }
        /// <summary>
        /// Type starts as None and Number stays 0, so a new instance prints as an empty string.
        /// </summary>
        public LicenceSettings()
        {
            Type = LicenceType.None;
        }

        public override string ToString()
        {
            if (Type == LicenceType.CCLI)
            {
                // Only a CCLI licence prints text, as the localized label, a space and the number.
                // With Number 12345, the result is the label followed by " 12345".
                return BasicView.License_CCLNo + " " + Number.ToString();
            }
            return "";
        }

        public DrareRa.DataStructures.Settings.LicenceSettings ToFW3()
        {
            DrareRa.DataStructures.Settings.LicenceSettings o = new DrareRa.DataStructures.Settings.LicenceSettings();
            o.Number = this.Number;
            o.Type = FW2Converter.ConvertLicenceType(this.Type);
            return o;
        }
    }
}
