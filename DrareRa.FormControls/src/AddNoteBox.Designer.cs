using System.ComponentModel;
using System.Windows.Forms;

namespace DrareRa.FormControls
{
    partial class AddNoteBox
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
            this.components = new System.ComponentModel.Container();
            this.btn_Add = new Button();
            this.txtVerseBox = new FWTextBox(this.components);
            this.lbl_biblePassage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Add
            // 
            this.btn_Add.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_Add.AutoSize = true;
            this.btn_Add.Location = new System.Drawing.Point(190, 47);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(42, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "Add";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // txtVerseBox
            // 
            this.txtVerseBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.txtVerseBox.Location = new System.Drawing.Point(3, 22);
            this.txtVerseBox.Name = "txtVerseBox";
            this.txtVerseBox.Size = new System.Drawing.Size(229, 20);
            this.txtVerseBox.TabIndex = 0;
            this.txtVerseBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVerseBox_KeyDown);
            this.txtVerseBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVerseBox_KeyPress);
            // 
            // lbl_biblePassage
            // 
            this.lbl_biblePassage.AutoSize = true;
            this.lbl_biblePassage.Location = new System.Drawing.Point(4, 4);
            this.lbl_biblePassage.Name = "lbl_biblePassage";
            this.lbl_biblePassage.Size = new System.Drawing.Size(108, 13);
            this.lbl_biblePassage.TabIndex = 8;
            this.lbl_biblePassage.Text = "Title Of Note To Add:";
            // 
            // AddNoteBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_biblePassage);
            this.Controls.Add(this.txtVerseBox);
            this.Controls.Add(this.btn_Add);
            this.Name = "AddNoteBox";
            this.Size = new System.Drawing.Size(235, 87);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_Add;
        private FWTextBox txtVerseBox;
        private System.Windows.Forms.Label lbl_biblePassage;
    }
}
