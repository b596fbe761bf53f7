/*
 * Holds a video's thumbnail, size, codecs and duration, and turns width over height into a common
 * aspect-ratio label.
 */
using System;
using Vlc.DotNet.Core;
using DrareRa.Resources;
using DrareRa.Logging;
using Vlc.DotNet.Core.Interops.Signatures;

namespace DrareRa.Video
{
    public class VLCVideoInfo
    {
        public String Thumbnail;
        public double Width;
        public double Height;
        public String VideoCodec;
        public String AudioCodec;
        public TimeSpan Duration;

        public String GetAspectRatio()
        {
            // A Height of zero gives Infinity or NaN, which no check below matches, so it reaches
            // the numeric fallback.
            var ratio = Width / Height;

            // Checks run in order and the first match wins. Each allows 0.005 except 21:9, which
            // allows 0.015. For 1920x1080 the ratio is 1.7778: it misses 1.77 by 0.0078 but is
            // within 0.0022 of 1.78, so it gives "16:9".
            if (Math.Abs(ratio - 1.33) < 0.005)
            {
                return "4:3";
            } else if (Math.Abs(ratio - 1.77) < 0.005)
            {
                return "16:9";
            } else if (Math.Abs(ratio - 1.78) < 0.005)
            {
                return "16:9";
            } else if (Math.Abs(ratio - 1.5) < 0.005)
            {
                return "3:2";
            } else if (Math.Abs(ratio - 1.0) < 0.005)
            {
                return "1:1";
            } else if (Math.Abs(ratio - 1.66) < 0.005)
            {
                return "5:3";
            } else if (Math.Abs(ratio - 1.6) < 0.005)
            {
                return "16:10";
            } else if (Math.Abs(ratio - 1.55) < 0.005)
            {
                return "14:9";
            } else if (Math.Abs(ratio - 1.75) < 0.005)
            {
                return "7:4";
            } else if (Math.Abs(ratio - 2.38) < 0.015)
            {
                return "21:9";
            } else
            {
                // Any other ratio is printed to two decimals, so 1.85 gives "1.85:1".
                return ratio.ToString("F2") + ":1";
            }
        }
        
    }
}
