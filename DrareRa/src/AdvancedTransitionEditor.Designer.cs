namespace DrareRa
{
    partial class AdvancedTransitionEditor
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmboBx_transitionOut_fore = new System.Windows.Forms.ComboBox();
            this.cmboBx_transitionIn_fore = new System.Windows.Forms.ComboBox();
            this.numUD_transitionLength = new System.Windows.Forms.NumericUpDown();
            this.lbl_transitionLength = new System.Windows.Forms.Label();
            this.cmboBx_transitionOut_back = new System.Windows.Forms.ComboBox();
            this.cmboBx_transitionIn_back = new System.Windows.Forms.ComboBox();
            this.lbl_timing = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_out = new System.Windows.Forms.Label();
            this.lbl_in = new System.Windows.Forms.Label();
            this.lbl_fore1 = new System.Windows.Forms.Label();
            this.lbl_back1 = new System.Windows.Forms.Label();
            this.lbl_fore2 = new System.Windows.Forms.Label();
            this.lbl_back2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckBx_inBehind = new System.Windows.Forms.CheckBox();
            this.sldr_out = new DrareRa.FormControls.DoubleSlider();
            this.sldr_in = new DrareRa.FormControls.DoubleSlider();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_transitionLength)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmboBx_transitionOut_fore
            // 
            this.cmboBx_transitionOut_fore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_transitionOut_fore.DropDownWidth = 140;
            this.cmboBx_transitionOut_fore.FormattingEnabled = true;
            this.cmboBx_transitionOut_fore.IntegralHeight = false;
            this.cmboBx_transitionOut_fore.Location = new System.Drawing.Point(58, 29);
            this.cmboBx_transitionOut_fore.MaxDropDownItems = 12;
            this.cmboBx_transitionOut_fore.Name = "cmboBx_transitionOut_fore";
            this.cmboBx_transitionOut_fore.Size = new System.Drawing.Size(69, 21);
            this.cmboBx_transitionOut_fore.TabIndex = 0;
            this.cmboBx_transitionOut_fore.DropDownClosed += new System.EventHandler(this.form_ValueChanged);
            // 
            // cmboBx_transitionIn_fore
            // 
            this.cmboBx_transitionIn_fore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_transitionIn_fore.DropDownWidth = 140;
            this.cmboBx_transitionIn_fore.FormattingEnabled = true;
            this.cmboBx_transitionIn_fore.IntegralHeight = false;
            this.cmboBx_transitionIn_fore.Location = new System.Drawing.Point(58, 82);
            this.cmboBx_transitionIn_fore.MaxDropDownItems = 12;
            this.cmboBx_transitionIn_fore.Name = "cmboBx_transitionIn_fore";
            this.cmboBx_transitionIn_fore.Size = new System.Drawing.Size(69, 21);
            this.cmboBx_transitionIn_fore.TabIndex = 1;
            this.cmboBx_transitionIn_fore.DropDownClosed += new System.EventHandler(this.form_ValueChanged);
            // 
            // numUD_transitionLength
            // 
            this.numUD_transitionLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numUD_transitionLength.DecimalPlaces = 1;
            this.numUD_transitionLength.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.numUD_transitionLength.Location = new System.Drawing.Point(59, 3);
            this.numUD_transitionLength.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUD_transitionLength.Name = "numUD_transitionLength";
            this.numUD_transitionLength.Size = new System.Drawing.Size(57, 20);
            this.numUD_transitionLength.TabIndex = 7;
            this.numUD_transitionLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbl_transitionLength
            // 
            this.lbl_transitionLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbl_transitionLength.AutoSize = true;
            this.lbl_transitionLength.Location = new System.Drawing.Point(2, 5);
            this.lbl_transitionLength.Name = "lbl_transitionLength";
            this.lbl_transitionLength.Size = new System.Drawing.Size(54, 13);
            this.lbl_transitionLength.TabIndex = 6;
            this.lbl_transitionLength.Text = "Length (s)";
            // 
            // cmboBx_transitionOut_back
            // 
            this.cmboBx_transitionOut_back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmboBx_transitionOut_back.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_transitionOut_back.DropDownWidth = 140;
            this.cmboBx_transitionOut_back.FormattingEnabled = true;
            this.cmboBx_transitionOut_back.IntegralHeight = false;
            this.cmboBx_transitionOut_back.Location = new System.Drawing.Point(147, 29);
            this.cmboBx_transitionOut_back.MaxDropDownItems = 12;
            this.cmboBx_transitionOut_back.Name = "cmboBx_transitionOut_back";
            this.cmboBx_transitionOut_back.Size = new System.Drawing.Size(69, 21);
            this.cmboBx_transitionOut_back.TabIndex = 8;
            this.cmboBx_transitionOut_back.DropDownClosed += new System.EventHandler(this.form_ValueChanged);
            // 
            // cmboBx_transitionIn_back
            // 
            this.cmboBx_transitionIn_back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmboBx_transitionIn_back.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_transitionIn_back.DropDownWidth = 140;
            this.cmboBx_transitionIn_back.FormattingEnabled = true;
            this.cmboBx_transitionIn_back.IntegralHeight = false;
            this.cmboBx_transitionIn_back.Location = new System.Drawing.Point(147, 81);
            this.cmboBx_transitionIn_back.MaxDropDownItems = 12;
            this.cmboBx_transitionIn_back.Name = "cmboBx_transitionIn_back";
            this.cmboBx_transitionIn_back.Size = new System.Drawing.Size(69, 21);
            this.cmboBx_transitionIn_back.TabIndex = 9;
            this.cmboBx_transitionIn_back.DropDownClosed += new System.EventHandler(this.form_ValueChanged);
            // 
            // lbl_timing
            // 
            this.lbl_timing.AutoSize = true;
            this.lbl_timing.Location = new System.Drawing.Point(3, 56);
            this.lbl_timing.Name = "lbl_timing";
            this.lbl_timing.Size = new System.Drawing.Size(38, 13);
            this.lbl_timing.TabIndex = 13;
            this.lbl_timing.Text = "Timing";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 3;
            // 
            // lbl_out
            // 
            this.lbl_out.AutoSize = true;
            this.lbl_out.Location = new System.Drawing.Point(3, 32);
            this.lbl_out.Name = "lbl_out";
            this.lbl_out.Size = new System.Drawing.Size(24, 13);
            this.lbl_out.TabIndex = 14;
            this.lbl_out.Text = "Out";
            // 
            // lbl_in
            // 
            this.lbl_in.AutoSize = true;
            this.lbl_in.Location = new System.Drawing.Point(3, 84);
            this.lbl_in.Name = "lbl_in";
            this.lbl_in.Size = new System.Drawing.Size(16, 13);
            this.lbl_in.TabIndex = 15;
            this.lbl_in.Text = "In";
            // 
            // lbl_fore1
            // 
            this.lbl_fore1.AutoSize = true;
            this.lbl_fore1.Location = new System.Drawing.Point(45, 32);
            this.lbl_fore1.Name = "lbl_fore1";
            this.lbl_fore1.Size = new System.Drawing.Size(13, 13);
            this.lbl_fore1.TabIndex = 16;
            this.lbl_fore1.Text = "F";
            // 
            // lbl_back1
            // 
            this.lbl_back1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_back1.AutoSize = true;
            this.lbl_back1.Location = new System.Drawing.Point(133, 32);
            this.lbl_back1.Name = "lbl_back1";
            this.lbl_back1.Size = new System.Drawing.Size(14, 13);
            this.lbl_back1.TabIndex = 17;
            this.lbl_back1.Text = "B";
            // 
            // lbl_fore2
            // 
            this.lbl_fore2.AutoSize = true;
            this.lbl_fore2.Location = new System.Drawing.Point(45, 84);
            this.lbl_fore2.Name = "lbl_fore2";
            this.lbl_fore2.Size = new System.Drawing.Size(13, 13);
            this.lbl_fore2.TabIndex = 18;
            this.lbl_fore2.Text = "F";
            // 
            // lbl_back2
            // 
            this.lbl_back2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_back2.AutoSize = true;
            this.lbl_back2.Location = new System.Drawing.Point(133, 84);
            this.lbl_back2.Name = "lbl_back2";
            this.lbl_back2.Size = new System.Drawing.Size(14, 13);
            this.lbl_back2.TabIndex = 19;
            this.lbl_back2.Text = "B";
            // 
            // ckBx_inBehind
            // 
            this.ckBx_inBehind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckBx_inBehind.AutoSize = true;
            this.ckBx_inBehind.Location = new System.Drawing.Point(151, 4);
            this.ckBx_inBehind.Name = "ckBx_inBehind";
            this.ckBx_inBehind.Size = new System.Drawing.Size(71, 17);
            this.ckBx_inBehind.TabIndex = 20;
            this.ckBx_inBehind.Text = "In Behind";
            this.ckBx_inBehind.UseVisualStyleBackColor = true;
            // 
            // sldr_out
            // 
            this.sldr_out.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sldr_out.Clipping = true;
            this.sldr_out.Location = new System.Drawing.Point(48, 47);
            this.sldr_out.Name = "sldr_out";
            this.sldr_out.Size = new System.Drawing.Size(168, 18);
            this.sldr_out.SliderImg1 = ResourcesManager.PointerTopGreen;
            this.sldr_out.SliderImg2 = ResourcesManager.PointerTopRed;
            this.sldr_out.SliderPosition = System.Windows.VerticalAlignment.Top;
            this.sldr_out.TabIndex = 11;
            this.sldr_out.Text = "sldr_out";
            this.sldr_out.ToolTip1 = "Transition out begin time";
            this.sldr_out.ToolTip2 = "Transition out end time";
            this.sldr_out.Value1 = 0F;
            this.sldr_out.Value2 = 1F;
            this.sldr_out.ValuesChanged += new System.EventHandler(this.form_ValueChanged);
            // 
            // sldr_in
            // 
            this.sldr_in.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sldr_in.Clipping = true;
            this.sldr_in.Location = new System.Drawing.Point(48, 65);
            this.sldr_in.Name = "sldr_in";
            this.sldr_in.Size = new System.Drawing.Size(168, 18);
            this.sldr_in.SliderImg1 = ResourcesManager.PointerBottomGreen;
            this.sldr_in.SliderImg2 = ResourcesManager.PointerBottomRed;
            this.sldr_in.SliderPosition = System.Windows.VerticalAlignment.Bottom;
            this.sldr_in.TabIndex = 10;
            this.sldr_in.Text = "sldr_in";
            this.sldr_in.ToolTip1 = "Transition in begin time";
            this.sldr_in.ToolTip2 = "Transition in end time";
            this.sldr_in.Value1 = 0F;
            this.sldr_in.Value2 = 1F;
            this.sldr_in.ValuesChanged += new System.EventHandler(this.form_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ckBx_inBehind);
            this.panel1.Controls.Add(this.lbl_fore2);
            this.panel1.Controls.Add(this.lbl_back2);
            this.panel1.Controls.Add(this.numUD_transitionLength);
            this.panel1.Controls.Add(this.cmboBx_transitionIn_fore);
            this.panel1.Controls.Add(this.lbl_transitionLength);
            this.panel1.Controls.Add(this.cmboBx_transitionIn_back);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cmboBx_transitionOut_fore);
            this.panel1.Controls.Add(this.lbl_timing);
            this.panel1.Controls.Add(this.cmboBx_transitionOut_back);
            this.panel1.Controls.Add(this.sldr_out);
            this.panel1.Controls.Add(this.lbl_fore1);
            this.panel1.Controls.Add(this.lbl_back1);
            this.panel1.Controls.Add(this.lbl_in);
            this.panel1.Controls.Add(this.lbl_out);
            this.panel1.Controls.Add(this.sldr_in);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(225, 195);
            this.panel1.TabIndex = 9;
            // 
            // AdvancedTransitionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "AdvancedTransitionEditor";
            this.Size = new System.Drawing.Size(225, 195);
            this.Resize += new System.EventHandler(this.TransitionEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numUD_transitionLength)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmboBx_transitionOut_fore;
        private System.Windows.Forms.ComboBox cmboBx_transitionIn_fore;
        private System.Windows.Forms.NumericUpDown numUD_transitionLength;
        private System.Windows.Forms.Label lbl_transitionLength;
        private System.Windows.Forms.ComboBox cmboBx_transitionOut_back;
        private System.Windows.Forms.ComboBox cmboBx_transitionIn_back;
        private DrareRa.FormControls.DoubleSlider sldr_out;
        private System.Windows.Forms.Label lbl_timing;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_in;
        private System.Windows.Forms.Label lbl_out;
        private DrareRa.FormControls.DoubleSlider sldr_in;
        private System.Windows.Forms.Label lbl_fore1;
        private System.Windows.Forms.Label lbl_back1;
        private System.Windows.Forms.Label lbl_fore2;
        private System.Windows.Forms.Label lbl_back2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox ckBx_inBehind;
        private System.Windows.Forms.Panel panel1;
    }
}
