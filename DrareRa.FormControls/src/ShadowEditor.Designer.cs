namespace DrareRa.FormControls
{
    partial class ShadowEditor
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
            this.lbl_angle = new System.Windows.Forms.Label();
            this.lbl_blur = new System.Windows.Forms.Label();
            this.lbl_distance = new System.Windows.Forms.Label();
            this.lbl_degrees = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBx_angle = new DrareRa.FormControls.FWTextBox(this.components);
            this.slider_distance = new DrareRa.FormControls.DoubleSlider();
            this.slider_blur = new DrareRa.FormControls.DoubleSlider();
            this.rotatry_angle = new DrareRa.FormControls.Rotatry();
            this.SuspendLayout();
            // 
            // lbl_angle
            // 
            this.lbl_angle.AutoSize = true;
            this.lbl_angle.Location = new System.Drawing.Point(3, 47);
            this.lbl_angle.Name = "lbl_angle";
            this.lbl_angle.Size = new System.Drawing.Size(34, 13);
            this.lbl_angle.TabIndex = 3;
            this.lbl_angle.Text = "Angle";
            // 
            // lbl_blur
            // 
            this.lbl_blur.AutoSize = true;
            this.lbl_blur.Location = new System.Drawing.Point(3, 89);
            this.lbl_blur.Name = "lbl_blur";
            this.lbl_blur.Size = new System.Drawing.Size(25, 13);
            this.lbl_blur.TabIndex = 4;
            this.lbl_blur.Text = "Blur";
            // 
            // lbl_distance
            // 
            this.lbl_distance.AutoSize = true;
            this.lbl_distance.Location = new System.Drawing.Point(3, 121);
            this.lbl_distance.Name = "lbl_distance";
            this.lbl_distance.Size = new System.Drawing.Size(49, 13);
            this.lbl_distance.TabIndex = 5;
            this.lbl_distance.Text = "Distance";
            // 
            // lbl_degrees
            // 
            this.lbl_degrees.AutoSize = true;
            this.lbl_degrees.Location = new System.Drawing.Point(176, 40);
            this.lbl_degrees.Name = "lbl_degrees";
            this.lbl_degrees.Size = new System.Drawing.Size(13, 13);
            this.lbl_degrees.TabIndex = 7;
            this.lbl_degrees.Text = "o";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(57, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Shadow Settings";
            // 
            // txtBx_angle
            // 
            this.txtBx_angle.Location = new System.Drawing.Point(131, 44);
            this.txtBx_angle.MaxLength = 4;
            this.txtBx_angle.Name = "txtBx_angle";
            this.txtBx_angle.Size = new System.Drawing.Size(46, 20);
            this.txtBx_angle.TabIndex = 6;
            this.txtBx_angle.Text = "0";
            this.txtBx_angle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBx_angle.TextChanged += new System.EventHandler(this.txtBx_angle_TextChanged);
            this.txtBx_angle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_angle_KeyPress);
            // 
            // slider_distance
            // 
            this.slider_distance.Location = new System.Drawing.Point(63, 115);
            this.slider_distance.Name = "slider_distance";
            this.slider_distance.SingleSlider = true;
            this.slider_distance.Size = new System.Drawing.Size(133, 28);
            this.slider_distance.SliderImg1 = global::DrareRa.FormControls.Properties.Resources.SliderTop;
            this.slider_distance.SliderImg2 = null;
            this.slider_distance.TabIndex = 2;
            this.slider_distance.Text = "doubleSlider2";
            this.slider_distance.ToolTip1 = null;
            this.slider_distance.ToolTip2 = null;
            this.slider_distance.Value1 = 0F;
            this.slider_distance.Value2 = 1F;
            this.slider_distance.ValuesChanged += new System.EventHandler(this.slider_blur_ValuesChanged);
            // 
            // slider_blur
            // 
            this.slider_blur.Location = new System.Drawing.Point(63, 81);
            this.slider_blur.Name = "slider_blur";
            this.slider_blur.SingleSlider = true;
            this.slider_blur.Size = new System.Drawing.Size(133, 28);
            this.slider_blur.SliderImg1 = global::DrareRa.FormControls.Properties.Resources.SliderTop;
            this.slider_blur.SliderImg2 = null;
            this.slider_blur.TabIndex = 1;
            this.slider_blur.Text = "doubleSlider1";
            this.slider_blur.ToolTip1 = null;
            this.slider_blur.ToolTip2 = null;
            this.slider_blur.Value1 = 0F;
            this.slider_blur.Value2 = 1F;
            this.slider_blur.ValuesChanged += new System.EventHandler(this.slider_blur_ValuesChanged);
            // 
            // rotatry_angle
            // 
            this.rotatry_angle.Angle = 0;
            this.rotatry_angle.Location = new System.Drawing.Point(59, 29);
            this.rotatry_angle.LockAngle = 5;
            this.rotatry_angle.Margin = new System.Windows.Forms.Padding(0);
            this.rotatry_angle.MaximumSize = new System.Drawing.Size(50, 50);
            this.rotatry_angle.MinimumSize = new System.Drawing.Size(50, 50);
            this.rotatry_angle.Name = "rotatry_angle";
            this.rotatry_angle.RotaryImage = global::DrareRa.FormControls.Properties.Resources.WheelBreak;
            this.rotatry_angle.Size = new System.Drawing.Size(50, 50);
            this.rotatry_angle.TabIndex = 0;
            this.rotatry_angle.AngleChanging += new System.EventHandler(this.rotatry_angle_AngleChanging);
            this.rotatry_angle.AngleChanged += new System.EventHandler(this.rotatry_angle_AngleChanged);
            // 
            // ShadowEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtBx_angle);
            this.Controls.Add(this.lbl_distance);
            this.Controls.Add(this.lbl_blur);
            this.Controls.Add(this.lbl_angle);
            this.Controls.Add(this.slider_distance);
            this.Controls.Add(this.slider_blur);
            this.Controls.Add(this.rotatry_angle);
            this.Controls.Add(this.lbl_degrees);
            this.MinimumSize = new System.Drawing.Size(200, 150);
            this.Name = "ShadowEditor";
            this.Size = new System.Drawing.Size(200, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Rotatry rotatry_angle;
        private DoubleSlider slider_blur;
        private DoubleSlider slider_distance;
        private System.Windows.Forms.Label lbl_angle;
        private System.Windows.Forms.Label lbl_blur;
        private System.Windows.Forms.Label lbl_distance;
        private FWTextBox txtBx_angle;
        private System.Windows.Forms.Label lbl_degrees;
        private System.Windows.Forms.Label label5;
    }
}
