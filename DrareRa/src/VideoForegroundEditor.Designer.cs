namespace DrareRa
{
    partial class VideoForegroundEditor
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmboBx_videoFill = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmboBx_videoFill
            // 
            this.cmboBx_videoFill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.cmboBx_videoFill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_videoFill.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmboBx_videoFill.FormattingEnabled = true;
            this.cmboBx_videoFill.Location = new System.Drawing.Point(152, 40);
            this.cmboBx_videoFill.Name = "cmboBx_videoFill";
            this.cmboBx_videoFill.Size = new System.Drawing.Size(128, 21);
            this.cmboBx_videoFill.TabIndex = 4;
            this.cmboBx_videoFill.SelectedIndexChanged += new System.EventHandler(this.ckBx_CheckedChanged);
            // 
            // VideoForegroundEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmboBx_videoFill);
            this.Name = "VideoForegroundEditor";
            this.Size = new System.Drawing.Size(432, 106);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ComboBox cmboBx_videoFill;

    }
}
