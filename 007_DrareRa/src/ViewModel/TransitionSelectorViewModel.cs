using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Offers the fixed list of basic transitions and relays the selected transition and its
    /// duration to and from the shared application model.
    /// </summary>
    public class TransitionSelectorViewModel : BaseViewModel
    {
        private ObservableCollection<TransitionDescription> transitions;

        public ObservableCollection<TransitionDescription> Transitions
        {
            get
            {
                return transitions;
            }
            set
            {
                if (transitions == value) return;
                transitions = value;

                OnPropertyChanged(nameof(Transitions));
            }
        }

        private bool changingTransitions = false;
        
        public TransitionDescription SelectedTransition
        {
            // No backing field: the model owns the selection, so other views that change it stay
            // in step with this one.
            get { return DrareRaApp.Model.SelectedTransition; }
            // While the list is being rebuilt, a list control bound here may push a null or
            // transient selection back as items are cleared and added; the flag keeps that from
            // overwriting the model's choice.
            set { if (!changingTransitions) DrareRaApp.Model.SelectedTransition = value; }
        }

        public double TransitionDuration
        {
            // Like the selection, the duration lives only in the model; this property is a
            // pass-through.
            get { return DrareRaApp.Model.TransitionDuration; }
            set { DrareRaApp.Model.TransitionDuration = value; }
        }

        public TransitionSelectorViewModel()
        {
            Transitions = new ObservableCollection<TransitionDescription>();
            loadBasicTransitions();
            // The saved default is matched by ID, not by reference, because the list is built
            // fresh here and holds new objects.
            SelectedTransition = Transitions.FirstOrDefault(transition => transition.ID == DrareRaApp.Model.CurrentSettings.DefaultTransition.ID)
                ?? Transitions[1];
            // The handler is never removed, so the culture manager keeps this view model alive as
            // long as it lives.
            CultureManager.UICultureChanged += CultureManager_UICultureChanged;

        }


        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DrareRaApp.Model.SelectedTransition))
            {
                // The name raised is the model's property name, which only reaches bindings
                // because this class uses the same property name.
                OnPropertyChanged(nameof(DrareRaApp.Model.SelectedTransition));
            }
            if (e.PropertyName == nameof(DrareRaApp.Model.TransitionDuration))
            {
                // As above, the model's name is reused; renaming either property here or in the
                // model would silently stop the binding from refreshing.
                OnPropertyChanged(nameof(DrareRaApp.Model.TransitionDuration));
            }
        }

        /// <summary>
        /// Rebuilds the collection with the same items so bound controls re-read each item's text
        /// in the new language.
        /// </summary>
        private void CultureManager_UICultureChanged(object sender, System.EventArgs e)
        {
            // Assigns the field instead of the property because the new collection is a different
            // instance anyway; the event is raised by hand on the next line.
            transitions = new ObservableCollection<TransitionDescription>(transitions);
            OnPropertyChanged(nameof(Transitions));
        }

        /// <summary>
        /// Builds the fixed transition list. IDs are what settings store, so an existing ID must
        /// keep its meaning; gaps mark the category (1x flip, 2x push, 3x cover, 4x uncover, 5x
        /// split, 6x wipe, 7x zoom).
        /// </summary>
        private void loadBasicTransitions()
        {
            // Set before Clear so selection writes from bound controls are ignored until the list
            // is complete; reset at the end of this method.
            changingTransitions = true;
            Transitions.Clear();
            // Must stay first: the constructor's fallback picks index 1 as the first real
            // transition.
            Transitions.Add(TransitionDescription.NoTransition);
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Fade,
                Direction = TransitionDirection.Crossfade,
                ID = 1,
                Image = @"Image.Transition.Fade.Crossfade",
                TransitionInBack = TransitionType.Linear,
                TransitionInFore = TransitionType.Linear,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.Linear

            });
            // The out part ends at 0.55 and the in part starts at 0.45 of the duration, so the two
            // overlap by 0.1, e.g. 0.1 s of a 1 s transition.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Fade,
                Direction = TransitionDirection.Seperate,
                ID = 2,
                Image = @"Image.Transition.Fade.Separate",
                TransitionInBack = TransitionType.Linear,
                TransitionInFore = TransitionType.Linear,
                TransitionOutBack = TransitionType.Linear,
                TransitionOutFore = TransitionType.Linear,
                TransitionOutEnd = 0.55,
                TransitionInStart = 0.45
            });
            // Flips split the duration in half: the old slide finishes at 0.5 and the new one
            // starts at 0.5, so the two never show at once.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.FromLeft,
                ID = 10,
                Image = @"Image.Transition.Flip.Left",
                TransitionInBack = TransitionType.DecelerateBackLeftUp,
                TransitionInFore = TransitionType.DecelerateBackLeftUp,
                TransitionOutBack = TransitionType.DecelerateBackLeftUp,
                TransitionOutFore = TransitionType.DecelerateBackLeftUp,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.FromRight,
                ID = 11,
                Image = @"Image.Transition.Flip.Right",
                TransitionInBack = TransitionType.DecelerateBackRightDown,
                TransitionInFore = TransitionType.DecelerateBackRightDown,
                TransitionOutBack = TransitionType.DecelerateBackRightDown,
                TransitionOutFore = TransitionType.DecelerateBackRightDown,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.FromBottom,
                ID = 12,
                Image = @"Image.Transition.Flip.Up",
                TransitionInBack = TransitionType.DecelerateBackLeftDown,
                TransitionInFore = TransitionType.DecelerateBackLeftDown,
                TransitionOutBack = TransitionType.DecelerateBackLeftDown,
                TransitionOutFore = TransitionType.DecelerateBackLeftDown,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.FromTop,
                ID = 13,
                Image = @"Image.Transition.Flip.Down",
                TransitionInBack = TransitionType.DecelerateBackRightUp,
                TransitionInFore = TransitionType.DecelerateBackRightUp,
                TransitionOutBack = TransitionType.DecelerateBackRightUp,
                TransitionOutFore = TransitionType.DecelerateBackRightUp,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromLeft,
                ID = 21,
                Image = @"Image.Transition.Push.Left",
                TransitionInBack = TransitionType.DecelerateFore,
                TransitionInFore = TransitionType.DecelerateFore,
                TransitionOutBack = TransitionType.DecelerateFore,
                TransitionOutFore = TransitionType.DecelerateFore
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromRight,
                ID = 22,
                Image = @"Image.Transition.Push.Right",
                TransitionInBack = TransitionType.DecelerateBack,
                TransitionInFore = TransitionType.DecelerateBack,
                TransitionOutBack = TransitionType.DecelerateBack,
                TransitionOutFore = TransitionType.DecelerateBack
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromBottom,
                ID = 23,
                Image = @"Image.Transition.Push.Up",
                TransitionInBack = TransitionType.DecelerateBackDown,
                TransitionInFore = TransitionType.DecelerateBackDown,
                TransitionOutBack = TransitionType.DecelerateBackDown,
                TransitionOutFore = TransitionType.DecelerateBackDown
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromTop,
                ID = 24,
                Image = @"Image.Transition.Push.Down",
                TransitionInBack = TransitionType.DecelerateBackUp,
                TransitionInFore = TransitionType.DecelerateBackUp,
                TransitionOutBack = TransitionType.DecelerateBackUp,
                TransitionOutFore = TransitionType.DecelerateBackUp
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromTopLeft,
                ID = 25,
                Image = @"Image.Transition.Push.UpLeft",
                TransitionInBack = TransitionType.DecelerateBackDownRight,
                TransitionInFore = TransitionType.DecelerateBackDownRight,
                TransitionOutBack = TransitionType.DecelerateBackDownRight,
                TransitionOutFore = TransitionType.DecelerateBackDownRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromTopRight,
                ID = 26,
                Image = @"Image.Transition.Push.UpRight",
                TransitionInBack = TransitionType.DecelerateBackDownLeft,
                TransitionInFore = TransitionType.DecelerateBackDownLeft,
                TransitionOutBack = TransitionType.DecelerateBackDownLeft,
                TransitionOutFore = TransitionType.DecelerateBackDownLeft
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromBottomLeft,
                ID = 27,
                Image = @"Image.Transition.Push.DownLeft",
                TransitionInBack = TransitionType.DecelerateBackUpRight,
                TransitionInFore = TransitionType.DecelerateBackUpRight,
                TransitionOutBack = TransitionType.DecelerateBackUpRight,
                TransitionOutFore = TransitionType.DecelerateBackUpRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.FromBottomRight,
                ID = 28,
                Image = @"Image.Transition.Push.DownRight",
                TransitionInBack = TransitionType.DecelerateBackUpLeft,
                TransitionInFore = TransitionType.DecelerateBackUpLeft,
                TransitionOutBack = TransitionType.DecelerateBackUpLeft,
                TransitionOutFore = TransitionType.DecelerateBackUpLeft
            });

            // Cover entries set only the in curves, so the outgoing slide gets the default out
            // curves while the new slide moves over it.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromLeft,
                ID = 31,
                Image = @"Image.Transition.Cover.Left",
                TransitionInBack = TransitionType.DecelerateFore,
                TransitionInFore = TransitionType.DecelerateFore
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromRight,
                ID = 32,
                Image = @"Image.Transition.Cover.Right",
                TransitionInBack = TransitionType.DecelerateBack,
                TransitionInFore = TransitionType.DecelerateBack
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromBottom,
                ID = 33,
                Image = @"Image.Transition.Cover.Up",
                TransitionInBack = TransitionType.DecelerateBackDown,
                TransitionInFore = TransitionType.DecelerateBackDown
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromTop,
                ID = 34,
                Image = @"Image.Transition.Cover.Down",
                TransitionInBack = TransitionType.DecelerateBackUp,
                TransitionInFore = TransitionType.DecelerateBackUp
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromTopLeft,
                ID = 35,
                Image = @"Image.Transition.Cover.UpLeft",
                TransitionInBack = TransitionType.DecelerateBackDownRight,
                TransitionInFore = TransitionType.DecelerateBackDownRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromTopRight,
                ID = 36,
                Image = @"Image.Transition.Cover.UpRight",
                TransitionInBack = TransitionType.DecelerateBackDownLeft,
                TransitionInFore = TransitionType.DecelerateBackDownLeft
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromBottomLeft,
                ID = 37,
                Image = @"Image.Transition.Cover.DownLeft",
                TransitionInBack = TransitionType.DecelerateBackUpRight,
                TransitionInFore = TransitionType.DecelerateBackUpRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.FromBottomRight,
                ID = 38,
                Image = @"Image.Transition.Cover.DownRight",
                TransitionInBack = TransitionType.DecelerateBackUpLeft,
                TransitionInFore = TransitionType.DecelerateBackUpLeft
            });

            // Uncover entries set only the out curves and InBehind, so the incoming slide sits
            // behind the old one as it moves away.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromLeft,
                ID = 41,
                Image = @"Image.Transition.Uncover.Left",
                TransitionOutBack = TransitionType.DecelerateFore,
                TransitionOutFore = TransitionType.DecelerateFore,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromRight,
                ID = 42,
                Image = @"Image.Transition.Uncover.Right",
                TransitionOutBack = TransitionType.DecelerateBack,
                TransitionOutFore = TransitionType.DecelerateBack,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromBottom,
                ID = 43,
                Image = @"Image.Transition.Uncover.Up",
                TransitionOutBack = TransitionType.DecelerateBackDown,
                TransitionOutFore = TransitionType.DecelerateBackDown,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromTop,
                ID = 44,
                Image = @"Image.Transition.Uncover.Down",
                TransitionOutBack = TransitionType.DecelerateBackUp,
                TransitionOutFore = TransitionType.DecelerateBackUp,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromTopLeft,
                ID = 45,
                Image = @"Image.Transition.Uncover.UpLeft",
                TransitionOutBack = TransitionType.DecelerateBackDownRight,
                TransitionOutFore = TransitionType.DecelerateBackDownRight,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromTopRight,
                ID = 46,
                Image = @"Image.Transition.Uncover.UpRight",
                TransitionOutBack = TransitionType.DecelerateBackDownLeft,
                TransitionOutFore = TransitionType.DecelerateBackDownLeft,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromBottomLeft,
                ID = 47,
                Image = @"Image.Transition.Uncover.DownLeft",
                TransitionOutBack = TransitionType.DecelerateBackUpRight,
                TransitionOutFore = TransitionType.DecelerateBackUpRight,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.FromBottomRight,
                ID = 48,
                Image = @"Image.Transition.Uncover.DownRight",
                TransitionOutBack = TransitionType.DecelerateBackUpLeft,
                TransitionOutFore = TransitionType.DecelerateBackUpLeft,
                InBehind = true
            });

            // Split entries set Name instead of Direction, taking their label from the localized
            // resources.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_HorizontalIn,
                ID = 51,
                Image = @"Image.Transition.Split.HorizontalIn",
                TransitionInBack = TransitionType.Decelerate,
                TransitionInFore = TransitionType.Decelerate,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.Decelerate
            });
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_HorizontalOut,
                ID = 52,
                Image = @"Image.Transition.Split.HorizontalOut",
                TransitionInBack = TransitionType.DecelerateIn,
                TransitionInFore = TransitionType.DecelerateIn,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.DecelerateIn
            });
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_VerticalIn,
                ID = 53,
                Image = @"Image.Transition.Split.VerticalIn",
                TransitionInBack = TransitionType.DecelerateBackIn,
                TransitionInFore = TransitionType.DecelerateBackIn,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.DecelerateBackIn
            });
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_VerticalOut,
                ID = 54,
                Image = @"Image.Transition.Split.VerticalOut",
                TransitionInBack = TransitionType.DecelerateBackOut,
                TransitionInFore = TransitionType.DecelerateBackOut,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.DecelerateBackOut
            });

            // Wipe entries, like Fade crossfade and Split, set TransitionOutBack to None and keep
            // the other three curves the same.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromLeft,
                ID = 61,
                Image = @"Image.Transition.Wipe.Left",
                TransitionInBack = TransitionType.LinearFore,
                TransitionInFore = TransitionType.LinearFore,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearFore
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromRight,
                ID = 62,
                Image = @"Image.Transition.Wipe.Right",
                TransitionInBack = TransitionType.LinearBack,
                TransitionInFore = TransitionType.LinearBack,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBack
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromBottom,
                ID = 63,
                Image = @"Image.Transition.Wipe.Up",
                TransitionInBack = TransitionType.LinearBackDown,
                TransitionInFore = TransitionType.LinearBackDown,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackDown
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromTop,
                ID = 64,
                Image = @"Image.Transition.Wipe.Down",
                TransitionInBack = TransitionType.LinearBackUp,
                TransitionInFore = TransitionType.LinearBackUp,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackUp
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromTopLeft,
                ID = 65,
                Image = @"Image.Transition.Wipe.UpLeft",
                TransitionInBack = TransitionType.LinearBackDownRight,
                TransitionInFore = TransitionType.LinearBackDownRight,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackDownRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromTopRight,
                ID = 66,
                Image = @"Image.Transition.Wipe.UpRight",
                TransitionInBack = TransitionType.LinearBackDownLeft,
                TransitionInFore = TransitionType.LinearBackDownLeft,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackDownLeft
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromBottomLeft,
                ID = 67,
                Image = @"Image.Transition.Wipe.DownLeft",
                TransitionInBack = TransitionType.LinearBackUpRight,
                TransitionInFore = TransitionType.LinearBackUpRight,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackUpRight
            });
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.FromBottomRight,
                ID = 68,
                Image = @"Image.Transition.Wipe.DownRight",
                TransitionInBack = TransitionType.LinearBackUpLeft,
                TransitionInFore = TransitionType.LinearBackUpLeft,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.LinearBackUpLeft
            });

            // Zoom in puts the new slide behind the old one; zoom out leaves InBehind unset.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Zoom,
                Direction = TransitionDirection.In,
                ID = 71,
                Image = @"Image.Transition.Zoom.In",
                TransitionInBack = TransitionType.AccelerateFore,
                TransitionInFore = TransitionType.AccelerateFore,
                TransitionOutBack = TransitionType.AccelerateFore,
                TransitionOutFore = TransitionType.AccelerateFore,
                InBehind = true
            });
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Zoom,
                Direction = TransitionDirection.Out,
                ID = 72,
                Image = @"Image.Transition.Zoom.Out",
                TransitionInBack = TransitionType.AccelerateBack,
                TransitionInFore = TransitionType.AccelerateBack,
                TransitionOutBack = TransitionType.AccelerateBack,
                TransitionOutFore = TransitionType.AccelerateBack

            });
            // Only now may selection writes reach the model again.
            changingTransitions = false;
        }

    }
}
