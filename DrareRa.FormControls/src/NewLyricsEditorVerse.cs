/*
 * A WinForms control for editing one verse of a song as text. A drop-down picks the verse type and
 * its number, and a multiline box holds the lyrics. SetVerse turns Song line groups into text,
 * with "[part]" headers and translation lines starting with "// ". GetVerses splits the text on
 * blank lines and builds it back into Verse objects. Changing the type raises
 * startUpdateNumbering, and SetNumbers rebuilds the numbered titles from per-type counts. The box
 * grows with its line count, and the control grows with the box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DrareRa.DataStructures;
using System.Drawing;
using System.ComponentModel;
using Song = DrareRa.DataStructures.Song;

namespace DrareRa.FormControls
{
    public class NewLyricsEditorVerse : LyricsEditorVerse
    {
        /// <summary>
        /// Set only while SetNumbers runs, so that clearing and refilling the drop-down does not
        /// change VerseType or raise startUpdateNumbering.
        /// </summary>
        private  bool updatingNumber = false;

        public event EventHandler startUpdateNumbering;
        /// <summary>
        /// Raised with this control as sender for each wheel event that the lyrics box receives.
        /// </summary>
        public event MouseEventHandler MouseWheel;

        private IContainer components;
        private ComboBox cmboBx_type;
        private FWTextBox txtArea_Lyrics;


        public NewLyricsEditorVerse()
        {

            InitializeComponent();

            VerseType = Song.VerseTypes.verse;
            
            foreach (Song.VerseTypes type in Enum.GetValues(typeof(Song.VerseTypes)))
            {
                cmboBx_type.Items.Add(new VerseTitle(type));
            }
            // Selecting index 0 runs the selection handler, which sets VerseType to the first enum
            // value. No subscriber can be attached to startUpdateNumbering yet at this point.
            cmboBx_type.SelectedIndex = 0;

            txtArea_Lyrics.MouseWheel += new MouseEventHandler(txtArea_Lyrics_MouseWheel);
        }

        public void SetVerse(Song.Verse verse)
        {
            VerseType = verse.Type;
            // The matching item must be selected before its Number is set, because the number is
            // written into whichever VerseTitle is selected.
            UpdateSelection();

            ((VerseTitle)cmboBx_type.SelectedItem).Number = verse.Number;

            // Each line ends with "\r\n" and AddLyricsText adds one more "\r\n" at the end, so the
            // text ends in four extra characters that are cut off here. Clamp keeps the length at
            // zero or more for short text. For example, "a\r\n\r\n" becomes "a".
            txtArea_Lyrics.Text = "";
            AddLyricsText(verse.Lines);
            txtArea_Lyrics.Text = txtArea_Lyrics.Text.Substring(0, Helper.Clamp(txtArea_Lyrics.Text.Length - 4, 0, txtArea_Lyrics.Text.Length));
        }

        /// <summary>
        /// Searches the items in order for the first one whose Type equals VerseType. If none
        /// matches, the selection stays unchanged.
        /// </summary>
        private void UpdateSelection()
        {
            for (int i = 0; i < cmboBx_type.Items.Count; i++)
            {
                if (((VerseTitle)cmboBx_type.Items[i]).Type == VerseType)
                {
                    cmboBx_type.SelectedIndex = i;
                    return;
                }
            }
        }

        public void SetVerse(List<Song.Verse> verses)
        {
            // The type and number come only from the first verse, so the list must not be empty.
            // Each verse's lines are separated by a blank line, which GetVerses splits on again.
            VerseType = verses[0].Type;
            UpdateSelection();
            ((VerseTitle)cmboBx_type.SelectedItem).Number = verses[0].Number;

            txtArea_Lyrics.Text = "";
            for (int i = 0; i < verses.Count; i++)
            {
                AddLyricsText(verses[i].Lines);
            }

            txtArea_Lyrics.Text = txtArea_Lyrics.Text.Substring(0, Helper.Clamp(txtArea_Lyrics.Text.Length - 4, 0, txtArea_Lyrics.Text.Length));
        }



        private void cmboBx_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingNumber)
            {
                VerseType = ((VerseTitle)cmboBx_type.SelectedItem).Type;

                if (startUpdateNumbering != null)
                    startUpdateNumbering(this, new EventArgs());

                Invalidate();
                txtArea_Lyrics.Focus();
            }
        }


        public string GetTitle()
        {
            return cmboBx_type.SelectedItem.ToString();
        }

        #region TextArea
        /// <summary>
        /// Appends to the existing text rather than replacing it. The final "\r\n" leaves a blank
        /// line that marks the end of this verse.
        /// </summary>
        public void AddLyricsText(List<Song.LineGroup> verseLines)
        {

            foreach (Song.LineGroup part in verseLines)
            {
                if (part.Part != "")
                    txtArea_Lyrics.Text += "[" + part.Part + "]\r\n";

                foreach (Song.Line line in part.Lines)
                {
                    // Empty lines are dropped, and line types other than Translation and Verse add
                    // no text.
                    if (line.ToString() == "")
                        continue;

                    switch (line.Type)
                    {
                        case Song.LineType.Translation:
                            txtArea_Lyrics.Text += "// " + line.ToString(false) + "\r\n";
                            break;
                        case Song.LineType.Verse:
                            if (line.ToString(true) != "")
                                txtArea_Lyrics.Text += line.ToString(true) + "\r\n";
                            break;
                    }
                }
            }

            txtArea_Lyrics.Text += "\r\n";
        }

        private void txtArea_Lyrics_TextChanged(object sender, EventArgs e)
        {
            // A trailing newline counts as an extra line. For 3 lines the box is 13 * 3 + 6 = 45
            // px high, and that resize then also resizes this control.
            int lines = txtArea_Lyrics.Text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Length;
            txtArea_Lyrics.Height = 13 * lines + 6;
        }

        
        public List<Song.Verse> GetVerses()
        {
            List<Song.Verse> verses = new List<Song.Verse>();

            string[] seperatedVerses = txtArea_Lyrics.Text.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.None);
            // When there are several blocks they are numbered from 1. A single block gets 0. For
            // example, "a\r\n\r\nb" gives two verses numbered 1 and 2.
            int verseNumber = seperatedVerses.Length > 1 ? 1 : 0;

            foreach (string lyricBlock in seperatedVerses)
            {
                Song.Verse newVerse = new Song.Verse(VerseType, ((VerseTitle)cmboBx_type.SelectedItem).Number, verseNumber++);
                newVerse.SetLyrics(lyricBlock.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None));
                verses.Add(newVerse);
            }

            return verses;
        }

        private void LyricsEditorVerse_Enter(object sender, EventArgs e)
        {
            txtArea_Lyrics.Focus();
        }

        private void txtArea_Lyrics_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MouseWheel != null)
                MouseWheel(this, e);
        }
        #endregion

        public override string GetVerseName()
        {
            // Builds a temporary Verse only to read the name it gives for this type and number.
            Song.Verse verse = new Song.Verse(VerseType, ((VerseTitle)cmboBx_type.SelectedItem).Number, 0);
            return verse.Name;
        }

        /// <summary>
        /// Does nothing when sender is this control. Both dictionaries need a key for every
        /// VerseTypes value, or the indexer throws. For the current type, a type that occurs once
        /// shows no number and otherwise shows its running count. For any other type that already
        /// occurs, the running count plus one is shown. For example, with two choruses of which one
        /// is reached so far, a verse control shows "2" beside the chorus entry.
        /// </summary>
        public void SetNumbers(Dictionary<Song.VerseTypes, int> totalCount, Dictionary<Song.VerseTypes, int> runningCount, Object sender)
        {
            updatingNumber = true;
            if (sender != this)
            {
                cmboBx_type.Items.Clear();
                VerseTitle type;
                foreach (Song.VerseTypes typeName in Enum.GetValues(typeof(Song.VerseTypes)))
                {
                    type = new VerseTitle(typeName);
                    if (totalCount[type.Type] == 1 && runningCount[type.Type] == 1 && type.Type == VerseType)
                        type.Number = 0;
                    else
                        type.Number = runningCount[type.Type] + (totalCount[type.Type] > 0 && type.Type != VerseType ? 1 : 0);
                    cmboBx_type.Items.Add(type);
                    if (typeName == VerseType)
                        cmboBx_type.SelectedIndex = cmboBx_type.Items.Count - 1;
                }
            }
            updatingNumber = false;
        }

        private void txtArea_Lyrics_Resize(object sender, EventArgs e)
        {
            // Adds 32 px below the box to make room for the drop-down and the margins.
            Height = txtArea_Lyrics.Height + 32;
        }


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
            this.cmboBx_type = new System.Windows.Forms.ComboBox();
            this.txtArea_Lyrics = new FWTextBox();
            this.SuspendLayout();
            // 
            // cmboBx_type
            // 
            this.cmboBx_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBx_type.FormattingEnabled = true;
            this.cmboBx_type.Location = new System.Drawing.Point(10, 5);
            this.cmboBx_type.Margin = new System.Windows.Forms.Padding(10, 5, 3, 3);
            this.cmboBx_type.Name = "cmboBx_type";
            this.cmboBx_type.Size = new System.Drawing.Size(150, 21);
            this.cmboBx_type.TabIndex = 1;
            this.cmboBx_type.SelectedIndexChanged += new System.EventHandler(this.cmboBx_type_SelectedIndexChanged);
            // 
            // txtArea_Lyrics
            // 
            this.txtArea_Lyrics.AcceptsReturn = true;
            this.txtArea_Lyrics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArea_Lyrics.Location = new System.Drawing.Point(10, 27);
            this.txtArea_Lyrics.Margin = new System.Windows.Forms.Padding(10, 3, 10, 10);
            this.txtArea_Lyrics.Multiline = true;
            this.txtArea_Lyrics.Name = "txtArea_Lyrics";
            this.txtArea_Lyrics.Size = new System.Drawing.Size(310, 46);
            this.txtArea_Lyrics.TabIndex = 0;
            this.txtArea_Lyrics.TextChanged += new System.EventHandler(this.txtArea_Lyrics_TextChanged);
            this.txtArea_Lyrics.Resize += new System.EventHandler(this.txtArea_Lyrics_Resize);
            // 
            // NewLyricsEditorVerse
            // 
            this.Controls.Add(this.txtArea_Lyrics);
            this.Controls.Add(this.cmboBx_type);
            this.Name = "NewLyricsEditorVerse";
            this.Enter += new System.EventHandler(this.LyricsEditorVerse_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region VerseTitle
        /// <summary>
        /// A drop-down item. The number is shown after the type's string value only when it is
        /// above zero.
        /// </summary>
        class VerseTitle
        {
            public Song.VerseTypes Type;
            public int Number;

            public VerseTitle(Song.VerseTypes type)
            {
                this.Type = type;
                this.Number = 0;
            }

            public override string ToString()
            {
                return StringEnum.GetStringValue(Type) + " " + (Number > 0 ? Number.ToString() : "");
            }
        }
        #endregion
    }
}
