namespace DrareRa.DataStructures
{
    public class BasicTransition
    {
        /// <summary>
        /// The default is a one-second transition of type 1, subtype 0.
        /// </summary>
        public double Duration { get; set; } //the duration of the transition in seconds
        public int BasicType { get; set; }
        public int BasicSubType { get; set; }
        public BasicTransition()
        {
            Duration = 1;
            BasicType = 1;
            BasicSubType = 0;
        }
    }

    /// <summary>
    /// Acts as a container for TransitionSetting built in defaults, as well as a wrapper
    /// for getting and setting the TransitionSettings;
    /// </summary>
    public class TransitionSettings
    {
        /// <summary>
        /// The In and Out fore and back types are independent, and each starts as None.
        /// </summary>
        public TransitionType TransitionInFore;
        public TransitionType TransitionInBack;
        public TransitionType TransitionOutFore;
        public TransitionType TransitionOutBack;

        public double Duration;
        /// <summary>
        /// Start and End are fractions of Duration in the range 0 to 1. For example, Duration 2
        /// with InStart 0.25 and InEnd 0.75 gives a 0.5 s delay and a 1 s transition.
        /// </summary>
        public double TransitionInStart;
        public double TransitionInEnd;
        public double TransitionOutStart;
        public double TransitionOutEnd;
        /// <summary>
        /// A new instance is returned on every call, so a caller can change it without affecting
        /// others.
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
            // Duration is zero, so every derived delay and duration is zero until it is set.
            Duration = 0d;
            TransitionInStart = (double)0;
            TransitionInEnd = (double)1;
            TransitionOutStart = (double)0;
            TransitionOutEnd = (double)1;
        }

        /// <summary>
        /// Sets both foreground and background transition types.
        /// </summary>
        public void SetIn(TransitionType foreground, TransitionType background)
        {
            TransitionInFore = foreground;
            TransitionInBack = background;
        }

        /// <summary>
        /// Sets both foreground and background transition types.
        /// </summary>
        public void SetOut(TransitionType foreground, TransitionType background)
        {
            TransitionOutFore = foreground;
            TransitionOutBack = background;
        }

        /// <summary>
        /// Gets the transition duration, based on peercentages.
        /// </summary>
        public double GetTransitionInDuration()
        {
            // The effect runs for the part of Duration between Start and End. End must be at least
            // Start, or the result is negative.
            return ((double)Duration * (TransitionInEnd - TransitionInStart));
        }

        /// <summary>
        /// Gets the transition duration, based on peercentages.
        /// </summary>
        public double GetTransitionOutDuration()
        {
            return ((double)Duration * (TransitionOutEnd - TransitionOutStart));
        }

        /// <summary>
        /// Calculates, from precentages, the delay for the transition effect in
        /// seconds.
        /// </summary>
        public double GetTransitionInDelay()
        {
            return TransitionInStart * Duration;
        }

        /// <summary>
        /// Calculates, from precentages, the delay for the transition effect in
        /// seconds.
        /// </summary>
        public double GetTransitionOutDelay()
        {
            return TransitionOutStart * Duration;
        }

        /// <summary>
        /// Returns transition settings whose duration is twice the specified number of seconds.
        /// </summary>
        public static TransitionSettings TransitionAfter(float seconds)
        {
            // The float is widened to double. For example, 1.5 seconds gives a Duration of 3.
            return new TransitionSettings() { Duration = seconds * 2 };
        }

        /// <summary>
        /// Sets all transition types to the same value.
        /// </summary>
        public void SetAll(TransitionType transitionType)
        {
            TransitionInFore = transitionType;
            TransitionInBack = transitionType;
            TransitionOutFore = transitionType;
            TransitionOutBack = transitionType;
        }
    }
}
