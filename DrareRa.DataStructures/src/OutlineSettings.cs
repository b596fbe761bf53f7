/*
 * Holds a serializable outline setting made of three values: whether it is on, its colour and its
 * size. The parameterless constructor gives an enabled black outline of size 3. The copy
 * constructor reads the same three values from another instance and throws if that instance is
 * null. Equals returns false for null or any other runtime type, subclasses included, and
 * otherwise compares all three values.
 */
using System;

namespace DrareRa.DataStructures
{
    [Serializable()]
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

        public OutlineSettings(OutlineSettings baseSettings)
        {
            Colour = baseSettings.Colour;
            Enabled = baseSettings.Enabled;
            Size = baseSettings.Size;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            OutlineSettings outlineSettings = (OutlineSettings)obj;
            if (outlineSettings.Enabled != Enabled || !outlineSettings.Colour.Equals(Colour) || outlineSettings.Size != Size)
            {
                return false;
            }
            return true;
        }
    }
}
