using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace DrareRa.FormControls
{
    partial class AddImageBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tlStrp_addSet = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_delete = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_importPPT = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(206, 80);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrp_addSet,
            this.tlStrp_delete,
            this.tlStrp_importPPT});
            this.toolStrip1.Location = new System.Drawing.Point(206, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(32, 80);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tlStrp_addSet
            // 
            this.tlStrp_addSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_addSet.Image = global::DrareRa.FormControls.Properties.Resources.addCamera;
            this.tlStrp_addSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_addSet.Name = "tlStrp_addSet";
            this.tlStrp_addSet.Size = new System.Drawing.Size(29, 20);
            this.tlStrp_addSet.Text = "Add New";
            this.tlStrp_addSet.ToolTipText = "Add New Image Set";
            this.tlStrp_addSet.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // tlStrp_delete
            // 
            this.tlStrp_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_delete.Image = global::DrareRa.FormControls.Properties.Resources.cross;
            this.tlStrp_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_delete.Name = "tlStrp_delete";
            this.tlStrp_delete.Size = new System.Drawing.Size(29, 20);
            this.tlStrp_delete.Text = "Delete Set";
            this.tlStrp_delete.ToolTipText = "Delete Image Set";
            this.tlStrp_delete.Click += new System.EventHandler(this.tlStrp_delete_Click);
            // 
            // tlStrp_importPPT
            // 
            this.tlStrp_importPPT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_importPPT.Enabled = false;
            this.tlStrp_importPPT.Image = global::DrareRa.FormControls.Properties.Resources.powerpoint;
            this.tlStrp_importPPT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_importPPT.Name = "tlStrp_importPPT";
            this.tlStrp_importPPT.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_importPPT.Text = "Import PowerPoint";
            this.tlStrp_importPPT.ToolTipText = "Import PowerPoint";
            this.tlStrp_importPPT.Visible = false;
            this.tlStrp_importPPT.Click += new System.EventHandler(this.tlStrp_importPPT_Click);
            // 
            // AddImageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "AddImageBox";
            this.Size = new System.Drawing.Size(238, 80);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private FlowLayoutPanel flowLayoutPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButton tlStrp_addSet;
        private ToolStripButton tlStrp_delete;
        private ToolStripButton tlStrp_importPPT;
    }
}
