/*
 * Lets the user pick a Bible from a BibleDatabase and set how passages are labelled: verse
 * numbers, passage name format and its position, the Bible name, and auto fit. Two events leave
 * the control. BibleChanged comes from the Bible list and the verse-number box, and
 * SettingsChanged comes from the name format, position and Bible-name controls. UpdateBibleList
 * and ApplySettings set Loading while they change controls, so neither event fires for values set
 * by code. GetSettings reads the controls back into a BibleStyle, turning the combo strings into
 * enum values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.StyleEditors.Advanced
{
    public class AdvancedBibleOptions : UserControl
    {
        public event EventHandler BibleChanged;
        public event EventHandler SettingsChanged;
        /// <summary>
        /// Defaults to false; it is true only inside UpdateBibleList and ApplySettings.
        /// </summary>
        bool Loading;

        private IContainer components;
        private ComboBox cmboBx_bibleSelect;
        private Label label2;
        private CheckBox ckBx_verseNums;
        private ComboBox cmboBx_NamePosition;
        private ComboBox cmboBx_passageName;
        private CheckBox ckBx_includeBibleName;
        private Label lbl_position;
        private Label lbl_label;
        private CheckBox ckBx_autoFit;

        public AdvancedBibleOptions()
        {
            InitializeComponent();
            this.label2.Text = Theming.Theming_BibleUse;
            this.ckBx_verseNums.Text = Theming.Theming_ShowBibleVerseNums;
            this.lbl_label.Text = LangStrings.Word_Label;
            this.lbl_position.Text = LangStrings.Word_Position;
            this.ckBx_includeBibleName.Text = Theming.Theming_BibleName;
            this.ckBx_autoFit.Text = Theming.Theming_AutoFit;

            // Sizes both name combos to fill the space from the wider of the two labels to the
            // right edge. With the designer sizes, the width is 341 - 141 - 6 - 44 = 150 and the
            // combos sit at x = 341 - 150 - 3 = 188. That leaves 3 pixels after the labels, which
            // end at 141 + 44 = 185, and 3 before the edge.
            int width = this.Width - this.lbl_position.Location.X - 6 -
                ((this.lbl_label.Size.Width) > (this.lbl_position.Size.Width) ? (this.lbl_label.Size.Width) : (this.lbl_position.Size.Width));

            this.cmboBx_NamePosition.Size = new Size(width, this.cmboBx_NamePosition.Size.Height);
            this.cmboBx_passageName.Size = new Size(width, this.cmboBx_passageName.Size.Height);

            this.cmboBx_NamePosition.Location = new Point(this.Width - width - 3, this.cmboBx_NamePosition.Location.Y);
            this.cmboBx_passageName.Location = new Point(this.Width - width - 3, this.cmboBx_passageName.Location.Y);

            // Fill the position comboBox
            this.cmboBx_NamePosition.Items.Clear();
            // The items are the enum values' string forms, so ApplySettings and GetSettings must
            // convert through StringEnum to match them.
            foreach (PassageNamePosition value in Enum.GetValues(typeof(PassageNamePosition)))
            {
                this.cmboBx_NamePosition.Items.Add(StringEnum.GetStringValue(value));
            }
            // Selecting index 0 can raise SettingsChanged, but no handler can be attached yet
            // inside the constructor, so the null check skips it. It also gives GetSettings a
            // selection to read.
            this.cmboBx_NamePosition.SelectedIndex = 0;

            // Fill the passage name comboBox
            this.cmboBx_passageName.Items.Clear();
            foreach (PassageName value in Enum.GetValues(typeof(PassageName)))
            {
                this.cmboBx_passageName.Items.Add(StringEnum.GetStringValue(value));
            }
            this.cmboBx_passageName.SelectedIndex = 0;
            this.Loading = false;
        }

        public void UpdateBibleList(BibleDatabase bibleDatabase)
        {
            this.Loading = true;
            // Keeps the selected Bible's Filename, because replacing the DataSource resets the
            // selection.
            object oldIndex = this.cmboBx_bibleSelect.SelectedValue;
                      
            List<Bible> bibleList = new List<Bible>();
            // Only each entry's Value is bound; the keys are not used.
            foreach (var item in bibleDatabase.BibleList)
            {
                bibleList.Add(item.Value);
            }
                     
            if (bibleList.Count > 0)
            {
                this.cmboBx_bibleSelect.DataSource = bibleList;
                this.cmboBx_bibleSelect.DisplayMember = "Name";
                this.cmboBx_bibleSelect.ValueMember = "Filename";

                if (oldIndex != null)
                {
                    this.cmboBx_bibleSelect.SelectedValue = oldIndex;
                }
            }
            else
            {
                // With no Bibles the list is unbound and emptied, so GetBibleIndex then returns
                // the empty string.
                this.cmboBx_bibleSelect.DataSource = null;
                this.cmboBx_bibleSelect.Items.Clear();
            }
            this.Loading = false;
        }

        private void cmboBx_bibleSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.BibleChanged != null && !Loading)
            {
                this.BibleChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns the Filename, which is the ValueMember of the selected Bible, or an empty string
        /// when nothing is selected.
        /// </summary>
        public string GetBibleIndex()
        {
            if (this.cmboBx_bibleSelect.SelectedIndex != -1)
            {
                return this.cmboBx_bibleSelect.SelectedValue.ToString();
            }
            else
            {
                return "";
            }
        }

        public void ApplySettings(BibleStyle bibleStyle)
        {
            this.Loading = true;

            // BibleToUse is matched against each bound Bible's Filename.
            this.cmboBx_bibleSelect.SelectedValue = bibleStyle.BibleToUse;
            this.ckBx_verseNums.Checked = bibleStyle.VerseNums;
            this.cmboBx_passageName.SelectedItem = StringEnum.GetStringValue(bibleStyle.Name);
            this.cmboBx_NamePosition.SelectedItem = StringEnum.GetStringValue(bibleStyle.NamePosition);
            this.ckBx_includeBibleName.Checked = bibleStyle.DisplayBibleName;
            this.ckBx_autoFit.Checked = bibleStyle.AutoSize;

            this.Loading = false;
        }

        public BibleStyle GetSettings(BibleStyle bibleStyle)
        {
            bibleStyle.BibleToUse = this.GetBibleIndex();
            bibleStyle.VerseNums = this.ckBx_verseNums.Checked;
            // Needs an item selected in both combos; the constructor selects the first entry of
            // each.
            bibleStyle.Name = (PassageName)StringEnum.GetEnumFromString(typeof(PassageName), cmboBx_passageName.SelectedItem.ToString());
            bibleStyle.NamePosition = (PassageNamePosition)StringEnum.GetEnumFromString(typeof(PassageNamePosition), cmboBx_NamePosition.SelectedItem.ToString());
            bibleStyle.DisplayBibleName = ckBx_includeBibleName.Checked;
            bibleStyle.AutoSize = ckBx_autoFit.Checked;

            return bibleStyle;
        }

        private void cmboBx_NamePosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SettingsChanged != null && !Loading)
            {
                this.SettingsChanged(sender, e);
            }
        }

        /// <summary>
        /// Verse numbers go out through BibleChanged rather than SettingsChanged.
        /// </summary>
        private void ckBx_verseNums_CheckedChanged(object sender, EventArgs e)
        {
            if (this.BibleChanged != null && !Loading)
            {
                this.BibleChanged(sender, e);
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
            this.cmboBx_bibleSelect = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ckBx_verseNums = new System.Windows.Forms.CheckBox();
            this.cmboBx_NamePosition = new System.Windows.Forms.ComboBox();
            this.cmboBx_passageName = new System.Windows.Forms.ComboBox();
            this.ckBx_includeBibleName = new System.Windows.Forms.CheckBox();
            this.lbl_position = new System.Windows.Forms.Label();
            this.lbl_label = new System.Windows.Forms.Label();
            this.ckBx_autoFit = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cmboBx_bibleSelect
            // 
            this.cmboBx_bibleSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.cmboBx_bibleSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_bibleSelect.FormattingEnabled = true;
            this.cmboBx_bibleSelect.Location = new System.Drawing.Point(107, 3);
            this.cmboBx_bibleSelect.Name = "cmboBx_bibleSelect";
            this.cmboBx_bibleSelect.Size = new System.Drawing.Size(182, 21);
            this.cmboBx_bibleSelect.TabIndex = 7;
            this.cmboBx_bibleSelect.SelectedIndexChanged += new System.EventHandler(this.cmboBx_bibleSelect_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Bible To use";
            // 
            // ckBx_verseNums
            // 
            this.ckBx_verseNums.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ckBx_verseNums.AutoSize = true;
            this.ckBx_verseNums.Location = new System.Drawing.Point(3, 32);
            this.ckBx_verseNums.Name = "ckBx_verseNums";
            this.ckBx_verseNums.Size = new System.Drawing.Size(113, 17);
            this.ckBx_verseNums.TabIndex = 8;
            this.ckBx_verseNums.Text = "Show Verse Nums";
            this.ckBx_verseNums.UseVisualStyleBackColor = true;
            this.ckBx_verseNums.CheckedChanged += new System.EventHandler(this.ckBx_verseNums_CheckedChanged);
            // 
            // cmboBx_NamePosition
            // 
            this.cmboBx_NamePosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.cmboBx_NamePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_NamePosition.FormattingEnabled = true;
            this.cmboBx_NamePosition.Location = new System.Drawing.Point(191, 57);
            this.cmboBx_NamePosition.Name = "cmboBx_NamePosition";
            this.cmboBx_NamePosition.Size = new System.Drawing.Size(121, 21);
            this.cmboBx_NamePosition.TabIndex = 11;
            this.cmboBx_NamePosition.SelectedIndexChanged += new System.EventHandler(this.cmboBx_NamePosition_SelectedIndexChanged);
            // 
            // cmboBx_passageName
            // 
            this.cmboBx_passageName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.cmboBx_passageName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_passageName.FormattingEnabled = true;
            this.cmboBx_passageName.Location = new System.Drawing.Point(191, 30);
            this.cmboBx_passageName.Name = "cmboBx_passageName";
            this.cmboBx_passageName.Size = new System.Drawing.Size(121, 21);
            this.cmboBx_passageName.TabIndex = 12;
            this.cmboBx_passageName.SelectedIndexChanged += new System.EventHandler(this.cmboBx_NamePosition_SelectedIndexChanged);
            // 
            // ckBx_includeBibleName
            // 
            this.ckBx_includeBibleName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ckBx_includeBibleName.AutoSize = true;
            this.ckBx_includeBibleName.Location = new System.Drawing.Point(191, 84);
            this.ckBx_includeBibleName.Name = "ckBx_includeBibleName";
            this.ckBx_includeBibleName.Size = new System.Drawing.Size(118, 17);
            this.ckBx_includeBibleName.TabIndex = 13;
            this.ckBx_includeBibleName.Text = "Include Bible Name";
            this.ckBx_includeBibleName.UseVisualStyleBackColor = true;
            this.ckBx_includeBibleName.CheckedChanged += new System.EventHandler(this.cmboBx_NamePosition_SelectedIndexChanged);
            // 
            // lbl_position
            // 
            this.lbl_position.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_position.AutoSize = true;
            this.lbl_position.Location = new System.Drawing.Point(141, 60);
            this.lbl_position.Name = "lbl_position";
            this.lbl_position.Size = new System.Drawing.Size(44, 13);
            this.lbl_position.TabIndex = 14;
            this.lbl_position.Text = "Position";
            // 
            // lbl_label
            // 
            this.lbl_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_label.AutoSize = true;
            this.lbl_label.Location = new System.Drawing.Point(141, 33);
            this.lbl_label.Name = "lbl_label";
            this.lbl_label.Size = new System.Drawing.Size(33, 13);
            this.lbl_label.TabIndex = 15;
            this.lbl_label.Text = "Label";
            // 
            // ckBx_autoFit
            // 
            this.ckBx_autoFit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ckBx_autoFit.AutoSize = true;
            this.ckBx_autoFit.Location = new System.Drawing.Point(3, 59);
            this.ckBx_autoFit.Name = "ckBx_autoFit";
            this.ckBx_autoFit.Size = new System.Drawing.Size(62, 17);
            this.ckBx_autoFit.TabIndex = 27;
            this.ckBx_autoFit.Text = "Auto Fit";
            this.ckBx_autoFit.UseVisualStyleBackColor = true;
            // 
            // AdvancedBibleOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckBx_autoFit);
            this.Controls.Add(this.lbl_label);
            this.Controls.Add(this.lbl_position);
            this.Controls.Add(this.ckBx_includeBibleName);
            this.Controls.Add(this.cmboBx_passageName);
            this.Controls.Add(this.cmboBx_NamePosition);
            this.Controls.Add(this.ckBx_verseNums);
            this.Controls.Add(this.cmboBx_bibleSelect);
            this.Controls.Add(this.label2);
            this.Name = "AdvancedBibleOptions";
            this.Size = new System.Drawing.Size(341, 121);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
