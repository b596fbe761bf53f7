namespace DrareRa.FormControls
{
    partial class AddBiblePassageBox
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
            this.components = new System.ComponentModel.Container();
            this.btn_Add = new System.Windows.Forms.Button();
            this.lbl_biblePassage = new System.Windows.Forms.Label();
            this.txtVerseBox = new FWTextBox(this.components);
            this.SuspendLayout();
            // 
            // btn_Add
            // 
            this.btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Add.AutoSize = true;
            this.btn_Add.Location = new System.Drawing.Point(193, 47);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(42, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "Add";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // lbl_biblePassage
            // 
            this.lbl_biblePassage.AutoSize = true;
            this.lbl_biblePassage.Location = new System.Drawing.Point(4, 4);
            this.lbl_biblePassage.Name = "lbl_biblePassage";
            this.lbl_biblePassage.Size = new System.Drawing.Size(115, 13);
            this.lbl_biblePassage.TabIndex = 8;
            this.lbl_biblePassage.Text = "Bible Passage To Add:";
            // 
            // txtVerseBox
            // 
            this.txtVerseBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVerseBox.Location = new System.Drawing.Point(3, 22);
            this.txtVerseBox.Name = "txtVerseBox";
            this.txtVerseBox.ShortcutsEnabled = false;
            this.txtVerseBox.Size = new System.Drawing.Size(232, 20);
            this.txtVerseBox.TabIndex = 0;
            this.txtVerseBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVerse_KeyDown);
            this.txtVerseBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVerse_KeyPress);
            // 
            // AddBiblePassageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_biblePassage);
            this.Controls.Add(this.txtVerseBox);
            this.Controls.Add(this.btn_Add);
            this.Name = "AddBiblePassageBox";
            this.Size = new System.Drawing.Size(238, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btn_Add;
        private FWTextBox txtVerseBox;
        private System.Windows.Forms.Label lbl_biblePassage;
    }
}
