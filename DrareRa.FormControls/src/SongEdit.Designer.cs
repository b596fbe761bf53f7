namespace DrareRa.FormControls
{
    using System.Windows.Forms;

    partial class SongEdit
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.Panel_Lyrics = new Panel();
            this.lbl_lyrics = new Label();
            this.tabCtrl_lyrics = new TabControl();
            this.tabLyrics_fullText = new TabPage();
            this.txtArea_Lyrics = new FWTextBox(this.components);
            this.panel1 = new Panel();
            this.lbl_verseOrder = new Label();
            this.txtBx_verseOrder = new FWTextBox(this.components);
            this.tabLyrics_basic = new TabPage();
            this.lyricsGUIEditor1 = new LyricsGUIEditor();
            this.Panel_Authors = new Panel();
            this.flow_Authors = new FlowLayoutPanel();
            this.lbl_author1 = new Label();
            this.txtBx_author1 = new FWTextBox(this.components);
            this.cmbo_author1 = new ComboBox();
            this.btn_addAuthor = new Button();
            this.Panel_Titles = new Panel();
            this.flow_Titles = new FlowLayoutPanel();
            this.lbl_title1 = new Label();
            this.txtBx_title1 = new FWTextBox(this.components);
            this.btn_addTitle = new Button();
            this.tabPage2 = new TabPage();
            this.lbl_comments = new Label();
            this.lbl_ccliNo = new Label();
            this.lbl_songVersion = new Label();
            this.lbl_variant = new Label();
            this.lbl_copyright = new Label();
            this.lbl_publisher = new Label();
            this.txtBx_comments = new FWTextBox(this.components);
            this.txtBx_ccliNo = new FWTextBox(this.components);
            this.txtBx_songVersion = new FWTextBox(this.components);
            this.txtBx_variant = new FWTextBox(this.components);
            this.txtBx_copyright = new FWTextBox(this.components);
            this.txtBx_publisher = new FWTextBox(this.components);
            this.tabPage3 = new TabPage();
            this.flow_songbooks = new FlowLayoutPanel();
            this.lbl_songbooks = new Label();
            this.txtBx_songbook1 = new FWTextBox(this.components);
            this.numUD_songbook1 = new NumericUpDown();
            this.btn_addSongbook = new Button();
            this.panel2 = new Panel();
            this.lbl_transposition = new Label();
            this.txtBx_transposition = new FWTextBox(this.components);
            this.lbl_themes = new Label();
            this.txtBx_key = new FWTextBox(this.components);
            this.lbl_tempo = new Label();
            this.txtBx_tempo = new FWTextBox(this.components);
            this.lbl_key = new Label();
            this.txtBx_themes = new FWTextBox(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.Panel_Lyrics.SuspendLayout();
            this.tabCtrl_lyrics.SuspendLayout();
            this.tabLyrics_fullText.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabLyrics_basic.SuspendLayout();
            this.Panel_Authors.SuspendLayout();
            this.flow_Authors.SuspendLayout();
            this.Panel_Titles.SuspendLayout();
            this.flow_Titles.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.flow_songbooks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_songbook1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(574, 659);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.Panel_Lyrics);
            this.tabPage1.Controls.Add(this.Panel_Authors);
            this.tabPage1.Controls.Add(this.Panel_Titles);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(566, 633);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Basic Info";
            this.tabPage1.ToolTipText = "Edit Basic Song Information";
            // 
            // Panel_Lyrics
            // 
            this.Panel_Lyrics.Controls.Add(this.lbl_lyrics);
            this.Panel_Lyrics.Controls.Add(this.tabCtrl_lyrics);
            this.Panel_Lyrics.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel_Lyrics.Location = new System.Drawing.Point(3, 66);
            this.Panel_Lyrics.MinimumSize = new System.Drawing.Size(0, 220);
            this.Panel_Lyrics.Name = "Panel_Lyrics";
            this.Panel_Lyrics.Size = new System.Drawing.Size(560, 564);
            this.Panel_Lyrics.TabIndex = 30;
            // 
            // lbl_lyrics
            // 
            this.lbl_lyrics.AutoSize = true;
            this.lbl_lyrics.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_lyrics.Location = new System.Drawing.Point(20, 3);
            this.lbl_lyrics.Margin = new System.Windows.Forms.Padding(23, 0, 0, 0);
            this.lbl_lyrics.Name = "lbl_lyrics";
            this.lbl_lyrics.Size = new System.Drawing.Size(38, 15);
            this.lbl_lyrics.TabIndex = 29;
            this.lbl_lyrics.Text = "Lyrics";
            // 
            // tabCtrl_lyrics
            // 
            this.tabCtrl_lyrics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrl_lyrics.Controls.Add(this.tabLyrics_fullText);
            this.tabCtrl_lyrics.Controls.Add(this.tabLyrics_basic);
            this.tabCtrl_lyrics.Location = new System.Drawing.Point(17, 3);
            this.tabCtrl_lyrics.Multiline = true;
            this.tabCtrl_lyrics.Name = "tabCtrl_lyrics";
            this.tabCtrl_lyrics.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabCtrl_lyrics.RightToLeftLayout = true;
            this.tabCtrl_lyrics.SelectedIndex = 0;
            this.tabCtrl_lyrics.Size = new System.Drawing.Size(531, 551);
            this.tabCtrl_lyrics.TabIndex = 32;
            this.tabCtrl_lyrics.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_lyrics_SelectedIndexChanged);
            // 
            // tabLyrics_fullText
            // 
            this.tabLyrics_fullText.Controls.Add(this.txtArea_Lyrics);
            this.tabLyrics_fullText.Controls.Add(this.panel1);
            this.tabLyrics_fullText.Location = new System.Drawing.Point(4, 22);
            this.tabLyrics_fullText.Margin = new System.Windows.Forms.Padding(0);
            this.tabLyrics_fullText.Name = "tabLyrics_fullText";
            this.tabLyrics_fullText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabLyrics_fullText.Size = new System.Drawing.Size(523, 525);
            this.tabLyrics_fullText.TabIndex = 0;
            this.tabLyrics_fullText.Text = "Text Editor";
            this.tabLyrics_fullText.UseVisualStyleBackColor = true;
            // 
            // txtArea_Lyrics
            // 
            this.txtArea_Lyrics.AcceptsReturn = true;
            this.txtArea_Lyrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtArea_Lyrics.Location = new System.Drawing.Point(0, 0);
            this.txtArea_Lyrics.Margin = new System.Windows.Forms.Padding(0);
            this.txtArea_Lyrics.Multiline = true;
            this.txtArea_Lyrics.Name = "txtArea_Lyrics";
            this.txtArea_Lyrics.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtArea_Lyrics.Size = new System.Drawing.Size(523, 490);
            this.txtArea_Lyrics.TabIndex = 7;
            this.txtArea_Lyrics.WordWrap = false;
            this.txtArea_Lyrics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArea_Lyrics_KeyDown);
            this.txtArea_Lyrics.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtArea_Lyrics_KeyPress);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.lbl_verseOrder);
            this.panel1.Controls.Add(this.txtBx_verseOrder);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 490);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(523, 35);
            this.panel1.TabIndex = 8;
            // 
            // lbl_verseOrder
            // 
            this.lbl_verseOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_verseOrder.AutoSize = true;
            this.lbl_verseOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_verseOrder.Location = new System.Drawing.Point(7, 11);
            this.lbl_verseOrder.Name = "lbl_verseOrder";
            this.lbl_verseOrder.Size = new System.Drawing.Size(70, 15);
            this.lbl_verseOrder.TabIndex = 31;
            this.lbl_verseOrder.Text = "Song Order";
            // 
            // txtBx_verseOrder
            // 
            this.txtBx_verseOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_verseOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_verseOrder.Location = new System.Drawing.Point(83, 8);
            this.txtBx_verseOrder.Name = "txtBx_verseOrder";
            this.txtBx_verseOrder.Size = new System.Drawing.Size(435, 21);
            this.txtBx_verseOrder.TabIndex = 30;
            // 
            // tabLyrics_basic
            // 
            this.tabLyrics_basic.BackColor = System.Drawing.SystemColors.Control;
            this.tabLyrics_basic.Controls.Add(this.lyricsGUIEditor1);
            this.tabLyrics_basic.Location = new System.Drawing.Point(4, 22);
            this.tabLyrics_basic.Margin = new System.Windows.Forms.Padding(0);
            this.tabLyrics_basic.Name = "tabLyrics_basic";
            this.tabLyrics_basic.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabLyrics_basic.Size = new System.Drawing.Size(523, 525);
            this.tabLyrics_basic.TabIndex = 1;
            this.tabLyrics_basic.Text = "Basic Editor";
            // 
            // lyricsGUIEditor1
            // 
            this.lyricsGUIEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyricsGUIEditor1.Location = new System.Drawing.Point(0, 0);
            this.lyricsGUIEditor1.Name = "lyricsGUIEditor1";
            this.lyricsGUIEditor1.Size = new System.Drawing.Size(523, 525);
            this.lyricsGUIEditor1.TabIndex = 0;
            // 
            // Panel_Authors
            // 
            this.Panel_Authors.Controls.Add(this.flow_Authors);
            this.Panel_Authors.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel_Authors.Location = new System.Drawing.Point(3, 39);
            this.Panel_Authors.Name = "Panel_Authors";
            this.Panel_Authors.Size = new System.Drawing.Size(560, 27);
            this.Panel_Authors.TabIndex = 27;
            // 
            // flow_Authors
            // 
            this.flow_Authors.Controls.Add(this.lbl_author1);
            this.flow_Authors.Controls.Add(this.txtBx_author1);
            this.flow_Authors.Controls.Add(this.cmbo_author1);
            this.flow_Authors.Controls.Add(this.btn_addAuthor);
            this.flow_Authors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow_Authors.Location = new System.Drawing.Point(0, 0);
            this.flow_Authors.Name = "flow_Authors";
            this.flow_Authors.Size = new System.Drawing.Size(560, 27);
            this.flow_Authors.TabIndex = 0;
            // 
            // lbl_author1
            // 
            this.lbl_author1.AutoSize = true;
            this.lbl_author1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_author1.Location = new System.Drawing.Point(56, 5);
            this.lbl_author1.Margin = new System.Windows.Forms.Padding(56, 5, 3, 0);
            this.lbl_author1.Name = "lbl_author1";
            this.lbl_author1.Size = new System.Drawing.Size(48, 15);
            this.lbl_author1.TabIndex = 28;
            this.lbl_author1.Text = "Authors";
            // 
            // txtBx_author1
            // 
            this.txtBx_author1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_author1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_author1.Location = new System.Drawing.Point(110, 3);
            this.txtBx_author1.Name = "txtBx_author1";
            this.txtBx_author1.Size = new System.Drawing.Size(303, 21);
            this.txtBx_author1.TabIndex = 4;
            // 
            // cmbo_author1
            // 
            this.cmbo_author1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_author1.FormattingEnabled = true;
            this.cmbo_author1.Location = new System.Drawing.Point(419, 3);
            this.cmbo_author1.Name = "cmbo_author1";
            this.cmbo_author1.Size = new System.Drawing.Size(100, 21);
            this.cmbo_author1.TabIndex = 5;
            // 
            // btn_addAuthor
            // 
            this.btn_addAuthor.Location = new System.Drawing.Point(525, 3);
            this.btn_addAuthor.Name = "btn_addAuthor";
            this.btn_addAuthor.Size = new System.Drawing.Size(23, 23);
            this.btn_addAuthor.TabIndex = 6;
            this.btn_addAuthor.Text = "+";
            this.btn_addAuthor.UseVisualStyleBackColor = true;
            this.btn_addAuthor.Click += new System.EventHandler(this.btn_addAuthor_Click);
            // 
            // Panel_Titles
            // 
            this.Panel_Titles.Controls.Add(this.flow_Titles);
            this.Panel_Titles.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel_Titles.Location = new System.Drawing.Point(3, 3);
            this.Panel_Titles.Name = "Panel_Titles";
            this.Panel_Titles.Size = new System.Drawing.Size(560, 36);
            this.Panel_Titles.TabIndex = 0;
            // 
            // flow_Titles
            // 
            this.flow_Titles.Controls.Add(this.lbl_title1);
            this.flow_Titles.Controls.Add(this.txtBx_title1);
            this.flow_Titles.Controls.Add(this.btn_addTitle);
            this.flow_Titles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow_Titles.Location = new System.Drawing.Point(0, 0);
            this.flow_Titles.Name = "flow_Titles";
            this.flow_Titles.Size = new System.Drawing.Size(560, 36);
            this.flow_Titles.TabIndex = 0;
            // 
            // lbl_title1
            // 
            this.lbl_title1.AutoSize = true;
            this.lbl_title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_title1.Location = new System.Drawing.Point(68, 15);
            this.lbl_title1.Margin = new System.Windows.Forms.Padding(68, 15, 3, 0);
            this.lbl_title1.Name = "lbl_title1";
            this.lbl_title1.Size = new System.Drawing.Size(36, 15);
            this.lbl_title1.TabIndex = 26;
            this.lbl_title1.Text = "Titles";
            this.lbl_title1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_title1
            // 
            this.txtBx_title1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_title1.Location = new System.Drawing.Point(110, 12);
            this.txtBx_title1.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.txtBx_title1.Name = "txtBx_title1";
            this.txtBx_title1.Size = new System.Drawing.Size(409, 21);
            this.txtBx_title1.TabIndex = 1;
            // 
            // btn_addTitle
            // 
            this.btn_addTitle.Location = new System.Drawing.Point(525, 12);
            this.btn_addTitle.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.btn_addTitle.Name = "btn_addTitle";
            this.btn_addTitle.Size = new System.Drawing.Size(23, 23);
            this.btn_addTitle.TabIndex = 2;
            this.btn_addTitle.Text = "+";
            this.btn_addTitle.UseVisualStyleBackColor = true;
            this.btn_addTitle.Click += new System.EventHandler(this.btn_addTitle_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.lbl_comments);
            this.tabPage2.Controls.Add(this.lbl_ccliNo);
            this.tabPage2.Controls.Add(this.lbl_songVersion);
            this.tabPage2.Controls.Add(this.lbl_variant);
            this.tabPage2.Controls.Add(this.lbl_copyright);
            this.tabPage2.Controls.Add(this.lbl_publisher);
            this.tabPage2.Controls.Add(this.txtBx_comments);
            this.tabPage2.Controls.Add(this.txtBx_ccliNo);
            this.tabPage2.Controls.Add(this.txtBx_songVersion);
            this.tabPage2.Controls.Add(this.txtBx_variant);
            this.tabPage2.Controls.Add(this.txtBx_copyright);
            this.tabPage2.Controls.Add(this.txtBx_publisher);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(566, 633);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Advanced Info";
            // 
            // lbl_comments
            // 
            this.lbl_comments.AutoSize = true;
            this.lbl_comments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_comments.Location = new System.Drawing.Point(40, 207);
            this.lbl_comments.Name = "lbl_comments";
            this.lbl_comments.Size = new System.Drawing.Size(67, 15);
            this.lbl_comments.TabIndex = 21;
            this.lbl_comments.Text = "Comments";
            this.lbl_comments.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_ccliNo
            // 
            this.lbl_ccliNo.AutoSize = true;
            this.lbl_ccliNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ccliNo.Location = new System.Drawing.Point(55, 72);
            this.lbl_ccliNo.Name = "lbl_ccliNo";
            this.lbl_ccliNo.Size = new System.Drawing.Size(52, 15);
            this.lbl_ccliNo.TabIndex = 13;
            this.lbl_ccliNo.Text = "CCLI No";
            this.lbl_ccliNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_songVersion
            // 
            this.lbl_songVersion.AutoSize = true;
            this.lbl_songVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_songVersion.Location = new System.Drawing.Point(8, 153);
            this.lbl_songVersion.Name = "lbl_songVersion";
            this.lbl_songVersion.Size = new System.Drawing.Size(99, 15);
            this.lbl_songVersion.TabIndex = 11;
            this.lbl_songVersion.Text = "Song Version No";
            this.lbl_songVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_variant
            // 
            this.lbl_variant.AutoSize = true;
            this.lbl_variant.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_variant.Location = new System.Drawing.Point(30, 126);
            this.lbl_variant.Name = "lbl_variant";
            this.lbl_variant.Size = new System.Drawing.Size(77, 15);
            this.lbl_variant.TabIndex = 9;
            this.lbl_variant.Text = "Song Variant";
            this.lbl_variant.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_copyright
            // 
            this.lbl_copyright.AutoSize = true;
            this.lbl_copyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_copyright.Location = new System.Drawing.Point(49, 45);
            this.lbl_copyright.Name = "lbl_copyright";
            this.lbl_copyright.Size = new System.Drawing.Size(58, 15);
            this.lbl_copyright.TabIndex = 7;
            this.lbl_copyright.Text = "Copyright";
            this.lbl_copyright.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_publisher
            // 
            this.lbl_publisher.AutoSize = true;
            this.lbl_publisher.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_publisher.Location = new System.Drawing.Point(49, 18);
            this.lbl_publisher.Name = "lbl_publisher";
            this.lbl_publisher.Size = new System.Drawing.Size(59, 15);
            this.lbl_publisher.TabIndex = 19;
            this.lbl_publisher.Text = "Publisher";
            this.lbl_publisher.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_comments
            // 
            this.txtBx_comments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_comments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_comments.Location = new System.Drawing.Point(113, 204);
            this.txtBx_comments.Multiline = true;
            this.txtBx_comments.Name = "txtBx_comments";
            this.txtBx_comments.Size = new System.Drawing.Size(435, 105);
            this.txtBx_comments.TabIndex = 20;
            // 
            // txtBx_ccliNo
            // 
            this.txtBx_ccliNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_ccliNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_ccliNo.Location = new System.Drawing.Point(113, 69);
            this.txtBx_ccliNo.Name = "txtBx_ccliNo";
            this.txtBx_ccliNo.Size = new System.Drawing.Size(435, 21);
            this.txtBx_ccliNo.TabIndex = 12;
            // 
            // txtBx_songVersion
            // 
            this.txtBx_songVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_songVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_songVersion.Location = new System.Drawing.Point(113, 150);
            this.txtBx_songVersion.Name = "txtBx_songVersion";
            this.txtBx_songVersion.Size = new System.Drawing.Size(435, 21);
            this.txtBx_songVersion.TabIndex = 10;
            // 
            // txtBx_variant
            // 
            this.txtBx_variant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_variant.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_variant.Location = new System.Drawing.Point(113, 123);
            this.txtBx_variant.Name = "txtBx_variant";
            this.txtBx_variant.Size = new System.Drawing.Size(435, 21);
            this.txtBx_variant.TabIndex = 8;
            // 
            // txtBx_copyright
            // 
            this.txtBx_copyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_copyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_copyright.Location = new System.Drawing.Point(113, 42);
            this.txtBx_copyright.Name = "txtBx_copyright";
            this.txtBx_copyright.Size = new System.Drawing.Size(435, 21);
            this.txtBx_copyright.TabIndex = 6;
            // 
            // txtBx_publisher
            // 
            this.txtBx_publisher.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_publisher.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_publisher.Location = new System.Drawing.Point(113, 15);
            this.txtBx_publisher.Name = "txtBx_publisher";
            this.txtBx_publisher.Size = new System.Drawing.Size(435, 21);
            this.txtBx_publisher.TabIndex = 18;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.flow_songbooks);
            this.tabPage3.Controls.Add(this.panel2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(566, 633);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Music Info";
            // 
            // flow_songbooks
            // 
            this.flow_songbooks.Controls.Add(this.lbl_songbooks);
            this.flow_songbooks.Controls.Add(this.txtBx_songbook1);
            this.flow_songbooks.Controls.Add(this.numUD_songbook1);
            this.flow_songbooks.Controls.Add(this.btn_addSongbook);
            this.flow_songbooks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow_songbooks.Location = new System.Drawing.Point(0, 180);
            this.flow_songbooks.Name = "flow_songbooks";
            this.flow_songbooks.Padding = new System.Windows.Forms.Padding(3);
            this.flow_songbooks.Size = new System.Drawing.Size(566, 453);
            this.flow_songbooks.TabIndex = 1;
            // 
            // lbl_songbooks
            // 
            this.lbl_songbooks.AutoSize = true;
            this.lbl_songbooks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_songbooks.Location = new System.Drawing.Point(38, 8);
            this.lbl_songbooks.Margin = new System.Windows.Forms.Padding(35, 5, 3, 0);
            this.lbl_songbooks.Name = "lbl_songbooks";
            this.lbl_songbooks.Size = new System.Drawing.Size(69, 15);
            this.lbl_songbooks.TabIndex = 28;
            this.lbl_songbooks.Text = "Songbooks";
            // 
            // txtBx_songbook1
            // 
            this.txtBx_songbook1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_songbook1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_songbook1.Location = new System.Drawing.Point(113, 6);
            this.txtBx_songbook1.Name = "txtBx_songbook1";
            this.txtBx_songbook1.Size = new System.Drawing.Size(303, 21);
            this.txtBx_songbook1.TabIndex = 1;
            // 
            // numUD_songbook1
            // 
            this.numUD_songbook1.Location = new System.Drawing.Point(422, 6);
            this.numUD_songbook1.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numUD_songbook1.Name = "numUD_songbook1";
            this.numUD_songbook1.Size = new System.Drawing.Size(100, 20);
            this.numUD_songbook1.TabIndex = 2;
            // 
            // btn_addSongbook
            // 
            this.btn_addSongbook.Location = new System.Drawing.Point(528, 6);
            this.btn_addSongbook.Name = "btn_addSongbook";
            this.btn_addSongbook.Size = new System.Drawing.Size(23, 23);
            this.btn_addSongbook.TabIndex = 3;
            this.btn_addSongbook.Text = "+";
            this.btn_addSongbook.UseVisualStyleBackColor = true;
            this.btn_addSongbook.Click += new System.EventHandler(this.btn_addSongbook_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbl_transposition);
            this.panel2.Controls.Add(this.txtBx_transposition);
            this.panel2.Controls.Add(this.lbl_themes);
            this.panel2.Controls.Add(this.txtBx_key);
            this.panel2.Controls.Add(this.lbl_tempo);
            this.panel2.Controls.Add(this.txtBx_tempo);
            this.panel2.Controls.Add(this.lbl_key);
            this.panel2.Controls.Add(this.txtBx_themes);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(566, 180);
            this.panel2.TabIndex = 0;
            // 
            // lbl_transposition
            // 
            this.lbl_transposition.AutoSize = true;
            this.lbl_transposition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_transposition.Location = new System.Drawing.Point(26, 18);
            this.lbl_transposition.Name = "lbl_transposition";
            this.lbl_transposition.Size = new System.Drawing.Size(81, 15);
            this.lbl_transposition.TabIndex = 15;
            this.lbl_transposition.Text = "Transposition";
            this.lbl_transposition.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_transposition
            // 
            this.txtBx_transposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_transposition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_transposition.Location = new System.Drawing.Point(113, 15);
            this.txtBx_transposition.Name = "txtBx_transposition";
            this.txtBx_transposition.Size = new System.Drawing.Size(435, 21);
            this.txtBx_transposition.TabIndex = 14;
            // 
            // lbl_themes
            // 
            this.lbl_themes.AutoSize = true;
            this.lbl_themes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_themes.Location = new System.Drawing.Point(55, 126);
            this.lbl_themes.Name = "lbl_themes";
            this.lbl_themes.Size = new System.Drawing.Size(52, 15);
            this.lbl_themes.TabIndex = 26;
            this.lbl_themes.Text = "Themes";
            this.lbl_themes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_key
            // 
            this.txtBx_key.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_key.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_key.Location = new System.Drawing.Point(113, 42);
            this.txtBx_key.Name = "txtBx_key";
            this.txtBx_key.Size = new System.Drawing.Size(435, 21);
            this.txtBx_key.TabIndex = 16;
            // 
            // lbl_tempo
            // 
            this.lbl_tempo.AutoSize = true;
            this.lbl_tempo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_tempo.Location = new System.Drawing.Point(61, 72);
            this.lbl_tempo.Name = "lbl_tempo";
            this.lbl_tempo.Size = new System.Drawing.Size(46, 15);
            this.lbl_tempo.TabIndex = 19;
            this.lbl_tempo.Text = "Tempo";
            this.lbl_tempo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_tempo
            // 
            this.txtBx_tempo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_tempo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_tempo.Location = new System.Drawing.Point(113, 69);
            this.txtBx_tempo.Name = "txtBx_tempo";
            this.txtBx_tempo.Size = new System.Drawing.Size(435, 21);
            this.txtBx_tempo.TabIndex = 18;
            // 
            // lbl_key
            // 
            this.lbl_key.AutoSize = true;
            this.lbl_key.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_key.Location = new System.Drawing.Point(80, 45);
            this.lbl_key.Name = "lbl_key";
            this.lbl_key.Size = new System.Drawing.Size(27, 15);
            this.lbl_key.TabIndex = 17;
            this.lbl_key.Text = "Key";
            this.lbl_key.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBx_themes
            // 
            this.txtBx_themes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBx_themes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBx_themes.Location = new System.Drawing.Point(113, 123);
            this.txtBx_themes.Name = "txtBx_themes";
            this.txtBx_themes.Size = new System.Drawing.Size(435, 21);
            this.txtBx_themes.TabIndex = 19;
            // 
            // SongEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.MinimumSize = new System.Drawing.Size(280, 300); 
            this.Name = "SongEdit";
            this.Size = new System.Drawing.Size(574, 659);
            this.Load += new System.EventHandler(this.SongEdit_Load);
            this.RightToLeftChanged += new System.EventHandler(this.SongEdit_RightToLeftChanged);
            this.Resize += new System.EventHandler(this.resizeControl);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.Panel_Lyrics.ResumeLayout(false);
            this.Panel_Lyrics.PerformLayout();
            this.tabCtrl_lyrics.ResumeLayout(false);
            this.tabLyrics_fullText.ResumeLayout(false);
            this.tabLyrics_fullText.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabLyrics_basic.ResumeLayout(false);
            this.Panel_Authors.ResumeLayout(false);
            this.flow_Authors.ResumeLayout(false);
            this.flow_Authors.PerformLayout();
            this.Panel_Titles.ResumeLayout(false);
            this.flow_Titles.ResumeLayout(false);
            this.flow_Titles.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.flow_songbooks.ResumeLayout(false);
            this.flow_songbooks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_songbook1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TabControl tabControl1;
        private TabPage tabPage1;
        private Panel Panel_Titles;
        private FlowLayoutPanel flow_Titles;
        private Label lbl_title1;
        private FWTextBox txtBx_title1;
        private Button btn_addTitle;
        private TabPage tabPage2;
        private Label lbl_comments;
        private Label lbl_ccliNo;
        private Label lbl_songVersion;
        private Label lbl_variant;
        private Label lbl_copyright;
        private Label lbl_publisher;
        private FWTextBox txtBx_comments;
        private FWTextBox txtBx_ccliNo;
        private FWTextBox txtBx_songVersion;
        private FWTextBox txtBx_variant;
        private FWTextBox txtBx_copyright;
        private FWTextBox txtBx_publisher;
        private TabPage tabPage3;
        private Label lbl_transposition;
        private FWTextBox txtBx_transposition;
        private Panel Panel_Lyrics;
        private Label lbl_lyrics;
        private FWTextBox txtArea_Lyrics;
        private Panel Panel_Authors;
        private FlowLayoutPanel flow_Authors;
        private Label lbl_author1;
        private FWTextBox txtBx_author1;
        private Button btn_addAuthor;
        private Label lbl_themes;
        private ComboBox cmbo_author1;
        private FWTextBox txtBx_themes;
        private Label lbl_tempo;
        private FWTextBox txtBx_tempo;
        private Label lbl_key;
        private FWTextBox txtBx_key;
        private TabControl tabCtrl_lyrics;
        private TabPage tabLyrics_fullText;
        private TabPage tabLyrics_basic;
        private LyricsGUIEditor lyricsGUIEditor1;
        private Panel panel1;
        private Label lbl_verseOrder;
        private FWTextBox txtBx_verseOrder;
        private Panel panel2;
        private FlowLayoutPanel flow_songbooks;
        private Label lbl_songbooks;
        private FWTextBox txtBx_songbook1;
        private NumericUpDown numUD_songbook1;
        private Button btn_addSongbook;
    }
}
