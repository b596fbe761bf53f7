/*
 * Stores a transition duration together with integer type and subtype codes. ToFW3 carries over
 * only Duration, so BasicType and BasicSubType do not reach the converted settings.
 */
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
    public class BasicTransition
    {
        public double Duration { get; set; }
        public int BasicType { get; set; }
        public int BasicSubType { get; set; }

        public BasicTransition()
        {
            Duration = 1.0d;
            BasicType = 1;
            BasicSubType = 0;
        }

        public DrareRa.DataStructures.Settings.TransitionSettings ToFW3()
        {
            return new Settings.TransitionSettings
                   {
                       Duration = Duration
                   };
        }
    }
}
