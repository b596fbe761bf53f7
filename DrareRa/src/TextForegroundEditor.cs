/*
 * A WinForms panel for editing a text style: font family and size, bold and italic, horizontal and
 * vertical alignment, and font colour, plus shadow and outline settings that each have a checkbox,
 * a colour swatch and a pop-up detail editor. ApplySettings pushes a FontSettings into the
 * controls, and GetTextSettings builds a new one from them, so the control state is the only live
 * copy of the style. User edits reach the host through styleChanged, and every raise site checks
 * the shared Loading flag, which the load methods hold true so their own updates stay silent.
 * LinkToSongStyle snapshots the current choices and locks most controls to a song's style, and
 * UnlinkFromSongStyle restores that snapshot.
 */
namespace DrareRa
{
    using DataStructures;
    using DrareRa.FormControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;

    /// <summary>
    /// Text styling panel. Its controls read from and write to a FontSettings, and it raises
    /// styleChanged whenever the user edits a value. While Loading is true, programmatic updates
    /// raise nothing.
    /// </summary>
    public class TextForegroundEditor : UserControl
    {
        /// <summary>
        /// Public so a host can also silence styleChanged while it fills the panel itself. Every
        /// raise site checks it.
        /// </summary>
        public bool Loading;
        /// <summary>
        /// Pop-up that shows the shadow editor beside its settings button. It is built in the
        /// constructor rather than by the designer, as is its outline counterpart.
        /// </summary>
        private ToolStripDropDown shadowBoxDropDown;
        private ToolStripControlHost shadowBoxHost;
        private ShadowEditor shadowEditor1;
        private ToolStripDropDown outlineBoxDropDown;
        private ToolStripControlHost outlineBoxHost;
        private OutlineEditor outlineEditor1;
        /// <summary>
        /// Set when a settings button shows its pop-up and cleared by that pop-up's Closed handler.
        /// The MouseDown handlers use these flags to choose between Show and Hide.
        /// </summary>
        private bool shadowIsOpen;
        private bool outlineIsOpen;
        /// <summary>
        /// Snapshot of the user's own settings while a song style is linked. Null means no link is
        /// active.
        /// </summary>
        private FontSettings tempWhileSong;
        /// <summary>
        /// Backing delegate of styleChanged. It is null when nothing subscribes, and the raise
        /// sites read it directly.
        /// </summary>
        private EventHandler styleChangedHandler;
        private IContainer components;
        private ComboBox cmboBx_fontSize;
        private FontComboBox cmboBx_fontStyle;
        private ColorSwatch swatch_fontColour;
        private ColorSwatch swatch_shadowColour;
        private ColorDialog colorDialog1;
        private Label label1;
        private RadioButton btn_leftAlign;
        private RadioButton btn_centerAlign;
        private RadioButton btn_rightAlign;
        private CheckBox btn_bold;
        private CheckBox btn_italics;
        private RadioButton btn_bottomAlign;
        private RadioButton btn_middleAlign;
        private RadioButton btn_topAlign;
        private Panel panel3;
        private Panel panel4;
        private CheckBox ckBx_shadow;
        private ColorSwatch swatch_outlineColour;
        private CheckBox ckBx_outline;
        private Button btn_shadowSettings;
        private Button btn_outlineSettings;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel5;
        private Panel panel1;
        private Panel panel6;
        private Panel panel7;

        public TextForegroundEditor()
        {
            // Raised during construction so the designer defaults and font-list loading don't
            // notify listeners.
            this.Loading = true;
            // Must run first, because every control touched below is created here.
            this.InitializeComponent();
            this.cmboBx_fontStyle.LoadFontFamilies();
            this.shadowEditor1 = new ShadowEditor();
            this.shadowEditor1.Name = "shadowEditor1";
            // Detail-editor changes go through TriggerStyleChanged, so they obey Loading and keep
            // the editor as sender.
            this.shadowEditor1.SettingsChanged += new EventHandler(this.TriggerStyleChanged);
            this.outlineEditor1 = new OutlineEditor();
            this.outlineEditor1.Name = "outlineEditor1";
            this.outlineEditor1.SettingsChanged += new EventHandler(this.TriggerStyleChanged);
            // Replaces the designer's fixed texts with resource strings.
            this.label1.Text = Resources.Theming.Theming_FontColour;
            this.ckBx_shadow.Text = Resources.LangStrings.Word_Shadow;
            // Empty menus replace the default right-click edit menu. Text pasted that way would
            // not pass through the KeyPress character filter.
            this.cmboBx_fontSize.ContextMenu = new ContextMenu();
            this.cmboBx_fontStyle.ContextMenu = new ContextMenu();
            // Wraps the editor so it can be an item of a ToolStripDropDown.
            this.shadowBoxHost = new ToolStripControlHost(this.shadowEditor1);
            // No margin, so the editor sits flush inside the drop-down's 1 px padding.
            this.shadowBoxHost.Margin = Padding.Empty;
            this.shadowBoxDropDown = new ToolStripDropDown();
            this.shadowBoxDropDown.Padding = new Padding(1);
            // Keeps the drop-down from sizing smaller than the hosted editor.
            this.shadowBoxDropDown.MinimumSize = this.shadowEditor1.Size;
            this.shadowBoxDropDown.AutoClose = true;
            this.shadowBoxDropDown.DropShadowEnabled = false;
            // AutoClose can dismiss the drop-down without the button's help. This handler resets
            // shadowIsOpen so the next press reopens it rather than trying to hide it.
            this.shadowBoxDropDown.Closed += new ToolStripDropDownClosedEventHandler(this.shadowBoxDropDown_Closed);
            this.shadowBoxDropDown.DropShadowEnabled = true;
            this.shadowBoxDropDown.Items.Add(this.shadowBoxHost);
            // The outline pop-up is built the same way as the shadow one.
            this.outlineBoxHost = new ToolStripControlHost(this.outlineEditor1);
            this.outlineBoxHost.Margin = Padding.Empty;
            this.outlineBoxDropDown = new ToolStripDropDown();
            this.outlineBoxDropDown.Padding = new Padding(1);
            this.outlineBoxDropDown.MinimumSize = this.outlineEditor1.Size;
            this.outlineBoxDropDown.AutoClose = true;
            this.outlineBoxDropDown.DropShadowEnabled = false;
            this.outlineBoxDropDown.Closed += new ToolStripDropDownClosedEventHandler(this.outlineBoxDropDown_Closed);
            this.outlineBoxDropDown.DropShadowEnabled = true;
            this.outlineBoxDropDown.Items.Add(this.outlineBoxHost);
            this.Loading = false;
        }

        /// <summary>
        /// Reads and writes the font colour swatch directly. No FontSettings object is involved.
        /// </summary>
        public Color FontColour
        {
            get
            {
                return this.swatch_fontColour.SelectedColor;
            }

            set
            {
                this.swatch_fontColour.SelectedColor = value;
            }
        }

        public FontSettings FontSettingsProperty
        {
            get;
            set;
        }

        /// <summary>
        /// Lock-free subscribe and unsubscribe. If another thread swaps the delegate between the
        /// read and CompareExchange, the loop retries with the new value, so no handler is lost.
        /// </summary>
        public event EventHandler styleChanged
        {
            add
            {
                EventHandler eventHandler = this.styleChangedHandler;
                EventHandler eventHandlerold;

                do
                {
                    eventHandlerold = eventHandler;
                    EventHandler eventHandlerupdate = (EventHandler)System.Delegate.Combine(eventHandlerold, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.styleChangedHandler, eventHandlerupdate, eventHandlerold);
                }
                while (eventHandler != eventHandlerold);
            }

            remove
            {
                EventHandler eventHandler = this.styleChangedHandler;
                EventHandler eventHandlerold;

                do
                {
                    eventHandlerold = eventHandler;
                    EventHandler eventHandlerupdate = (EventHandler)System.Delegate.Remove(eventHandlerold, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.styleChangedHandler, eventHandlerupdate, eventHandlerold);
                }
                while (eventHandler != eventHandlerold);
            }
        }

        /// <summary>
        /// Raises styleChanged with this panel as sender, subject to Loading.
        /// </summary>
        private void ckBx_shadow_CheckedChanged(object sender, EventArgs e)
        {
            this.TriggerStyleChanged(this, new EventArgs());
        }

        /// <summary>
        /// Shared raise point for the designer's Click and DropDownClosed wirings and for both
        /// detail editors' SettingsChanged.
        /// </summary>
        private void TriggerStyleChanged(object sender, EventArgs e)
        {
            // Forwards the original sender, unlike the handlers that pass this.
            if (this.styleChangedHandler != null && !this.Loading)
            {
                this.styleChangedHandler(sender, e);
            }
        }

        /// <summary>
        /// The controls' own change handlers still run during the load. The shadow and outline
        /// checkbox handlers update their swatch and button enabled states, and any raise they or
        /// the detail editors attempt is dropped because Loading is true.
        /// </summary>
        public void ApplySettings(FontSettings settings)
        {
            this.Loading = true;
            // FontWeights.Bold.ToString() is "Bold", the same string GetTextSettings writes, so a
            // round trip keeps the flag.
            this.btn_bold.Checked = settings.FontWeight == FontWeights.Bold.ToString();
            // Same round trip for italic, matched against the "Italic" that GetTextSettings
            // writes.
            this.btn_italics.Checked = settings.FontStyle == System.Windows.FontStyles.Italic.ToString();
            // Unknown alignment strings leave the radio buttons as they were.
            switch (settings.FontAlignment)
            {
                case "Left":
                    // Tests bit 1, StringFormatFlags.DirectionRightToLeft, of the default string
                    // format. When it is set, a stored "Left" selects the right button and "Right"
                    // selects the left one.
                    if ((int)StringFormat.GenericDefault.FormatFlags == (1 | (int)StringFormat.GenericDefault.FormatFlags))
                    {
                        this.btn_rightAlign.Checked = true;
                    }
                    else
                    {
                        this.btn_leftAlign.Checked = true;
                    }

                    break;
                case "Center":
                    this.btn_centerAlign.Checked = true;
                    break;
                case "Right":
                    // Mirror of the Left case: with the flag clear, a stored "Right" selects the
                    // right button.
                    if ((int)StringFormat.GenericDefault.FormatFlags != (1 | (int)StringFormat.GenericDefault.FormatFlags))
                    {
                        this.btn_rightAlign.Checked = true;
                    }
                    else
                    {
                        this.btn_leftAlign.Checked = true;
                    }

                    break;
                default:
                    break;
            }

            // Values other than Top, Center and Bottom leave the vertical buttons unchanged.
            switch (settings.VerticalAlignment)
            {
                case System.Windows.VerticalAlignment.Top:
                    this.btn_topAlign.Checked = true;
                    break;
                case System.Windows.VerticalAlignment.Center:
                    this.btn_middleAlign.Checked = true;
                    break;
                case System.Windows.VerticalAlignment.Bottom:
                    this.btn_bottomAlign.Checked = true;
                    break;
            }

            // The detail editors load the remaining shadow and outline settings. Enabled and
            // Colour go to this panel's checkboxes and swatches below.
            this.shadowEditor1.ApplySettings(settings.Shadow);
            this.outlineEditor1.ApplySettings(settings.Outline);
            this.cmboBx_fontStyle.SelectedItem = settings.FontFamily;
            // Set through Text, so a size not in the preset list (say 13.5) still shows.
            this.cmboBx_fontSize.Text = settings.FontSize.ToString();
            // Setting Checked fires the CheckedChanged handlers, which enable or disable the
            // matching swatch and settings button, but only when the value actually differs.
            this.ckBx_shadow.Checked = settings.Shadow.Enabled;
            this.ckBx_outline.Checked = settings.Outline.Enabled;
            this.swatch_fontColour.SelectedColor = settings.FontColour.ToDrawingColor();
            this.swatch_shadowColour.SelectedColor = settings.Shadow.Colour.ToDrawingColor();
            this.swatch_outlineColour.SelectedColor = settings.Outline.Colour.ToDrawingColor();
            // From here on, user edits can raise styleChanged again.
            this.Loading = false;
        }

        public FontSettings GetTextSettings()
        {
            // Fields with no matching control state keep FontSettings' own defaults. These are
            // FontWeight and FontStyle when unchecked, and VerticalAlignment when no vertical
            // button is checked.
            FontSettings settings = new FontSettings();
            // Center is also the result when no horizontal button is checked.
            System.Windows.Forms.HorizontalAlignment ha;
            if (this.btn_leftAlign.Checked)
            {
                ha = System.Windows.Forms.HorizontalAlignment.Left;
            }
            else if (this.btn_rightAlign.Checked)
            {
                ha = System.Windows.Forms.HorizontalAlignment.Right;
            }
            else
            {
                ha = System.Windows.Forms.HorizontalAlignment.Center;
            }

            // Translated through the control's RightToLeft setting before being stored as text.
            settings.FontAlignment = (this.RtlTranslateHorizontal(ha)).ToString();
            if (this.btn_bold.Checked)
            {
                settings.FontWeight = "Bold";
            }

            if (this.btn_italics.Checked)
            {
                settings.FontStyle = "Italic";
            }

            // A null selection, such as when no family has been chosen yet, stores Calibri.
            if (this.cmboBx_fontStyle.SelectedItem == null)
            {
                settings.FontFamily = "Calibri";
            }
            else
            {
                settings.FontFamily = (string)this.cmboBx_fontStyle.SelectedItem;
            }

            float fontSize;
            // An empty or unparsable size falls back to 12. The value is parsed with the current
            // culture.
            if (this.cmboBx_fontSize.Text == string.Empty || !float.TryParse(this.cmboBx_fontSize.Text, out fontSize))
            {
                // Examples: "14" gives 14, while "" and "1..2" give 12. The key filter allows
                // several dots, so the second case can be typed.
                settings.FontSize = 12;
            }
            else
            {
                settings.FontSize = fontSize;
            }

            // If no vertical button is checked, the FontSettings default stays.
            if (this.btn_topAlign.Checked)
            {
                settings.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }
            else if (this.btn_middleAlign.Checked)
            {
                settings.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }
            else if (this.btn_bottomAlign.Checked)
            {
                settings.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            }

            // The editors supply the detail settings first. The checkbox and swatch in this panel
            // then overwrite Enabled and Colour, so those two always come from here.
            settings.Shadow = this.shadowEditor1.GetSettings();
            settings.Outline = this.outlineEditor1.GetSettings();
            settings.Shadow.Enabled = this.ckBx_shadow.Checked;
            settings.Outline.Enabled = this.ckBx_outline.Checked;
            // Colours are converted from System.Drawing to the FontSettings Colour type.
            settings.FontColour = Colour.FromDrawingColor(this.swatch_fontColour.SelectedColor);
            settings.Shadow.Colour = Colour.FromDrawingColor(this.swatch_shadowColour.SelectedColor);
            settings.Outline.Colour = Colour.FromDrawingColor(this.swatch_outlineColour.SelectedColor);
            return settings;
        }

        /// <summary>
        /// Wired to Click on all six alignment buttons, so only user clicks report, always with
        /// this panel as sender. The horizontal and vertical buttons sit in separate panels, so
        /// each set forms its own exclusive radio group.
        /// </summary>
        private void btn_ALIGNMENT_CheckChanged(object sender, EventArgs e)
        {
            if (this.styleChangedHandler != null && !this.Loading)
            {
                this.styleChangedHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reports with the sender of whoever called it: the combo box itself, or the KeyUp or
        /// Leave path. The value is not compared with the previous one.
        /// </summary>
        private void cmboBx_fontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the list is open, browsing items raises nothing. Enter (KeyUp) and leaving the
            // box report the final value.
            if (!this.cmboBx_fontSize.DroppedDown)
            {
                this.TriggerStyleChanged(sender, e);
            }
        }

        /// <summary>
        /// Only Enter commits. Other keys just edit the text.
        /// </summary>
        private void cmboBx_fontSize_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            this.cmboBx_fontSize_SelectedIndexChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Runs for both user and programmatic changes, so the enabled state tracks the checkbox
        /// even during loads. Only the raise is gated by Loading.
        /// </summary>
        private void ckBx_shadow_CheckedChanged_1(object sender, EventArgs e)
        {
            // The colour swatch and detail button follow the checkbox.
            this.swatch_shadowColour.Enabled = this.ckBx_shadow.Checked;
            this.btn_shadowSettings.Enabled = this.ckBx_shadow.Checked;
            if (this.styleChangedHandler != null && !this.Loading)
            {
                this.styleChangedHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Outline counterpart of the shadow handler: it enables the outline swatch and settings
        /// button from the check state, then raises unless Loading is set.
        /// </summary>
        private void ckBx_outline_CheckedChanged(object sender, EventArgs e)
        {
            this.swatch_outlineColour.Enabled = this.ckBx_outline.Checked;
            this.btn_outlineSettings.Enabled = this.ckBx_outline.Checked;
            if (this.styleChangedHandler != null && !this.Loading)
            {
                this.styleChangedHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs for any close, whether from Hide or from AutoClose.
        /// </summary>
        private void shadowBoxDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.shadowIsOpen = false;
        }

        private void outlineBoxDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.outlineIsOpen = false;
        }

        /// <summary>
        /// Toggles the shadow pop-up from shadowIsOpen. Hiding it on a second press also raises
        /// styleChanged, with this panel as sender.
        /// </summary>
        private void btn_shadowSettings_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.shadowIsOpen)
            {
                this.shadowBoxDropDown.Hide();
                if (this.styleChangedHandler != null && !this.Loading)
                {
                    this.styleChangedHandler(this, new EventArgs());
                }
            }
            else
            {
                // Places the editor to the right of the button with its bottom level with the
                // button's bottom. With a 25 px button and a 100 px editor, the point is (14, -75)
                // relative to the button.
                this.shadowBoxDropDown.Show(this.btn_shadowSettings.PointToScreen(new System.Drawing.Point(this.btn_shadowSettings.Size.Width, this.btn_shadowSettings.Size.Height - this.shadowEditor1.Height)));
                this.shadowIsOpen = true;
            }
        }

        /// <summary>
        /// Outline counterpart, with the same toggle, placement and raise on hide, measured from
        /// the outline button and the outline editor's height.
        /// </summary>
        private void btn_outlineSettings_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.outlineIsOpen)
            {
                this.outlineBoxDropDown.Hide();
                if (this.styleChangedHandler != null && !this.Loading)
                {
                    this.styleChangedHandler(this, new EventArgs());
                }
            }
            else
            {
                this.outlineBoxDropDown.Show(this.btn_outlineSettings.PointToScreen(new System.Drawing.Point(this.btn_outlineSettings.Size.Width, this.btn_outlineSettings.Size.Height - this.outlineEditor1.Height)));
                this.outlineIsOpen = true;
            }
        }

        /// <summary>
        /// Reports the size when focus leaves the box, which covers values typed without pressing
        /// Enter.
        /// </summary>
        private void cmboBx_fontSize_Leave(object sender, EventArgs e)
        {
            this.cmboBx_fontSize_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Any other character, including control characters apart from backspace, is marked
        /// handled.
        /// </summary>
        private void cmboBx_fontSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed here. KeyUp does the commit.
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
            }

            // Only digits, '.' and backspace reach the box.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Controls are set directly here rather than through ApplySettings, so font size and both
        /// alignments keep the user's values.
        /// </summary>
        public void LinkToSongStyle(FontSettings settings)
        {
            // The snapshot is taken only on the first link. Linking again while already linked
            // must not replace the user's own choices with a song's style.
            if (this.tempWhileSong == null)
            {
                this.tempWhileSong = this.GetTextSettings();
            }

            // No styleChanged is raised for the song style. Font size and both alignments stay
            // editable.
            this.Loading = true;
            // Loading also silences the checkbox handlers' raises. Their enable updates still run
            // and are overridden below.
            this.btn_bold.Checked = settings.FontWeight == FontWeights.Bold.ToString();
            this.btn_bold.Enabled = false;
            this.btn_italics.Checked = settings.FontStyle == System.Windows.FontStyles.Italic.ToString();
            this.btn_italics.Enabled = false;
            this.cmboBx_fontStyle.SelectedItem = settings.FontFamily;
            this.cmboBx_fontStyle.Enabled = false;
            this.ckBx_shadow.Checked = settings.Shadow.Enabled;
            this.ckBx_shadow.Enabled = false;
            // Must follow the Checked assignment above, whose handler sets this button's Enabled
            // from the check state. The outline button follows its checkbox for the same reason.
            this.btn_shadowSettings.Enabled = false;
            this.ckBx_outline.Checked = settings.Outline.Enabled;
            this.ckBx_outline.Enabled = false;
            this.btn_outlineSettings.Enabled = false;
            this.swatch_fontColour.SelectedColor = settings.FontColour.ToDrawingColor();
            this.swatch_fontColour.Enabled = false;
            this.label1.Enabled = false;
            // Disabled after ckBx_shadow is set, because that checkbox's CheckedChanged handler
            // sets this swatch's Enabled from its checked state. The outline swatch has the same
            // order.
            this.swatch_shadowColour.SelectedColor = settings.Shadow.Colour.ToDrawingColor();
            this.swatch_shadowColour.Enabled = false;
            this.swatch_outlineColour.SelectedColor = settings.Outline.Colour.ToDrawingColor();
            this.swatch_outlineColour.Enabled = false;
            this.Loading = false;
        }

        public void UnlinkFromSongStyle()
        {
            // Does nothing unless a link is active.
            if (this.tempWhileSong != null)
            {
                // Restores only the fields LinkToSongStyle locked. Size and alignment keep their
                // current values, and no styleChanged is raised.
                this.Loading = true;
                this.btn_bold.Checked = this.tempWhileSong.FontWeight == FontWeights.Bold.ToString();
                this.btn_bold.Enabled = true;
                this.btn_italics.Checked = this.tempWhileSong.FontStyle == System.Windows.FontStyles.Italic.ToString();
                this.btn_italics.Enabled = true;
                // Enabled here before the shadow checkbox is restored. Its CheckedChanged handler
                // resets this button only if the checked value actually changes.
                this.btn_shadowSettings.Enabled = true;
                this.cmboBx_fontStyle.SelectedItem = this.tempWhileSong.FontFamily;
                this.cmboBx_fontStyle.Enabled = true;
                this.ckBx_shadow.Checked = this.tempWhileSong.Shadow.Enabled;
                this.ckBx_shadow.Enabled = true;
                this.ckBx_outline.Checked = this.tempWhileSong.Outline.Enabled;
                this.ckBx_outline.Enabled = true;
                // Follows the restored checkbox directly, so it holds whether or not
                // CheckedChanged fired.
                this.btn_outlineSettings.Enabled = this.ckBx_outline.Checked;
                this.swatch_fontColour.SelectedColor = this.tempWhileSong.FontColour.ToDrawingColor();
                this.swatch_fontColour.Enabled = true;
                this.label1.Enabled = true;
                this.swatch_shadowColour.SelectedColor = this.tempWhileSong.Shadow.Colour.ToDrawingColor();
                this.swatch_shadowColour.Enabled = true;
                this.swatch_outlineColour.SelectedColor = this.tempWhileSong.Outline.Colour.ToDrawingColor();
                this.swatch_outlineColour.Enabled = true;
                this.Loading = false;
                // Cleared so the next link takes a fresh snapshot.
                this.tempWhileSong = null;
            }
        }

        /// <summary>
        /// Disposes the designer's component container when called from Dispose(). The base class
        /// then disposes the child controls.
        /// </summary>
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
        /// Lays out a four-column table: the font panel, a thin divider, the colour and effects
        /// panel, and a second divider. The event wiring here decides which user actions raise
        /// styleChanged. Swatches and buttons report on Click, the family box reports on
        /// DropDownClosed, and the size box reports through SelectedIndexChanged, KeyUp and Leave,
        /// while KeyPress only filters keys.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextForegroundEditor));
            this.cmboBx_fontSize = new ComboBox();
            this.colorDialog1 = new ColorDialog();
            this.label1 = new Label();
            this.btn_leftAlign = new RadioButton();
            this.btn_centerAlign = new RadioButton();
            this.btn_rightAlign = new RadioButton();
            this.btn_bold = new CheckBox();
            this.btn_italics = new CheckBox();
            this.btn_bottomAlign = new RadioButton();
            this.btn_middleAlign = new RadioButton();
            this.btn_topAlign = new RadioButton();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.ckBx_shadow = new CheckBox();
            this.ckBx_outline = new CheckBox();
            this.btn_shadowSettings = new Button();
            this.btn_outlineSettings = new Button();
            this.swatch_outlineColour = new ColorSwatch();
            this.swatch_shadowColour = new ColorSwatch();
            this.swatch_fontColour = new ColorSwatch();
            this.cmboBx_fontStyle = new FontComboBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel5 = new Panel();
            this.panel1 = new Panel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();

            // cmboBx_fontSize
            this.cmboBx_fontSize.Anchor = AnchorStyles.None;
            this.cmboBx_fontSize.FormattingEnabled = true;
            this.cmboBx_fontSize.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" });
            this.cmboBx_fontSize.Location = new System.Drawing.Point(62, 33);
            this.cmboBx_fontSize.Name = "cmboBx_fontSize";
            this.cmboBx_fontSize.Size = new System.Drawing.Size(60, 21);
            this.cmboBx_fontSize.TabIndex = 3;
            this.cmboBx_fontSize.SelectedIndexChanged += new EventHandler(this.cmboBx_fontSize_SelectedIndexChanged);
            this.cmboBx_fontSize.KeyPress += new KeyPressEventHandler(this.cmboBx_fontSize_KeyPress);
            this.cmboBx_fontSize.KeyUp += new KeyEventHandler(this.cmboBx_fontSize_KeyUp);
            this.cmboBx_fontSize.Leave += new EventHandler(this.cmboBx_fontSize_Leave);

            // label1
            this.label1.Anchor = AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Font Colour";

            // btn_leftAlign
            this.btn_leftAlign.Appearance = Appearance.Button;
            this.btn_leftAlign.AutoSize = true;
            this.btn_leftAlign.Image = ResourcesManager.text_align_left;
            this.btn_leftAlign.Location = new System.Drawing.Point(8, 1);
            this.btn_leftAlign.Margin = new Padding(2);
            this.btn_leftAlign.Name = "btn_leftAlign";
            this.btn_leftAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_leftAlign.TabIndex = 0;
            this.btn_leftAlign.TabStop = true;
            this.btn_leftAlign.UseVisualStyleBackColor = true;
            this.btn_leftAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // btn_centerAlign
            this.btn_centerAlign.Appearance = Appearance.Button;
            this.btn_centerAlign.AutoSize = true;
            this.btn_centerAlign.Image = ResourcesManager.text_align_center;
            this.btn_centerAlign.Location = new System.Drawing.Point(38, 1);
            this.btn_centerAlign.Margin = new Padding(2);
            this.btn_centerAlign.Name = "btn_centerAlign";
            this.btn_centerAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_centerAlign.TabIndex = 1;
            this.btn_centerAlign.TabStop = true;
            this.btn_centerAlign.UseVisualStyleBackColor = true;
            this.btn_centerAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // btn_rightAlign
            this.btn_rightAlign.Appearance = Appearance.Button;
            this.btn_rightAlign.AutoSize = true;
            this.btn_rightAlign.Image = ResourcesManager.text_align_right;
            this.btn_rightAlign.Location = new System.Drawing.Point(68, 1);
            this.btn_rightAlign.Margin = new Padding(2);
            this.btn_rightAlign.Name = "btn_rightAlign";
            this.btn_rightAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_rightAlign.TabIndex = 3;
            this.btn_rightAlign.TabStop = true;
            this.btn_rightAlign.UseVisualStyleBackColor = true;
            this.btn_rightAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // btn_bold
            this.btn_bold.Anchor = AnchorStyles.None;
            this.btn_bold.Appearance = Appearance.Button;
            this.btn_bold.AutoSize = true;
            this.btn_bold.Image = ResourcesManager.text_bold;
            this.btn_bold.Location = new System.Drawing.Point(6, 32);
            this.btn_bold.Margin = new Padding(2);
            this.btn_bold.Name = "btn_bold";
            this.btn_bold.Size = new System.Drawing.Size(22, 22);
            this.btn_bold.TabIndex = 1;
            this.btn_bold.UseVisualStyleBackColor = true;
            this.btn_bold.Click += new EventHandler(this.TriggerStyleChanged);

            // btn_italics
            this.btn_italics.Anchor = AnchorStyles.None;
            this.btn_italics.Appearance = Appearance.Button;
            this.btn_italics.AutoSize = true;
            this.btn_italics.Image = ResourcesManager.text_italic;
            this.btn_italics.Location = new System.Drawing.Point(34, 32);
            this.btn_italics.Margin = new Padding(2);
            this.btn_italics.Name = "btn_italics";
            this.btn_italics.Size = new System.Drawing.Size(22, 22);
            this.btn_italics.TabIndex = 2;
            this.btn_italics.UseVisualStyleBackColor = true;
            this.btn_italics.Click += new EventHandler(this.TriggerStyleChanged);

            // btn_bottomAlign
            this.btn_bottomAlign.Appearance = Appearance.Button;
            this.btn_bottomAlign.AutoSize = true;
            this.btn_bottomAlign.Image = (Image)resources.GetObject("btn_bottomAlign.Image");
            this.btn_bottomAlign.Location = new System.Drawing.Point(68, 1);
            this.btn_bottomAlign.Margin = new Padding(2);
            this.btn_bottomAlign.Name = "btn_bottomAlign";
            this.btn_bottomAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_bottomAlign.TabIndex = 2;
            this.btn_bottomAlign.TabStop = true;
            this.btn_bottomAlign.UseVisualStyleBackColor = true;
            this.btn_bottomAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // btn_middleAlign
            this.btn_middleAlign.Appearance = Appearance.Button;
            this.btn_middleAlign.AutoSize = true;
            this.btn_middleAlign.Image = (Image)resources.GetObject("btn_middleAlign.Image");
            this.btn_middleAlign.Location = new System.Drawing.Point(38, 1);
            this.btn_middleAlign.Margin = new Padding(2);
            this.btn_middleAlign.Name = "btn_middleAlign";
            this.btn_middleAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_middleAlign.TabIndex = 1;
            this.btn_middleAlign.TabStop = true;
            this.btn_middleAlign.UseVisualStyleBackColor = true;
            this.btn_middleAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // btn_topAlign
            this.btn_topAlign.Appearance = Appearance.Button;
            this.btn_topAlign.AutoSize = true;
            this.btn_topAlign.Image = ResourcesManager.text_align_top;
            this.btn_topAlign.Location = new System.Drawing.Point(8, 1);
            this.btn_topAlign.Margin = new Padding(2);
            this.btn_topAlign.Name = "btn_topAlign";
            this.btn_topAlign.Size = new System.Drawing.Size(22, 22);
            this.btn_topAlign.TabIndex = 0;
            this.btn_topAlign.TabStop = true;
            this.btn_topAlign.UseVisualStyleBackColor = true;
            this.btn_topAlign.Click += new EventHandler(this.btn_ALIGNMENT_CheckChanged);

            // panel3
            this.panel3.Anchor = AnchorStyles.None;
            this.panel3.Controls.Add(this.btn_bottomAlign);
            this.panel3.Controls.Add(this.btn_middleAlign);
            this.panel3.Controls.Add(this.btn_topAlign);
            this.panel3.Location = new System.Drawing.Point(17, 85);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(97, 25);
            this.panel3.TabIndex = 5;

            // panel4
            this.panel4.Anchor = AnchorStyles.None;
            this.panel4.Controls.Add(this.btn_leftAlign);
            this.panel4.Controls.Add(this.btn_centerAlign);
            this.panel4.Controls.Add(this.btn_rightAlign);
            this.panel4.Location = new System.Drawing.Point(17, 59);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(97, 25);
            this.panel4.TabIndex = 4;

            // ckBx_shadow
            this.ckBx_shadow.Anchor = AnchorStyles.None;
            this.ckBx_shadow.AutoSize = true;
            this.ckBx_shadow.Location = new System.Drawing.Point(4, 50);
            this.ckBx_shadow.Name = "ckBx_shadow";
            this.ckBx_shadow.Size = new System.Drawing.Size(65, 17);
            this.ckBx_shadow.TabIndex = 7;
            this.ckBx_shadow.Text = "Shadow";
            this.ckBx_shadow.UseVisualStyleBackColor = true;
            this.ckBx_shadow.CheckedChanged += new EventHandler(this.ckBx_shadow_CheckedChanged_1);

            // ckBx_outline
            this.ckBx_outline.Anchor = AnchorStyles.None;
            this.ckBx_outline.AutoSize = true;
            this.ckBx_outline.Location = new System.Drawing.Point(4, 81);
            this.ckBx_outline.Name = "ckBx_outline";
            this.ckBx_outline.Size = new System.Drawing.Size(59, 17);
            this.ckBx_outline.TabIndex = 10;
            this.ckBx_outline.Text = "Outline";
            this.ckBx_outline.UseVisualStyleBackColor = true;
            this.ckBx_outline.CheckedChanged += new EventHandler(this.ckBx_outline_CheckedChanged);

            // btn_shadowSettings
            this.btn_shadowSettings.Anchor = AnchorStyles.None;
            this.btn_shadowSettings.Enabled = false;
            this.btn_shadowSettings.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.btn_shadowSettings.FlatStyle = FlatStyle.Flat;
            this.btn_shadowSettings.Image = ResourcesManager.ArrowRight;
            this.btn_shadowSettings.Location = new System.Drawing.Point(97, 46);
            this.btn_shadowSettings.Name = "btn_shadowSettings";
            this.btn_shadowSettings.Size = new System.Drawing.Size(14, 25);
            this.btn_shadowSettings.TabIndex = 9;
            this.btn_shadowSettings.UseVisualStyleBackColor = true;
            this.btn_shadowSettings.MouseDown += new MouseEventHandler(this.btn_shadowSettings_MouseDown);

            // btn_outlineSettings
            this.btn_outlineSettings.Anchor = AnchorStyles.None;
            this.btn_outlineSettings.Enabled = false;
            this.btn_outlineSettings.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.btn_outlineSettings.FlatStyle = FlatStyle.Flat;
            this.btn_outlineSettings.Image = ResourcesManager.ArrowRight;
            this.btn_outlineSettings.Location = new System.Drawing.Point(97, 77);
            this.btn_outlineSettings.Name = "btn_outlineSettings";
            this.btn_outlineSettings.Size = new System.Drawing.Size(14, 25);
            this.btn_outlineSettings.TabIndex = 12;
            this.btn_outlineSettings.UseVisualStyleBackColor = true;
            this.btn_outlineSettings.MouseDown += new MouseEventHandler(this.btn_outlineSettings_MouseDown);

            // swatch_outlineColour
            this.swatch_outlineColour.Anchor = AnchorStyles.None;
            this.swatch_outlineColour.BorderStyle = BorderStyle.Fixed3D;
            this.swatch_outlineColour.Location = new System.Drawing.Point(70, 77);
            this.swatch_outlineColour.Margin = new Padding(4);
            this.swatch_outlineColour.Name = "swatch_outlineColour";
            this.swatch_outlineColour.SelectedColor = Color.Silver;
            this.swatch_outlineColour.Size = new System.Drawing.Size(25, 25);
            this.swatch_outlineColour.TabIndex = 11;
            this.swatch_outlineColour.Click += new EventHandler(this.TriggerStyleChanged);

            // swatch_shadowColour
            this.swatch_shadowColour.Anchor = AnchorStyles.None;
            this.swatch_shadowColour.BorderStyle = BorderStyle.Fixed3D;
            this.swatch_shadowColour.Enabled = false;
            this.swatch_shadowColour.Location = new System.Drawing.Point(70, 46);
            this.swatch_shadowColour.Margin = new Padding(4);
            this.swatch_shadowColour.Name = "swatch_shadowColour";
            this.swatch_shadowColour.SelectedColor = Color.Silver;
            this.swatch_shadowColour.Size = new System.Drawing.Size(25, 25);
            this.swatch_shadowColour.TabIndex = 8;
            this.swatch_shadowColour.Click += new EventHandler(this.TriggerStyleChanged);

            // swatch_fontColour
            this.swatch_fontColour.Anchor = AnchorStyles.None;
            this.swatch_fontColour.AutoSize = true;
            this.swatch_fontColour.BorderStyle = BorderStyle.Fixed3D;
            this.swatch_fontColour.Location = new System.Drawing.Point(70, 15);
            this.swatch_fontColour.Margin = new Padding(4);
            this.swatch_fontColour.Name = "swatch_fontColour";
            this.swatch_fontColour.SelectedColor = Color.White;
            this.swatch_fontColour.Size = new System.Drawing.Size(41, 25);
            this.swatch_fontColour.TabIndex = 6;
            this.swatch_fontColour.Click += new EventHandler(this.TriggerStyleChanged);

            // cmboBx_fontStyle
            this.cmboBx_fontStyle.Anchor = AnchorStyles.None;
            this.cmboBx_fontStyle.FormattingEnabled = true;
            this.cmboBx_fontStyle.Location = new System.Drawing.Point(6, 7);
            this.cmboBx_fontStyle.Name = "cmboBx_fontStyle";
            this.cmboBx_fontStyle.Size = new System.Drawing.Size(116, 21);
            this.cmboBx_fontStyle.TabIndex = 0;
            this.cmboBx_fontStyle.DropDownClosed += new EventHandler(this.TriggerStyleChanged);

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            this.tableLayoutPanel1.Controls.Add(this.panel5, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(259, 124);
            this.tableLayoutPanel1.TabIndex = 41;

            // panel5
            this.panel5.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.panel5.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel5.Location = new System.Drawing.Point(255, 10);
            this.panel5.Margin = new Padding(0, 10, 0, 10);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(4, 104);
            this.panel5.TabIndex = 19;

            // panel1
            this.panel1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel1.Location = new System.Drawing.Point(131, 10);
            this.panel1.Margin = new Padding(0, 10, 0, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(3, 104);
            this.panel1.TabIndex = 18;

            // panel6
            this.panel6.Controls.Add(this.cmboBx_fontStyle);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Controls.Add(this.btn_italics);
            this.panel6.Controls.Add(this.panel4);
            this.panel6.Controls.Add(this.btn_bold);
            this.panel6.Controls.Add(this.cmboBx_fontSize);
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(2, 2);
            this.panel6.Margin = new Padding(2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(127, 120);
            this.panel6.TabIndex = 20;

            // panel7
            this.panel7.Controls.Add(this.swatch_fontColour);
            this.panel7.Controls.Add(this.label1);
            this.panel7.Controls.Add(this.ckBx_shadow);
            this.panel7.Controls.Add(this.ckBx_outline);
            this.panel7.Controls.Add(this.btn_outlineSettings);
            this.panel7.Controls.Add(this.swatch_outlineColour);
            this.panel7.Controls.Add(this.swatch_shadowColour);
            this.panel7.Controls.Add(this.btn_shadowSettings);
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(136, 2);
            this.panel7.Margin = new Padding(2);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(117, 120);
            this.panel7.TabIndex = 21;

            // TextForegroundEditor
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "TextForegroundEditor";
            this.Size = new System.Drawing.Size(259, 124);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
