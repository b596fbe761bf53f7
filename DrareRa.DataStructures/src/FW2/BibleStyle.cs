/*
 * Holds FW2 Bible display options on top of TextStyle and converts them into a Settings
 * BibleStyle. Margins and font convert through their own ToFW3, the flags and the Bible name copy
 * across, and the two passage enums are mapped by name.
 */
using DrareRa.DataStructures.Settings;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class BibleStyle : TextStyle
    {
        public string BibleToUse;
        public bool VerseNums;
        public PassageName Name;
        public PassageNamePosition NamePosition;
        public bool DisplayBibleName;

        public BibleStyle()
            : base()
        {
            BibleToUse = "";
            VerseNums = true;
            DisplayBibleName = true;
            Name = PassageName.Current;
            NamePosition = PassageNamePosition.Bottom;
        }

        public override DrareRa.DataStructures.Settings.Style ToFW3()
        {
            // The passage enums map value by value. Any name other than Current or Whole becomes
            // None, and any position other than After or Before becomes Bottom, including integers
            // cast outside the declared values.
            return new DrareRa.DataStructures.Settings.BibleStyle()
            {
                Margins = this.Margins.ToFW3(),
                AutoSize = this.AutoSize,
                BibleToUse = this.BibleToUse,
                DisplayBibleName = this.DisplayBibleName,
                Font = this.Font.ToFW3(),
                Name = this.Name == PassageName.Current ? DrareRa.DataStructures.Settings.PassageName.Current : this.Name == PassageName.Whole ? DrareRa.DataStructures.Settings.PassageName.Whole : DrareRa.DataStructures.Settings.PassageName.None,
                NamePosition = this.NamePosition == PassageNamePosition.After ? DrareRa.DataStructures.Settings.PassageNamePosition.After : this.NamePosition == PassageNamePosition.Before ? DrareRa.DataStructures.Settings.PassageNamePosition.Before : DrareRa.DataStructures.Settings.PassageNamePosition.Bottom,
                VerseNums = this.VerseNums,
                Wrap = this.Wrap,
            };
        }
    }
}
