using System.Windows.Media.Animation;

namespace DrareRa.ScreenController
{
    public class Helper
    {
        /// <summary>
        /// Each property returns a new easing instance on every read, so callers never share one
        /// object.
        /// </summary>
        public static EasingFunctionBase CubicEase => new CubicEase() { EasingMode = EasingMode.EaseInOut };
        public static EasingFunctionBase CubicEaseOut => new CubicEase() { EasingMode = EasingMode.EaseOut };
        public static EasingFunctionBase CubicEaseIn => new CubicEase() { EasingMode = EasingMode.EaseIn };
        public static EasingFunctionBase QuadEaseOut => new QuadraticEase() { EasingMode = EasingMode.EaseOut };
        public static EasingFunctionBase QuadEaseIn => new QuadraticEase() { EasingMode = EasingMode.EaseIn };
    }
}
