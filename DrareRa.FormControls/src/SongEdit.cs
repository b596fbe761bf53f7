/*
 * Edits a Song inside a user control with three tabs: titles, authors and lyrics; publishing
 * fields; and music fields with songbooks. SetSong fills the fixed first row of each repeatable
 * field, adds a numbered row for each further entry, and records snapshots of the lyrics from both
 * lyric editors. IsSongChanged compares the controls with the held song. ApplySongUpdates writes
 * the differences into that same object, using the number in each row's name to match the row back
 * to its entry, and then reloads the result through SetSong so rows and snapshots line up with the
 * new lists. Lyrics are shown either in a plain text area or in a LyricsGUIEditor, switching tabs
 * converts one into the other, and only the selected tab is read when checking or applying.
 * IsSongChanged, ApplySongUpdates and GetLyricsText read the held song, so SetSong must run first.
 */
namespace DrareRa.FormControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DrareRa.DataStructures;

    public partial class SongEdit : UserControl
    {
        /// <summary>
        /// A list of all the titles textboxes. Begins at 0, which is titles1
        /// </summary>
        private List<FWTextBox> Titles;
        /// <summary>
        /// Number of the last title row added. SetSong resets it to 0, so loaded rows are named
        /// title1, title2 and so on, and each number equals the index in the song's Titles list the
        /// row was filled from. IsSongChanged and ApplySongUpdates parse that number back out of
        /// the row's Name. Rows added with the + button continue the count, so their numbers reach
        /// or pass the song's count and are treated as new entries.
        /// </summary>
        private int titleIndex;

        /// <summary>
        /// A list of all the authors textboxes. Begins at 0, which is authors1
        /// </summary>
        private List<FWTextBox> Authors;
        /// <summary>
        /// Same numbering scheme as titleIndex, for author rows and the song's Authors list.
        /// </summary>
        private int authorIndex;

        /// <summary>
        /// Remove buttons of the added title rows, kept at the same index as the matching textbox
        /// in Titles, so a clicked button's position finds its row.
        /// </summary>
        private List<Button> TitlesButtons;
        /// <summary>
        /// Each author row is kept in three parallel lists (textbox, type combo box, remove button)
        /// that grow and shrink together at the same index.
        /// </summary>
        private List<Button> AuthorsButtons;
        private List<ComboBox> AuthorsComboBox;

        /// <summary>
        /// A list of all the songbook textboxes.
        /// </summary>
        private List<FWTextBox> Songbooks;
        /// <summary>
        /// Same numbering scheme as titleIndex, for songbook rows; it starts at its default of 0
        /// and SetSong resets it.
        /// </summary>
        private int songbookIndex;
        /// <summary>
        /// Parallel to Songbooks: the remove button and entry number box of each added songbook
        /// row, at the same index.
        /// </summary>
        private List<Button> SongbookButtons;
        private List<NumericUpDown> SongbookNumUD;

        /// <summary>
        /// Text area contents right after SetSong, compared while the text editor tab is selected
        /// to detect and apply lyric edits.
        /// </summary>
        private string lyricsBeforeEdit;
        /// <summary>
        /// The basic editor's lyrics rendered as text plus its verse order string, captured by
        /// SetSong, so GUI edits can be detected by rebuilding the same string later.
        /// </summary>
        private string lyricsBasicBeforeEdit;
        /// <summary>
        /// The song passed to SetSong; ApplySongUpdates changes this same object in place and
        /// returns it.
        /// </summary>
        private Song song;
        /// <summary>
        /// Set by KeyDown and read by the KeyPress raised for the same keystroke.
        /// </summary>
        private bool keyShortcutUsed; // necessary to override ctrl+A keypress

        /// <summary>
        /// Constructor
        /// </summary>
        public SongEdit()
        {
            // The designer controls must exist before anything below reads or changes them.
            this.InitializeComponent();

            this.Titles = new List<FWTextBox>();
            this.Authors = new List<FWTextBox>();
            this.TitlesButtons = new List<Button>();
            this.AuthorsButtons = new List<Button>();
            this.AuthorsComboBox = new List<ComboBox>();
            this.Songbooks = new List<FWTextBox>();
            this.SongbookButtons = new List<Button>();
            this.SongbookNumUD = new List<NumericUpDown>();

            // Localized texts replace the designer texts before the alignment further down,
            // because that alignment uses each label's width with its final text.
            this.tabPage1.Text = Resources.SongEdit.SongEdit_Basic;
            this.tabPage1.ToolTipText = Resources.SongEdit.SongEdit_Basic_TT;
            this.lbl_lyrics.Text = Resources.SongEdit.SongEdit_Lyrics;
            this.tabLyrics_fullText.Text = Resources.SongEdit.SongEdit_TextEdit;
            this.lbl_verseOrder.Text = Resources.SongEdit.SongEdit_SongOrder;
            this.tabLyrics_basic.Text = Resources.SongEdit.SongEdit_GUIEdit;
            this.lbl_author1.Text = Resources.SongEdit.SongEdit_Authors;
            this.lbl_title1.Text = Resources.LangStrings.Word_SongTitles;
            this.tabPage2.Text = Resources.SongEdit.SongEdit_Advanced;
            this.lbl_comments.Text = Resources.SongEdit.SongEdit_Comments;
            this.lbl_ccliNo.Text = Resources.SongEdit.SongEdit_CCLINo;
            this.lbl_songVersion.Text = Resources.SongEdit.SongEdit_SongVersion;
            this.lbl_variant.Text = Resources.SongEdit.SongEdit_SongVariant;
            this.lbl_copyright.Text = Resources.AboutBox.About_lbl_Copyright;
            this.lbl_publisher.Text = Resources.SongEdit.SongEdit_Publisher;
            this.tabPage3.Text = Resources.SongEdit.SongEdit_Music;
            this.lbl_themes.Text = Resources.SongEdit.SongEdit_Themes;
            this.lbl_songbooks.Text = Resources.SongEdit.SongEdit_Songbook;
            this.lbl_tempo.Text = Resources.SongEdit.SongEdit_Tempo;
            this.lbl_key.Text = Resources.SongEdit.SongEdit_Key;
            this.lbl_transposition.Text = Resources.SongEdit.SongEdit_Transposition;

            // Row counters start at 0 so the first added row is numbered 1; number 0 belongs to
            // the fixed designer row.
            this.titleIndex = 0;
            this.authorIndex = 0;
            // Lists the string value of each AuthorType in enum order. Added rows copy these
            // items, and ApplySongUpdates turns the selected string back into the enum, so both
            // directions use the same StringEnum strings.
            foreach (Song.AuthorType type in Enum.GetValues(typeof(Song.AuthorType)))
            {
                this.cmbo_author1.Items.Add(StringEnum.GetStringValue(type));
            }

            // Selects the first AuthorType string so SelectedItem has a value before any song is
            // loaded.
            this.cmbo_author1.SelectedIndex = 0;

            // The lyrics area opens on the basic (GUI) editor.
            this.tabCtrl_lyrics.SelectedTab = this.tabLyrics_basic;

            // Sizes the text boxes from the current flow panel width before the labels are
            // positioned.
            this.updateSize();

            // Right-aligns each flow-layout label at x 104 by setting its left margin to 104 minus
            // the label's width. For example, a 48-pixel Authors label gets a margin of 56, a
            // 36-pixel Titles label 68 and a 69-pixel Songbooks label 35, which match the
            // designer's values for the default texts.
            this.lbl_author1.Margin = new Padding(
                104 - this.lbl_author1.Size.Width, 
                this.lbl_author1.Margin.Top, 
                this.lbl_author1.Margin.Right, 
                this.lbl_author1.Margin.Bottom);
            this.lbl_title1.Margin = new Padding(
                104 - this.lbl_title1.Size.Width, 
                this.lbl_title1.Margin.Top, 
                this.lbl_title1.Margin.Right, 
                this.lbl_title1.Margin.Bottom);
            this.lbl_songbooks.Margin = new Padding(
                104 - this.lbl_songbooks.Size.Width, 
                this.lbl_songbooks.Margin.Top, 
                this.lbl_songbooks.Margin.Right, 
                this.lbl_songbooks.Margin.Bottom);
            
            // Labels placed at fixed positions are right-aligned at x 107 in the same way: a
            // 59-pixel Publisher label starts at 48 and ends at 107, just before the text boxes at
            // x 113.
            this.lbl_publisher.Location = new Point(
                107 - this.lbl_publisher.Size.Width, 
                this.lbl_publisher.Location.Y); 
            this.lbl_copyright.Location = new Point(
                107 - this.lbl_copyright.Size.Width, 
                this.lbl_copyright.Location.Y); 
            this.lbl_ccliNo.Location = new Point(
                107 - this.lbl_ccliNo.Size.Width, 
                this.lbl_ccliNo.Location.Y); 
            this.lbl_variant.Location = new Point(
                107 - this.lbl_variant.Size.Width, 
                this.lbl_variant.Location.Y); 
            this.lbl_songVersion.Location = new Point(
                107 - this.lbl_songVersion.Size.Width, 
                this.lbl_songVersion.Location.Y); 
            this.lbl_comments.Location = new Point(
                107 - this.lbl_comments.Size.Width, 
                this.lbl_comments.Location.Y); 
            this.lbl_transposition.Location = new Point(
                107 - this.lbl_transposition.Size.Width, 
                this.lbl_transposition.Location.Y); 
            this.lbl_key.Location = new Point(
                107 - this.lbl_key.Size.Width,
                this.lbl_key.Location.Y); 
            this.lbl_tempo.Location = new Point(
                107 - this.lbl_tempo.Size.Width, 
                this.lbl_tempo.Location.Y); 
            this.lbl_themes.Location = new Point(
                107 - this.lbl_themes.Size.Width, 
                this.lbl_themes.Location.Y);

            // The verse order box starts 13 pixels past the label's width and is narrowed by the
            // label width plus 18. With a 70-pixel label and a 523-pixel panel that gives x 83 and
            // width 435, as in the designer.
            this.txtBx_verseOrder.Location = new Point(
                13 + this.lbl_verseOrder.Size.Width, 
                this.txtBx_verseOrder.Location.Y);
            this.txtBx_verseOrder.Size = new Size(
                this.panel1.Width - this.lbl_verseOrder.Size.Width - 18, 
                this.txtBx_verseOrder.Size.Height);
        }

        /// <summary>
        /// Builds the text box for an added row, copying size and font from the first author box.
        /// The extra 107 pixels of left margin skip the label column, so in a flow panel the box
        /// lines up under the first row's box rather than under its label.
        /// </summary>
        private FWTextBox makeFormattedTextBox(int tabIndex, string name)
        {
            FWTextBox txtBx = new FWTextBox();
            txtBx.Margin = new Padding(
                this.txtBx_author1.Margin.Left + 107,
                this.txtBx_author1.Margin.Top,
                this.txtBx_author1.Margin.Right,
                this.txtBx_author1.Margin.Bottom);
            txtBx.Size = this.txtBx_author1.Size;
            txtBx.Font = this.txtBx_author1.Font;
            txtBx.TabIndex = tabIndex;
            txtBx.Name = "txtBx_" + name;

            return txtBx;
        }

        /// <summary>
        /// Builds an author type selector matching cmbo_author1, with a copy of its item strings.
        /// DropDownList allows only those strings to be chosen, which the enum lookup in
        /// ApplySongUpdates depends on.
        /// </summary>
        private ComboBox makeFormattedAuthorTypeComboBox(int tabIndex, string name)
        {
            ComboBox cmboBx = new ComboBox();
            cmboBx.Margin = new Padding(
                this.cmbo_author1.Margin.Left,
                this.cmbo_author1.Margin.Top,
                this.cmbo_author1.Margin.Right,
                this.cmbo_author1.Margin.Bottom);
            cmboBx.Size = this.cmbo_author1.Size;
            cmboBx.Font = this.cmbo_author1.Font;
            object[] items = new object[this.cmbo_author1.Items.Count];
            this.cmbo_author1.Items.CopyTo(items, 0);
            cmboBx.Items.AddRange(items);
            cmboBx.TabIndex = tabIndex;
            cmboBx.DropDownStyle = ComboBoxStyle.DropDownList;
            cmboBx.Name = "cmboBx_" + name;

            return cmboBx;
        }

        /// <summary>
        /// Builds the "-" remove button for an added row, sized and styled like the add-author
        /// button; the caller wires up its Click handler.
        /// </summary>
        private Button makeFormattedButton(int tabIndex, string name)
        {
            Button btn = new Button();
            btn.Size = this.btn_addAuthor.Size;
            btn.Text = "-";
            btn.TabIndex = tabIndex;
            btn.Name = "btn_" + name;
            btn.Font = this.btn_addAuthor.Font;

            return btn;
        }

        /// <summary>
        /// Builds a songbook entry number box with the same margin, size, font and Maximum as
        /// numUD_songbook1, so added rows accept the same range.
        /// </summary>
        private NumericUpDown makeFormattedSongbookTypeNumUD(int tabIndex, string name)
        {
            NumericUpDown numUD = new NumericUpDown();
            numUD.Margin = new Padding(
                this.numUD_songbook1.Margin.Left,
                this.numUD_songbook1.Margin.Top,
                this.numUD_songbook1.Margin.Right,
                this.numUD_songbook1.Margin.Bottom);
            numUD.Size = this.numUD_songbook1.Size;
            numUD.Font = this.numUD_songbook1.Font;
            numUD.Maximum = this.numUD_songbook1.Maximum;
            numUD.TabIndex = tabIndex;
            numUD.Name = "numUD_" + name;

            return numUD;
        }

        /// <summary>
        /// Adjust size of controls.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void resizeControl(object sender, EventArgs e)
        {
            // Recomputes widths on every resize; suspending layout stops the flow panels from
            // re-flowing after each single size change.
            SuspendLayout();
            this.updateSize();
            ResumeLayout();
        }

        private void updateSize()
        {
            // Widths follow flow_Authors, which fills its docked panel. The title box gets that
            // width minus 151, and the author and songbook boxes get a further 106 less, leaving
            // room for the 100-pixel combo box or number box beside them. With a 560-pixel panel
            // this gives 409 and 303.
            Size s = this.flow_Authors.Size;
            Size baseTxtBx = new Size(s.Width - 151, 21);
            this.txtBx_title1.Size = baseTxtBx;
            this.txtBx_author1.Size = new Size(baseTxtBx.Width - 106, baseTxtBx.Height);
            this.txtBx_songbook1.Size = new Size(baseTxtBx.Width - 106, baseTxtBx.Height);

            // The lyrics panel takes the height left after the titles and authors panels, less 30,
            // but not below its 220-pixel minimum. At a total of 659 with panels of 36 and 27
            // pixels this is 566, and each added row shrinks it by 29.
            this.Panel_Lyrics.Size = new Size(
                this.Panel_Lyrics.Size.Width,
                this.Size.Height - this.Panel_Authors.Size.Height - this.Panel_Titles.Size.Height - 30);

            // The lists are null until the constructor creates them, so these loops are skipped if
            // a resize arrives before then.
            if (this.Titles != null)
            {
                foreach (FWTextBox txtBx in this.Titles)
                {
                    txtBx.Size = baseTxtBx;
                }
            }

            if (this.Authors != null)
            {
                foreach (FWTextBox txtBx in this.Authors)
                {
                    txtBx.Size = new Size(baseTxtBx.Width - 106, baseTxtBx.Height);
                }
            }

            if (this.Songbooks != null)
            {
                foreach (FWTextBox txtBx in this.Songbooks)
                {
                    txtBx.Size = new Size(baseTxtBx.Width - 106, baseTxtBx.Height);
                }
            }
        }

        /// <summary>
        /// creates a new titles row.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void btn_addTitle_Click(object sender, EventArgs e)
        {
            // Adds an empty title row; suspending layout lays out the panel growth and both new
            // controls in one pass.
            SuspendLayout();

            this.addTitle(string.Empty);

            ResumeLayout();
        }

        /// <summary>
        /// creates a new authors row.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void btn_addAuthor_Click(object sender, EventArgs e)
        {
            // New author rows start empty with the Author type.
            SuspendLayout();

            this.addAuthor(new Song.Author(string.Empty, Song.AuthorType.Author));

            ResumeLayout();
        }

        /// <summary>
        /// creates a new songbook row.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void btn_addSongbook_Click(object sender, EventArgs e)
        {
            // The new row's number box takes the Entry of this Songbook.
            SuspendLayout();

            this.addSongbook(new Song.Songbook(string.Empty));

            ResumeLayout();
        }

        /// <summary>
        /// Adds a title to the titles list.
        /// </summary>
        /// <param name="title">The title to be added.</param>
        private void addTitle(string title)
        {
            // The counter is increased first, so when SetSong loads titles 1, 2 and so on in
            // order, the row name's number is the index in song.Titles that this row stands for.
            this.titleIndex++;

            FWTextBox txtBx = this.makeFormattedTextBox(3, "title" + this.titleIndex.ToString());
            txtBx.Text = title;
            txtBx.Width = txtBx.Width += 100;
            this.Titles.Add(txtBx);
            this.flow_Titles.Controls.Add(txtBx);

            // The titles panel is docked with a fixed height, so it grows by 29 pixels for each
            // added row to keep the wrapped row visible; remove_title takes the same 29 back.
            this.Panel_Titles.Size = new Size(
                this.Panel_Titles.Size.Width, 
                this.Panel_Titles.Size.Height + 29);

            // The button's name uses the same number as its textbox, but clicks find the row by
            // list position, not by these names.
            Button btn = this.makeFormattedButton(3, "title" + this.titleIndex.ToString());
            btn.Click += new EventHandler(this.remove_titleClick);
            this.TitlesButtons.Add(btn);
            this.flow_Titles.Controls.Add(btn);

            // Gives the new box the same width as the other title boxes and shrinks the lyrics
            // panel to match the taller titles panel.
            this.updateSize();

            // Focus moves to the new box so typing can start at once.
            txtBx.Focus();
        }

        /// <summary>
        /// Remove a title from the titles list.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void remove_titleClick(object sender, EventArgs e)
        {
            SuspendLayout();

            // The clicked button's position in TitlesButtons is also its row's position in Titles,
            // because both lists are always added to and removed from together.
            int index = this.TitlesButtons.IndexOf((Button)sender);
            this.remove_title(index);

            ResumeLayout();
        }

        /// <summary>
        /// Remove a title from the titles list.
        /// </summary>
        /// <param name="index">the index of the title</param>
        private void remove_title(int index)
        {
            // Both controls leave the flow panel and both lists at the same index, keeping the
            // parallel lists aligned. The counter is not decreased, so later rows keep their
            // numbers and still map to their original entries.
            this.flow_Titles.Controls.Remove(this.TitlesButtons[index]);
            this.flow_Titles.Controls.Remove(this.Titles[index]);
            this.TitlesButtons.RemoveAt(index);
            this.Titles.RemoveAt(index);

            this.Panel_Titles.Size = new Size(
                this.Panel_Titles.Size.Width, 
                this.Panel_Titles.Size.Height - 29);
        }

        /// <summary>
        /// Adds an author with a given type to the authors list.
        /// </summary>
        /// <param name="author">The author to be added.</param>
        private void addAuthor(Song.Author author)
        {
            // Numbers this row as addTitle does, for the song's Authors list.
            this.authorIndex++;

            FWTextBox txtBx = this.makeFormattedTextBox(6, "author" + this.authorIndex.ToString());
            txtBx.Text = author.Content;
            this.Authors.Add(txtBx);
            this.flow_Authors.Controls.Add(txtBx);

            this.Panel_Authors.Size = new Size(
                this.Panel_Authors.Size.Width, 
                this.Panel_Authors.Size.Height + 29);

            ComboBox cmboBx = this.makeFormattedAuthorTypeComboBox(6, "author" + this.authorIndex.ToString());
            // Selects the type by its StringEnum string, which matches one of the copied items.
            cmboBx.SelectedItem = StringEnum.GetStringValue(author.Type);
            this.AuthorsComboBox.Add(cmboBx);
            this.flow_Authors.Controls.Add(cmboBx);

            Button btn = this.makeFormattedButton(6, "author" + this.authorIndex.ToString());
            btn.Click += new EventHandler(this.remove_authorClick);
            this.AuthorsButtons.Add(btn);
            this.flow_Authors.Controls.Add(btn);

            this.updateSize();

            txtBx.Focus();
        }

        /// <summary>
        /// Remove an author from the authors list.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void remove_authorClick(object sender, EventArgs e)
        {
            SuspendLayout();

            // The button's position in AuthorsButtons is also the row's position in Authors and
            // AuthorsComboBox.
            int index = this.AuthorsButtons.IndexOf((Button)sender);
            this.remove_author(index);

            ResumeLayout();
        }

        /// <summary>
        /// Remove an author from the authors list.
        /// </summary>
        /// <param name="index">the index of the author</param>
        private void remove_author(int index)
        {
            // Removes the button, type box and textbox together, then shrinks the authors panel by
            // the 29 pixels addAuthor added.
            this.flow_Authors.Controls.Remove(this.AuthorsButtons[index]);
            this.flow_Authors.Controls.Remove(this.AuthorsComboBox[index]);
            this.flow_Authors.Controls.Remove(this.Authors[index]);
            this.AuthorsButtons.RemoveAt(index);
            this.AuthorsComboBox.RemoveAt(index);
            this.Authors.RemoveAt(index);

            this.Panel_Authors.Size = new Size(
                this.Panel_Authors.Size.Width, 
                this.Panel_Authors.Size.Height - 29);
        }

        /// <summary>
        /// Adds a songbook with a given number a name to the songbooks list.
        /// </summary>
        /// <param name="songbook">The songbook to be added.</param>
        private void addSongbook(Song.Songbook songbook)
        {
            // Numbers this row as addTitle does, for the song's Songbooks list.
            this.songbookIndex++;

            FWTextBox txtBx = this.makeFormattedTextBox(6, "songbook" + this.songbookIndex.ToString());
            txtBx.Text = songbook.Name;
            this.Songbooks.Add(txtBx);
            this.flow_songbooks.Controls.Add(txtBx);

            NumericUpDown numUD = this.makeFormattedSongbookTypeNumUD(6, "songbook" + this.songbookIndex.ToString());
            // NumericUpDown rejects values outside its Minimum and Maximum (0 to 5000 here), so
            // Entry must fall within that range.
            numUD.Value = songbook.Entry;
            this.SongbookNumUD.Add(numUD);
            this.flow_songbooks.Controls.Add(numUD);

            Button btn = this.makeFormattedButton(6, "songbook" + this.songbookIndex.ToString());
            btn.Click += new EventHandler(this.remove_songbookClick);
            this.SongbookButtons.Add(btn);
            this.flow_songbooks.Controls.Add(btn);

            this.updateSize();

            txtBx.Focus();
        }

        /// <summary>
        /// Remove a songbook from the songbooks list.
        /// </summary>
        /// <param name="sender">The object that requested the change.</param>
        /// <param name="e">the event thrown</param>
        private void remove_songbookClick(object sender, EventArgs e)
        {
            SuspendLayout();

            // The button's position in SongbookButtons is also the row's position in Songbooks and
            // SongbookNumUD.
            int index = this.SongbookButtons.IndexOf((Button)sender);
            this.remove_songbook(index);

            ResumeLayout();
        }

        /// <summary>
        /// Remove a songbook from the songbooks list.
        /// </summary>
        /// <param name="index">the index of the songbook</param>
        private void remove_songbook(int index)
        {
            // Unlike titles and authors, no panel height changes here, because the songbook flow
            // panel fills the rest of its tab.
            this.flow_songbooks.Controls.Remove(this.SongbookButtons[index]);
            this.flow_songbooks.Controls.Remove(this.SongbookNumUD[index]);
            this.flow_songbooks.Controls.Remove(this.Songbooks[index]);
            this.SongbookButtons.RemoveAt(index);
            this.SongbookNumUD.RemoveAt(index);
            this.Songbooks.RemoveAt(index);
        }

        private void SongEdit_Load(object sender, EventArgs e)
        {
            // Runs the same sizing as a resize when the control loads.
            SuspendLayout();
            this.updateSize();
            ResumeLayout();
        }

        /// <summary>
        /// Used both by callers and by ApplySongUpdates to rebuild every row and snapshot from the
        /// song.
        /// </summary>
        public void SetSong(Song song)
        {
            this.SuspendLayout();

            // reset all of the text boxes
            while (this.Titles.Count > 0)
            {
                // Always removes the first row until none is left, so each removal uses a valid
                // index while the lists shrink.
                remove_title(0);
            }

            while (this.Authors.Count > 0)
            {
                remove_author(0);
            }

            while (this.Songbooks.Count > 0)
            {
                remove_songbook(0);
            }

            // Counters restart so the rows added below are numbered 1, 2 and so on, matching their
            // indexes in the song's lists.
            this.titleIndex = 0;
            this.authorIndex = 0;
            this.songbookIndex = 0;

            this.song = song;

            if (song.Titles.Count > 0)
            {
                this.txtBx_title1.Text = ((ServiceItemTitle)song.Titles[0]).Content;
            }

            // Index 0 fills the fixed first row, and each later entry gets an added row in order,
            // so row titleN holds song.Titles[N].
            for (int i = 1; i < song.Titles.Count; i++)
            {
                this.addTitle(((ServiceItemTitle)song.Titles[i]).Content);
            }

            if (song.Authors.Count > 0)
            {
                this.txtBx_author1.Text = song.Authors[0].Content;
                // The first author's type is selected by its StringEnum string.
                this.cmbo_author1.SelectedItem = StringEnum.GetStringValue(song.Authors[0].Type);
            }
            else
            {
                // With no authors, the first row is emptied and reset to the first type; the
                // comparison and apply steps read an empty first box as no author.
                this.txtBx_author1.Text = string.Empty;
                this.cmbo_author1.SelectedIndex = 0;
            }

            for (int i = 1; i < song.Authors.Count; i++)
            {
                this.addAuthor(song.Authors[i]);
            }

            // Order matters here. The basic editor is loaded first, the text area is then used
            // briefly to render the editor's output for the basic snapshot, and only after that is
            // it refilled from the song for the text snapshot. Swapping these steps would leave
            // the text area holding the basic editor's rendering.
            this.SetLyricsBasic(
                song.GetAllVerses(), song.VerseOrder);
            // The basic editor's own text and order are kept too, so that IsSongChanged can see
            // edits made there.
            this.SetLyricsText(this.GetLyricsBasic());
            // The snapshot joins the text and the verse order string, so changing either the
            // verses or their order in the basic editor changes it.
            this.lyricsBasicBeforeEdit = this.txtArea_Lyrics.Text + Song.VerseOrderToString(this.lyricsGUIEditor1.GetVerseOrder());
            this.SetLyricsText(
                song.GetAllVerses());
            this.lyricsBeforeEdit = this.txtArea_Lyrics.Text;
            // The verse order box is filled from the song, not from the basic editor.
            this.txtBx_verseOrder.Text = song.WriteVerseOrder();

            this.txtBx_publisher.Text = song.Publisher;
            this.txtBx_copyright.Text = song.Copyright;
            this.txtBx_ccliNo.Text = song.CcliNo;
            this.txtBx_variant.Text = song.Variant;
            this.txtBx_songVersion.Text = song.Version;

            this.txtBx_transposition.Text = song.Transposition;
            this.txtBx_key.Text = song.Key;
            this.txtBx_tempo.Text = song.TempoData.Content;
            this.txtBx_themes.Text = song.WriteThemes();
            // Songbooks follow the author pattern: entry 0 goes into the fixed row and later
            // entries into numbered rows.
            if (song.Songbooks.Count > 0)
            {
                this.txtBx_songbook1.Text = song.Songbooks[0].Name;
                this.numUD_songbook1.Value = song.Songbooks[0].Entry;
            }
            else
            {
                this.txtBx_songbook1.Text = string.Empty;
                // With no songbooks, the first number box drops to its Minimum; the comparisons
                // then look only at the name.
                this.numUD_songbook1.Value = this.numUD_songbook1.Minimum;
            }

            for (int i = 1; i < song.Songbooks.Count; i++)
            {
                this.addSongbook(song.Songbooks[i]);
            }

            // Each comment becomes one line followed by a line break. ApplySongUpdates splits them
            // back on every \r and \n and drops empty parts, so blank lines between comments are
            // lost.
            this.txtBx_comments.Text = string.Empty;
            for (int i = 0; i < song.Comments.Count; i++)
            {
                this.txtBx_comments.Text += song.Comments[i] + "\r\n";
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Renders verses in the format GetLyricsText reads: a "[name]" or "[name,lang]" header, a
        /// "[part]" line for each line group that has a part, the group's lines, and an empty line
        /// ending each verse. A verse v1 in language en whose one line renders as "Amazing grace"
        /// becomes "[v1,en]\r\nAmazing grace\r\n\r\n".
        /// </summary>
        public void SetLyricsText(List<Song.Verse> verses)
        {
            this.txtArea_Lyrics.Text = string.Empty;
            foreach (Song.Verse verse in verses)
            {
                this.txtArea_Lyrics.Text += "[";
                this.txtArea_Lyrics.Text += verse.Name;
                if (verse.Lang != string.Empty)
                {
                    this.txtArea_Lyrics.Text += "," + verse.Lang;
                }

                this.txtArea_Lyrics.Text += "]\r\n";

                foreach (Song.LineGroup group in verse.Lines)
                {
                    if (group.Part != string.Empty)
                    {
                        this.txtArea_Lyrics.Text += "[" + group.Part + "]\r\n";
                    }

                    foreach (Song.Line line in group.Lines)
                    {
                        // Only Comment and Chord lines are written; lines of other types and lines
                        // whose text is empty are left out.
                        if (line.ToString() != string.Empty)
                        {
                            switch (line.Type)
                            {
                                case Song.LineType.Comment:
                                    // Comment lines get a "// " prefix and use ToString(false);
                                    // chord lines use ToString(true) and are skipped when that is
                                    // empty.
                                    this.txtArea_Lyrics.Text += "// "
                                        + line.ToString(false) + "\r\n";
                                    break;
                                case Song.LineType.Chord:
                                    if (line.ToString(true) != string.Empty)
                                    {
                                        this.txtArea_Lyrics.Text += line.ToString(true) + "\r\n";
                                    }

                                    break;
                            }
                        }
                    }
                }

                // GetLyricsText splits verses on this empty line.
                this.txtArea_Lyrics.Text += "\r\n";
            }
        }

        /// <summary>
        /// Parses the text area back into verses. The held song must be set, because verses without
        /// a header are numbered from its MaxVerseNumber.
        /// </summary>
        public List<Song.Verse> GetLyricsText()
        {
            bool err = false;
            List<Song.Verse> list = new List<Song.Verse>();
            // Blocks are separated by an empty line, and empty entries from extra blank lines are
            // dropped.
            string[] versesStr = this.txtArea_Lyrics.Text.Split(
                new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Each block without a header gets the next number after the song's highest verse
            // number, so these verses do not reuse existing numbers.
            int newVerse = this.song.MaxVerseNumber + 1;

            for (int i = 0; i < versesStr.Length; i++)
            {
                int lineNo = 1;
                // Empty lines inside a block are dropped here as well.
                string[] visGroups = versesStr[i].Split(
                    new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (visGroups.Length == 0)
                {
                    continue;
                }

                Song.Verse verse;
                // A block whose first line is not bracketed becomes a plain Verse-type verse, and
                // lineNo 0 keeps that first line as lyrics instead of skipping it as a header.
                if (!visGroups[0].StartsWith("[") || !visGroups[0].EndsWith("]"))
                {
                    err = true;
                    verse = new Song.Verse(Song.VerseTypes.Verse, newVerse++, 0);
                    lineNo = 0;
                }
                else
                {
                    // Strips the brackets and splits on a comma with or without a following space.
                    // For example, "[V1, en]" gives "V1" and "en", so the verse is named "v1" in
                    // lowercase with language "en"; any words after the second are ignored.
                    visGroups[0] = visGroups[0].Substring(1, visGroups[0].Length - 2);
                    string[] visGroupWords = visGroups[0].Split(
                        new string[] { ", ", "," }, StringSplitOptions.RemoveEmptyEntries);
                    verse = new Song.Verse(visGroupWords[0].ToLower());
                    if (visGroupWords.Length > 1)
                    {
                        verse.Lang = visGroupWords[1];
                    }
                }

                // All lines after the header, including any "[part]" and "// " lines, go to
                // Verse.SetLyrics unchanged.
                verse.SetLyrics(
                    visGroups.Skip(lineNo).Take(visGroups.Length - lineNo).ToArray());
                list.Add(verse);
            }

            return list;
        }

        public void SetLyricsBasic(List<Song.Verse> verses, List<string> verseOrder)
        {
            // Passes both the verses and their order to the embedded GUI editor.
            this.lyricsGUIEditor1.SetLyrics(verses, verseOrder);
        }

        public List<Song.Verse> GetLyricsBasic()
        {
            return this.lyricsGUIEditor1.GetLyrics();
        }

        /// <summary>
        /// Compares every editable field with the held song and returns true on any difference; it
        /// checks all fields rather than stopping early. The song must have at least one title,
        /// since Titles[0] is always read.
        /// </summary>
        public bool IsSongChanged()
        {
            bool changes = false;

            if (this.txtBx_title1.Text != ((ServiceItemTitle)this.song.Titles[0]).Content)
            {
                changes = true;
            }

            int mappedTitles = 0;
            for (int i = 0; i < this.Titles.Count; i++)
            {
                // Reads the row's number back from its Name: "txtBx_title3" gives "3" after
                // "title", so that row is compared with song.Titles[3].
                int index = int.Parse(this.Titles[i].Name.Substring(this.Titles[i].Name.LastIndexOf("title") + 5).ToString());

                // Rows that map to an existing entry are compared. Rows numbered at or beyond
                // the song's count were added since the last load and count as a change.
                if (this.song.Titles.Count > index)
                {
                    mappedTitles++;
                    if (((ServiceItemTitle)this.song.Titles[index]).Content != this.Titles[i].Text)
                    {
                        changes = true;
                    }
                }
                else
                {
                    changes = true;
                }
            }

            // Counts the rows that still map to an entry; fewer than the song's entries after the
            // first means a row was removed. With three titles and row title2 removed, only title1
            // maps, and 1 < 2 flags a change.
            if (mappedTitles < this.song.Titles.Count - 1)
            {
                changes = true;
            }

            // When the song has no authors, only a non-empty first author box counts as a change,
            // and its type selection is ignored.
            if (this.song.Authors.Count > 0)
            {
                if (this.txtBx_author1.Text != this.song.Authors[0].Content)
                {
                    changes = true;
                }

                if (this.cmbo_author1.SelectedItem.ToString() != 
                    StringEnum.GetStringValue(this.song.Authors[0].Type))
                {
                    changes = true;
                }
            }
            else if (this.txtBx_author1.Text != string.Empty)
            {
                changes = true;
            }

            // Same mapping as for titles, except that an added author row counts as a change only
            // if its text is not empty.
            int mappedAuthors = 0;
            for (int i = 0; i < this.Authors.Count; i++)
            {
                int index = int.Parse(this.Authors[i].Name.Substring(this.Authors[i].Name.LastIndexOf("author") + 6).ToString());

                if (this.song.Authors.Count > index)
                {
                    mappedAuthors++;
                    if (this.song.Authors[index].Content != this.Authors[i].Text)
                    {
                        changes = true;
                    }

                    if (StringEnum.GetStringValue(this.song.Authors[index].Type) != 
                        this.AuthorsComboBox[i].SelectedItem.ToString())
                    {
                        changes = true;
                    }
                }
                else if (this.Authors[i].Text != string.Empty)
                {
                    changes = true;
                }
            }

            // Same removed-row test as for titles.
            if (mappedAuthors < this.song.Authors.Count - 1)
            {
                changes = true;
            }

            // Each tab is compared with its own snapshot from the last load. The basic editor's
            // text is rebuilt as switching to the text tab does.
            if (this.tabCtrl_lyrics.SelectedTab == this.tabLyrics_fullText &&
                this.txtArea_Lyrics.Text != this.lyricsBeforeEdit)
            {
                changes = true;
            }

            // On the basic tab, the text area is overwritten with the basic editor's rendering to
            // rebuild the snapshot string; switching to the text tab renders it again anyway.
            if (this.tabCtrl_lyrics.SelectedTab == this.tabLyrics_basic)
            {
                this.SetLyricsText(this.GetLyricsBasic());
                if (this.txtArea_Lyrics.Text + Song.VerseOrderToString(this.lyricsGUIEditor1.GetVerseOrder()) != this.lyricsBasicBeforeEdit)
                {
                    changes = true;
                }
            }

            // The verse order box is compared whichever tab is selected.
            if (this.song.WriteVerseOrder() != this.txtBx_verseOrder.Text)
            { 
                changes = true;
            }

            if (this.txtBx_publisher.Text != this.song.Publisher)
            {
                changes = true;
            }

            if (this.txtBx_copyright.Text != this.song.Copyright)
            {
                changes = true;
            }

            if (this.txtBx_ccliNo.Text != this.song.CcliNo)
            {
                changes = true;
            }

            if (this.txtBx_variant.Text != this.song.Variant)
            {
                changes = true;
            }

            if (this.txtBx_songVersion.Text != this.song.Version)
            {
                changes = true;
            }

            if (this.txtBx_transposition.Text != this.song.Transposition)
            {
                changes = true;
            }

            if (this.txtBx_key.Text != this.song.Key)
            {
                changes = true;
            }

            if (this.txtBx_tempo.Text != this.song.TempoData.Content)
            {
                changes = true;
            }

            if (this.txtBx_themes.Text != this.song.WriteThemes())
            {
                changes = true;
            }

            // Songbooks follow the author rules: the fixed first row, then numbered rows where
            // empty added rows are not changes, then the removed-row count.
            if (this.song.Songbooks.Count > 0)
            {
                if (this.txtBx_songbook1.Text != this.song.Songbooks[0].Name)
                {
                    changes = true;
                }

                // Entry is compared with the number box's decimal Value.
                if (this.numUD_songbook1.Value != this.song.Songbooks[0].Entry)
                {
                    changes = true;
                }
            }
            else if (this.txtBx_songbook1.Text != string.Empty)
            {
                changes = true;
            }

            int mappedSongbooks = 0;
            for (int i = 0; i < this.Songbooks.Count; i++)
            {
                int index = int.Parse(this.Songbooks[i].Name.Substring(this.Songbooks[i].Name.LastIndexOf("songbook") + 8).ToString());

                if (this.song.Songbooks.Count > index)
                {
                    mappedSongbooks++;
                    if (this.song.Songbooks[index].Name != this.Songbooks[i].Text)
                    {
                        changes = true;
                    }

                    if (this.song.Songbooks[index].Entry != this.SongbookNumUD[i].Value)
                    {
                        changes = true;
                    }
                }
                else if (this.Songbooks[i].Text != string.Empty)
                {
                    changes = true;
                }
            }

            if (mappedSongbooks < this.song.Songbooks.Count - 1)
            {
                changes = true;
            }

            return changes;
        }             
        
        /// <summary>
        /// Writes the control values into the held song. It replaces only entries whose values
        /// differ, appends new rows at the end and removes entries whose rows are gone, then
        /// reloads the controls from the result through SetSong and returns the same song object.
        /// </summary>
        public Song ApplySongUpdates()
        {
            this.SuspendLayout();

            // --- do titles first ---
            bool[] checkedIndeces = new bool[this.song.Titles.Count];
            // The original count is saved before anything is appended, so numbered rows at or
            // beyond it are known to be new and the removal pass only visits original entries.
            int tempCount = this.song.Titles.Count;

            // primary title
            if (this.txtBx_title1.Text != ((ServiceItemTitle)this.song.Titles[0]).Content)
            {
                // The first title is replaced but never removed, even when its box is empty.
                this.song.Titles[0] = 
                    new Song.Title(this.txtBx_title1.Text);
            }

            // subsequent titles
            for (int i = 0; i < this.Titles.Count; i++)
            {
                int index = int.Parse(this.Titles[i].Name.Substring(
                    this.Titles[i].Name.LastIndexOf("title") + 5).ToString());

                // A row mapping to an original entry updates it when the text differs and marks it
                // as kept; any other row is appended, whether or not it is empty.
                if (tempCount > index)
                {
                    if (((ServiceItemTitle)this.song.Titles[index]).Content != this.Titles[i].Text)
                    {
                        this.song.Titles[index] = 
                            new Song.Title(this.Titles[i].Text);
                    }

                    checkedIndeces[index] = true;
                }
                else
                {
                    this.song.Titles.Add(new Song.Title(this.Titles[i].Text));
                }
            }

            int offset = 0;
            // Unmarked originals after the first are removed, with offset correcting each index
            // for entries already removed. With four titles where only rows title1 and title3
            // remain, index 2 alone is unmarked and is removed at 2 - 0; appended titles sit after
            // the originals and are unaffected.
            for (int i = 1; i < tempCount; i++)
            {
                if (!checkedIndeces[i])
                { 
                    this.song.Titles.RemoveAt(i - offset);
                    offset++;
                }
            }

            // --- do authors second ---
            checkedIndeces = new bool[this.song.Authors.Count];
            // The same kept-entry tracking, for authors.
            tempCount = this.song.Authors.Count;

            if (this.song.Authors.Count > 0)
            {
                // The first author is rebuilt when its text or type differs, with the type string
                // turned back into an AuthorType through StringEnum.
                if (this.txtBx_author1.Text != this.song.Authors[0].Content ||
                    this.cmbo_author1.SelectedItem.ToString() != StringEnum.GetStringValue(this.song.Authors[0].Type))
                {
                    this.song.Authors[0] =
                        new Song.Author(this.txtBx_author1.Text, 
                                  (Song.AuthorType)StringEnum.GetEnumFromString(
                                        typeof(Song.AuthorType), this.cmbo_author1.SelectedItem.ToString()));                        
                }
            }
            else if (this.txtBx_author1.Text != string.Empty)
            {
                this.song.Authors.Add(new Song.Author(this.txtBx_author1.Text, 
                                  (Song.AuthorType)StringEnum.GetEnumFromString(
                                        typeof(Song.AuthorType), this.cmbo_author1.SelectedItem.ToString()))); 
            }

            // The first author is marked as kept only when its box has text, so clearing the box
            // removes Authors[0] in the pass below. When the song had no authors, tempCount is 0
            // and nothing is marked.
            if (this.txtBx_author1.Text != string.Empty && tempCount > 0)
            {
                checkedIndeces[0] = true;
            }

            for (int i = 0; i < this.Authors.Count; i++)
            {
                // Empty author rows are skipped, so their entries stay unmarked and are removed,
                // and empty new rows are never added.
                if (this.Authors[i].Text != string.Empty)
                {
                    int index = int.Parse(this.Authors[i].Name.Substring(this.Authors[i].Name.LastIndexOf("author") + 6));

                    if (tempCount > index)
                    {
                        if (this.song.Authors[index].Content != this.Authors[i].Text ||
                            StringEnum.GetStringValue(this.song.Authors[index].Type) != this.AuthorsComboBox[i].SelectedItem.ToString())
                        {
                            this.song.Authors[index] =
                                new Song.Author(this.Authors[i].Text, 
                                  (Song.AuthorType)StringEnum.GetEnumFromString(
                                        typeof(Song.AuthorType), this.AuthorsComboBox[i].SelectedItem.ToString()));                        
                        }

                        checkedIndeces[index] = true;
                    }
                    else
                    {
                        this.song.Authors.Add(
                            new Song.Author(this.Authors[i].Text, 
                                  (Song.AuthorType)StringEnum.GetEnumFromString(
                                        typeof(Song.AuthorType), this.AuthorsComboBox[i].SelectedItem.ToString())));
                    }
                }
            }

            offset = 0;
            // Unlike titles, removal starts at index 0, because the first author can be removed
            // too.
            for (int i = 0; i < tempCount; i++)
            {
                if (!checkedIndeces[i])
                {
                    this.song.Authors.RemoveAt(i - offset);
                    offset++;
                }
            }           

            // --- handle the lyrics now ---
            if (this.tabCtrl_lyrics.SelectedTab == this.tabLyrics_fullText)
            {
                // On the text tab, the words are replaced only when the text differs from the
                // snapshot, and the verse order only when the box differs from the song's written
                // order.
                if (this.txtArea_Lyrics.Text != this.lyricsBeforeEdit)
                {
                    this.song.SetWords(this.GetLyricsText());
                }

                if (this.song.WriteVerseOrder() != this.txtBx_verseOrder.Text)
                { 
                    this.song.ReadVerseOrder(this.txtBx_verseOrder.Text);
                }
            }
            else
            {
                // On the basic tab, words and order are always taken from the GUI editor, without
                // comparing.
                this.song.SetWords(this.GetLyricsBasic());
                this.song.VerseOrder = this.lyricsGUIEditor1.GetVerseOrder();
            }

            // Scalar fields are assigned only when the text differs. Tempo and themes are compared
            // in their written form and rebuilt or parsed from the box.
            if (this.txtBx_publisher.Text != this.song.Publisher)
            {
                this.song.Publisher = this.txtBx_publisher.Text;
            }

            if (this.txtBx_copyright.Text != this.song.Copyright)
            {
                this.song.Copyright = this.txtBx_copyright.Text;
            }

            if (this.txtBx_ccliNo.Text != this.song.CcliNo)
            {
                this.song.CcliNo = this.txtBx_ccliNo.Text;
            }

            if (this.txtBx_variant.Text != this.song.Variant)
            {
                this.song.Variant = this.txtBx_variant.Text;
            }

            if (this.txtBx_songVersion.Text != this.song.Version)
            {
                this.song.Version = this.txtBx_songVersion.Text;
            }

            if (this.txtBx_transposition.Text != this.song.Transposition)
            {
                this.song.Transposition = this.txtBx_transposition.Text;
            }

            if (this.txtBx_key.Text != this.song.Key)
            {
                this.song.Key = this.txtBx_key.Text;
            }

            if (this.txtBx_tempo.Text != this.song.TempoData.Content)
            {
                this.song.TempoData = new Song.Tempo(this.txtBx_tempo.Text);
            }

            if (this.txtBx_themes.Text != this.song.WriteThemes())
            {
                this.song.ReadThemes(this.txtBx_themes.Text);
            }

            // --- do songbooks --- 
            checkedIndeces = new bool[this.song.Songbooks.Count];
            // Songbooks follow the author steps: the first row is rebuilt or added, it is kept
            // only if it has a name, empty rows are skipped and left unmarked, and unmarked
            // originals are removed starting from index 0.
            tempCount = this.song.Songbooks.Count;

            if (this.song.Songbooks.Count > 0)
            {
                if (this.txtBx_songbook1.Text != this.song.Songbooks[0].Name ||
                    this.numUD_songbook1.Value != this.song.Songbooks[0].Entry)
                {
                    // The decimal Value of the number box is cast to int for the entry.
                    this.song.Songbooks[0] =
                        new Song.Songbook(this.txtBx_songbook1.Text,
                                (int)this.numUD_songbook1.Value);
                }                        
            }
            else if (this.txtBx_songbook1.Text != string.Empty)
            {
                this.song.Songbooks.Add(new Song.Songbook(this.txtBx_songbook1.Text,
                                (int)this.numUD_songbook1.Value)); 
            }

            if (this.txtBx_songbook1.Text != string.Empty && tempCount > 0)
            {
                checkedIndeces[0] = true;
            }

            for (int i = 0; i < this.Songbooks.Count; i++)
            {
                if (this.Songbooks[i].Text != string.Empty)
                {
                    int index = int.Parse(this.Songbooks[i].Name.Substring(this.Songbooks[i].Name.LastIndexOf("songbook") + 8).ToString());

                    if (tempCount > index)
                    {
                        if (this.song.Songbooks[index].Name != this.Songbooks[i].Text ||
                            this.song.Songbooks[index].Entry != this.SongbookNumUD[i].Value)
                        {
                            this.song.Songbooks[index] =
                                new Song.Songbook(this.Songbooks[i].Text,
                                (int)this.SongbookNumUD[i].Value);
                        }

                        checkedIndeces[index] = true;
                    }
                    else
                    {
                        this.song.Songbooks.Add(
                            new Song.Songbook(this.Songbooks[i].Text,
                                (int)this.SongbookNumUD[i].Value));
                    }
                }
            }

            offset = 0;
            for (int i = 0; i < tempCount; i++)
            {
                if (!checkedIndeces[i])
                {
                    this.song.Songbooks.RemoveAt(i - offset);
                    offset++;
                }
            }

            // --- finally, comments ---
            this.song.Comments = this.txtBx_comments.Text.Split(
                    new string[] { "\r", "\n" },
                    StringSplitOptions.RemoveEmptyEntries).ToList();

            // Reloading rebuilds the rows so their numbers match the new list indexes and the
            // lyric snapshots match the updated song. Without it, the next IsSongChanged or
            // ApplySongUpdates would map rows to shifted entries.
            this.SetSong(this.song);

            this.ResumeLayout();

            return this.song;
        }

        /// <summary>
        /// Each switch converts the lyrics from the editor being left to the one being shown.
        /// Entering the text tab renders the GUI editor's verses and order into the text area and
        /// order box; entering the basic tab parses the text area and order box into the GUI
        /// editor. The snapshots stay as SetSong left them.
        /// </summary>
        private void tabCtrl_lyrics_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabCtrl_lyrics.SelectedTab == this.tabLyrics_fullText)
            {
                this.SetLyricsText(this.GetLyricsBasic());
                this.txtBx_verseOrder.Text = Song.VerseOrderToString(this.lyricsGUIEditor1.GetVerseOrder());
            }
            else
            {
                this.SetLyricsBasic(this.GetLyricsText(),
                    Song.ConvertVerseOrder(this.txtBx_verseOrder.Text));
            }
        }

        private void txtArea_Lyrics_KeyDown(object sender, KeyEventArgs e)
        {
            // Reset on every key down, so only the keystroke that was Ctrl+A suppresses the
            // KeyPress that follows it.
            this.keyShortcutUsed = false;
            if (e.Control && e.KeyCode == Keys.A)
            {
                // Selects all text directly and marks the key as handled; the KeyPress raised by
                // the same keystroke is then swallowed below.
                this.txtArea_Lyrics.SelectionStart = 0;
                this.txtArea_Lyrics.SelectionLength = this.txtArea_Lyrics.Text.Length;
                e.Handled = true;
                this.keyShortcutUsed = true;
            }
        }

        private void txtArea_Lyrics_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.keyShortcutUsed)
            {
                // Swallows the character produced by Ctrl+A so the text box does not receive it.
                e.Handled = true;
            }
        }

        private void SongEdit_RightToLeftChanged(object sender, EventArgs e)
        {
            // The lyric tab pages are set to RightToLeft.No in the designer while their tab
            // control is right-to-left; here both pages follow the direction Helper.IsUsingRTL
            // reports for this control.
            if (Helper.IsUsingRTL(this))
            { 
                this.tabLyrics_basic.RightToLeft = RightToLeft.Yes;
                this.tabLyrics_fullText.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                this.tabLyrics_basic.RightToLeft = RightToLeft.No;
                this.tabLyrics_fullText.RightToLeft = RightToLeft.No;
            }
        }
    }
}
