/*
 * A dialog that asks whether a display is a main display or a stage display. The constructor
 * replaces the designer text with localised resource strings. The OK handler stores the choice in
 * Type and closes the dialog with OK.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Windows.Forms;
    using DrareRa.DataStructures;
    using DrareRa.Resources;

    public partial class DisplayTypeDialog : Form
    {
        /// <summary>
        /// Set only when OK is clicked. After Cancel it keeps its default value.
        /// </summary>
        public DisplayType Type;

        public DisplayTypeDialog()
        {
            this.InitializeComponent();

            this.Text = RemoteDisplay.Remote_SelectDisplayType;
            this.lbl_type.Text = RemoteDisplay.Remote_ChooseDisplayType + ":";
            this.btn_ok.Text = MessageBoxes.MsgBx_Option_Ok;
            this.rdioBtn_main.Text = RemoteDisplay.Remote_MainDisplay;
            this.rdioBtn_stage.Text = RemoteDisplay.Remote_StageDisplay;
            this.btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Anything other than main maps to StageDisplay, which is the option checked by
            // default. Setting DialogResult closes the form.
            this.Type = this.rdioBtn_main.Checked ? DisplayType.MainDisplay : DisplayType.StageDisplay;
            this.DialogResult = DialogResult.OK;
        }
    }
}
