namespace DrareRa.FormControls
{
    partial class MarginSettings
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtBx_right = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_bottom = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_left = new DrareRa.FormControls.FWTextBox(this.components);
            this.txtBx_top = new DrareRa.FormControls.FWTextBox(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtBx_right);
            this.panel1.Controls.Add(this.txtBx_bottom);
            this.panel1.Controls.Add(this.txtBx_left);
            this.panel1.Controls.Add(this.txtBx_top);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(94, 114);
            this.panel1.TabIndex = 0;
            // 
            // txtBx_right
            // 
            this.txtBx_right.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.txtBx_right.Location = new System.Drawing.Point(61, 47);
            this.txtBx_right.MaxLength = 4;
            this.txtBx_right.Name = "txtBx_right";
            this.txtBx_right.Size = new System.Drawing.Size(32, 20);
            this.txtBx_right.TabIndex = 3;
            this.txtBx_right.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBx_right.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_KeyPress);
            this.txtBx_right.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBx_top_KeyUp);
            this.txtBx_right.Leave += new System.EventHandler(this.txtBx_top_Leave);
            // 
            // txtBx_bottom
            // 
            this.txtBx_bottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.txtBx_bottom.Location = new System.Drawing.Point(30, 93);
            this.txtBx_bottom.MaxLength = 4;
            this.txtBx_bottom.Name = "txtBx_bottom";
            this.txtBx_bottom.Size = new System.Drawing.Size(32, 20);
            this.txtBx_bottom.TabIndex = 2;
            this.txtBx_bottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBx_bottom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_KeyPress);
            this.txtBx_bottom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBx_top_KeyUp);
            this.txtBx_bottom.Leave += new System.EventHandler(this.txtBx_top_Leave);
            // 
            // txtBx_left
            // 
            this.txtBx_left.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBx_left.Location = new System.Drawing.Point(-1, 47);
            this.txtBx_left.MaxLength = 4;
            this.txtBx_left.Name = "txtBx_left";
            this.txtBx_left.Size = new System.Drawing.Size(32, 20);
            this.txtBx_left.TabIndex = 2;
            this.txtBx_left.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_KeyPress);
            this.txtBx_left.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBx_top_KeyUp);
            this.txtBx_left.Leave += new System.EventHandler(this.txtBx_top_Leave);
            // 
            // txtBx_top
            // 
            this.txtBx_top.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtBx_top.Location = new System.Drawing.Point(30, -1);
            this.txtBx_top.MaxLength = 4;
            this.txtBx_top.Name = "txtBx_top";
            this.txtBx_top.Size = new System.Drawing.Size(32, 20);
            this.txtBx_top.TabIndex = 1;
            this.txtBx_top.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBx_top.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_KeyPress);
            this.txtBx_top.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBx_top_KeyUp);
            this.txtBx_top.Leave += new System.EventHandler(this.txtBx_top_Leave);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label4.Location = new System.Drawing.Point(31, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 25);
            this.label4.TabIndex = 5;
            this.label4.Text = "%";
            // 
            // MarginSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Name = "MarginSettings";
            this.Size = new System.Drawing.Size(100, 120);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private FWTextBox txtBx_right;
        private FWTextBox txtBx_left;
        private FWTextBox txtBx_top;
        private FWTextBox txtBx_bottom;
        private System.Windows.Forms.Label label4;
    }
}
