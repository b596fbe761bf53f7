/*
 * Builds a fixed, ordered list of 45 transition descriptions for a picker and passes the picked
 * transition and its duration straight through to the application model, keeping no copy of either
 * value. The constructor fills the list first, then finds the saved default by its ID and falls
 * back to the list's second entry when no ID matches. When the model reports a change to either
 * value, the change is raised again under the same name so that bindings refresh. A UI culture
 * change swaps in a new collection that holds the same items. A guard flag, true only while the
 * list is filled, drops selection writes during that time.
 */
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
        /// <summary>
        /// Backing field of Transitions. After the constructor runs it always holds a filled
        /// collection. The culture handler replaces it directly with a new instance rather than
        /// going through the setter.
        /// </summary>
        private ObservableCollection<TransitionDescription> transitions;

        /// <summary>
        /// Bound list of choices. Index 0 holds the shared NoTransition entry, and the entries
        /// after it follow in ascending ID order, from 1 up to 72.
        /// </summary>
        public ObservableCollection<TransitionDescription> Transitions
        {
            get
            {
                return transitions;
            }
            set
            {
                // This is a reference comparison. Assigning the instance already held does nothing
                // and raises no event. Any other instance, null included, is stored and announced.
                if (transitions == value) return;
                transitions = value;

                // This tells bindings to fetch the whole collection again. Adds and removes inside
                // the collection reach them through the collection's own change events instead.
                OnPropertyChanged(nameof(Transitions));
            }
        }

        /// <summary>
        /// Guard read only by the SelectedTransition setter. It is true only while
        /// loadBasicTransitions fills the list. It is already false again when the constructor
        /// assigns the default selection.
        /// </summary>
        private bool changingTransitions = false;
        
        /// <summary>
        /// The getter returns whatever the model holds. A bound list can highlight that value only
        /// if it is one of the instances in Transitions, and the constructor makes sure of this by
        /// picking the default from the list itself.
        /// </summary>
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

        /// <summary>
        /// No range check happens here. Whatever a binding supplies, zero and negative numbers
        /// included, is handed to the model unchanged, so any check has to live there.
        /// </summary>
        public double TransitionDuration
        {
            // Like the selection, the duration lives only in the model; this property is a
            // pass-through.
            get { return DrareRaApp.Model.TransitionDuration; }
            // If the model raises PropertyChanged for this name, Model_PropertyChanged passes the
            // event on, and the binding then reads the stored value back through the getter.
            set { DrareRaApp.Model.TransitionDuration = value; }
        }

        /// <summary>
        /// The order of steps matters. The list must exist and be filled before the default lookup,
        /// because the fallback reads position 1 and would throw on a collection with fewer than
        /// two items.
        /// </summary>
        public TransitionSelectorViewModel()
        {
            // Set through the property: the field starts null, so the reference check lets the new
            // collection through and raises the change event.
            Transitions = new ObservableCollection<TransitionDescription>();
            // Fills the new collection. The guard flag is false by the time this returns, so the
            // default selection assigned below is written to the model.
            loadBasicTransitions();
            // The saved default is matched by ID, not by reference, because the list is built
            // fresh here and holds new objects.
            SelectedTransition = Transitions.FirstOrDefault(transition => transition.ID == DrareRaApp.Model.CurrentSettings.DefaultTransition.ID)
                ?? Transitions[1];
            // The handler is never removed, so the culture manager keeps this view model alive as
            // long as it lives.
            CultureManager.UICultureChanged += CultureManager_UICultureChanged;

        }


        /// <summary>
        /// Override of the base class hook for model property changes. Only the selection and
        /// duration names are passed on, and every other name is ignored. The two checks are
        /// independent, but the names differ, so at most one of them matches per event.
        /// </summary>
        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: when the model's selection changes from any source, this branch raises
            // SelectedTransition here. A bound list then calls the getter and receives the model's
            // new value.
            if (e.PropertyName == nameof(DrareRaApp.Model.SelectedTransition))
            {
                // The name raised is the model's property name, which only reaches bindings
                // because this class uses the same property name.
                OnPropertyChanged(nameof(DrareRaApp.Model.SelectedTransition));
            }
            // The duration follows the same pattern. Without this event, a control bound to
            // TransitionDuration would keep showing the old number after the model changes it.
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
            // Because the reference differs from the old one, bindings treat this as a new list
            // and build their item views again from the same description objects.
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
            // Clear empties whatever the collection holds, so a second call refills it instead of
            // adding duplicate entries. ObservableCollection reports the clear as a reset and each
            // later Add as a single insert.
            Transitions.Clear();
            // Must stay first: the constructor's fallback picks index 1 as the first real
            // transition.
            Transitions.Add(TransitionDescription.NoTransition);
            // Crossfade, ID 1, is the constructor's fallback entry at index 1. Both in curves use
            // Fade, and on the out side only the Fore curve fades while TransitionOutBack is None.
            // No timing values are set here, so TransitionDescription's own defaults apply.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Fade,
                Direction = TransitionDirection.Crossfade,
                ID = 1,
                Image = @"Image.Transition.Fade.Crossfade",
                TransitionInBack = TransitionType.Fade,
                TransitionInFore = TransitionType.Fade,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.Fade

            });
            // The out part ends at 0.55 and the in part starts at 0.45 of the duration, so the two
            // overlap by 0.1, e.g. 0.1 s of a 1 s transition.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Fade,
                Direction = TransitionDirection.Seperate,
                ID = 2,
                Image = @"Image.Transition.Fade.Separate",
                TransitionInBack = TransitionType.Fade,
                TransitionInFore = TransitionType.Fade,
                TransitionOutBack = TransitionType.Fade,
                TransitionOutFore = TransitionType.Fade,
                TransitionOutEnd = 0.55,
                TransitionInStart = 0.45
            });
            // Flips split the duration in half: the old slide finishes at 0.5 and the new one
            // starts at 0.5, so the two never show at once.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.Left,
                ID = 10,
                Image = @"Image.Transition.Flip.Left",
                TransitionInBack = TransitionType.FlipLeft,
                TransitionInFore = TransitionType.FlipLeft,
                TransitionOutBack = TransitionType.FlipLeft,
                TransitionOutFore = TransitionType.FlipLeft,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            // Flip Right matches Flip Left except that all four curves use FlipRight. It keeps the
            // same 0.5 end and start values, and its ID is one higher.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.Right,
                ID = 11,
                Image = @"Image.Transition.Flip.Right",
                TransitionInBack = TransitionType.FlipRight,
                TransitionInFore = TransitionType.FlipRight,
                TransitionOutBack = TransitionType.FlipRight,
                TransitionOutFore = TransitionType.FlipRight,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            // Flip Up, ID 12. All four curves use the same FlipUp type, and the 0.5 split keeps
            // the old and new slides from showing at once.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.Up,
                ID = 12,
                Image = @"Image.Transition.Flip.Up",
                TransitionInBack = TransitionType.FlipUp,
                TransitionInFore = TransitionType.FlipUp,
                TransitionOutBack = TransitionType.FlipUp,
                TransitionOutFore = TransitionType.FlipUp,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            // Flip Down, ID 13, is the last flip. Flip IDs run from 10 to 13 in the order Left,
            // Right, Up, Down, so their last digit starts at 0.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Flip,
                Direction = TransitionDirection.Down,
                ID = 13,
                Image = @"Image.Transition.Flip.Down",
                TransitionInBack = TransitionType.FlipDown,
                TransitionInFore = TransitionType.FlipDown,
                TransitionOutBack = TransitionType.FlipDown,
                TransitionOutFore = TransitionType.FlipDown,
                TransitionOutEnd = 0.5,
                TransitionInStart = 0.5
            });
            // Push uses the same Fly type on all four curves and sets no timing values. Push IDs
            // start at 21, and the last digit 1 to 8 follows the order Left, Right, Up, Down,
            // UpLeft, UpRight, DownLeft, DownRight. Cover, Uncover and Wipe use the same order.
            // For example, ID 26 means category 2 with digit 6, which is UpRight.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.Left,
                ID = 21,
                Image = @"Image.Transition.Push.Left",
                TransitionInBack = TransitionType.FlyLeft,
                TransitionInFore = TransitionType.FlyLeft,
                TransitionOutBack = TransitionType.FlyLeft,
                TransitionOutFore = TransitionType.FlyLeft
            });
            // Push Right, ID 22, uses FlyRight everywhere. Apart from the direction, its ID and
            // its Image key, it matches the Left entry above.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.Right,
                ID = 22,
                Image = @"Image.Transition.Push.Right",
                TransitionInBack = TransitionType.FlyRight,
                TransitionInFore = TransitionType.FlyRight,
                TransitionOutBack = TransitionType.FlyRight,
                TransitionOutFore = TransitionType.FlyRight
            });
            // Push Up, ID 23, uses FlyUp on both the in and the out curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.Up,
                ID = 23,
                Image = @"Image.Transition.Push.Up",
                TransitionInBack = TransitionType.FlyUp,
                TransitionInFore = TransitionType.FlyUp,
                TransitionOutBack = TransitionType.FlyUp,
                TransitionOutFore = TransitionType.FlyUp
            });
            // Push Down, ID 24, is the last of the four straight directions. The diagonals below
            // take digits 5 to 8.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.Down,
                ID = 24,
                Image = @"Image.Transition.Push.Down",
                TransitionInBack = TransitionType.FlyDown,
                TransitionInFore = TransitionType.FlyDown,
                TransitionOutBack = TransitionType.FlyDown,
                TransitionOutFore = TransitionType.FlyDown
            });
            // Push UpLeft, ID 25, uses the diagonal FlyUpLeft type on all four curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.UpLeft,
                ID = 25,
                Image = @"Image.Transition.Push.UpLeft",
                TransitionInBack = TransitionType.FlyUpLeft,
                TransitionInFore = TransitionType.FlyUpLeft,
                TransitionOutBack = TransitionType.FlyUpLeft,
                TransitionOutFore = TransitionType.FlyUpLeft
            });
            // Push UpRight, ID 26, the worked example above.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.UpRight,
                ID = 26,
                Image = @"Image.Transition.Push.UpRight",
                TransitionInBack = TransitionType.FlyUpRight,
                TransitionInFore = TransitionType.FlyUpRight,
                TransitionOutBack = TransitionType.FlyUpRight,
                TransitionOutFore = TransitionType.FlyUpRight
            });
            // Push DownLeft, ID 27, uses FlyDownLeft on all four curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.DownLeft,
                ID = 27,
                Image = @"Image.Transition.Push.DownLeft",
                TransitionInBack = TransitionType.FlyDownLeft,
                TransitionInFore = TransitionType.FlyDownLeft,
                TransitionOutBack = TransitionType.FlyDownLeft,
                TransitionOutFore = TransitionType.FlyDownLeft
            });
            // Push DownRight, ID 28, closes the push group. The next category starts at 31.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Push,
                Direction = TransitionDirection.DownRight,
                ID = 28,
                Image = @"Image.Transition.Push.DownRight",
                TransitionInBack = TransitionType.FlyDownRight,
                TransitionInFore = TransitionType.FlyDownRight,
                TransitionOutBack = TransitionType.FlyDownRight,
                TransitionOutFore = TransitionType.FlyDownRight
            });

            // Cover entries set only the in curves, so the outgoing slide gets the default out
            // curves while the new slide moves over it.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.Left,
                ID = 31,
                Image = @"Image.Transition.Cover.Left",
                TransitionInBack = TransitionType.FlyLeft,
                TransitionInFore = TransitionType.FlyLeft
            });
            // Cover Right, ID 32. As with every cover entry, only the two in curves are given,
            // here FlyRight.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.Right,
                ID = 32,
                Image = @"Image.Transition.Cover.Right",
                TransitionInBack = TransitionType.FlyRight,
                TransitionInFore = TransitionType.FlyRight
            });
            // Cover Up, ID 33, sets FlyUp on the in curves only.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.Up,
                ID = 33,
                Image = @"Image.Transition.Cover.Up",
                TransitionInBack = TransitionType.FlyUp,
                TransitionInFore = TransitionType.FlyUp
            });
            // Cover Down, ID 34, sets FlyDown on the in curves only.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.Down,
                ID = 34,
                Image = @"Image.Transition.Cover.Down",
                TransitionInBack = TransitionType.FlyDown,
                TransitionInFore = TransitionType.FlyDown
            });
            // Cover UpLeft, ID 35. The last digit matches Push UpLeft, ID 25, so moving between
            // categories only changes the tens digit.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.UpLeft,
                ID = 35,
                Image = @"Image.Transition.Cover.UpLeft",
                TransitionInBack = TransitionType.FlyUpLeft,
                TransitionInFore = TransitionType.FlyUpLeft
            });
            // Cover UpRight, ID 36, sets FlyUpRight on the in curves only.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.UpRight,
                ID = 36,
                Image = @"Image.Transition.Cover.UpRight",
                TransitionInBack = TransitionType.FlyUpRight,
                TransitionInFore = TransitionType.FlyUpRight
            });
            // Cover DownLeft, ID 37, sets FlyDownLeft on the in curves only.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.DownLeft,
                ID = 37,
                Image = @"Image.Transition.Cover.DownLeft",
                TransitionInBack = TransitionType.FlyDownLeft,
                TransitionInFore = TransitionType.FlyDownLeft
            });
            // Cover DownRight, ID 38, closes the cover group. The uncover group starts at 41 and
            // reverses the pattern by setting only the out curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Cover,
                Direction = TransitionDirection.DownRight,
                ID = 38,
                Image = @"Image.Transition.Cover.DownRight",
                TransitionInBack = TransitionType.FlyDownRight,
                TransitionInFore = TransitionType.FlyDownRight
            });

            // Uncover entries set only the out curves and InBehind, so the incoming slide sits
            // behind the old one as it moves away.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.Left,
                ID = 41,
                Image = @"Image.Transition.Uncover.Left",
                TransitionOutBack = TransitionType.FlyLeft,
                TransitionOutFore = TransitionType.FlyLeft,
                InBehind = true
            });
            // Uncover Right, ID 42. The out curves use FlyRight, and InBehind is true as in every
            // uncover entry.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.Right,
                ID = 42,
                Image = @"Image.Transition.Uncover.Right",
                TransitionOutBack = TransitionType.FlyRight,
                TransitionOutFore = TransitionType.FlyRight,
                InBehind = true
            });
            // Uncover Up, ID 43. The in curves are left unset, so the incoming slide uses
            // TransitionDescription's defaults.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.Up,
                ID = 43,
                Image = @"Image.Transition.Uncover.Up",
                TransitionOutBack = TransitionType.FlyUp,
                TransitionOutFore = TransitionType.FlyUp,
                InBehind = true
            });
            // Uncover Down, ID 44, sets FlyDown on the out curves with InBehind true.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.Down,
                ID = 44,
                Image = @"Image.Transition.Uncover.Down",
                TransitionOutBack = TransitionType.FlyDown,
                TransitionOutFore = TransitionType.FlyDown,
                InBehind = true
            });
            // Uncover UpLeft, ID 45, is the first diagonal of this group.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.UpLeft,
                ID = 45,
                Image = @"Image.Transition.Uncover.UpLeft",
                TransitionOutBack = TransitionType.FlyUpLeft,
                TransitionOutFore = TransitionType.FlyUpLeft,
                InBehind = true
            });
            // Uncover UpRight, ID 46, sets FlyUpRight on the out curves with InBehind true.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.UpRight,
                ID = 46,
                Image = @"Image.Transition.Uncover.UpRight",
                TransitionOutBack = TransitionType.FlyUpRight,
                TransitionOutFore = TransitionType.FlyUpRight,
                InBehind = true
            });
            // Uncover DownLeft, ID 47, sets FlyDownLeft on the out curves with InBehind true.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.DownLeft,
                ID = 47,
                Image = @"Image.Transition.Uncover.DownLeft",
                TransitionOutBack = TransitionType.FlyDownLeft,
                TransitionOutFore = TransitionType.FlyDownLeft,
                InBehind = true
            });
            // Uncover DownRight, ID 48, closes the uncover group.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Uncover,
                Direction = TransitionDirection.DownRight,
                ID = 48,
                Image = @"Image.Transition.Uncover.DownRight",
                TransitionOutBack = TransitionType.FlyDownRight,
                TransitionOutFore = TransitionType.FlyDownRight,
                InBehind = true
            });

            // Split entries set Name instead of Direction, taking their label from the localized
            // resources.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_HorizontalIn,
                ID = 51,
                Image = @"Image.Transition.Split.HorizontalIn",
                TransitionInBack = TransitionType.SplitHorizIn,
                TransitionInFore = TransitionType.SplitHorizIn,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.SplitHorizIn
            });
            // Split HorizontalOut, ID 52. Like every split entry, it uses the same Split type on
            // three curves and None on TransitionOutBack.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_HorizontalOut,
                ID = 52,
                Image = @"Image.Transition.Split.HorizontalOut",
                TransitionInBack = TransitionType.SplitHorizOut,
                TransitionInFore = TransitionType.SplitHorizOut,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.SplitHorizOut
            });
            // Split VerticalIn, ID 53. Name is read from Theming when this entry is built, which
            // happens once per call of this method.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_VerticalIn,
                ID = 53,
                Image = @"Image.Transition.Split.VerticalIn",
                TransitionInBack = TransitionType.SplitVertIn,
                TransitionInFore = TransitionType.SplitVertIn,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.SplitVertIn
            });
            // Split VerticalOut, ID 54, is the last split. Split IDs run from 51 to 54 in the
            // order HorizontalIn, HorizontalOut, VerticalIn, VerticalOut, with no Direction set.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Split,
                Name = Theming.Transition_VerticalOut,
                ID = 54,
                Image = @"Image.Transition.Split.VerticalOut",
                TransitionInBack = TransitionType.SplitVertOut,
                TransitionInFore = TransitionType.SplitVertOut,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.SplitVertOut
            });

            // Wipe entries, like Fade crossfade and Split, set TransitionOutBack to None and keep
            // the other three curves the same.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.Left,
                ID = 61,
                Image = @"Image.Transition.Wipe.Left",
                TransitionInBack = TransitionType.WipeLeft,
                TransitionInFore = TransitionType.WipeLeft,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeLeft
            });
            // Wipe Right, ID 62, uses WipeRight on three curves and None on TransitionOutBack.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.Right,
                ID = 62,
                Image = @"Image.Transition.Wipe.Right",
                TransitionInBack = TransitionType.WipeRight,
                TransitionInFore = TransitionType.WipeRight,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeRight
            });
            // Wipe Up, ID 63, sets no timing values, so the defaults decide when the out and in
            // parts run.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.Up,
                ID = 63,
                Image = @"Image.Transition.Wipe.Up",
                TransitionInBack = TransitionType.WipeUp,
                TransitionInFore = TransitionType.WipeUp,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeUp
            });
            // Wipe Down, ID 64, is the last straight wipe. Digits 5 to 8 follow for the diagonals,
            // in the same order as Push.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.Down,
                ID = 64,
                Image = @"Image.Transition.Wipe.Down",
                TransitionInBack = TransitionType.WipeDown,
                TransitionInFore = TransitionType.WipeDown,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeDown
            });
            // Wipe UpLeft, ID 65, uses WipeUpLeft on three curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.UpLeft,
                ID = 65,
                Image = @"Image.Transition.Wipe.UpLeft",
                TransitionInBack = TransitionType.WipeUpLeft,
                TransitionInFore = TransitionType.WipeUpLeft,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeUpLeft
            });
            // Wipe UpRight, ID 66, uses WipeUpRight on three curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.UpRight,
                ID = 66,
                Image = @"Image.Transition.Wipe.UpRight",
                TransitionInBack = TransitionType.WipeUpRight,
                TransitionInFore = TransitionType.WipeUpRight,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeUpRight
            });
            // Wipe DownLeft, ID 67, uses WipeDownLeft on three curves.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.DownLeft,
                ID = 67,
                Image = @"Image.Transition.Wipe.DownLeft",
                TransitionInBack = TransitionType.WipeDownLeft,
                TransitionInFore = TransitionType.WipeDownLeft,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeDownLeft
            });
            // Wipe DownRight, ID 68, closes the wipe group.
            Transitions.Add(new TransitionDescription
            {
                Category = BasicTransitionType.Wipe,
                Direction = TransitionDirection.DownRight,
                ID = 68,
                Image = @"Image.Transition.Wipe.DownRight",
                TransitionInBack = TransitionType.WipeDownRight,
                TransitionInFore = TransitionType.WipeDownRight,
                TransitionOutBack = TransitionType.None,
                TransitionOutFore = TransitionType.WipeDownRight
            });

            // Zoom in puts the new slide behind the old one; zoom out leaves InBehind unset.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Zoom,
                Direction = TransitionDirection.In,
                ID = 71,
                Image = @"Image.Transition.Zoom.In",
                TransitionInBack = TransitionType.ZoomIn,
                TransitionInFore = TransitionType.ZoomIn,
                TransitionOutBack = TransitionType.ZoomIn,
                TransitionOutFore = TransitionType.ZoomIn,
                InBehind = true
            });
            // Zoom Out, ID 72, is the last entry and so ends up at index 44 of the 45. It uses
            // ZoomOut on all four curves and leaves InBehind at its default.
            Transitions.Add(new TransitionDescription {
                Category = BasicTransitionType.Zoom,
                Direction = TransitionDirection.Out,
                ID = 72,
                Image = @"Image.Transition.Zoom.Out",
                TransitionInBack = TransitionType.ZoomOut,
                TransitionInFore = TransitionType.ZoomOut,
                TransitionOutBack = TransitionType.ZoomOut,
                TransitionOutFore = TransitionType.ZoomOut

            });
            // Only now may selection writes reach the model again.
            changingTransitions = false;
        }

    }
}
