/*
 * A user control that edits one transition: four drop-down lists pick the foreground and
 * background transition types for the out and in phases, a numeric box sets the length in seconds,
 * two double sliders set the begin and end timing of each phase, and a check box sets the
 * in-behind flag. GetTransitionSettings reads the controls into a new TransitionSettings, and
 * SetTransitionSettings writes one back into them. The Loading flag is shared between these
 * methods and form_ValueChanged, so SettingsChanged is not raised while the constructor or
 * SetTransitionSettings is filling the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;
using System.Windows.Forms;

namespace DrareRa
{
    public partial class AdvancedTransitionEditor : UserControl
    {
        /// <summary>
        /// True only while the constructor or SetTransitionSettings is running; form_ValueChanged
        /// checks it before raising SettingsChanged.
        /// </summary>
        bool Loading;
        public AdvancedTransitionEditor()
        {
            InitializeComponent();
            // Giving the numeric box an empty ContextMenu replaces its default right-click edit
            // menu with one that has no items.
            numUD_transitionLength.ContextMenu = new ContextMenu();
            Loading = true;
            lbl_transitionLength.Text = string.Format("{0} (s)", LangStrings.Word_Length);
            lbl_timing.Text = LangStrings.Word_Timing;
            lbl_out.Text = Theming.Theming_TransitionOut;
            lbl_in.Text = Theming.Theming_TransitionIn;
            sldr_in.ToolTip1 = string.Format(Theming.Theming_Transition_TimingB_TT, Theming.Theming_TransitionIn);
            sldr_in.ToolTip2 = string.Format(Theming.Theming_Transition_TimingE_TT, Theming.Theming_TransitionIn);
            sldr_out.ToolTip1 = string.Format(Theming.Theming_Transition_TimingB_TT, Theming.Theming_TransitionOut);
            sldr_out.ToolTip2 = string.Format(Theming.Theming_Transition_TimingE_TT, Theming.Theming_TransitionOut);
            // The level labels show only the first letter of the localized level name, and the
            // full name is set as their tooltip below.
            lbl_fore1.Text = Enums.TransitionLevel_Foreground.Substring(0, 1);
            lbl_fore2.Text = Enums.TransitionLevel_Foreground.Substring(0, 1);
            lbl_back1.Text = Enums.TransitionLevel_Background.Substring(0, 1);
            lbl_back2.Text = Enums.TransitionLevel_Background.Substring(0, 1);
            ckBx_inBehind.Text = Theming.Transition_InBehind;
            toolTip1.SetToolTip(lbl_fore1, Enums.TransitionLevel_Foreground);
            toolTip1.SetToolTip(lbl_fore2, Enums.TransitionLevel_Foreground);
            toolTip1.SetToolTip(lbl_back1, Enums.TransitionLevel_Background);
            toolTip1.SetToolTip(lbl_back2, Enums.TransitionLevel_Background);

            toolTip1.SetToolTip(cmboBx_transitionIn_fore, Enums.TransitionLevel_Foreground);
            toolTip1.SetToolTip(cmboBx_transitionOut_fore, Enums.TransitionLevel_Foreground);
            toolTip1.SetToolTip(cmboBx_transitionIn_back, Enums.TransitionLevel_Background);
            toolTip1.SetToolTip(cmboBx_transitionOut_back, Enums.TransitionLevel_Background);
            // Items are added in enum declaration order, so the default indexes below depend on
            // that order. GetTransitionSettings maps each displayed string back to its enum
            // member.
            foreach (TransitionType t in Enum.GetValues(typeof(TransitionType)))
            {
                cmboBx_transitionIn_fore.Items.Add(t.GetStringValue());
                cmboBx_transitionOut_fore.Items.Add(t.GetStringValue());
                cmboBx_transitionOut_back.Items.Add(t.GetStringValue());
                cmboBx_transitionIn_back.Items.Add(t.GetStringValue());
            }
            // Defaults: the out-background list starts on the first enum member, and the other
            // three lists start on the second.
            cmboBx_transitionOut_fore.SelectedIndex = 1;
            cmboBx_transitionOut_back.SelectedIndex = 0;
            cmboBx_transitionIn_fore.SelectedIndex = 1;
            cmboBx_transitionIn_back.SelectedIndex = 1;
            //set the location
            numUD_transitionLength.Location = new System.Drawing.Point(lbl_transitionLength.Size.Width + 3, numUD_transitionLength.Location.Y);
            // The sliders take the control width minus the timing label and margins, then are
            // right-aligned 9 px from the edge. With width 225 and a 38 px label, each is 225 - 38
            // - 19 = 168 wide at x = 225 - 168 - 9 = 48.
            sldr_in.Size = new System.Drawing.Size(Width - lbl_timing.Width - 19, sldr_in.Height);
            sldr_out.Size = new System.Drawing.Size(Width - lbl_timing.Width - 19, sldr_out.Height);
            sldr_in.Location = new System.Drawing.Point(Width - sldr_in.Width - 9, sldr_in.Location.Y);
            sldr_out.Location = new System.Drawing.Point(Width - sldr_out.Width - 9, sldr_out.Location.Y);
            Loading = false;
        }

        private void TransitionEditor_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a new settings object from the current control state. SelectedItem is
        /// dereferenced directly, which works because the constructor gives every list a selection.
        /// </summary>
        public TransitionSettings GetTransitionSettings()
        {
            TransitionSettings ret = new TransitionSettings();
            ret.SetIn((TransitionType)StringEnum.GetEnumFromString(typeof(TransitionType), cmboBx_transitionIn_fore.SelectedItem.ToString()),
                            (TransitionType)StringEnum.GetEnumFromString(typeof(TransitionType), cmboBx_transitionIn_back.SelectedItem.ToString()));
            ret.SetOut((TransitionType)StringEnum.GetEnumFromString(typeof(TransitionType), cmboBx_transitionOut_fore.SelectedItem.ToString()),
                            (TransitionType)StringEnum.GetEnumFromString(typeof(TransitionType), cmboBx_transitionOut_back.SelectedItem.ToString()));
            ret.Duration = (double)numUD_transitionLength.Value;
            ret.TransitionOutStart = sldr_out.Value1;
            ret.TransitionOutEnd = sldr_out.Value2;
            ret.TransitionInStart = sldr_in.Value1;
            ret.TransitionInEnd = sldr_in.Value2;
            ret.InBehind = ckBx_inBehind.Checked;
            return ret;
        }

        /// <summary>
        /// Loading stays true while the controls are filled, so changes made here do not raise
        /// SettingsChanged. Assigning Duration to the numeric box throws if it falls outside that
        /// box's 0 to 10 range.
        /// </summary>
        public void SetTransitionSettings(TransitionSettings settings)
        {
            Loading = true;
            cmboBx_transitionIn_fore.SelectedItem = settings.TransitionInFore.GetStringValue();
            cmboBx_transitionIn_back.SelectedItem = settings.TransitionInBack.GetStringValue();
            cmboBx_transitionOut_fore.SelectedItem = settings.TransitionOutFore.GetStringValue();
            cmboBx_transitionOut_back.SelectedItem = settings.TransitionOutBack.GetStringValue();
            numUD_transitionLength.Value = (decimal)settings.Duration;
            sldr_out.Value1 = (float)settings.TransitionOutStart;
            sldr_out.Value2 = (float)settings.TransitionOutEnd;
            sldr_in.Value1 = (float)settings.TransitionInStart;
            sldr_in.Value2 = (float)settings.TransitionInEnd;
            ckBx_inBehind.Checked = settings.InBehind;
            Loading = false;
        }

        /// <summary>
        /// The combined delegate of all SettingsChanged subscribers; it is null when there are
        /// none.
        /// </summary>
        EventHandler be;
        public event EventHandler SettingsChanged
        {
            add { be = (EventHandler)EventHandler.Combine(be, value); }
            remove { be = (EventHandler)EventHandler.Remove(be, value); }
        }

        /// <summary>
        /// Raised by the four lists and both sliders, and passes this control as the sender.
        /// </summary>
        private void form_ValueChanged(object sender, EventArgs e)
        {
            if (be != null && !Loading)
            {
                be(this, new EventArgs());
            }
        }
    }
}
