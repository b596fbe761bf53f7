/*
 * Holds in and out transition types for foreground and background, plus a total Duration. Each
 * transition's start and end are given as fractions of that duration. The Get methods turn those
 * fractions into a delay and a length, and NoTransition returns a fresh default instance.
 */
namespace DrareRa.DataStructures.FW2
{
    public class TransitionSettings
    {
        public TransitionType TransitionInFore, TransitionInBack;
        public TransitionType TransitionOutFore, TransitionOutBack;
        public double Duration;
        public double TransitionInStart;
        public double TransitionInEnd;
        public double TransitionOutStart;
        public double TransitionOutEnd;
        public bool InBehind;

        /// <summary>
        /// Returns a new object on each read, so changing one caller's copy never alters another's.
        /// </summary>
        public static TransitionSettings NoTransition
        {
            get { return new TransitionSettings(); }
        }

        public TransitionSettings()
        {
            TransitionInFore = TransitionType.None;
            TransitionInBack = TransitionType.None;
            TransitionOutFore = TransitionType.None;
            TransitionOutBack = TransitionType.None;
            Duration = 0;
            TransitionInStart = 0;
            // Start 0 and end 1 make each transition span the whole Duration.
            TransitionInEnd = 1;
            TransitionOutStart = 0;
            TransitionOutEnd = 1;
            InBehind = false;
        }

        public void SetIn(TransitionType foreground, TransitionType background)
        {
            TransitionInFore = foreground;
            TransitionInBack = background;
        }

        public void SetOut(TransitionType foreground, TransitionType background)
        {
            TransitionOutFore = foreground;
            TransitionOutBack = background;
        }

        public double GetTransitionInDuration()
        {
            // With Duration 2, start 0.25 and end 0.75, this gives 1, and GetTransitionInDelay
            // gives 0.5.
            return Duration * (TransitionInEnd - TransitionInStart);
        }

        public double GetTransitionOutDuration()
        {
            return Duration * (TransitionOutEnd - TransitionOutStart);
        }

        public double GetTransitionInDelay()
        {
            return TransitionInStart * Duration;
        }

        public double GetTransitionOutDelay()
        {
            return TransitionOutStart * Duration;
        }

        public void SetAll(TransitionType transitionType)
        {
            TransitionInFore = transitionType;
            TransitionInBack = transitionType;
            TransitionOutFore = transitionType;
            TransitionOutBack = transitionType;
        }
    }
}
