using System;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    partial class ExistingLyricsEditorVerse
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
            this.cmboBx_type = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmboBx_type
            // 
            this.cmboBx_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_type.FormattingEnabled = true;
            this.cmboBx_type.Location = new System.Drawing.Point(10, 5);
            this.cmboBx_type.Margin = new System.Windows.Forms.Padding(10, 5, 3, 3);
            this.cmboBx_type.Name = "cmboBx_type";
            this.cmboBx_type.Size = new System.Drawing.Size(150, 21);
            this.cmboBx_type.TabIndex = 1;
            this.cmboBx_type.SelectedIndexChanged += new System.EventHandler(this.cmboBx_type_SelectedIndexChanged);
            // 
            // ExistingLyricsEditorVerse
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmboBx_type);
            this.Name = "ExistingLyricsEditorVerse";
            this.Size = new System.Drawing.Size(330, 32);
            this.Controls.SetChildIndex(this.cmboBx_type, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private ComboBox cmboBx_type;
    }
}
