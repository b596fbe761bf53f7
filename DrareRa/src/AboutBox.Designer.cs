namespace DrareRa
{
    partial class AboutBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.LinkLabel lbl_websiteAddress;
        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Label lbl_website;
        private System.Windows.Forms.Label lbl_Copyright;
        private System.Windows.Forms.Label lbl_versionNum;
        private System.Windows.Forms.Label lbl_copyrightInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private DrareRa.FormControls.MarqueeLabel lbl_developers;
        private System.Windows.Forms.Label lbl_thanks;
        private DrareRa.FormControls.MarqueeLabel lbl_additionalCopyright;
        private DrareRa.FormControls.MarqueeLabel lbl_translatorsScroll;
        private System.Windows.Forms.Label lbl_translators;
        private System.Windows.Forms.Button btn_reportLog;
        private DrareRa.FormControls.MarqueeLabel lbl_thanksScroll;
        private System.Windows.Forms.Panel panel1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrareRa.AboutBox));
            this.btn_ok = new System.Windows.Forms.Button();
            this.lbl_websiteAddress = new System.Windows.Forms.LinkLabel();
            this.lbl_version = new System.Windows.Forms.Label();
            this.lbl_website = new System.Windows.Forms.Label();
            this.lbl_Copyright = new System.Windows.Forms.Label();
            this.lbl_versionNum = new System.Windows.Forms.Label();
            this.lbl_copyrightInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_thanks = new System.Windows.Forms.Label();
            this.lbl_translators = new System.Windows.Forms.Label();
            this.btn_reportLog = new System.Windows.Forms.Button();
            this.lbl_translatorsScroll = new DrareRa.FormControls.MarqueeLabel();
            this.lbl_additionalCopyright = new DrareRa.FormControls.MarqueeLabel();
            this.lbl_developers = new DrareRa.FormControls.MarqueeLabel();
            this.lbl_thanksScroll = new DrareRa.FormControls.MarqueeLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_ok.Location = new System.Drawing.Point(307, 386);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 0;
            this.btn_ok.Text = "Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            // 
            // lbl_websiteAddress
            // 
            this.lbl_websiteAddress.AutoSize = true;
            this.lbl_websiteAddress.Location = new System.Drawing.Point(85, 215);
            this.lbl_websiteAddress.Name = "lbl_websiteAddress";
            this.lbl_websiteAddress.Size = new System.Drawing.Size(138, 15);
            this.lbl_websiteAddress.TabIndex = 2;
            this.lbl_websiteAddress.TabStop = true;
            this.lbl_websiteAddress.Text = "www.project-site.example";
            this.lbl_websiteAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_websiteAddress_LinkClicked);
            // 
            // lbl_version
            // 
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(9, 185);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new System.Drawing.Size(54, 15);
            this.lbl_version.TabIndex = 3;
            this.lbl_version.Text = "Version :";
            // 
            // lbl_website
            // 
            this.lbl_website.AutoSize = true;
            this.lbl_website.Location = new System.Drawing.Point(9, 215);
            this.lbl_website.Name = "lbl_website";
            this.lbl_website.Size = new System.Drawing.Size(57, 15);
            this.lbl_website.TabIndex = 4;
            this.lbl_website.Text = "Website :";
            // 
            // lbl_Copyright
            // 
            this.lbl_Copyright.AutoSize = true;
            this.lbl_Copyright.Location = new System.Drawing.Point(9, 243);
            this.lbl_Copyright.Name = "lbl_Copyright";
            this.lbl_Copyright.Size = new System.Drawing.Size(67, 15);
            this.lbl_Copyright.TabIndex = 5;
            this.lbl_Copyright.Text = "Copyright : ";
            // 
            // lbl_versionNum
            // 
            this.lbl_versionNum.AutoSize = true;
            this.lbl_versionNum.Location = new System.Drawing.Point(85, 185);
            this.lbl_versionNum.Name = "lbl_versionNum";
            this.lbl_versionNum.Size = new System.Drawing.Size(66, 15);
            this.lbl_versionNum.TabIndex = 6;
            this.lbl_versionNum.Text = "lbl_version";
            // 
            // lbl_copyrightInfo
            // 
            this.lbl_copyrightInfo.AutoSize = true;
            this.lbl_copyrightInfo.Location = new System.Drawing.Point(85, 243);
            this.lbl_copyrightInfo.Name = "lbl_copyrightInfo";
            this.lbl_copyrightInfo.Size = new System.Drawing.Size(76, 15);
            this.lbl_copyrightInfo.TabIndex = 7;
            this.lbl_copyrightInfo.Text = "lbl_copyright";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::DrareRa.ResourcesManager.drareralogo_about;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(394, 162);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 296);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "Lead Developers :";
            // 
            // lbl_thanks
            // 
            this.lbl_thanks.AutoSize = true;
            this.lbl_thanks.Location = new System.Drawing.Point(9, 357);
            this.lbl_thanks.Name = "lbl_thanks";
            this.lbl_thanks.Size = new System.Drawing.Size(70, 15);
            this.lbl_thanks.TabIndex = 16;
            this.lbl_thanks.Text = "Thanks To :";
            // 
            // lbl_translators
            // 
            this.lbl_translators.AutoSize = true;
            this.lbl_translators.Location = new System.Drawing.Point(9, 327);
            this.lbl_translators.Name = "lbl_translators";
            this.lbl_translators.Size = new System.Drawing.Size(74, 15);
            this.lbl_translators.TabIndex = 18;
            this.lbl_translators.Text = "Translators :";
            // 
            // btn_reportLog
            // 
            this.btn_reportLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_reportLog.AutoSize = true;
            this.btn_reportLog.Location = new System.Drawing.Point(12, 386);
            this.btn_reportLog.Name = "btn_reportLog";
            this.btn_reportLog.Size = new System.Drawing.Size(75, 23);
            this.btn_reportLog.TabIndex = 20;
            this.btn_reportLog.Text = "Report Log";
            this.btn_reportLog.UseVisualStyleBackColor = true;
            this.btn_reportLog.Click += new System.EventHandler(this.btn_reportLog_Click);
            // 
            // lbl_translatorsScroll
            // 
            this.lbl_translatorsScroll.AutoScrollSpeed = 40;
            this.lbl_translatorsScroll.Location = new System.Drawing.Point(121, 327);
            this.lbl_translatorsScroll.Name = "lbl_translatorsScroll";
            this.lbl_translatorsScroll.Size = new System.Drawing.Size(261, 19);
            this.lbl_translatorsScroll.TabIndex = 19;
            this.lbl_translatorsScroll.Text = "Alex Reed (Hebrew),     Sam Moore (Italiano),     Jo Baker (Deut" +
                "sche),     Chris Dale (Español),     Pat Lane (Español)";
            this.lbl_translatorsScroll.UseCompatibleTextRendering = true;
            // 
            // lbl_additionalCopyright
            // 
            this.lbl_additionalCopyright.AutoScrollSpeed = 40;
            this.lbl_additionalCopyright.Location = new System.Drawing.Point(12, 265);
            this.lbl_additionalCopyright.Name = "lbl_additionalCopyright";
            this.lbl_additionalCopyright.Size = new System.Drawing.Size(370, 19);
            this.lbl_additionalCopyright.TabIndex = 17;
            this.lbl_additionalCopyright.Text = resources.GetString("lbl_additionalCopyright.Text");
            this.lbl_additionalCopyright.UseCompatibleTextRendering = true;
            // 
            // lbl_developers
            // 
            this.lbl_developers.AutoScrollSpeed = 40;
            this.lbl_developers.Location = new System.Drawing.Point(121, 296);
            this.lbl_developers.Name = "lbl_developers";
            this.lbl_developers.Size = new System.Drawing.Size(261, 19);
            this.lbl_developers.TabIndex = 14;
            this.lbl_developers.Text = "Lee Hart (Orbitlane),          Kim Shaw,          Dan Price";
            this.lbl_developers.UseCompatibleTextRendering = true;
            // 
            // lbl_thanksScroll
            // 
            this.lbl_thanksScroll.AutoScrollSpeed = 40;
            this.lbl_thanksScroll.Location = new System.Drawing.Point(121, 357);
            this.lbl_thanksScroll.Name = "lbl_thanksScroll";
            this.lbl_thanksScroll.Size = new System.Drawing.Size(261, 19);
            this.lbl_thanksScroll.TabIndex = 21;
            this.lbl_thanksScroll.Text = "Robin Fell for additions to WPF MediaKit";
            this.lbl_thanksScroll.UseCompatibleTextRendering = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_thanksScroll);
            this.panel1.Controls.Add(this.btn_reportLog);
            this.panel1.Controls.Add(this.lbl_translatorsScroll);
            this.panel1.Controls.Add(this.lbl_translators);
            this.panel1.Controls.Add(this.lbl_additionalCopyright);
            this.panel1.Controls.Add(this.lbl_thanks);
            this.panel1.Controls.Add(this.lbl_developers);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lbl_copyrightInfo);
            this.panel1.Controls.Add(this.lbl_versionNum);
            this.panel1.Controls.Add(this.lbl_Copyright);
            this.panel1.Controls.Add(this.lbl_website);
            this.panel1.Controls.Add(this.lbl_version);
            this.panel1.Controls.Add(this.lbl_websiteAddress);
            this.panel1.Controls.Add(this.btn_ok);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(394, 421);
            this.panel1.TabIndex = 9;
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(394, 421);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About DrareRa";
            this.Load += new System.EventHandler(this.AboutBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
