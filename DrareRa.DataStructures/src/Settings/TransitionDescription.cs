/*
 * Describes one transition. Category and ID together decide equality. The description also carries
 * a display name and image, and separate foreground and background transition types for the in and
 * out phases. The in and out start and end points are stored as factors of a total duration. The
 * duration and delay methods scale those factors by a duration the caller supplies, the setters
 * apply types to several phases at once, and MakeMePowerPointCompatible reduces the set to fades
 * on the in phase only.
 */
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    public class TransitionDescription
    {
        private string name;
        public BasicTransitionType Category { get; set; }
        /// <summary>
        /// The localised text is looked up again on every read.
        /// </summary>
        public string CategoryText => Languages.ResourceEnumConverter.ConvertToString(Category);
        public int ID { get; set; }
        public TransitionDirection Direction { get; set; }
        /// <summary>
        /// An empty or null name falls back to the localised text for Direction.
        /// </summary>
        public string Name { get { return string.IsNullOrEmpty(name) ? Languages.ResourceEnumConverter.ConvertToString(Direction) : name; } set { name = value; } }
        public string Image { get; set; }
        public TransitionType TransitionInFore { get; set; }
        public TransitionType TransitionInBack { get; set; }
        public TransitionType TransitionOutFore { get; set; }
        public TransitionType TransitionOutBack { get; set; }
        public double TransitionInStart { get; set; }
        public double TransitionInEnd { get; set; }
        public double TransitionOutStart { get; set; }
        public double TransitionOutEnd { get; set; }
        public bool InBehind { get; set; }
        public TransitionDescription()
        {
            Category = BasicTransitionType.None;
            Direction = TransitionDirection.None;
            Image = "Image.Transition.None";
            TransitionInFore = TransitionType.None;
            TransitionInBack = TransitionType.None;
            TransitionOutFore = TransitionType.None;
            TransitionOutBack = TransitionType.None;
            ID = 0;
            TransitionInStart = 0;
            TransitionInEnd = 1;
            TransitionOutStart = 0;
            TransitionOutEnd = 1;
            InBehind = false;
        }

        /// <summary>
        /// A new instance is returned on each read, so callers can change it without affecting
        /// anyone else.
        /// </summary>
        public static TransitionDescription NoTransition => new TransitionDescription();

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

        public double GetTransitionInDuration(double duration)
        {
            // For example, with duration 2, TransitionInStart 0.25 and TransitionInEnd 0.75, the
            // in phase lasts 2 × 0.5 = 1 and its delay is 0.25 × 2 = 0.5.
            return duration * (TransitionInEnd - TransitionInStart);
        }

        public double GetTransitionOutDuration(double duration)
        {
            return duration * (TransitionOutEnd - TransitionOutStart);
        }

        public double GetTransitionInDelay(double duration)
        {
            return TransitionInStart * duration;
        }                                           
                                        
        public double GetTransitionOutDelay(double duration)
        {
            return TransitionOutStart * duration;
        }


        public void SetAll(TransitionType transitionType)
        {
            TransitionInFore = transitionType;
            TransitionInBack = transitionType;
            TransitionOutFore = transitionType;
            TransitionOutBack = transitionType;
        }

        /// <summary>
        /// Both out types become None. Each in type that was not None becomes Fade, and any that
        /// was None stays None.
        /// </summary>
        public void MakeMePowerPointCompatible()
        {
            if (TransitionOutFore != TransitionType.None)
                TransitionOutFore = TransitionType.None;
            if (TransitionOutBack != TransitionType.None)
                TransitionOutBack = TransitionType.None;
            if (TransitionInFore != TransitionType.None)
                TransitionInFore = TransitionType.Fade;
            if (TransitionInBack != TransitionType.None)
                TransitionInBack = TransitionType.Fade;
        }

        /// <summary>
        /// Only an exact TransitionDescription is compared, and only by Category and ID, so the
        /// name, types and timing are ignored. Any other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj?.GetType() != typeof(TransitionDescription))
                return base.Equals(obj);

            return ((TransitionDescription)obj).Category == Category && ((TransitionDescription)obj).ID == ID;
        }
    }
}
