/*
 * Offers a drop-down of verse titles so that this verse can stand for one of the other editor
 * verses, and takes its verse type and name from whichever one is chosen. SetVersesList fills the
 * list and SetSelected picks an entry, and both paths end in the selection handler, which maps a
 * title back to its verse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DrareRa.DataStructures;
using DrareRa.Resources;

namespace DrareRa.FormControls
{
    public partial class ExistingLyricsEditorVerse : DrareRa.FormControls.LyricsEditorVerse
    {
        NewLyricsEditorVerse selectedVerse;
        List<NewLyricsEditorVerse> editorVerses;

        public ExistingLyricsEditorVerse()
        {
            this.InitializeComponent();

            // Placeholder type until a verse is chosen; selecting one replaces it with that
            // verse's type.
            this.VerseType = DrareRa.DataStructures.Song.VerseTypes.Existing;
        }

        private void cmboBx_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches by title text, so if two verses share a title the last one in the list wins.
            foreach (NewLyricsEditorVerse verse in editorVerses)
            {
                if (verse.GetTitle()== cmboBx_type.SelectedItem.ToString())
                {
                    this.selectedVerse = verse;
                }
            }

            VerseType = this.selectedVerse.VerseType;

            this.Invalidate();
        }

        public void SetSelected(NewLyricsEditorVerse verse)
        {
            this.selectedVerse = verse;
            VerseType = selectedVerse.VerseType;
            string verseName = this.selectedVerse.GetTitle();

            this.cmboBx_type.SelectedItem = verseName;
        }

        public void SetVersesList(List<NewLyricsEditorVerse> editorVerses)
        {
            this.editorVerses = editorVerses;

            this.cmboBx_type.Items.Clear();
            foreach (NewLyricsEditorVerse verse in editorVerses)
            {
                this.cmboBx_type.Items.Add(verse.GetTitle());

                if (this.selectedVerse == verse)
                {
                    this.cmboBx_type.SelectedItem = verse.GetTitle();
                }
            }

            // Falls back to the first title when nothing in the new list matched the current
            // selection; setting the index raises the selection handler, which then picks that
            // verse.
            if (this.cmboBx_type.SelectedIndex == -1 && this.cmboBx_type.Items.Count > 0)
            {
                this.cmboBx_type.SelectedIndex = 0;
            }
        }

        public override string GetVerseName()
        {
            if (this.selectedVerse != null)
            {
                return this.selectedVerse.GetVerseName();
            }
            else
            {
                return "";
            }
        }

    }
}
