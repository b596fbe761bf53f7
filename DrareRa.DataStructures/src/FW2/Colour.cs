/*
 * Mutable, serialisable ARGB colour with one byte per channel. It converts to and from the WPF and
 * System.Drawing colour structs, and to Settings.Colour. A new instance is opaque white. Equality
 * compares all four channels, and the == operator accepts null on either side.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    [Serializable]
    public class Colour
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public Colour()
        {
            A = 255;
            R = 255;
            G = 255;
            B = 255;
        }

        public static Colour FromColor(System.Windows.Media.Color color)
        {
            return new Colour
            {
                A = color.A,
                B = color.B,
                G = color.G,
                R = color.R
            };
        }

        /// <summary>
        /// Alpha is forced to 255, so the colour is always fully opaque.
        /// </summary>
        public static Colour FromRgb(byte r, byte g, byte b)
        {
            return new Colour
            {
                A = 255,
                R = r,
                G = g,
                B = b
            };
        }

        public static Colour FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Colour
            {
                A = a,
                R = r,
                G = g,
                B = b
            };
        }

        public System.Windows.Media.Color ToColor()
        {
            return System.Windows.Media.Color.FromArgb(A, R, G, B);
        }

        public System.Drawing.Color ToDrawingColor()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }

        public static Colour FromDrawingColor(System.Drawing.Color color)
        {
            return new Colour
            {
                A = color.A,
                B = color.B,
                R = color.R,
                G = color.G
            };
        }

        /// <summary>
        /// Two nulls are equal and a single null is unequal; otherwise all four channels must
        /// match, e.g. (255,0,0,0) == (255,0,0,0) is true.
        /// </summary>
        public static bool operator ==(Colour x, Colour y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
                return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;

            return x.A == y.A && x.R == y.R && x.G == y.G && x.B == y.B;
        }

        public static bool operator !=(Colour x, Colour y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Channel comparison applies only when obj is exactly a Colour. Any other type, including
        /// a subclass, falls back to object.Equals, which compares references.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj?.GetType() == typeof(Colour))
                return this == (Colour)obj;
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Copies the four channels into a new Settings.Colour, so the result shares no object with
        /// this instance.
        /// </summary>
        internal Settings.Colour ToFW3()
        {
            return new Settings.Colour { A = A, R = R, G = G, B = B };
        }
    }
}
