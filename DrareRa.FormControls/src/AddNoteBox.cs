/*
 * Takes a note title from a text box and raises NoteAdded with a Note item that carries the text
 * as its title and an empty value. Enter or the Add button submits the title, and Escape clears
 * the box.
 */
using System;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Languages;

namespace DrareRa.FormControls
{
    public partial class AddNoteBox : UserControl
    {
        public event ItemEventHandler NoteAdded;

        public override bool Focused
        {
            // Counts the inner text box as focus of the whole control.
            get { return base.Focused || txtVerseBox.Focused; }
        }

        public AddNoteBox()
        {
            InitializeComponent();

            btn_Add.Text = LangStrings.Word_Add;
            lbl_biblePassage.Text = BasicView.Search_Note + ":";
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Empty text is ignored; the box is cleared after a submit even when no handler is
            // attached.
            if (txtVerseBox.Text != "")
            {
                if (NoteAdded != null)
                {
                    NoteAdded(this, new ServiceItemEventArgs(new ServiceItem(ServiceItemTypes.Note, new ServiceItemTitle(txtVerseBox.Text), "")));
                }
                txtVerseBox.Text = "";
            }
        }

        private void txtVerseBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case (Keys.Return):
                    // Enter submits the same way as clicking the button.
                    btn_Add_Click(sender, e);
                    e.Handled = true;
                    break;

                case (Keys.Escape):
                    txtVerseBox.Text = "";
                    e.Handled = true;
                    break;
            }
        }

        private void txtVerseBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;

            switch (key)
            {
                case ('\r'):
                    // Setting Handled in KeyDown does not stop the KeyPress event, so the carriage
                    // return is also swallowed here.
                    e.Handled = true;
                    break;
            }
        }
    }
}
