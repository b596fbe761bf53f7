/*
 * Shows six song header and layout options as check boxes, copying them in from a SongStyle with
 * SetSettings and back out with GetSettings. Every box shares one CheckedChanged handler that
 * passes the change on as SettingsChanged. While SetSettings is filling the boxes the handler
 * stays silent, so a host can load a style without hearing its own change come back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa
{
    public class AdvancedSongOptions : UserControl
    {
        public event EventHandler SettingsChanged;
        /// <summary>
        /// Set true only while SetSettings runs; the shared handler raises no event while it is
        /// set.
        /// </summary>
        bool Loading;

        private IContainer components;
        private Panel panel1;
        private GroupBox groupBox1;
        private CheckBox ckBx_showChorusName;
        private CheckBox ckBx_namesInCaps;
        private CheckBox ckBx_showVerseName;
        private CheckBox ckBx_showVerseNumber;
        private CheckBox ckBx_textWrapping;
        private CheckBox ckBx_autoFit;

        public AdvancedSongOptions()
        {
            // The designer texts are replaced with resource strings only after InitializeComponent
            // has created the controls; before that the fields would still be null.
            InitializeComponent();
            this.ckBx_namesInCaps.Text = Theming.Theming_NameInCaps;
            this.ckBx_showChorusName.Text = Theming.Theming_ShowChorusName;
            this.ckBx_showVerseName.Text = Theming.Theming_ShowVerseName;
            this.ckBx_showVerseNumber.Text = Theming.Theming_ShowVerseNum;
            this.groupBox1.Text = LangStrings.Word_Header;
            this.ckBx_autoFit.Text = Theming.Theming_AutoFit;
            this.ckBx_textWrapping.Text = Theming.Theming_Wrapping;
            this.Loading = false;
        }

        /// <summary>
        /// Each assignment to Checked can raise CheckedChanged, and the flag mutes it, so loading a
        /// style reports no change.
        /// </summary>
        public void SetSettings(SongStyle style)
        {
            this.Loading = true;

            this.ckBx_namesInCaps.Checked = style.ShowVerseChorusNamesInCaps;
            this.ckBx_showChorusName.Checked = style.ShowChorusName;
            this.ckBx_showVerseName.Checked = style.ShowVerseName;
            this.ckBx_showVerseNumber.Checked = style.ShowVerseNumber;
            ckBx_textWrapping.Checked = style.Wrap;
            this.ckBx_autoFit.Checked = style.AutoSize;

            this.Loading = false;
        }

        /// <summary>
        /// Writes into the passed style and returns that same instance, so properties this control
        /// does not show keep their values.
        /// </summary>
        public SongStyle GetSettings(SongStyle style)
        {
            style.ShowVerseChorusNamesInCaps = this.ckBx_namesInCaps.Checked;
            style.ShowChorusName = this.ckBx_showChorusName.Checked;
            style.ShowVerseName = this.ckBx_showVerseName.Checked;
            style.ShowVerseNumber = this.ckBx_showVerseNumber.Checked;
            style.Wrap = ckBx_textWrapping.Checked;
            style.AutoSize = this.ckBx_autoFit.Checked;

            return style;
        }

        private void ckBx_CheckedChanged(object sender, EventArgs e)
        {
            // The event is passed on with the check box that changed as its sender.
            if (this.SettingsChanged != null && !Loading)
            {
                this.SettingsChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckBx_showChorusName = new System.Windows.Forms.CheckBox();
            this.ckBx_namesInCaps = new System.Windows.Forms.CheckBox();
            this.ckBx_showVerseName = new System.Windows.Forms.CheckBox();
            this.ckBx_showVerseNumber = new System.Windows.Forms.CheckBox();
            this.ckBx_textWrapping = new System.Windows.Forms.CheckBox();
            this.ckBx_autoFit = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0, 115);
            this.panel1.TabIndex = 23;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckBx_showChorusName);
            this.groupBox1.Controls.Add(this.ckBx_namesInCaps);
            this.groupBox1.Controls.Add(this.ckBx_showVerseName);
            this.groupBox1.Controls.Add(this.ckBx_showVerseNumber);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(164, 115);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Header";
            // 
            // ckBx_showChorusName
            // 
            this.ckBx_showChorusName.AutoSize = true;
            this.ckBx_showChorusName.Location = new System.Drawing.Point(6, 42);
            this.ckBx_showChorusName.Name = "ckBx_showChorusName";
            this.ckBx_showChorusName.Size = new System.Drawing.Size(88, 17);
            this.ckBx_showChorusName.TabIndex = 19;
            this.ckBx_showChorusName.Text = "Chorus name";
            this.ckBx_showChorusName.UseVisualStyleBackColor = true;
            this.ckBx_showChorusName.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // ckBx_namesInCaps
            // 
            this.ckBx_namesInCaps.AutoSize = true;
            this.ckBx_namesInCaps.Location = new System.Drawing.Point(6, 88);
            this.ckBx_namesInCaps.Name = "ckBx_namesInCaps";
            this.ckBx_namesInCaps.Size = new System.Drawing.Size(101, 17);
            this.ckBx_namesInCaps.TabIndex = 21;
            this.ckBx_namesInCaps.Text = "Names in CAPS";
            this.ckBx_namesInCaps.UseVisualStyleBackColor = true;
            this.ckBx_namesInCaps.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // ckBx_showVerseName
            // 
            this.ckBx_showVerseName.AutoSize = true;
            this.ckBx_showVerseName.Location = new System.Drawing.Point(6, 19);
            this.ckBx_showVerseName.Name = "ckBx_showVerseName";
            this.ckBx_showVerseName.Size = new System.Drawing.Size(82, 17);
            this.ckBx_showVerseName.TabIndex = 18;
            this.ckBx_showVerseName.Text = "Verse name";
            this.ckBx_showVerseName.UseVisualStyleBackColor = true;
            this.ckBx_showVerseName.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // ckBx_showVerseNumber
            // 
            this.ckBx_showVerseNumber.AutoSize = true;
            this.ckBx_showVerseNumber.Location = new System.Drawing.Point(6, 65);
            this.ckBx_showVerseNumber.Name = "ckBx_showVerseNumber";
            this.ckBx_showVerseNumber.Size = new System.Drawing.Size(91, 17);
            this.ckBx_showVerseNumber.TabIndex = 20;
            this.ckBx_showVerseNumber.Text = "Verse number";
            this.ckBx_showVerseNumber.UseVisualStyleBackColor = true;
            this.ckBx_showVerseNumber.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // ckBx_textWrapping
            // 
            this.ckBx_textWrapping.AutoSize = true;
            this.ckBx_textWrapping.Location = new System.Drawing.Point(171, 19);
            this.ckBx_textWrapping.Name = "ckBx_textWrapping";
            this.ckBx_textWrapping.Size = new System.Drawing.Size(96, 17);
            this.ckBx_textWrapping.TabIndex = 25;
            this.ckBx_textWrapping.Text = "Text Wrapping";
            this.ckBx_textWrapping.UseVisualStyleBackColor = true;
            this.ckBx_textWrapping.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // ckBx_autoFit
            // 
            this.ckBx_autoFit.AutoSize = true;
            this.ckBx_autoFit.Location = new System.Drawing.Point(171, 42);
            this.ckBx_autoFit.Name = "ckBx_autoFit";
            this.ckBx_autoFit.Size = new System.Drawing.Size(62, 17);
            this.ckBx_autoFit.TabIndex = 26;
            this.ckBx_autoFit.Text = "Auto Fit";
            this.ckBx_autoFit.UseVisualStyleBackColor = true;
            this.ckBx_autoFit.CheckedChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // AdvancedSongOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckBx_autoFit);
            this.Controls.Add(this.ckBx_textWrapping);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "AdvancedSongOptions";
            this.Size = new System.Drawing.Size(354, 115);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
