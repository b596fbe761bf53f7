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
    }
}
