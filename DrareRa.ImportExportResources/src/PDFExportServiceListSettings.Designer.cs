namespace DrareRa.ImportExportResources
{
    partial class PDFExportServiceListSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.ckBx_fullItems = new System.Windows.Forms.CheckBox();
            this.cmboBx_fontSize = new System.Windows.Forms.ComboBox();
            this.lbl_fontsize = new System.Windows.Forms.Label();
            this.ckBx_verseNums = new System.Windows.Forms.CheckBox();
            this.lbl_copyright = new System.Windows.Forms.Label();
            this.cmboBx_copyright = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(354, 71);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 0;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_save
            // 
            this.btn_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_save.Location = new System.Drawing.Point(273, 71);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 1;
            this.btn_save.Text = "Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // ckBx_fullItems
            // 
            this.ckBx_fullItems.AutoSize = true;
            this.ckBx_fullItems.Location = new System.Drawing.Point(12, 12);
            this.ckBx_fullItems.Name = "ckBx_fullItems";
            this.ckBx_fullItems.Size = new System.Drawing.Size(103, 17);
            this.ckBx_fullItems.TabIndex = 2;
            this.ckBx_fullItems.Text = "Export Full Items";
            this.ckBx_fullItems.UseVisualStyleBackColor = true;
            // 
            // cmboBx_fontSize
            // 
            this.cmboBx_fontSize.FormattingEnabled = true;
            this.cmboBx_fontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.cmboBx_fontSize.Location = new System.Drawing.Point(81, 35);
            this.cmboBx_fontSize.Name = "cmboBx_fontSize";
            this.cmboBx_fontSize.Size = new System.Drawing.Size(63, 21);
            this.cmboBx_fontSize.TabIndex = 7;
            // 
            // lbl_fontsize
            // 
            this.lbl_fontsize.AutoSize = true;
            this.lbl_fontsize.Location = new System.Drawing.Point(9, 38);
            this.lbl_fontsize.Name = "lbl_fontsize";
            this.lbl_fontsize.Size = new System.Drawing.Size(51, 13);
            this.lbl_fontsize.TabIndex = 8;
            this.lbl_fontsize.Text = "Font Size";
            // 
            // ckBx_verseNums
            // 
            this.ckBx_verseNums.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ckBx_verseNums.AutoSize = true;
            this.ckBx_verseNums.Location = new System.Drawing.Point(189, 12);
            this.ckBx_verseNums.Name = "ckBx_verseNums";
            this.ckBx_verseNums.Size = new System.Drawing.Size(120, 17);
            this.ckBx_verseNums.TabIndex = 10;
            this.ckBx_verseNums.Text = "Add Verse Numbers";
            this.ckBx_verseNums.UseVisualStyleBackColor = true;
            // 
            // lbl_copyright
            // 
            this.lbl_copyright.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_copyright.AutoSize = true;
            this.lbl_copyright.Location = new System.Drawing.Point(186, 38);
            this.lbl_copyright.Name = "lbl_copyright";
            this.lbl_copyright.Size = new System.Drawing.Size(79, 13);
            this.lbl_copyright.TabIndex = 12;
            this.lbl_copyright.Text = "Song Copyright";
            // 
            // cmboBx_copyright
            // 
            this.cmboBx_copyright.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmboBx_copyright.FormattingEnabled = true;
            this.cmboBx_copyright.Location = new System.Drawing.Point(285, 35);
            this.cmboBx_copyright.Name = "cmboBx_copyright";
            this.cmboBx_copyright.Size = new System.Drawing.Size(111, 21);
            this.cmboBx_copyright.TabIndex = 11;
            // 
            // PDFExportServiceListSettings
            // 
            this.AcceptButton = this.btn_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(441, 106);
            this.Controls.Add(this.lbl_copyright);
            this.Controls.Add(this.cmboBx_copyright);
            this.Controls.Add(this.ckBx_verseNums);
            this.Controls.Add(this.lbl_fontsize);
            this.Controls.Add(this.cmboBx_fontSize);
            this.Controls.Add(this.ckBx_fullItems);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFExportServiceListSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Service List";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.CheckBox ckBx_fullItems;
        private System.Windows.Forms.ComboBox cmboBx_fontSize;
        private System.Windows.Forms.Label lbl_fontsize;
        private System.Windows.Forms.CheckBox ckBx_verseNums;
        private System.Windows.Forms.Label lbl_copyright;
        private System.Windows.Forms.ComboBox cmboBx_copyright;
    }
}
