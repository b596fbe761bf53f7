/*
 * Serialisable text shadow setting made of an enabled flag, colour, size, blur and direction. It
 * provides defaults, a copy constructor, field-wise equality and conversion to
 * Settings.ShadowSettings.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class ShadowSettings
    {
        public bool Enabled { get; set; }
        public Colour Colour { get; set; }
        public double Size { get; set; }
        public double Blur { get; set; }
        public int Direction { get; set; }

        /// <summary>
        /// A fresh shadow is enabled, so every FontSettings built without a base instance shows a
        /// black shadow until it is turned off.
        /// </summary>
        public ShadowSettings()
        {
            Size = 3;
            Blur = 5;
            Colour = Colour.FromRgb(0, 0, 0);
            Direction = -35;
            Enabled = true;
        }

        /// <summary>
        /// The copy shares the same Colour object as baseSettings, while the other four fields are
        /// copied by value.
        /// </summary>
        public ShadowSettings(ShadowSettings baseSettings)
        {
            Blur = baseSettings.Blur;
            Colour = baseSettings.Colour;
            Direction = baseSettings.Direction;
            Enabled = baseSettings.Enabled;
            Size = baseSettings.Size;
        }

        /// <summary>
        /// All five fields must match, with the doubles compared exactly. obj.Colour must be
        /// non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;

            ShadowSettings Param2 = (ShadowSettings)obj;
            if (Param2.Enabled != this.Enabled ||
                !Param2.Colour.Equals(this.Colour) ||
                Param2.Size != this.Size ||
                Param2.Blur != this.Blur ||
                Param2.Direction != this.Direction)
                return false;

            return true;
        }

        /// <summary>
        /// The colour is converted into a new object, so the result shares nothing with this
        /// instance.
        /// </summary>
        public Settings.ShadowSettings ToFW3()
        {
            return new Settings.ShadowSettings()
                   {
                       Blur = this.Blur,
                       Colour = this.Colour.ToFW3(),
                       Direction = this.Direction,
                       Enabled = this.Enabled,
                       Size = this.Size
                   };
        }
    }
}
