/*
 * Supplies easing functions for animations and a string helper that replaces the last match of a
 * substring.
 */
using System.Windows.Media.Animation;

namespace DrareRa.ScreenController
{
    public class Helper
    {
        /// <summary>
        /// Each of these properties builds a new easing object on every read, so callers never
        /// share an instance.
        /// </summary>
        public static EasingFunctionBase CubicEase => new CubicEase() { EasingMode = EasingMode.EaseInOut };
        public static EasingFunctionBase CubicEaseOut => new CubicEase() { EasingMode = EasingMode.EaseOut };
        public static EasingFunctionBase CubicEaseIn => new CubicEase() { EasingMode = EasingMode.EaseIn };
        public static EasingFunctionBase QuadEaseOut => new QuadraticEase() { EasingMode = EasingMode.EaseOut };
        public static EasingFunctionBase QuadEaseIn => new QuadraticEase() { EasingMode = EasingMode.EaseIn };

        /// <summary>
        /// Replaces only the last occurrence of find; text without it is returned unchanged.
        /// </summary>
        public static string ReplaceLastOccurrence(string source, string find, string replace)
        {
            int place = source.LastIndexOf(find, StringComparison.Ordinal);
            // For "a-b-c", with find "-" and replace "+", place is 3. Remove gives "a-bc" and
            // Insert then gives "a-b+c".
            return place < 0 ? source : source.Remove(place, find.Length).Insert(place, replace);
        }
    }
}
