using System.Windows;
using NLog;

namespace DrareRa.Managers.Utilities
{
    public class MathsUtilities
    {
        /// <summary>
        /// Returns min when value is below it and max when above; min is checked first.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static double Clamp(double value, double min, double max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// Reads the text as a whole number; text that is not a number gives min.
        /// </summary>
        public static int Clamp(string text, int min, int max)
        {
            return int.TryParse(text, out int value) ? Clamp(value, min, max) : min;
        }

        /// <summary>
        /// Steps the number in the text up or down by one, kept within min and max.
        /// </summary>
        public static int IncrementDecrementNumber(string text, int min, int max, bool increment)
        {
            int value = Clamp(text, min, max);
            return Clamp(increment ? value + 1 : value - 1, min, max);
        }

        /// <summary>
        /// t = 0 gives a and t = 1 gives b; t outside 0..1 goes beyond them.
        /// </summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>
        /// The inverse of Lerp: the t at which value lies between a and b.
        /// </summary>
        public static float InverseLerp(float a, float b, float value)
        {
            return (value - a) / (b - a);
        }
    }
}
