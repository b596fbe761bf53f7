using System.ComponentModel;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    partial class AddVideoBox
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_Add = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btn_Add
            // 
            this.btn_Add.Anchor = AnchorStyles.None;
            this.btn_Add.Location = new System.Drawing.Point(62, 25);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(102, 23);
            this.btn_Add.TabIndex = 0;
            this.btn_Add.Text = "Add Video";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // AddVideoBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_Add);
            this.Name = "AddVideoBox";
            this.Size = new System.Drawing.Size(238, 80);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
