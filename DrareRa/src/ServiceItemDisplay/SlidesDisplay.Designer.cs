namespace DrareRa.ServiceItemDisplay
{
    partial class SlidesDisplay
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
            this.slidesList1 = new DrareRa.FormControls.ServiceItemLists.SlidesList();
            this.SuspendLayout();
            // 
            // slidesList1
            // 
            this.slidesList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slidesList1.FormattingEnabled = true;
            this.slidesList1.ImageScale = 0.5D;
            this.slidesList1.Location = new System.Drawing.Point(0, 0);
            this.slidesList1.Name = "slidesList1";
            this.slidesList1.Size = new System.Drawing.Size(334, 354);
            this.slidesList1.TabIndex = 0;
            // 
            // SlidesDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.slidesList1);
            this.Name = "SlidesDisplay";
            this.Size = new System.Drawing.Size(334, 354);
            this.Load += new System.EventHandler(this.SlidesDisplay_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private DrareRa.FormControls.ServiceItemLists.SlidesList slidesList1;
    }
}
