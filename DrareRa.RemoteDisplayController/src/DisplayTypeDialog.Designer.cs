namespace DrareRa.RemoteDisplayController
{
    partial class DisplayTypeDialog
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.lbl_type = new System.Windows.Forms.Label();
            this.rdioBtn_stage = new System.Windows.Forms.RadioButton();
            this.rdioBtn_main = new System.Windows.Forms.RadioButton();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_type
            // 
            this.lbl_type.AutoSize = true;
            this.lbl_type.Location = new System.Drawing.Point(12, 9);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.Size = new System.Drawing.Size(113, 13);
            this.lbl_type.TabIndex = 0;
            this.lbl_type.Text = "Choose a display type:";
            // 
            // rdioBtn_stage
            // 
            this.rdioBtn_stage.AutoSize = true;
            this.rdioBtn_stage.Checked = true;
            this.rdioBtn_stage.Location = new System.Drawing.Point(12, 25);
            this.rdioBtn_stage.Name = "rdioBtn_stage";
            this.rdioBtn_stage.Size = new System.Drawing.Size(90, 17);
            this.rdioBtn_stage.TabIndex = 1;
            this.rdioBtn_stage.TabStop = true;
            this.rdioBtn_stage.Text = "Stage Display";
            this.rdioBtn_stage.UseVisualStyleBackColor = true;
            // 
            // rdioBtn_main
            // 
            this.rdioBtn_main.AutoSize = true;
            this.rdioBtn_main.Location = new System.Drawing.Point(12, 48);
            this.rdioBtn_main.Name = "rdioBtn_main";
            this.rdioBtn_main.Size = new System.Drawing.Size(85, 17);
            this.rdioBtn_main.TabIndex = 2;
            this.rdioBtn_main.Text = "Main Display";
            this.rdioBtn_main.UseVisualStyleBackColor = true;
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(197, 69);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(116, 69);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 4;
            this.btn_ok.Text = "Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // DisplayTypeDialog
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(284, 104);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.rdioBtn_stage);
            this.Controls.Add(this.rdioBtn_main);
            this.Controls.Add(this.lbl_type);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayTypeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Display Type";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.RadioButton rdioBtn_main;
        private System.Windows.Forms.RadioButton rdioBtn_stage;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
    }
}
