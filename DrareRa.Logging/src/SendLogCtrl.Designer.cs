namespace DrareRa.Logging
{
    partial class SendLog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendLog));
            this.btn_send = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lbl_selectLog = new System.Windows.Forms.Label();
            this.cmboBx_logFiles = new System.Windows.Forms.ComboBox();
            this.lbl_message = new System.Windows.Forms.Label();
            this.txtBx_message = new System.Windows.Forms.TextBox();
            this.txtBx_replyAddress = new System.Windows.Forms.TextBox();
            this.lbl_replyEmail = new System.Windows.Forms.Label();
            this.ckBx_screenshot = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btn_send
            // 
            this.btn_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_send.Location = new System.Drawing.Point(161, 226);
            this.btn_send.Name = "btn_send";
            this.btn_send.Size = new System.Drawing.Size(75, 23);
            this.btn_send.TabIndex = 6;
            this.btn_send.Text = "Send";
            this.btn_send.UseVisualStyleBackColor = true;
            this.btn_send.Click += new System.EventHandler(this.btn_send_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(242, 226);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 7;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_selectLog
            // 
            this.lbl_selectLog.AutoSize = true;
            this.lbl_selectLog.Location = new System.Drawing.Point(9, 157);
            this.lbl_selectLog.Name = "lbl_selectLog";
            this.lbl_selectLog.Size = new System.Drawing.Size(150, 13);
            this.lbl_selectLog.TabIndex = 4;
            this.lbl_selectLog.Text = "Select a log to send to include";
            // 
            // cmboBx_logFiles
            // 
            this.cmboBx_logFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmboBx_logFiles.FormattingEnabled = true;
            this.cmboBx_logFiles.Location = new System.Drawing.Point(12, 173);
            this.cmboBx_logFiles.Name = "cmboBx_logFiles";
            this.cmboBx_logFiles.Size = new System.Drawing.Size(305, 21);
            this.cmboBx_logFiles.TabIndex = 5;
            // 
            // lbl_message
            // 
            this.lbl_message.AutoSize = true;
            this.lbl_message.Location = new System.Drawing.Point(9, 52);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Size = new System.Drawing.Size(209, 13);
            this.lbl_message.TabIndex = 2;
            this.lbl_message.Text = "Add a message to give us more information";
            // 
            // txtBx_message
            // 
            this.txtBx_message.Location = new System.Drawing.Point(12, 68);
            this.txtBx_message.Multiline = true;
            this.txtBx_message.Name = "txtBx_message";
            this.txtBx_message.Size = new System.Drawing.Size(305, 83);
            this.txtBx_message.TabIndex = 3;
            // 
            // txtBx_replyAddress
            // 
            this.txtBx_replyAddress.Location = new System.Drawing.Point(12, 25);
            this.txtBx_replyAddress.Name = "txtBx_replyAddress";
            this.txtBx_replyAddress.Size = new System.Drawing.Size(305, 20);
            this.txtBx_replyAddress.TabIndex = 1;
            // 
            // lbl_replyEmail
            // 
            this.lbl_replyEmail.AutoSize = true;
            this.lbl_replyEmail.Location = new System.Drawing.Point(9, 9);
            this.lbl_replyEmail.Name = "lbl_replyEmail";
            this.lbl_replyEmail.Size = new System.Drawing.Size(101, 13);
            this.lbl_replyEmail.TabIndex = 0;
            this.lbl_replyEmail.Text = "Reply email address";
            // 
            // ckBx_screenshot
            // 
            this.ckBx_screenshot.AutoSize = true;
            this.ckBx_screenshot.Checked = true;
            this.ckBx_screenshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBx_screenshot.Location = new System.Drawing.Point(12, 202);
            this.ckBx_screenshot.Name = "ckBx_screenshot";
            this.ckBx_screenshot.Size = new System.Drawing.Size(171, 17);
            this.ckBx_screenshot.TabIndex = 8;
            this.ckBx_screenshot.Text = "Include screenshot of last error";
            this.ckBx_screenshot.UseVisualStyleBackColor = true;
            // 
            // SendLog
            // 
            this.AcceptButton = this.btn_send;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(329, 261);
            this.Controls.Add(this.ckBx_screenshot);
            this.Controls.Add(this.txtBx_replyAddress);
            this.Controls.Add(this.lbl_replyEmail);
            this.Controls.Add(this.txtBx_message);
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.cmboBx_logFiles);
            this.Controls.Add(this.lbl_selectLog);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_send);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendLog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feedback";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_send;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_selectLog;
        private System.Windows.Forms.ComboBox cmboBx_logFiles;
        private System.Windows.Forms.Label lbl_message;
        private System.Windows.Forms.TextBox txtBx_message;
        private System.Windows.Forms.TextBox txtBx_replyAddress;
        private System.Windows.Forms.Label lbl_replyEmail;
        private System.Windows.Forms.CheckBox ckBx_screenshot;
    }
}
