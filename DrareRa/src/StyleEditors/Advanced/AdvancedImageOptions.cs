/*
 * Options panel for image styles that holds no controls: SetSettings changes nothing, and
 * GetSettings returns the given ImageStyle unchanged. It keeps the same Loading flag and
 * change-handler pattern as the song and Bible panels, but raises styleChanged with itself as the
 * sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DrareRa.DataStructures;

namespace DrareRa.StyleEditors.Advanced
{
    public class AdvancedImageOptions : UserControl
    {
        public event EventHandler styleChanged;
        bool Loading;

        private IContainer components;

        public AdvancedImageOptions()
        {
            InitializeComponent();
            this.Loading = false;
        }

        public void SetSettings(ImageStyle style)
        {
            this.Loading = true;

            // empty, remain for future needs.

            this.Loading = false;
        }

        public ImageStyle GetSettings(ImageStyle style)
        {
            // empty, remain for future needs.

            return style;
        }

        /// <summary>
        /// Raises styleChanged with this control as sender and new EventArgs, unless Loading is
        /// set.
        /// </summary>
        private void ckBx_CheckedChanged(object sender, EventArgs e)
        {
            if (this.styleChanged != null && !Loading)
            {
                this.styleChanged(this, new EventArgs());
            }
        }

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
            this.SuspendLayout();
            // 
            // AdvancedImageOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AdvancedImageOptions";
            this.Size = new System.Drawing.Size(340, 115);
            this.ResumeLayout(false);

        }
    }
}
