/*
 * A user control for editing one slide transition through a duration spinner, a main type list and
 * a sub type list. The sub type list is refilled with direction or style options whenever the main
 * type changes. Either list changing raises SettingsChanged unless Loading is set.
 * GetTransitionSettings turns the current selection into a TransitionSettings by setting in and
 * out types and timing points, and it resolves Random to a concrete type on each call. The
 * BasicTransition property instead reads and writes the raw list indices, so a saved choice can be
 * restored into the lists.
 */
using System;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.StyleEditors
{
    public partial class TransitionEditor : UserControl
    {
        /// <summary>
        /// Carries no data of its own; handlers read the control's state after it fires.
        /// </summary>
        public event EventHandler SettingsChanged;
        /// <summary>
        /// While true, both selection handlers skip raising SettingsChanged; the constructor clears
        /// it once setup is done.
        /// </summary>
        private bool Loading;

        public TransitionEditor()
        {
            InitializeComponent();
            // Replaces the spinner's context menu with one that has no items.
            numUD_transitionLength.ContextMenu = new ContextMenu();
            // Builds the caption from the localized word followed by " (s)", e.g. "Length (s)".
            lbl_transitionLength.Text = string.Format("{0} (s)", LangStrings.Word_Length);
            label2.Text = Theming.Transition_MainType;
            label3.Text = Theming.Transition_SubType;
            // Items are added in enum declaration order, so a list index equals the enum value
            // (None is 0, Random is 9); BasicTransition relies on this when it stores
            // SelectedIndex.
            lstBx_mainType.Items.Clear();
            foreach (BasicTransitionType trans in Enum.GetValues(typeof(BasicTransitionType)))
            {
                lstBx_mainType.Items.Add(StringEnum.GetStringValue(trans));
            }
            // Selecting Fade runs lstBx_mainType_SelectedIndexChanged, so the sub type list starts
            // filled with the two fade options and its first entry selected.
            lstBx_mainType.SelectedItem = StringEnum.GetStringValue(BasicTransitionType.Fade);
            // Centres the label and spinner as one row: with the designer sizes (width 215, label
            // 54, spinner 55) the label goes to x = (215 - 54 - 55) / 2 = 53.
            lbl_transitionLength.Location = new System.Drawing.Point((this.Width - lbl_transitionLength.Size.Width - this.numUD_transitionLength.Size.Width)/2, lbl_transitionLength.Location.Y);
            // The spinner sits directly right of the label, at the same start plus the label
            // width: 53 + 54 = 107 in the example above.
            numUD_transitionLength.Location = new System.Drawing.Point((this.Width - lbl_transitionLength.Size.Width - this.numUD_transitionLength.Size.Width)/2 + lbl_transitionLength.Size.Width, this.numUD_transitionLength.Location.Y);
            Loading = false;
        }

        /// <summary>
        /// Parses the selected display string back to the enum and rebuilds the sub type list for
        /// it. The order of the options added here must match the subType cases in
        /// GetTransitionSettings, e.g. for the eight-way types index 0 is Left and index 7 is Down
        /// &amp; Right.
        /// </summary>
        private void lstBx_mainType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BasicTransitionType type = ((BasicTransitionType)(StringEnum.GetEnumFromString(typeof(BasicTransitionType), lstBx_mainType.SelectedItem.ToString())));
            switch (type)
            {
                case BasicTransitionType.Fade:
                    lstBx_subType.Items.Clear();
                    lstBx_subType.Items.AddRange(new string[] { LangStrings.Word_Crossfade, LangStrings.Word_Separate });
                    // Items.Clear leaves no selection, so setting index 0 here always changes the
                    // selection and fires form_ValueChanged for the sub list as well.
                    lstBx_subType.SelectedIndex = 0;
                    lstBx_subType.Enabled = true;
                    break;
                case BasicTransitionType.Flip:
                    lstBx_subType.Items.Clear();
                    lstBx_subType.Items.AddRange(new string[] { LangStrings.Word_Left, LangStrings.Word_Right, LangStrings.Word_Up, LangStrings.Word_Down});
                    lstBx_subType.SelectedIndex = 0;
                    lstBx_subType.Enabled = true;
                    break;
                case BasicTransitionType.Wipe:
                case BasicTransitionType.Push:
                case BasicTransitionType.Cover:
                case BasicTransitionType.Uncover:
                    lstBx_subType.Items.Clear();
                    // Eight options: the four straight directions at indices 0 to 3, then the
                    // diagonals at 4 to 7, labelled by joining two words, such as "Up & Left".
                    lstBx_subType.Items.AddRange(new string[] { LangStrings.Word_Left, LangStrings.Word_Right, LangStrings.Word_Up, LangStrings.Word_Down, LangStrings.Word_Up + " & " + LangStrings.Word_Left, LangStrings.Word_Up + " & " + LangStrings.Word_Right, LangStrings.Word_Down + " & " + LangStrings.Word_Left, LangStrings.Word_Down + " & " + LangStrings.Word_Right });
                    lstBx_subType.SelectedIndex = 0;
                    lstBx_subType.Enabled = true;
                    break;
                case BasicTransitionType.Split:
                    lstBx_subType.Items.Clear();
                    lstBx_subType.Items.AddRange(new string[] { Theming.Transition_HorizontalIn, Theming.Transition_HorizontalOut, Theming.Transition_VerticalIn, Theming.Transition_VerticalOut });
                    lstBx_subType.SelectedIndex = 0;
                    lstBx_subType.Enabled = true;
                    break;
                case BasicTransitionType.Zoom:
                    lstBx_subType.Items.Clear();
                    lstBx_subType.Items.AddRange(new string[] { LangStrings.Word_In, LangStrings.Word_Out });
                    lstBx_subType.SelectedIndex = 0;
                    lstBx_subType.Enabled = true;
                    break;
                // None and Random have no sub type: the list is left empty and disabled, so its
                // SelectedIndex is -1.
                default:
                    lstBx_subType.Items.Clear();
                    lstBx_subType.Enabled = false;
                    break;
            }
            // Together with the notice from the sub list, a main type change that fills sub types
            // can notify listeners more than once.
            if (SettingsChanged != null && !Loading)
                SettingsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Splits the width between the two lists, leaving 31 px for margins and the arrow; at
        /// width 215 each list is (215 - 31) / 2 = 92 px wide.
        /// </summary>
        private void TransitionEditor_Resize(object sender, EventArgs e)
        {
            lstBx_mainType.Width = (this.Width - 31) / 2;
            lstBx_subType.Width = (this.Width - 31) / 2;
            // Right-aligns the sub list 6 px from the edge (215 - 92 - 6 = 117); the main list
            // keeps its designer left edge of 3.
            lstBx_subType.Left = this.Width - lstBx_subType.Width - 6;
            // Centres the arrow in the gap between the lists: (215 - 13) / 2 = 101.
            label1.Left = (this.Width - label1.Width) / 2;
        }

        /// <summary>
        /// Builds a fresh TransitionSettings from the current selection: the duration comes from
        /// the spinner, and then a switch on the main type sets the in and out types, timing points
        /// and InBehind for the chosen sub type index.
        /// </summary>
        public TransitionSettings GetTransitionSettings()
        {
            TransitionSettings result = new TransitionSettings();
            // Designer limits keep this between 0 and 10 seconds in steps of 0.2.
            result.Duration = (double)numUD_transitionLength.Value;
            BasicTransitionType type = ((BasicTransitionType)(StringEnum.GetEnumFromString(typeof(BasicTransitionType), lstBx_mainType.SelectedItem.ToString())));
            // Is -1 when the sub list is empty (None or Random), which matches no sub type case
            // below.
            int subType = lstBx_subType.SelectedIndex;
            // Random is resolved again on every call, so repeated calls can return different
            // transitions.
            if (type == BasicTransitionType.Random)
            {
                System.Array bttlist = Enum.GetValues(typeof(BasicTransitionType));
                Random rnd = new Random();
                // With ten enum values, Next(8) returns 0 to 7 and the + 1 shifts it to 1 to 8,
                // Fade through Zoom, so neither None nor Random can be picked.
                type = (BasicTransitionType)bttlist.GetValue(rnd.Next(bttlist.Length - 2) + 1);
                // Picks a sub type index modulo the option count the main type handler would list
                // for that type: 2 for Fade and Zoom, 4 for Flip and Split, 8 for the four
                // directional types.
                switch (type)
                {
                    case BasicTransitionType.Fade:
                        subType = rnd.Next() % 2;
                        break;
                    case BasicTransitionType.Flip:
                        subType = rnd.Next() % 4;
                        break;
                    case BasicTransitionType.Split:
                        subType = rnd.Next() % 4;
                        break;
                    case BasicTransitionType.Wipe:
                    case BasicTransitionType.Push:
                    case BasicTransitionType.Cover:
                    case BasicTransitionType.Uncover:
                        subType = rnd.Next() % 8;
                        break;
                    case BasicTransitionType.Zoom:
                        subType = rnd.Next() % 2;
                        break;
                    default:
                        break;
                }
            }
            // Maps the resolved type and sub type index onto transition slots. A sub type index
            // outside a case's range leaves only what was set before the inner switch.
            switch (type)
            {
                case BasicTransitionType.Fade:
                    // Both fade variants start from Fade on every slot. Crossfade then sets
                    // TransitionOutBack to None, while Separate moves TransitionOutEnd to 0.55 and
                    // TransitionInStart to 0.45.
                    result.SetAll(TransitionType.Fade);
                    switch (subType)
                    {
                        case 0://Crossfade
                            result.TransitionOutBack = TransitionType.None;
                            break;
                        case 1://Separate
                            result.TransitionOutEnd = 0.55;
                            result.TransitionInStart = 0.45;
                            break;
                        default:
                            break;
                    }
                    break;
                case BasicTransitionType.Flip:
                    switch (subType)
                    {
                        case 0://Left
                            result.SetAll(TransitionType.FlipLeft);
                            break;
                        case 1://Right
                            result.SetAll(TransitionType.FlipRight);
                            break;
                        case 2://Up
                            result.SetAll(TransitionType.FlipUp);
                            break;
                        case 3://Down
                            result.SetAll(TransitionType.FlipDown);
                            break;
                        default:
                            break;
                    }
                    // Set after the inner switch, so every flip direction gets the same 0.5 timing
                    // points.
                    result.TransitionOutEnd = 0.5;
                    result.TransitionInStart = 0.5;
                    break;
                // Push only calls SetAll; a sub type index outside 0 to 7 leaves the settings as
                // constructed.
                case BasicTransitionType.Push:
                    switch (subType)
                    {
                        case 0://Left
                            result.SetAll(TransitionType.PushLeft);
                            break;
                        case 1://Right
                            result.SetAll(TransitionType.PushRight);
                            break;
                        case 2://Up
                            result.SetAll(TransitionType.PushUp);
                            break;
                        case 3://Down
                            result.SetAll(TransitionType.PushDown);
                            break;
                        case 4://UpLeft
                            result.SetAll(TransitionType.PushUpLeft);
                            break;
                        case 5://UpRight
                            result.SetAll(TransitionType.PushUpRight);
                            break;
                        case 6://DownLeft
                            result.SetAll(TransitionType.PushDownLeft);
                            break;
                        case 7://DownRight
                            result.SetAll(TransitionType.PushDownRight);
                            break;
                    }
                    break;
                case BasicTransitionType.Cover:
                    // Cover clears the out side, so only the incoming slide moves, using the push
                    // type for the chosen direction.
                    result.SetOut(TransitionType.None, TransitionType.None);
                    switch (subType)
                    {
                        case 0://Left
                            result.SetIn(TransitionType.PushLeft, TransitionType.PushLeft);
                            break;
                        case 1://Right
                            result.SetIn(TransitionType.PushRight, TransitionType.PushRight);
                            break;
                        case 2://Up
                            result.SetIn(TransitionType.PushUp, TransitionType.PushUp);
                            break;
                        case 3://Down
                            result.SetIn(TransitionType.PushDown, TransitionType.PushDown);
                            break;
                        case 4://UpLeft
                            result.SetIn(TransitionType.PushUpLeft, TransitionType.PushUpLeft);
                            break;
                        case 5://UpRight
                            result.SetIn(TransitionType.PushUpRight, TransitionType.PushUpRight);
                            break;
                        case 6://DownLeft
                            result.SetIn(TransitionType.PushDownLeft, TransitionType.PushDownLeft);
                            break;
                        case 7://DownRight
                            result.SetIn(TransitionType.PushDownRight, TransitionType.PushDownRight);
                            break;
                    }
                    break;
                case BasicTransitionType.Uncover:
                    // Uncover mirrors Cover: the in side is cleared and marked InBehind, and only
                    // the outgoing slide moves.
                    result.SetIn(TransitionType.None, TransitionType.None);
                    result.InBehind = true;
                    switch (subType)
                    {
                        case 0://Left
                            result.SetOut(TransitionType.PushLeft, TransitionType.PushLeft);
                            break;
                        case 1://Right
                            result.SetOut(TransitionType.PushRight, TransitionType.PushRight);
                            break;
                        case 2://Up
                            result.SetOut(TransitionType.PushUp, TransitionType.PushUp);
                            break;
                        case 3://Down
                            result.SetOut(TransitionType.PushDown, TransitionType.PushDown);
                            break;
                        case 4://UpLeft
                            result.SetOut(TransitionType.PushUpLeft, TransitionType.PushUpLeft);
                            break;
                        case 5://UpRight
                            result.SetOut(TransitionType.PushUpRight, TransitionType.PushUpRight);
                            break;
                        case 6://DownLeft
                            result.SetOut(TransitionType.PushDownLeft, TransitionType.PushDownLeft);
                            break;
                        case 7://DownRight
                            result.SetOut(TransitionType.PushDownRight, TransitionType.PushDownRight);
                            break;
                    }
                    break;
                case BasicTransitionType.Split:
                    // Clears the out side first, so an unmatched sub type index leaves it as None.
                    // Each case then sets the in side and overwrites only the first out slot with
                    // the same split type.
                    result.SetOut(TransitionType.None, TransitionType.None);
                    switch (subType)
                    {
                        case 0://Horizontal In
                            result.SetIn(TransitionType.SplitHorizontalIn, TransitionType.SplitHorizontalIn);
                            result.SetOut(TransitionType.SplitHorizontalIn, TransitionType.None);
                            break;
                        case 1://Horizontal Out
                            result.SetIn(TransitionType.SplitHorizontalOut, TransitionType.SplitHorizontalOut);
                            result.SetOut(TransitionType.SplitHorizontalOut, TransitionType.None);
                            break;
                        case 2://Vertical In
                            result.SetIn(TransitionType.SplitVerticalIn, TransitionType.SplitVerticalIn);
                            result.SetOut(TransitionType.SplitVerticalIn, TransitionType.None);
                            break;
                        case 3://Vertical Out
                            result.SetIn(TransitionType.SplitVerticalOut, TransitionType.SplitVerticalOut);
                            result.SetOut(TransitionType.SplitVerticalOut, TransitionType.None);
                            break;
                        default:
                            break;
                    }
                    break;
                case BasicTransitionType.Wipe:
                    // Follows the same pattern as Split: out cleared first, then the in side and
                    // the first out slot set to the wipe for the chosen direction.
                    result.SetOut(TransitionType.None, TransitionType.None);
                    switch (subType)
                    {
                        case 0://Left
                            result.SetIn(TransitionType.WipeLeft, TransitionType.WipeLeft);
                            result.SetOut(TransitionType.WipeLeft, TransitionType.None);
                            break;
                        case 1://Right
                            result.SetIn(TransitionType.WipeRight, TransitionType.WipeRight);
                            result.SetOut(TransitionType.WipeRight, TransitionType.None);
                            break;
                        case 2://Up
                            result.SetIn(TransitionType.WipeUp, TransitionType.WipeUp);
                            result.SetOut(TransitionType.WipeUp, TransitionType.None);
                            break;
                        case 3://Down
                            result.SetIn(TransitionType.WipeDown, TransitionType.WipeDown);
                            result.SetOut(TransitionType.WipeDown, TransitionType.None);
                            break;
                        case 4://UpLeft
                            result.SetIn(TransitionType.WipeUpLeft, TransitionType.WipeUpLeft);
                            result.SetOut(TransitionType.WipeUpLeft, TransitionType.None);
                            break;
                        case 5://UpRight
                            result.SetIn(TransitionType.WipeUpRight, TransitionType.WipeUpRight);
                            result.SetOut(TransitionType.WipeUpRight, TransitionType.None);
                            break;
                        case 6://DownLeft
                            result.SetIn(TransitionType.WipeDownLeft, TransitionType.WipeDownLeft);
                            result.SetOut(TransitionType.WipeDownLeft, TransitionType.None);
                            break;
                        case 7://DownRight
                            result.SetIn(TransitionType.WipeDownRight, TransitionType.WipeDownRight);
                            result.SetOut(TransitionType.WipeDownRight, TransitionType.None);
                            break;
                        default:
                            break;
                    }
                    break;
                case BasicTransitionType.Zoom:
                    switch (subType)
                    {
                        case 0://In
                            result.SetAll(TransitionType.ZoomIn);
                            // Only zoom-in marks InBehind; zoom-out leaves it at its default.
                            result.InBehind = true;
                            break;
                        case 1://Out
                            result.SetAll(TransitionType.ZoomOut);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    // Reached only for None, because Random has been resolved by now; the duration
                    // is forced to 0.
                    result.Duration = 0;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Sub type list handler: raises SettingsChanged under the same Loading rule as the main
        /// type handler.
        /// </summary>
        private void form_ValueChanged(object sender, EventArgs e)
        {
            if (SettingsChanged != null && !Loading)
                SettingsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Stores and restores the raw list indices rather than resolved transitions, so a saved
        /// Random stays Random (main index 9) and is resolved only later by GetTransitionSettings.
        /// </summary>
        public BasicTransition BasicTransition
        {
            get
            {
                return new BasicTransition()
                    {
                        Duration = (double)numUD_transitionLength.Value,
                        BasicType = lstBx_mainType.SelectedIndex,
                        BasicSubType = lstBx_subType.SelectedIndex
                    };
            }
            set
            {
                // The NumericUpDown setter throws ArgumentOutOfRangeException for a duration
                // outside the spinner's 0 to 10 range.
                numUD_transitionLength.Value = (decimal)value.Duration;
                // An index at or beyond the item count is ignored, and the current selection is
                // kept.
                if (lstBx_mainType.Items.Count > value.BasicType)
                {
                    // Changing the main index runs the main type handler, which rebuilds the sub
                    // list and selects its first entry.
                    lstBx_mainType.SelectedIndex = value.BasicType;
                }
                // The sub index must be applied after the main index, because the main type change
                // rebuilds the sub list and would discard it.
                if (lstBx_subType.Items.Count > value.BasicSubType)
                {
                    lstBx_subType.SelectedIndex = value.BasicSubType;
                }
            }
        }
    }
};
