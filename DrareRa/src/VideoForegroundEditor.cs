/*
 * Lets the user pick a video style's image fill type from a drop-down that lists the string form
 * of each fill type value. SetSettings shows a style's fill type, GetSettings writes the selection
 * back into a style, and a change of selection raises SettingsChanged unless a style is being
 * loaded.
 */
using System;
using System.Windows.Forms;
using DrareRa.DataStructures;

namespace DrareRa
{
    public partial class VideoForegroundEditor : UserControl
    {
        #region Events

        public event EventTriggerHandler SettingsChanged;

        #endregion // Events

        /// <summary>
        /// True while SetSettings sets the selection, so the SelectedIndexChanged that this causes
        /// does not raise SettingsChanged.
        /// </summary>
        private bool Loading = false;

        public VideoForegroundEditor()
        {
            this.InitializeComponent();

            this.cmboBx_videoFill.Items.Clear();
            foreach (ImageFillType enVal in Enum.GetValues(typeof(ImageFillType)))
            {
                this.cmboBx_videoFill.Items.Add(StringEnum.GetStringValue(enVal));
            }
            this.cmboBx_videoFill.SelectedIndex = 0;
        }

        public void SetSettings(VideoStyle style)
        {
            Loading = true;
            this.cmboBx_videoFill.SelectedItem = StringEnum.GetStringValue(style.FillType);
            Loading = false;
        }

        public VideoStyle GetSettings(VideoStyle style)
        {
            // Turns the shown string back into its enum value; the constructor selects the first
            // item so that a selection exists.
            style.FillType = (ImageFillType)StringEnum.GetEnumFromString(typeof(ImageFillType), this.cmboBx_videoFill.SelectedItem.ToString());
            return style;
        }

        private void ckBx_CheckedChanged(object sender, EventArgs e)
        {
            if (this.SettingsChanged != null && !Loading)
            {
                this.SettingsChanged(sender, e);
            }
        }
    }
}
