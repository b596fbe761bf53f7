/*
 * Holds a video's size, codec names and name, and derives a readable aspect ratio from Width and
 * Height.
 */
using System;

namespace DrareRa.Managers.Videos
{
    public class VideoMetadata
    {
        public double Width { get; set; }
        public double Height { get; set; }



        public string VideoCodec { get; set; } = "";
        public string AudioCodec { get; set; } = "";

        /// <summary>
        /// Compares Width/Height with common ratios and returns the first match within 0.005.
        /// Example: 1920x1080 gives 1.7778, which misses 1.77 but matches 1.78, so the result is
        /// "16:9". 1280x1024 gives 1.25 and falls through to "1.25:1".
        /// </summary>
        public string AspectRatio
        {
            get
            {
                double ratio = Width / Height;
                double epsilon = 0.005;
                // Define known ratios
                if (Math.Abs(ratio - 1.33) < epsilon) return "4:3"; // 1.33
                if (Math.Abs(ratio - 1.77) < epsilon) return "16:9"; // 1.77
                if (Math.Abs(ratio - 1.78) < epsilon) return "16:9"; // 1.78 
                if (Math.Abs(ratio - 1.5) < epsilon) return "3:2"; // 1.5

                if (Math.Abs(ratio - 1.0) < epsilon) return "1:1";  // Square
                if (Math.Abs(ratio - (5.0 / 3.0)) < epsilon) return "5:3"; // 1.67
                if (Math.Abs(ratio - 1.6) < epsilon) return "16:10"; // 1.6
                if (Math.Abs(ratio - (14.0 / 9.0)) < epsilon) return "14:9"; // 1.56
                if (Math.Abs(ratio - 1.75) < epsilon) return "7:4"; // 1.75
                // This check uses a wider 0.015 tolerance. For example, 2560x1080 gives 2.370,
                // which differs by 0.0096 and still returns "21:9".
                if (Math.Abs(ratio - 2.38) < 0.015) return "21:9"; // 2.38
                return $"{ratio:F2}:1";  // Display as decimal ratio
            }
        }

        public string Name { get; set; } = "";
    }
}
