/*
 * Serialisable text outline setting made of an on/off flag, a colour and a size. It defaults to an
 * enabled black outline of size 3, and supports copying, field-wise equality and conversion to
 * Settings.OutlineSettings.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class OutlineSettings
    {
        public bool Enabled { get; set; }
        public Colour Colour { get; set; }
        public double Size { get; set; }

        public OutlineSettings()
        {
            Size = 3;
            Colour = Colour.FromRgb(0, 0, 0);
            Enabled = true;
        }

        /// <summary>
        /// The copy shares the same Colour object as baseSettings, while the flag and size are
        /// copied by value.
        /// </summary>
        public OutlineSettings(OutlineSettings baseSettings)
        {
            Colour = baseSettings.Colour;
            Enabled = baseSettings.Enabled;
            Size = baseSettings.Size;
        }

        /// <summary>
        /// The types must match exactly, and obj.Colour must be non-null. Size is a double and is
        /// compared exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;

            OutlineSettings Param2 = (OutlineSettings)obj;
            if (Param2.Enabled != this.Enabled ||
                !Param2.Colour.Equals(this.Colour) ||
                Param2.Size != this.Size)
                return false;

            return true;
        }

        public Settings.OutlineSettings ToFW3()
        {
            return new Settings.OutlineSettings()
                   {
                       Enabled = this.Enabled,
                       Colour = this.Colour.ToFW3(),
                       Size = this.Size
                   };
        }
    }
}
