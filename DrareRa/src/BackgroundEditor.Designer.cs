namespace DrareRa
{
    partial class BackgroundEditor
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabCtrl_styleBackground;
        private System.Windows.Forms.TabPage tabStyleBackground_solidColor;
        private DrareRa.FormControls.ColorSwatch swatch_solidColor;
        private System.Windows.Forms.TabPage tabStyleBackground_gradient;
        private System.Windows.Forms.ComboBox cmboBx_gradientType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DrareRa.FormControls.ColorSwatch swatch_gradient2;
        private DrareRa.FormControls.ColorSwatch swatch_gradient1;
        private System.Windows.Forms.CheckBox ckBx_reflected;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabStyleBackground_media;
        private DrareRa.FormControls.FileSelector fileSelector1;
        private System.Windows.Forms.ImageList backgroundTypeImages;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabCtrl_styleBackground = new System.Windows.Forms.TabControl();
            this.tabStyleBackground_solidColor = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.swatch_solidColor = new DrareRa.FormControls.ColorSwatch();
            this.tabStyleBackground_gradient = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ckBx_reflected = new System.Windows.Forms.CheckBox();
            this.swatch_gradient2 = new DrareRa.FormControls.ColorSwatch();
            this.swatch_gradient1 = new DrareRa.FormControls.ColorSwatch();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmboBx_gradientType = new System.Windows.Forms.ComboBox();
            this.tabStyleBackground_media = new System.Windows.Forms.TabPage();
            this.fileSelector1 = new DrareRa.FormControls.FileSelector();
            this.backgroundTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.tabCtrl_styleBackground.SuspendLayout();
            this.tabStyleBackground_solidColor.SuspendLayout();
            this.tabStyleBackground_gradient.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabStyleBackground_media.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl_styleBackground
            // 
            this.tabCtrl_styleBackground.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabCtrl_styleBackground.Controls.Add(this.tabStyleBackground_solidColor);
            this.tabCtrl_styleBackground.Controls.Add(this.tabStyleBackground_gradient);
            this.tabCtrl_styleBackground.Controls.Add(this.tabStyleBackground_media);
            this.tabCtrl_styleBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl_styleBackground.ImageList = this.backgroundTypeImages;
            this.tabCtrl_styleBackground.ItemSize = new System.Drawing.Size(32, 28);
            this.tabCtrl_styleBackground.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl_styleBackground.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl_styleBackground.Multiline = true;
            this.tabCtrl_styleBackground.Name = "tabCtrl_styleBackground";
            this.tabCtrl_styleBackground.Padding = new System.Drawing.Point(0, 0);
            this.tabCtrl_styleBackground.SelectedIndex = 0;
            this.tabCtrl_styleBackground.Size = new System.Drawing.Size(541, 130);
            this.tabCtrl_styleBackground.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtrl_styleBackground.TabIndex = 2;
            this.tabCtrl_styleBackground.TabStop = false;
            this.tabCtrl_styleBackground.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_styleBackgroundType_SelectedIndexChanged);
            // 
            // tabStyleBackground_solidColor
            // 
            this.tabStyleBackground_solidColor.Controls.Add(this.label3);
            this.tabStyleBackground_solidColor.Controls.Add(this.swatch_solidColor);
            this.tabStyleBackground_solidColor.Location = new System.Drawing.Point(32, 4);
            this.tabStyleBackground_solidColor.Name = "tabStyleBackground_solidColor";
            this.tabStyleBackground_solidColor.Size = new System.Drawing.Size(505, 122);
            this.tabStyleBackground_solidColor.TabIndex = 0;
            this.tabStyleBackground_solidColor.Text = "Colour";
            this.tabStyleBackground_solidColor.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(160, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 15);
            this.label3.TabIndex = 3;
            this.label3.Text = "Colour";
            // 
            // swatch_solidColor
            // 
            this.swatch_solidColor.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.swatch_solidColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.swatch_solidColor.Location = new System.Drawing.Point(209, 38);
            this.swatch_solidColor.Name = "swatch_solidColor";
            this.swatch_solidColor.SelectedColor = System.Drawing.Color.Black;
            this.swatch_solidColor.Size = new System.Drawing.Size(80, 45);
            this.swatch_solidColor.TabIndex = 2;
            this.swatch_solidColor.Click += new System.EventHandler(this.styleChanged_Click);
            // 
            // tabStyleBackground_gradient
            // 
            this.tabStyleBackground_gradient.Controls.Add(this.panel3);
            this.tabStyleBackground_gradient.Controls.Add(this.panel2);
            this.tabStyleBackground_gradient.Controls.Add(this.panel1);
            this.tabStyleBackground_gradient.Controls.Add(this.ckBx_reflected);
            this.tabStyleBackground_gradient.Controls.Add(this.swatch_gradient2);
            this.tabStyleBackground_gradient.Controls.Add(this.swatch_gradient1);
            this.tabStyleBackground_gradient.Controls.Add(this.label2);
            this.tabStyleBackground_gradient.Controls.Add(this.label1);
            this.tabStyleBackground_gradient.Controls.Add(this.cmboBx_gradientType);
            this.tabStyleBackground_gradient.Location = new System.Drawing.Point(32, 4);
            this.tabStyleBackground_gradient.Margin = new System.Windows.Forms.Padding(0);
            this.tabStyleBackground_gradient.Name = "tabStyleBackground_gradient";
            this.tabStyleBackground_gradient.Size = new System.Drawing.Size(505, 122);
            this.tabStyleBackground_gradient.TabIndex = 1;
            this.tabStyleBackground_gradient.Text = "Gradient";
            this.tabStyleBackground_gradient.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.elementHost1);
            this.panel3.Location = new System.Drawing.Point(230, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(272, 116);
            this.panel3.TabIndex = 21;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(270, 114);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel2.Location = new System.Drawing.Point(221, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(3, 100);
            this.panel2.TabIndex = 20;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel1.Location = new System.Drawing.Point(115, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(3, 100);
            this.panel1.TabIndex = 19;
            // 
            // ckBx_reflected
            // 
            this.ckBx_reflected.AutoSize = true;
            this.ckBx_reflected.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckBx_reflected.Location = new System.Drawing.Point(124, 43);
            this.ckBx_reflected.Name = "ckBx_reflected";
            this.ckBx_reflected.Size = new System.Drawing.Size(78, 19);
            this.ckBx_reflected.TabIndex = 8;
            this.ckBx_reflected.Text = "Reflected";
            this.ckBx_reflected.UseVisualStyleBackColor = true;
            this.ckBx_reflected.CheckedChanged += new System.EventHandler(this.ckBx_reflected_CheckedChanged);
            // 
            // swatch_gradient2
            // 
            this.swatch_gradient2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.swatch_gradient2.Location = new System.Drawing.Point(51, 60);
            this.swatch_gradient2.Name = "swatch_gradient2";
            this.swatch_gradient2.SelectedColor = System.Drawing.Color.White;
            this.swatch_gradient2.Size = new System.Drawing.Size(60, 32);
            this.swatch_gradient2.TabIndex = 5;
            this.swatch_gradient2.Click += new System.EventHandler(this.styleChanged_Click);
            // 
            // swatch_gradient1
            // 
            this.swatch_gradient1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.swatch_gradient1.Location = new System.Drawing.Point(51, 25);
            this.swatch_gradient1.Name = "swatch_gradient1";
            this.swatch_gradient1.SelectedColor = System.Drawing.Color.Black;
            this.swatch_gradient1.Size = new System.Drawing.Size(60, 32);
            this.swatch_gradient1.TabIndex = 4;
            this.swatch_gradient1.Click += new System.EventHandler(this.styleChanged_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(-1, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "Colour 2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(-1, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Colour 1";
            // 
            // cmboBx_gradientType
            // 
            this.cmboBx_gradientType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_gradientType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmboBx_gradientType.FormattingEnabled = true;
            this.cmboBx_gradientType.Items.AddRange(new object[] {
            "Linear",
            "Radial"});
            this.cmboBx_gradientType.Location = new System.Drawing.Point(124, 16);
            this.cmboBx_gradientType.Name = "cmboBx_gradientType";
            this.cmboBx_gradientType.Size = new System.Drawing.Size(92, 21);
            this.cmboBx_gradientType.TabIndex = 0;
            this.cmboBx_gradientType.SelectedIndexChanged += new System.EventHandler(this.cmboBx_gradientType_SelectedIndexChanged);
            // 
            // tabStyleBackground_media
            // 
            this.tabStyleBackground_media.Controls.Add(this.fileSelector1);
            this.tabStyleBackground_media.Location = new System.Drawing.Point(32, 4);
            this.tabStyleBackground_media.Margin = new System.Windows.Forms.Padding(0);
            this.tabStyleBackground_media.Name = "tabStyleBackground_media";
            this.tabStyleBackground_media.Size = new System.Drawing.Size(505, 122);
            this.tabStyleBackground_media.TabIndex = 4;
            this.tabStyleBackground_media.Text = "Media";
            this.tabStyleBackground_media.UseVisualStyleBackColor = true;
            // 
            // fileSelector1
            // 
            this.fileSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelector1.Location = new System.Drawing.Point(0, 0);
            this.fileSelector1.Margin = new System.Windows.Forms.Padding(0);
            this.fileSelector1.Name = "fileSelector1";
            this.fileSelector1.Size = new System.Drawing.Size(505, 122);
            this.fileSelector1.TabIndex = 0;
            this.fileSelector1.SelectedFileChanged += new System.EventHandler(this.fileSelector1_selectedFileChanged);
            this.fileSelector1.OptionsButtonClicked += new System.EventHandler(this.fileSelector_Options);
            // 
            // backgroundTypeImages
            // 
            this.backgroundTypeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.backgroundTypeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.backgroundTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BackgroundEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCtrl_styleBackground);
            this.Name = "BackgroundEditor";
            this.Size = new System.Drawing.Size(541, 130);
            this.tabCtrl_styleBackground.ResumeLayout(false);
            this.tabStyleBackground_solidColor.ResumeLayout(false);
            this.tabStyleBackground_solidColor.PerformLayout();
            this.tabStyleBackground_gradient.ResumeLayout(false);
            this.tabStyleBackground_gradient.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabStyleBackground_media.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
