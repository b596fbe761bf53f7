/*
 * Shows the installed version beside the newest available one, plus its changelog, and asks
 * whether to update. The dev-version fields are used for a NewDevVersion result and the release
 * fields for any other result. The Yes and No buttons close the dialog with the matching
 * DialogResult. The changelog box starts collapsed, and a small arrow button toggles it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DrareRa.DataStructures;
using DrareRa.Resources;
using DrareRa.Logging;


namespace DrareRa.FormControls
{
    /// <summary>
    /// Class that defines the update results
    /// </summary>
    public class UpdateResults : Form
    {
        private IContainer components;
        private Label lbl_newVersion;
        private Button btn_yes;
        private Button btn_no;
        private Label lbl_currentVersion;
        private Label lbl_latestVersion;
        private Label lbl_confirmUpdate;
        private Label lbl_currentVersionNum;
        private Label lbl_latestVersionNum;
        private Label lbl_changelog;
        private Button btn_expand;
        private TextBox txtBx_changelog;
        private Panel panel1;

        /// <summary>
        /// Constructor to initialize the form.
        /// </summary>
        /// <param name="results">The results from the DrareRa update check.</param>
        /// <param name="updateResult">The result type.</param>
        public UpdateResults(UpdateChecker results, UpdateChecker.UpdateResult updateResult)
        {
            // Controls must exist before their texts are assigned below.
            InitializeComponent();
            this.Text = DrareRa.Resources.MessageBoxes.MsgBx_CheckForUpdatesTitle;
            lbl_newVersion.Text = DrareRa.Resources.MessageBoxes.MsgBx_CheckUpdates_NewVersion;
            lbl_currentVersion.Text = DrareRa.Resources.MessageBoxes.MsgBx_CheckUpdates_CurrentVersion;
            lbl_latestVersion.Text = DrareRa.Resources.MessageBoxes.MsgBx_CheckUpdates_LatestVersion;
            lbl_confirmUpdate.Text = DrareRa.Resources.MessageBoxes.MsgBx_CheckUpdates_Update;

            lbl_currentVersionNum.Text = results.CurrentVersion;
            if (updateResult == UpdateChecker.UpdateResult.NewDevVersion)
            {
                lbl_latestVersionNum.Text = results.LatestDevVersion;
                txtBx_changelog.Text = results.GetDevChangeLog();
            }
            else
            {
                lbl_latestVersionNum.Text = results.LatestVersion;
                txtBx_changelog.Text = results.GetChangeLog();
            }

            //Brings the dialog to the front.
            TopMost = true;
            // Setting TopMost on and then off raises the window to the front without keeping it
            // above other windows.
            TopMost = false;
        }

        private void btn_expand_Click(object sender, EventArgs e)
        {
            // A height above 40 means the box is expanded. The designer height is 90, so the first
            // call collapses it: the form and the panel each shrink by 90, and the box drops to 0.
            if (txtBx_changelog.Height > 40)
            {
                btn_expand.Image = Properties.Resources.right_9;
                this.Height -= txtBx_changelog.Height;
                panel1.Height -= txtBx_changelog.Height;
                txtBx_changelog.Height = 0;
            }
            else
            {
                // The expanded height of 150 and the collapsed height of 0 fall on opposite sides
                // of the 40 threshold. Only the panel grows here, and the AutoSize form follows
                // it.
                btn_expand.Image = Properties.Resources.down;
                txtBx_changelog.Height = 150;

                panel1.Height += txtBx_changelog.Height;
            }
        }

        private void UpdateResults_Load(object sender, EventArgs e)
        {
            // Collapses the changelog before the dialog is first shown.
            btn_expand_Click(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// btn_no is the CancelButton, and with ControlBox off, pressing Esc is the other way out.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateResults));
            this.lbl_newVersion = new Label();
            this.btn_yes = new Button();
            this.btn_no = new Button();
            this.lbl_currentVersion = new Label();
            this.lbl_latestVersion = new Label();
            this.lbl_confirmUpdate = new Label();
            this.lbl_currentVersionNum = new Label();
            this.lbl_latestVersionNum = new Label();
            this.lbl_changelog = new Label();
            this.btn_expand = new Button();
            this.txtBx_changelog = new TextBox();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_newVersion
            // 
            this.lbl_newVersion.AutoSize = true;
            this.lbl_newVersion.Location = new Point(9, 9);
            this.lbl_newVersion.Name = "lbl_newVersion";
            this.lbl_newVersion.Size = new Size(207, 13);
            this.lbl_newVersion.TabIndex = 0;
            this.lbl_newVersion.Text = "A new version of DrareRa is avaliable.";
            // 
            // btn_yes
            // 
            this.btn_yes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_yes.DialogResult = DialogResult.Yes;
            this.btn_yes.Location = new Point(200, 219);
            this.btn_yes.Name = "btn_yes";
            this.btn_yes.Size = new Size(75, 23);
            this.btn_yes.TabIndex = 1;
            this.btn_yes.Text = "Yes";
            this.btn_yes.UseVisualStyleBackColor = true;
            // 
            // btn_no
            // 
            this.btn_no.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_no.DialogResult = DialogResult.No;
            this.btn_no.Location = new Point(281, 219);
            this.btn_no.Name = "btn_no";
            this.btn_no.Size = new Size(75, 23);
            this.btn_no.TabIndex = 2;
            this.btn_no.Text = "No";
            this.btn_no.UseVisualStyleBackColor = true;
            // 
            // lbl_currentVersion
            // 
            this.lbl_currentVersion.AutoSize = true;
            this.lbl_currentVersion.Location = new Point(9, 31);
            this.lbl_currentVersion.Name = "lbl_currentVersion";
            this.lbl_currentVersion.Size = new Size(82, 13);
            this.lbl_currentVersion.TabIndex = 3;
            this.lbl_currentVersion.Text = "Current Version:";
            // 
            // lbl_latestVersion
            // 
            this.lbl_latestVersion.AutoSize = true;
            this.lbl_latestVersion.Location = new Point(9, 53);
            this.lbl_latestVersion.Name = "lbl_latestVersion";
            this.lbl_latestVersion.Size = new Size(77, 13);
            this.lbl_latestVersion.TabIndex = 4;
            this.lbl_latestVersion.Text = "Latest Version:";
            // 
            // lbl_confirmUpdate
            // 
            this.lbl_confirmUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbl_confirmUpdate.AutoSize = true;
            this.lbl_confirmUpdate.Location = new Point(9, 199);
            this.lbl_confirmUpdate.Name = "lbl_confirmUpdate";
            this.lbl_confirmUpdate.Size = new Size(226, 13);
            this.lbl_confirmUpdate.TabIndex = 5;
            this.lbl_confirmUpdate.Text = "Would you like to update to the latest version?";
            // 
            // lbl_currentVersionNum
            // 
            this.lbl_currentVersionNum.AutoSize = true;
            this.lbl_currentVersionNum.Location = new Point(126, 31);
            this.lbl_currentVersionNum.Name = "lbl_currentVersionNum";
            this.lbl_currentVersionNum.Size = new Size(35, 13);
            this.lbl_currentVersionNum.TabIndex = 6;
            this.lbl_currentVersionNum.Text = "label5";
            // 
            // lbl_latestVersionNum
            // 
            this.lbl_latestVersionNum.AutoSize = true;
            this.lbl_latestVersionNum.Location = new Point(126, 53);
            this.lbl_latestVersionNum.Name = "lbl_latestVersionNum";
            this.lbl_latestVersionNum.Size = new Size(35, 13);
            this.lbl_latestVersionNum.TabIndex = 7;
            this.lbl_latestVersionNum.Text = "label6";
            // 
            // lbl_changelog
            // 
            this.lbl_changelog.AutoSize = true;
            this.lbl_changelog.Location = new Point(34, 80);
            this.lbl_changelog.Name = "lbl_changelog";
            this.lbl_changelog.Size = new Size(61, 13);
            this.lbl_changelog.TabIndex = 9;
            this.lbl_changelog.Text = "Change log";
            // 
            // btn_expand
            // 
            this.btn_expand.FlatAppearance.BorderSize = 0;
            this.btn_expand.FlatStyle = FlatStyle.Flat;
            this.btn_expand.Image = Properties.Resources.right_9;
            this.btn_expand.Location = new Point(12, 78);
            this.btn_expand.Margin = new Padding(0);
            this.btn_expand.Name = "btn_expand";
            this.btn_expand.Size = new Size(16, 16);
            this.btn_expand.TabIndex = 10;
            this.btn_expand.UseVisualStyleBackColor = true;
            this.btn_expand.Click += new EventHandler(this.btn_expand_Click);
            // 
            // txtBx_changelog
            // 
            this.txtBx_changelog.Location = new Point(12, 96);
            this.txtBx_changelog.Multiline = true;
            this.txtBx_changelog.Name = "txtBx_changelog";
            this.txtBx_changelog.ReadOnly = true;
            this.txtBx_changelog.ScrollBars = ScrollBars.Vertical;
            this.txtBx_changelog.Size = new Size(344, 90);
            this.txtBx_changelog.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtBx_changelog);
            this.panel1.Controls.Add(this.btn_expand);
            this.panel1.Controls.Add(this.lbl_changelog);
            this.panel1.Controls.Add(this.lbl_confirmUpdate);
            this.panel1.Controls.Add(this.lbl_latestVersionNum);
            this.panel1.Controls.Add(this.lbl_currentVersionNum);
            this.panel1.Controls.Add(this.lbl_latestVersion);
            this.panel1.Controls.Add(this.lbl_currentVersion);
            this.panel1.Controls.Add(this.btn_no);
            this.panel1.Controls.Add(this.btn_yes);
            this.panel1.Controls.Add(this.lbl_newVersion);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(368, 254);
            this.panel1.TabIndex = 9;
            // 
            // UpdateResults
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btn_no;
            this.ClientSize = new Size(368, 254);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "UpdateResults";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Update Results";
            this.Load += new EventHandler(this.UpdateResults_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
