using DrareRa.Resources;
using System;
using System.Reflection;
using System.Threading;

using System.Drawing;
using System.Windows.Forms;
using DrareRa.Logging;

namespace DrareRa
{
    /// <summary>
    /// Displays the about box for the application
    /// </summary>
    public partial class AboutBox : Form
    {
        /// <summary>
        /// Keeps track of the total scale factor applied to the form.
        /// </summary>
        private SizeF currentScaleFactor = new SizeF(1f, 1f);

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBox"/> class.
        /// </summary>
        public AboutBox()
        {
            // Must run before InitializeComponent, so that child controls created there pick up
            // the right-to-left layout from the form.
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
                  this.RightToLeft = RightToLeft.Yes;
              
            InitializeComponent();
            // need to force this after construction
            lbl_developers.ResetPosition( 20 );
            // These must run after InitializeComponent, which creates the marquee labels and sets
            // their text and size.
            lbl_additionalCopyright.ResetPosition( 20 );
            lbl_translatorsScroll.ResetPosition( 20 );
            lbl_thanksScroll.ResetPosition( 20 );
        }

        /// <summary>
        /// The load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AboutBox_Load(object sender, EventArgs e)
        {
            // Initialize all of the text displayed on the About Box.
            this.Text = BasicView.View_TlBar_About.Replace("&", "") + " DrareRa";
            lbl_copyrightInfo.Text = Resources.AboutBox.About_CopyrightInfo;
            // Replaces the designer's English text with the current UI culture's text, keeping the
            // same " :" suffix.
            lbl_Copyright.Text = Resources.AboutBox.About_lbl_Copyright + " :";
            lbl_version.Text = Resources.LangStrings.Word_Version + " :";
            lbl_website.Text = Resources.AboutBox.About_lbl_Website + " :";
            label3.Text = Resources.AboutBox.About_lbl_LeadDevs + " :";
            lbl_translators.Text = Resources.AboutBox.About_lbl_Translators + " :";
            // Taken from the assembly at run time, so it has no resource string; it shows every
            // component, for example 1.2.0.0.
            lbl_versionNum.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lbl_thanks.Text = Resources.AboutBox.About_lbl_Thanks + " :";
            btn_reportLog.Text = MessageBoxes.MsgBx_FeedbackTitle;
            btn_ok.Text = MessageBoxes.MsgBx_Option_Ok;
        }

        /// <summary>
        /// The scale control.
        /// </summary>
        /// <param name="factor">
        /// The factor.
        /// </param>
        /// <param name="specified">
        /// The specified.
        /// </param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Keeps the product of every scaling pass, not just the latest; for example, 1.25 then
            // 1.2 gives 1.5.
            this.currentScaleFactor = new SizeF(this.currentScaleFactor.Width * factor.Width, this.currentScaleFactor.Height * factor.Height);
        }

        /// <summary>
        /// Gives code to open up website if the link is clicked on
        /// </summary>
        /// <param name="sender">who sent the message</param>
        /// <param name="e">the event handler arguments</param>
        private void lbl_websiteAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Set before Process.Start, so the link shows as visited even if opening it fails.
            lbl_websiteAddress.LinkVisited = true;

            // Go to the website
            System.Diagnostics.Process.Start(lbl_websiteAddress.Text);
        }

        private void btn_reportLog_Click(object sender, EventArgs e)
        {
            // Modal, so the about box stays blocked until the log dialog closes.
            Form f = new SendLog();
            f.ShowDialog();
        }
    }
}
