/*
 * Collects a name, church, location and a how-heard choice in a modal dialog, posts them as form
 * fields to a web activation endpoint, and parses the JSON reply into ActivateResults to get an
 * activation key. The caller reads DialogResult: Yes with ActivationKey set on success, No when
 * the request or the reply fails, and Cancel when skipped or cancelled. SkipRegistration exposes
 * the never-prompt checkbox. AutoRegister fills the fields from a RegistrationFields object and
 * runs the same register path, while SaveFields serializes the current entries into that same
 * RegistrationFields shape as XML.
 */
namespace DrareRa
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using DrareRa.Logging;
    using DrareRa.Resources;

    public class ActivationForm : Form
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private Button btn_register;
        private Button btn_skip;
        private CheckBox ckBx_neverPromptRegistration;
        private Label lbl_country;
        private DrareRa.FormControls.FWTextBox txtBx_country;
        private Label lbl_church;
        private DrareRa.FormControls.FWTextBox txtBx_church;
        private Label lbl_name;
        private DrareRa.FormControls.FWTextBox txtBx_name;
        private ComboBox cmboBx_hearAbout;
        private Label lbl_hearAbout;
        private Button btn_cancel;
        private Panel panel1;

        /// <summary>
        /// Called once in the constructor with bInvert true to flash the dialog's window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool FlashWindow(IntPtr hwnd, bool bInvert);

        /// <summary>
        /// Reflects the never-prompt checkbox as it stands when read; btn_cancel_Click clears it
        /// before closing.
        /// </summary>
        public bool SkipRegistration
        {
            get
            {
                return this.ckBx_neverPromptRegistration.Checked;
            }
        }

        /// <summary>
        /// Set only when the server reply reports success; otherwise it keeps whatever value it
        /// already had.
        /// </summary>
        public string ActivationKey { get; set; }

        public ActivationForm()
        {
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
                this.RightToLeft = RightToLeft.Yes;
            this.InitializeComponent();
            // Reading Handle creates the window handle before the form is shown, so there is a
            // window to flash.
            FlashWindow(this.Handle, true);
            // Replaces the designer's English texts with localized resource strings.
            this.label1.Text = Registration.Registration_Text1;
            this.label2.Text = Registration.Registration_Text2;
            this.btn_register.Text = Registration.Registration_Register;
            this.btn_skip.Text = MessageBoxes.MsgBx_Option_Skip;
            this.ckBx_neverPromptRegistration.Text = Registration.Registration_NeverPrompt;
            this.lbl_country.Text = Registration.Registration_Country;
            this.lbl_church.Text = Registration.Registration_Church;
            this.lbl_name.Text = Registration.Registration_Name;
            this.lbl_hearAbout.Text = Registration.Registration_HearAbout;
            // The localized items must keep this order, because the selected index picks the fixed
            // value sent to the server and is what SaveFields stores as HearAbout.
            this.cmboBx_hearAbout.Items.Clear();
            this.cmboBx_hearAbout.Items.AddRange(new object[]
      {
        Registration.Registration_Internet,
        Registration.Registration_Link,
        Registration.Registration_FriendRec,
        Registration.Registration_ChurchRec,
        Registration.Registration_AlreadyUse
      });
            this.btn_cancel.Text = MessageBoxes.MsgBx_Option_Cancel;
            this.Text = Registration.Registration_Registration;
        }

        /// <summary>
        /// Hides the never-prompt option and relabels Skip as Cancel; clicking it still runs
        /// btn_skip_Click and yields DialogResult.Cancel.
        /// </summary>
        public void FormFromMenu()
        {
            this.ckBx_neverPromptRegistration.Visible = false;
            this.btn_skip.Text = MessageBoxes.MsgBx_Option_Cancel;
        }

        public void AutoRegister(RegistrationFields regFields)
        {
            this.txtBx_name.Text = regFields.Name;
            this.txtBx_church.Text = regFields.Church;
            this.txtBx_country.Text = regFields.Location;
            // A HearAbout outside -1 to 4 makes SelectedIndex throw; -1 leaves nothing selected,
            // so validation fails and the message box appears.
            this.cmboBx_hearAbout.SelectedIndex = regFields.HearAbout;
            this.btn_register_Click((object)this, new EventArgs());
        }

        private void btn_register_Click(object sender, EventArgs e)
        {
            // Each text box must differ from the empty string, so whitespace-only text passes, and
            // a list item must be selected.
            if (!(this.txtBx_church.Text != "") || !(this.txtBx_country.Text != "") || (!(this.txtBx_name.Text != "") || this.cmboBx_hearAbout.SelectedIndex == -1))
            {
                int num = (int)MessageBox.Show(MessageBoxes.MsgBx_RegisterAllFields);
            }
            else
            {
                // Yes is set before the request, and the catch lowers it to No on any failure.
                this.DialogResult = DialogResult.Yes;
                try
                {
                    string str;
                    using (WebClient webClient = new WebClient())
                    {
                        NameValueCollection data = new NameValueCollection();
                        data.Add("name", this.txtBx_name.Text);
                        data.Add("church", this.txtBx_church.Text);
                        data.Add("location", this.txtBx_country.Text);
                        // Sends fixed English labels by index, so the server gets the same value
                        // whatever language the list shows; index 2, for example, always sends
                        // "Friend Recommendation".
                        switch (this.cmboBx_hearAbout.SelectedIndex)
                        {
                            case 0:
                                data.Add("hearAbout", "Internet Search");
                                break;
                            case 1:
                                data.Add("hearAbout", "Link From A Website");
                                break;
                            case 2:
                                data.Add("hearAbout", "Friend Recommendation");
                                break;
                            case 3:
                                data.Add("hearAbout", "Church Recommendation");
                                break;
                            case 4:
                                data.Add("hearAbout", "I Already Use It");
                                break;
                        }
                        // UploadValues posts the fields form-encoded and blocks until the reply
                        // arrives; network or HTTP errors throw and land in the catch.
                        byte[] bytes = webClient.UploadValues("https://www.activation.example/activate.php", data);
                        // The reply is decoded with the client's encoding, then re-encoded as
                        // UTF-8 for the JSON serializer.
                        str = webClient.Encoding.GetString(bytes);
                    }
                    using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
                    {
                        DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(ActivateResults));
                        // A reply that isn't valid JSON for ActivateResults throws here and is
                        // handled like any other failure.
                        ActivateResults activateResults = (ActivateResults)jsonSerializer.ReadObject((Stream)memoryStream);
                        memoryStream.Close();
                        // An unsuccessful reply is turned into an exception so the server's
                        // ErrorMessage is logged and the result becomes No.
                        if (activateResults.ActivationSuccess)
                            this.ActivationKey = activateResults.ActivationKey;
                        else
                            throw new Exception(activateResults.ErrorMessage);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(Logger.LogLevel.ERROR, "Failed to register\n" + ex.Message);
                    this.DialogResult = DialogResult.No;
                }
                // Reached after both success and failure, so the dialog always closes once all
                // fields are filled.
                this.Close();
            }
        }

        /// <summary>
        /// Unchecks never-prompt first, so cancelling is never reported as opting out, then shares
        /// the skip path.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.ckBx_neverPromptRegistration.Checked = false;
            this.btn_skip_Click(sender, e);
        }

        private void btn_skip_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Writes registration.xml in the executing assembly's folder, replacing any existing file;
        /// HearAbout is stored as the list index, -1 when nothing is selected. File errors are not
        /// caught here.
        /// </summary>
        public void SaveFields()
        {
            RegistrationFields instance = new RegistrationFields();
            instance.Name = this.txtBx_name.Text;
            instance.Church = this.txtBx_church.Text;
            instance.Location = this.txtBx_country.Text;
            instance.HearAbout = this.cmboBx_hearAbout.SelectedIndex;
            XmlSerializer _Serializer = new XmlSerializer(typeof(RegistrationFields));
            TextWriter textWriter = (TextWriter)new StreamWriter(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\registration.xml");
            _Serializer.Serialize(textWriter, (object)instance);
            textWriter.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; its English texts are overwritten by the constructor. Register is the
        /// AcceptButton, so Enter triggers it; the hidden Cancel button is the CancelButton; with
        /// no control box, the title bar has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivationForm));
            this.label1 = new Label();
            this.label2 = new Label();
            this.btn_register = new Button();
            this.btn_skip = new Button();
            this.ckBx_neverPromptRegistration = new CheckBox();
            this.lbl_country = new Label();
            this.txtBx_country = new DrareRa.FormControls.FWTextBox();
            this.lbl_church = new Label();
            this.txtBx_church = new DrareRa.FormControls.FWTextBox();
            this.lbl_name = new Label();
            this.txtBx_name = new DrareRa.FormControls.FWTextBox();
            this.cmboBx_hearAbout = new ComboBox();
            this.lbl_hearAbout = new Label();
            this.btn_cancel = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.MaximumSize = new System.Drawing.Size(420, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "DrareRa is totally free but we would like you to register your copy to enable us to further improve DrareRa for you, the user.";
            this.label1.UseCompatibleTextRendering = true;
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.MaximumSize = new System.Drawing.Size(420, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(374, 32);
            this.label2.TabIndex = 0;
            this.label2.Text = "By registering DrareRa you will be able to update DrareRa automatically. ";
            this.label2.UseCompatibleTextRendering = true;
            this.btn_register.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_register.Location = new System.Drawing.Point(347, 204);
            this.btn_register.Name = "btn_register";
            this.btn_register.Size = new System.Drawing.Size(75, 23);
            this.btn_register.TabIndex = 7;
            this.btn_register.Text = "Register";
            this.btn_register.UseVisualStyleBackColor = true;
            this.btn_register.Click += new EventHandler(this.btn_register_Click);
            this.btn_skip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_skip.Location = new System.Drawing.Point(266, 204);
            this.btn_skip.Name = "btn_skip";
            this.btn_skip.Size = new System.Drawing.Size(75, 23);
            this.btn_skip.TabIndex = 6;
            this.btn_skip.Text = "Skip";
            this.btn_skip.UseVisualStyleBackColor = true;
            this.btn_skip.Click += new EventHandler(this.btn_skip_Click);
            this.ckBx_neverPromptRegistration.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ckBx_neverPromptRegistration.AutoSize = true;
            this.ckBx_neverPromptRegistration.Location = new System.Drawing.Point(9, 207);
            this.ckBx_neverPromptRegistration.Name = "ckBx_neverPromptRegistration";
            this.ckBx_neverPromptRegistration.Size = new System.Drawing.Size(251, 19);
            this.ckBx_neverPromptRegistration.TabIndex = 5;
            this.ckBx_neverPromptRegistration.Text = "Never prompt registration at startup again";
            this.ckBx_neverPromptRegistration.UseVisualStyleBackColor = true;
            this.lbl_country.AutoSize = true;
            this.lbl_country.Location = new System.Drawing.Point(9, 115);
            this.lbl_country.Name = "lbl_country";
            this.lbl_country.Size = new System.Drawing.Size(54, 15);
            this.lbl_country.TabIndex = 2;
            this.lbl_country.Text = "Location";
            this.txtBx_country.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBx_country.Location = new System.Drawing.Point(66, 112);
            this.txtBx_country.Name = "txtBx_country";
            this.txtBx_country.Size = new System.Drawing.Size(356, 21);
            this.txtBx_country.TabIndex = 2;
            this.lbl_church.AutoSize = true;
            this.lbl_church.Location = new System.Drawing.Point(9, 142);
            this.lbl_church.Name = "lbl_church";
            this.lbl_church.Size = new System.Drawing.Size(46, 15);
            this.lbl_church.TabIndex = 3;
            this.lbl_church.Text = "Church";
            this.txtBx_church.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBx_church.Location = new System.Drawing.Point(66, 139);
            this.txtBx_church.Name = "txtBx_church";
            this.txtBx_church.Size = new System.Drawing.Size(356, 21);
            this.txtBx_church.TabIndex = 3;
            this.lbl_name.AutoSize = true;
            this.lbl_name.Location = new System.Drawing.Point(9, 88);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(41, 15);
            this.lbl_name.TabIndex = 1;
            this.lbl_name.Text = "Name";
            this.txtBx_name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBx_name.Location = new System.Drawing.Point(66, 85);
            this.txtBx_name.Name = "txtBx_name";
            this.txtBx_name.Size = new System.Drawing.Size(356, 21);
            this.txtBx_name.TabIndex = 1;
            this.cmboBx_hearAbout.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmboBx_hearAbout.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmboBx_hearAbout.FormattingEnabled = true;
            this.cmboBx_hearAbout.Items.AddRange(new object[5]
      {
        (object) "Internet Search",
        (object) "Link From A Website",
        (object) "Friend Recommendation",
        (object) "Church Recommendation",
        (object) "I Already Use It"
      });
            this.cmboBx_hearAbout.Location = new System.Drawing.Point(170, 169);
            this.cmboBx_hearAbout.Name = "cmboBx_hearAbout";
            this.cmboBx_hearAbout.Size = new System.Drawing.Size(252, 23);
            this.cmboBx_hearAbout.TabIndex = 4;
            this.lbl_hearAbout.AutoSize = true;
            this.lbl_hearAbout.Location = new System.Drawing.Point(9, 172);
            this.lbl_hearAbout.Name = "lbl_hearAbout";
            this.lbl_hearAbout.Size = new System.Drawing.Size(159, 15);
            this.lbl_hearAbout.TabIndex = 4;
            this.lbl_hearAbout.Text = "How did you hear about us?";
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(340, 23);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 8;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Visible = false;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            this.panel1.Controls.Add((Control)this.btn_cancel);
            this.panel1.Controls.Add((Control)this.lbl_hearAbout);
            this.panel1.Controls.Add((Control)this.cmboBx_hearAbout);
            this.panel1.Controls.Add((Control)this.lbl_name);
            this.panel1.Controls.Add((Control)this.txtBx_name);
            this.panel1.Controls.Add((Control)this.lbl_church);
            this.panel1.Controls.Add((Control)this.txtBx_church);
            this.panel1.Controls.Add((Control)this.lbl_country);
            this.panel1.Controls.Add((Control)this.txtBx_country);
            this.panel1.Controls.Add((Control)this.ckBx_neverPromptRegistration);
            this.panel1.Controls.Add((Control)this.btn_skip);
            this.panel1.Controls.Add((Control)this.btn_register);
            this.panel1.Controls.Add((Control)this.label2);
            this.panel1.Controls.Add((Control)this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(434, 239);
            this.panel1.TabIndex = 9;
            this.AcceptButton = (IButtonControl)this.btn_register;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = (IButtonControl)this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(434, 239);
            this.ControlBox = false;
            this.Controls.Add((Control)this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "ActivationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Registration";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
