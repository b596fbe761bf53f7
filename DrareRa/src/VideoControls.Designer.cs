namespace DrareRa
{
    partial class VideoControls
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
            this.trkVolume = new System.Windows.Forms.TrackBar();
            this.chkRepeat = new System.Windows.Forms.CheckBox();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblOverallEndTime = new System.Windows.Forms.Label();
            this.lblOverallStartTime = new System.Windows.Forms.Label();
            this.panStartPreview = new System.Windows.Forms.Panel();
            this.panEndPreview = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnl_information = new System.Windows.Forms.Panel();
            this.lbl_aspectRatio = new System.Windows.Forms.Label();
            this.lbl_aspectRatioTxt = new System.Windows.Forms.Label();
            this.lbl_audioCodec = new System.Windows.Forms.Label();
            this.lbl_audioCodecTxt = new System.Windows.Forms.Label();
            this.lbl_vidCodec = new System.Windows.Forms.Label();
            this.lbl_resolution = new System.Windows.Forms.Label();
            this.lbl_vidLength = new System.Windows.Forms.Label();
            this.lbl_lengthTxt = new System.Windows.Forms.Label();
            this.lbl_videoCodecTxt = new System.Windows.Forms.Label();
            this.lbl_resolutionTxt = new System.Windows.Forms.Label();
            this.chkMute = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel_DirectXUpdate = new System.Windows.Forms.Panel();
            this.btn_updateDX = new System.Windows.Forms.Button();
            this.lbl_dxUpdate = new System.Windows.Forms.Label();
            this.panel_noDX = new System.Windows.Forms.Panel();
            this.lbl_DxNotExists = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DoubleSlider = new DrareRa.FormControls.DoubleSlider();
            this.pnl_notSupported = new System.Windows.Forms.Panel();
            this.lbl_notSupported = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trkVolume)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.pnl_information.SuspendLayout();
            this.panel_DirectXUpdate.SuspendLayout();
            this.panel_noDX.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_notSupported.SuspendLayout();
            this.SuspendLayout();
            // 
            // trkVolume
            // 
            this.trkVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trkVolume.Location = new System.Drawing.Point(27, 221);
            this.trkVolume.Maximum = 100;
            this.trkVolume.Name = "trkVolume";
            this.trkVolume.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trkVolume.Size = new System.Drawing.Size(45, 111);
            this.trkVolume.TabIndex = 4;
            this.trkVolume.TickFrequency = 10;
            this.trkVolume.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkVolume_MouseUp);
            // 
            // chkRepeat
            // 
            this.chkRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkRepeat.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRepeat.AutoSize = true;
            this.chkRepeat.Image = ResourcesManager.LoopVideo;
            this.chkRepeat.Location = new System.Drawing.Point(67, 227);
            this.chkRepeat.Name = "chkRepeat";
            this.chkRepeat.Size = new System.Drawing.Size(38, 38);
            this.chkRepeat.TabIndex = 7;
            this.chkRepeat.UseVisualStyleBackColor = true;
            this.chkRepeat.CheckedChanged += new System.EventHandler(this.on_propertyChanged);
            // 
            // lblEndTime
            // 
            this.lblEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEndTime.AutoSize = true;
            this.lblEndTime.Location = new System.Drawing.Point(248, 64);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new System.Drawing.Size(34, 13);
            this.lblEndTime.TabIndex = 12;
            this.lblEndTime.Text = "00:00";
            // 
            // lblStartTime
            // 
            this.lblStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new System.Drawing.Point(71, 64);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(34, 13);
            this.lblStartTime.TabIndex = 12;
            this.lblStartTime.Text = "00:00";
            // 
            // lblOverallEndTime
            // 
            this.lblOverallEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOverallEndTime.AutoSize = true;
            this.lblOverallEndTime.Location = new System.Drawing.Point(288, 35);
            this.lblOverallEndTime.Name = "lblOverallEndTime";
            this.lblOverallEndTime.Size = new System.Drawing.Size(34, 13);
            this.lblOverallEndTime.TabIndex = 12;
            this.lblOverallEndTime.Text = "00:00";
            // 
            // lblOverallStartTime
            // 
            this.lblOverallStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOverallStartTime.AutoSize = true;
            this.lblOverallStartTime.Location = new System.Drawing.Point(31, 35);
            this.lblOverallStartTime.Name = "lblOverallStartTime";
            this.lblOverallStartTime.Size = new System.Drawing.Size(34, 13);
            this.lblOverallStartTime.TabIndex = 12;
            this.lblOverallStartTime.Text = "00:00";
            // 
            // panStartPreview
            // 
            this.panStartPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panStartPreview.Location = new System.Drawing.Point(32, 80);
            this.panStartPreview.Name = "panStartPreview";
            this.panStartPreview.Size = new System.Drawing.Size(120, 135);
            this.panStartPreview.TabIndex = 14;
            // 
            // panEndPreview
            // 
            this.panEndPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panEndPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panEndPreview.Location = new System.Drawing.Point(200, 80);
            this.panEndPreview.Name = "panEndPreview";
            this.panEndPreview.Size = new System.Drawing.Size(120, 135);
            this.panEndPreview.TabIndex = 14;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.pnl_information);
            this.groupBox1.Location = new System.Drawing.Point(130, 221);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(192, 111);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Video Information";
            // 
            // pnl_information
            // 
            this.pnl_information.Controls.Add(this.lbl_aspectRatio);
            this.pnl_information.Controls.Add(this.lbl_aspectRatioTxt);
            this.pnl_information.Controls.Add(this.lbl_audioCodec);
            this.pnl_information.Controls.Add(this.lbl_audioCodecTxt);
            this.pnl_information.Controls.Add(this.lbl_vidCodec);
            this.pnl_information.Controls.Add(this.lbl_resolution);
            this.pnl_information.Controls.Add(this.lbl_vidLength);
            this.pnl_information.Controls.Add(this.lbl_lengthTxt);
            this.pnl_information.Controls.Add(this.lbl_videoCodecTxt);
            this.pnl_information.Controls.Add(this.lbl_resolutionTxt);
            this.pnl_information.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_information.Location = new System.Drawing.Point(3, 16);
            this.pnl_information.Name = "pnl_information";
            this.pnl_information.Size = new System.Drawing.Size(186, 92);
            this.pnl_information.TabIndex = 1;
            // 
            // lbl_aspectRatio
            // 
            this.lbl_aspectRatio.AutoSize = true;
            this.lbl_aspectRatio.Location = new System.Drawing.Point(89, 40);
            this.lbl_aspectRatio.Name = "lbl_aspectRatio";
            this.lbl_aspectRatio.Size = new System.Drawing.Size(35, 13);
            this.lbl_aspectRatio.TabIndex = 10;
            this.lbl_aspectRatio.Text = "label5";
            // 
            // lbl_aspectRatioTxt
            // 
            this.lbl_aspectRatioTxt.AutoSize = true;
            this.lbl_aspectRatioTxt.Location = new System.Drawing.Point(3, 40);
            this.lbl_aspectRatioTxt.Name = "lbl_aspectRatioTxt";
            this.lbl_aspectRatioTxt.Size = new System.Drawing.Size(71, 13);
            this.lbl_aspectRatioTxt.TabIndex = 9;
            this.lbl_aspectRatioTxt.Text = "Aspect Ratio:";
            // 
            // lbl_audioCodec
            // 
            this.lbl_audioCodec.AutoSize = true;
            this.lbl_audioCodec.Location = new System.Drawing.Point(89, 74);
            this.lbl_audioCodec.Name = "lbl_audioCodec";
            this.lbl_audioCodec.Size = new System.Drawing.Size(35, 13);
            this.lbl_audioCodec.TabIndex = 8;
            this.lbl_audioCodec.Text = "label7";
            // 
            // lbl_audioCodecTxt
            // 
            this.lbl_audioCodecTxt.AutoSize = true;
            this.lbl_audioCodecTxt.Location = new System.Drawing.Point(3, 74);
            this.lbl_audioCodecTxt.Name = "lbl_audioCodecTxt";
            this.lbl_audioCodecTxt.Size = new System.Drawing.Size(71, 13);
            this.lbl_audioCodecTxt.TabIndex = 7;
            this.lbl_audioCodecTxt.Text = "Audio Codec:";
            // 
            // lbl_vidCodec
            // 
            this.lbl_vidCodec.AutoSize = true;
            this.lbl_vidCodec.Location = new System.Drawing.Point(89, 57);
            this.lbl_vidCodec.Name = "lbl_vidCodec";
            this.lbl_vidCodec.Size = new System.Drawing.Size(35, 13);
            this.lbl_vidCodec.TabIndex = 6;
            this.lbl_vidCodec.Text = "label6";
            // 
            // lbl_resolution
            // 
            this.lbl_resolution.AutoSize = true;
            this.lbl_resolution.Location = new System.Drawing.Point(89, 23);
            this.lbl_resolution.Name = "lbl_resolution";
            this.lbl_resolution.Size = new System.Drawing.Size(35, 13);
            this.lbl_resolution.TabIndex = 5;
            this.lbl_resolution.Text = "label5";
            // 
            // lbl_vidLength
            // 
            this.lbl_vidLength.AutoSize = true;
            this.lbl_vidLength.Location = new System.Drawing.Point(89, 6);
            this.lbl_vidLength.Name = "lbl_vidLength";
            this.lbl_vidLength.Size = new System.Drawing.Size(35, 13);
            this.lbl_vidLength.TabIndex = 4;
            this.lbl_vidLength.Text = "label4";
            // 
            // lbl_lengthTxt
            // 
            this.lbl_lengthTxt.AutoSize = true;
            this.lbl_lengthTxt.Location = new System.Drawing.Point(3, 6);
            this.lbl_lengthTxt.Name = "lbl_lengthTxt";
            this.lbl_lengthTxt.Size = new System.Drawing.Size(43, 13);
            this.lbl_lengthTxt.TabIndex = 3;
            this.lbl_lengthTxt.Text = "Length:";
            // 
            // lbl_videoCodecTxt
            // 
            this.lbl_videoCodecTxt.AutoSize = true;
            this.lbl_videoCodecTxt.Location = new System.Drawing.Point(3, 57);
            this.lbl_videoCodecTxt.Name = "lbl_videoCodecTxt";
            this.lbl_videoCodecTxt.Size = new System.Drawing.Size(71, 13);
            this.lbl_videoCodecTxt.TabIndex = 2;
            this.lbl_videoCodecTxt.Text = "Video Codec:";
            // 
            // lbl_resolutionTxt
            // 
            this.lbl_resolutionTxt.AutoSize = true;
            this.lbl_resolutionTxt.Location = new System.Drawing.Point(3, 23);
            this.lbl_resolutionTxt.Name = "lbl_resolutionTxt";
            this.lbl_resolutionTxt.Size = new System.Drawing.Size(60, 13);
            this.lbl_resolutionTxt.TabIndex = 1;
            this.lbl_resolutionTxt.Text = "Resolution:";
            // 
            // chkMute
            // 
            this.chkMute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkMute.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkMute.AutoSize = true;
            this.chkMute.Image = ResourcesManager.VolumeUpIcon;
            this.chkMute.Location = new System.Drawing.Point(67, 294);
            this.chkMute.Name = "chkMute";
            this.chkMute.Size = new System.Drawing.Size(38, 38);
            this.chkMute.TabIndex = 16;
            this.chkMute.UseVisualStyleBackColor = true;
            this.chkMute.CheckedChanged += new System.EventHandler(this.chkMute_CheckedChanged);
            // 
            // panel_DirectXUpdate
            // 
            this.panel_DirectXUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_DirectXUpdate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_DirectXUpdate.Controls.Add(this.btn_updateDX);
            this.panel_DirectXUpdate.Controls.Add(this.lbl_dxUpdate);
            this.panel_DirectXUpdate.Location = new System.Drawing.Point(35, 93);
            this.panel_DirectXUpdate.Name = "panel_DirectXUpdate";
            this.panel_DirectXUpdate.Size = new System.Drawing.Size(282, 83);
            this.panel_DirectXUpdate.TabIndex = 0;
            this.panel_DirectXUpdate.Visible = false;
            // 
            // btn_updateDX
            // 
            this.btn_updateDX.Location = new System.Drawing.Point(104, 54);
            this.btn_updateDX.Name = "btn_updateDX";
            this.btn_updateDX.Size = new System.Drawing.Size(75, 23);
            this.btn_updateDX.TabIndex = 0;
            this.btn_updateDX.Text = "Update";
            this.btn_updateDX.UseVisualStyleBackColor = true;
            this.btn_updateDX.Click += new System.EventHandler(this.btn_updateDX_Click);
            // 
            // lbl_dxUpdate
            // 
            this.lbl_dxUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_dxUpdate.Location = new System.Drawing.Point(18, 7);
            this.lbl_dxUpdate.Name = "lbl_dxUpdate";
            this.lbl_dxUpdate.Size = new System.Drawing.Size(245, 44);
            this.lbl_dxUpdate.TabIndex = 1;
            this.lbl_dxUpdate.Text = "DirectX 9.0c is not up to date. Would you like to download the additional DirectX" +
    " files required? (~4MB)";
            this.lbl_dxUpdate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel_noDX
            // 
            this.panel_noDX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_noDX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_noDX.Controls.Add(this.lbl_DxNotExists);
            this.panel_noDX.Location = new System.Drawing.Point(35, 122);
            this.panel_noDX.Name = "panel_noDX";
            this.panel_noDX.Size = new System.Drawing.Size(282, 65);
            this.panel_noDX.TabIndex = 17;
            this.panel_noDX.Visible = false;
            // 
            // lbl_DxNotExists
            // 
            this.lbl_DxNotExists.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_DxNotExists.Location = new System.Drawing.Point(11, 10);
            this.lbl_DxNotExists.Name = "lbl_DxNotExists";
            this.lbl_DxNotExists.Size = new System.Drawing.Size(259, 43);
            this.lbl_DxNotExists.TabIndex = 1;
            this.lbl_DxNotExists.Text = "DirectX 9.0c is required to play videos without VLC. Please install DirectX 9.0c" +
    " and restart DrareRa";
            this.lbl_DxNotExists.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnl_notSupported);
            this.panel1.Controls.Add(this.panel_noDX);
            this.panel1.Controls.Add(this.panel_DirectXUpdate);
            this.panel1.Controls.Add(this.chkMute);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.panEndPreview);
            this.panel1.Controls.Add(this.panStartPreview);
            this.panel1.Controls.Add(this.lblStartTime);
            this.panel1.Controls.Add(this.lblOverallStartTime);
            this.panel1.Controls.Add(this.lblOverallEndTime);
            this.panel1.Controls.Add(this.lblEndTime);
            this.panel1.Controls.Add(this.chkRepeat);
            this.panel1.Controls.Add(this.DoubleSlider);
            this.panel1.Controls.Add(this.trkVolume);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(352, 347);
            this.panel1.TabIndex = 9;
            // 
            // DoubleSlider
            // 
            this.DoubleSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DoubleSlider.Location = new System.Drawing.Point(71, 20);
            this.DoubleSlider.Name = "DoubleSlider";
            this.DoubleSlider.Size = new System.Drawing.Size(211, 28);
            this.DoubleSlider.SliderImg1 = ResourcesManager.SliderTopGreen;
            this.DoubleSlider.SliderImg2 = ResourcesManager.SliderTopRed;
            this.DoubleSlider.TabIndex = 6;
            this.DoubleSlider.ToolTip1 = null;
            this.DoubleSlider.ToolTip2 = null;
            this.DoubleSlider.Value1 = 0F;
            this.DoubleSlider.Value2 = 1F;
            this.DoubleSlider.ValuesChanged += new System.EventHandler(this.DoubleSlider_ValuesChanged);
            this.DoubleSlider.ValuesChanging += new System.EventHandler(this.DoubleSlider_ValuesChanging);
            // 
            // pnl_notSupported
            // 
            this.pnl_notSupported.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_notSupported.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_notSupported.Controls.Add(this.lbl_notSupported);
            this.pnl_notSupported.Location = new System.Drawing.Point(35, 110);
            this.pnl_notSupported.Name = "pnl_notSupported";
            this.pnl_notSupported.Size = new System.Drawing.Size(282, 65);
            this.pnl_notSupported.TabIndex = 18;
            this.pnl_notSupported.Visible = false;
            // 
            // lbl_notSupported
            // 
            this.lbl_notSupported.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_notSupported.Location = new System.Drawing.Point(11, 10);
            this.lbl_notSupported.Name = "lbl_notSupported";
            this.lbl_notSupported.Size = new System.Drawing.Size(259, 43);
            this.lbl_notSupported.TabIndex = 1;
            this.lbl_notSupported.Text = "This video type is not completely supported. Consider using VLC mode in advanced" +
    " tab";
            this.lbl_notSupported.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // VideoControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "VideoControls";
            this.Size = new System.Drawing.Size(352, 347);
            this.SizeChanged += new System.EventHandler(this.VideoControls_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.trkVolume)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.pnl_information.ResumeLayout(false);
            this.pnl_information.PerformLayout();
            this.panel_DirectXUpdate.ResumeLayout(false);
            this.panel_noDX.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnl_notSupported.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TrackBar trkVolume;
        private DrareRa.FormControls.DoubleSlider DoubleSlider;
        private System.Windows.Forms.CheckBox chkRepeat;
        private System.Windows.Forms.Label lblEndTime;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblOverallEndTime;
        private System.Windows.Forms.Label lblOverallStartTime;
        private System.Windows.Forms.Panel panStartPreview;
        private System.Windows.Forms.Panel panEndPreview;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkMute;
        private System.Windows.Forms.Label lbl_videoCodecTxt;
        private System.Windows.Forms.Label lbl_resolutionTxt;
        private System.Windows.Forms.Label lbl_lengthTxt;
        private System.Windows.Forms.Panel pnl_information;
        private System.Windows.Forms.Label lbl_vidCodec;
        private System.Windows.Forms.Label lbl_resolution;
        private System.Windows.Forms.Label lbl_vidLength;
        private System.Windows.Forms.Label lbl_audioCodec;
        private System.Windows.Forms.Label lbl_audioCodecTxt;
        private System.Windows.Forms.Label lbl_aspectRatio;
        private System.Windows.Forms.Label lbl_aspectRatioTxt;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel_DirectXUpdate;
        private System.Windows.Forms.Button btn_updateDX;
        private System.Windows.Forms.Label lbl_dxUpdate;
        private System.Windows.Forms.Panel panel_noDX;
        private System.Windows.Forms.Label lbl_DxNotExists;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnl_notSupported;
        private System.Windows.Forms.Label lbl_notSupported;
    }
}
