namespace DrareRa.StyleEditors
{
    partial class TransitionEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lbl_transitionLength = new System.Windows.Forms.Label();
            this.lstBx_mainType = new System.Windows.Forms.ListBox();
            this.lstBx_subType = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numUD_transitionLength = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_transitionLength)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_transitionLength
            // 
            this.lbl_transitionLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_transitionLength.AutoSize = true;
            this.lbl_transitionLength.Location = new System.Drawing.Point(42, 5);
            this.lbl_transitionLength.Name = "lbl_transitionLength";
            this.lbl_transitionLength.Size = new System.Drawing.Size(54, 13);
            this.lbl_transitionLength.TabIndex = 8;
            this.lbl_transitionLength.Text = "Length (s)";
            // 
            // lstBx_mainType
            // 
            this.lstBx_mainType.FormattingEnabled = true;
            this.lstBx_mainType.IntegralHeight = false;
            this.lstBx_mainType.Location = new System.Drawing.Point(3, 41);
            this.lstBx_mainType.Name = "lstBx_mainType";
            this.lstBx_mainType.Size = new System.Drawing.Size(96, 63);
            this.lstBx_mainType.TabIndex = 9;
            this.lstBx_mainType.SelectedIndexChanged += new System.EventHandler(this.lstBx_mainType_SelectedIndexChanged);
            // 
            // lstBx_subType
            // 
            this.lstBx_subType.FormattingEnabled = true;
            this.lstBx_subType.IntegralHeight = false;
            this.lstBx_subType.Location = new System.Drawing.Point(124, 41);
            this.lstBx_subType.Name = "lstBx_subType";
            this.lstBx_subType.Size = new System.Drawing.Size(88, 63);
            this.lstBx_subType.TabIndex = 10;
            this.lstBx_subType.SelectedIndexChanged += new System.EventHandler(this.form_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Image = ((System.Drawing.Image)(ResourcesManager.ArrowRightGrey));
            this.label1.Location = new System.Drawing.Point(105, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 20);
            this.label1.TabIndex = 11;
            this.label1.Text = " ";
            // 
            // numUD_transitionLength
            // 
            this.numUD_transitionLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numUD_transitionLength.DecimalPlaces = 1;
            this.numUD_transitionLength.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.numUD_transitionLength.Location = new System.Drawing.Point(114, 3);
            this.numUD_transitionLength.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUD_transitionLength.Name = "numUD_transitionLength";
            this.numUD_transitionLength.Size = new System.Drawing.Size(55, 20);
            this.numUD_transitionLength.TabIndex = 12;
            this.numUD_transitionLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Main Type";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(139, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Sub Type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TransitionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numUD_transitionLength);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstBx_subType);
            this.Controls.Add(this.lstBx_mainType);
            this.Controls.Add(this.lbl_transitionLength);
            this.Name = "TransitionEditor";
            this.Size = new System.Drawing.Size(215, 174);
            this.Resize += new System.EventHandler(this.TransitionEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numUD_transitionLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_transitionLength;
        private System.Windows.Forms.ListBox lstBx_mainType;
        private System.Windows.Forms.ListBox lstBx_subType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numUD_transitionLength;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
