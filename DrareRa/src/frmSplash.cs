/*
 * Shows a borderless, topmost splash window whose background picture, version text and status
 * caption are drawn into a bitmap and pushed to the screen with UpdateLayeredWindow instead of
 * normal painting. The Load handler creates the two fonts, then draws the loading caption;
 * UpdateText redraws with a caller-supplied caption, and OnPaint redraws the loading caption. The
 * constructor swaps in a seasonal background for days 19 to 25 of month 12.
 */
namespace DrareRa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DrareRa.Logging;
    using DrareRa.Resources;

    public class frmSplash : Form
    {
        private Font font;
        private Font font2;
        private IContainer components;

        public frmSplash()
        {
            this.InitializeComponent();
            int iMonth, iDay;

            DateTime dt1 = DateTime.Now;
            iMonth = dt1.Month;
            iDay = DateTime.Now.Day;
            // Strict bounds: 18 < day < 26 admits days 19 through 25 only.
            if (iMonth == 12 && 18 < iDay && iDay < 26)
            {
                this.BackgroundImage = ResourcesManager.SplashScreenXmas;
            }
        }

        public void UpdateText(string text)
        {
            this.UpdateFormDisplay(this.BackgroundImage, text);
        }

        /// <summary>
        /// ORs one extra bit into the extended window style; that style is read when the handle is
        /// created, so it has to be supplied here.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 524288;
                return createParams;
            }
        }

        /// <summary>
        /// Copies the image, draws the version and caption onto the copy, selects it into a memory
        /// DC and hands that DC to UpdateLayeredWindow at the form's current position.
        /// </summary>
        public void UpdateFormDisplay(Image backgroundImage, string text)
        {
            IntPtr dc = API.GetDC(IntPtr.Zero);
            IntPtr compDC = API.CreateCompatibleDC(dc);
            IntPtr handle1 = IntPtr.Zero;
            IntPtr zero = IntPtr.Zero;
            try
            {
                Bitmap bitmap = new Bitmap(backgroundImage);
                Graphics graphics = Graphics.FromImage((Image)bitmap);
                string version = DrareRa.Resources.LangStrings.Word_Version + " " + Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.'));

                
                // A caption of "Loading" is drawn as "Loading...".
                text += "...";
             
                graphics.DrawString(version, this.font2, (Brush)new SolidBrush(Color.FromArgb(51, 51, 51)), new PointF(170f, 145f));
                graphics.DrawString(text, this.font, (Brush)new SolidBrush(Color.FromArgb(88, 88, 88)), new PointF(20f, 185f));

                // The GDI bitmap is created on a fully transparent background colour.
                handle1 = bitmap.GetHbitmap(Color.FromArgb(0));
                zero = API.SelectObject(compDC, handle1);
               
                // The window takes the bitmap's size, not ClientSize.
                Size size = bitmap.Size;
                Point point1 = new Point(0, 0);
                Point point2 = new Point(this.Left, this.Top);
                API.BLENDFUNCTION blend;
                blend = new API.BLENDFUNCTION();
                blend.BlendOp = (byte)0;
                blend.BlendFlags = (byte)0;
                // Keeps constant opacity at its maximum.
                blend.SourceConstantAlpha = byte.MaxValue;
                
                blend.AlphaFormat = (byte)1;
                
                API.UpdateLayeredWindow(this.Handle, dc, ref point2, ref size, compDC, ref point1, 0, ref blend, 2);
                bitmap.Dispose();
                API.ReleaseDC(IntPtr.Zero, dc);
                if(handle1 != IntPtr.Zero)
                {
                    API.SelectObject(compDC, zero);
                    API.DeleteObject(handle1);
                }
                API.DeleteDC(compDC);
            }
			catch(Exception ex)
			{
                // On any failure the error is logged as a warning and the window keeps its
                // previous image.
                Logger.WriteLog(Logger.LogLevel.WARN, "Could not draw splash screen\n" + ex.Message);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Sizes are divided by the screen DPI relative to 96: at 144 DPI the fonts are 10/1.5
            // ≈ 6.67 and 16/1.5 ≈ 10.67. UpdateText must come after Load, since before it the
            // fonts are null, DrawString throws, and the catch logs it.
            this.font = new System.Drawing.Font("Century Gothic", 10 / (this.CreateGraphics().DpiX / 96), ((FontStyle)(FontStyle.Bold | FontStyle.Italic)));
            this.font2 = new System.Drawing.Font("Century Gothic", 16 / (this.CreateGraphics().DpiX / 96), ((FontStyle)(FontStyle.Bold | FontStyle.Italic)));
            this.UpdateFormDisplay(this.BackgroundImage, DrareRa.Resources.SplashScreen.SplashScreen_Loading);
           
            
        }

        /// <summary>
        /// Does not call the base method; every paint redraws the loading caption, replacing any
        /// text set through UpdateText.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.UpdateFormDisplay(this.BackgroundImage, DrareRa.Resources.SplashScreen.SplashScreen_Loading);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSplash));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ResourcesManager.SplashScreen;
            this.ClientSize = new Size(425, 226);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DrareRa";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }
    }
}
