/*
 * Bounds an int to a range, e.g. 12.Clamp(0, 10) gives 10.
 */
namespace DrareRa.Core.Utilities
{
    public static class IntExtensions
    {
        public static int Clamp(this int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
