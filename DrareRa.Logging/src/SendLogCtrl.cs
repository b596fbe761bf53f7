/*
 * Feedback form that collects a reply address, a message, a log file choice and a screenshot flag,
 * then passes them to Logger.ReportFile, which runs the upload dialog. The log list holds the
 * files in the Logs folder in reverse enumeration order, with an empty-key "None" entry first.
 * SelectLog can fix the choice to one file before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DrareRa.Resources;
using DrareRa.Languages;
using System.Threading;

namespace DrareRa.Logging
{
    public partial class SendLog : Form
    {
        public SendLog()
        {
            //Apply language options
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft) { this.RightToLeft = RightToLeft.Yes; }
            InitializeComponent();

            //Apply language strings
            this.Text = MessageBoxes.MsgBx_FeedbackTitle;
            lbl_message.Text = DrareRa.Resources.AboutBox.ReportLog_WriteMessage;
            lbl_selectLog.Text = DrareRa.Resources.AboutBox.ReportLog_SelectLog;
            btn_send.Text = MessageBoxes.MsgBx_Option_Send;
            btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
                
            lbl_replyEmail.Text = AboutBox.ReportLog_ReplyEmail;
            ckBx_screenshot.Text = AboutBox.ReportLog_IncludeScreenshot;

            //Load up logs folder
            Dictionary<string, string> filesInLogDir = new Dictionary<string, string>();
            // The empty key stands for no log; LogUpload then omits the log and the screenshot.
            filesInLogDir.Add("", LangStrings.Word_None);
            foreach (string file in Directory.EnumerateFiles("./Logs/", "*.log").Reverse())
            {
                filesInLogDir.Add(file, Path.GetFileNameWithoutExtension(file));
            }
            // Each item is a key/value pair: the file name is shown, and the full path is returned
            // by SelectedValue.
            cmboBx_logFiles.DataSource = new BindingSource(filesInLogDir, null);
            cmboBx_logFiles.DisplayMember = "Value";
            cmboBx_logFiles.ValueMember = "Key";           
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_send_Click(object sender, EventArgs e)
        {
            // ReportFile blocks until the upload dialog closes, and this form closes whatever the
            // outcome.
            Logger.ReportFile(cmboBx_logFiles.SelectedValue.ToString(), Thread.CurrentThread.CurrentUICulture.Name, txtBx_message.Text, txtBx_replyAddress.Text, ckBx_screenshot.Checked);
            this.Close();
        }

        /// <summary>
        /// Selects the given log and disables the use of this control to change log
        /// </summary>
        /// <param name="p">File to use</param>
        public void SelectLog(string p)
        {
            // Matches against the Key, so p must use the same path form the folder enumeration
            // produced, such as "./Logs/name.log".
            cmboBx_logFiles.SelectedValue = p;

            //Disabled picking of a log
            cmboBx_logFiles.Enabled = false;
        }

    }

}
