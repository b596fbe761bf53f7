/*
 * Turns keystrokes in one text box into a Bible passage query, using a phase state machine over
 * the book, chapter and verse parts of a reference. txtVerse_KeyPress takes letters (or any
 * character while no book is chosen) to pick the first book whose name starts with the typed
 * prefix, and takes digits to grow the number of the current phase after a range check against the
 * selected book. txtVerse_KeyDown moves between phases on separator, arrow, Backspace and Escape
 * keys, and rewrites the whole text and selection each time. Return or the Add button calls
 * addPassage, which turns the phase and the four number fields into a string of the form
 * index-chapter:verse-chapter:verse and raises SearchComplete with it. ChangeBible must supply a
 * Bible before the text box is enabled.
 */
using System;
using System.Windows.Forms;
using DrareRa.Resources;
using System.Globalization;

namespace DrareRa.FormControls
{
    public partial class AddBiblePassageBox : UserControl
    {
        /// <summary>
        /// Which part of the reference the next digit edits. The path runs book, startChapter, then
        /// either endChapterShort for a chapter-only range or startVerse; after startVerse the end
        /// number is endVerseShort while it fits as a verse of the start chapter and endChapterLong
        /// otherwise, and endVerseLong follows an end chapter. addPassage picks the query shape
        /// from the phase alone.
        /// </summary>
        private enum phases { book, startChapter, startVerse, endChapterShort, endVerseShort, endChapterLong, endVerseLong };

        /// <summary>
        /// These strings both build the displayed text and, through their lengths, locate each
        /// number in it for the caret and Backspace logic in txtVerse_KeyDown, so text and
        /// positions agree as long as every position is computed from these same strings.
        /// </summary>
        private string BOOK_CHAPTER_SEPARATOR = " ", CHAPTER_VERSE_SEPARATOR =":", RANGE_SEPARATOR = " - ";

        /// <summary>
        /// Source of book names for matching; null until ChangeBible is called, and while it is
        /// null the text box stays disabled.
        /// </summary>
        private DataStructures.Bible bible;
        /// <summary>
        /// Book found by prefix matching in the book phase. The phase only leaves book while this
        /// is non-null, and every later phase indexes its Chapters and Verses; Escape and clearing
        /// the name set it back to null.
        /// </summary>
        private DataStructures.Bible.Book selectedBook;

        /// <summary>
        /// One-based numbers entered so far. The value 1 is the default shown, selected, when a
        /// phase opens, so the first digit typed replaces it; endChapter and endVerse are set to 0
        /// on entering the end-verse phase so that digits start from nothing.
        /// </summary>
        private int startChapter = 1;
        private int startVerse = 1;
        private int endChapter = 1;
        private int endVerse = 1;

        /// <summary>
        /// Starts at book; Escape returns here and resets all four numbers to 1.
        /// </summary>
        private phases phase = phases.book;

        /// <summary>
        /// Carries the query built by addPassage, such as index-3:5-3:9, to subscribers; the
        /// control does no lookup of its own.
        /// </summary>
        public delegate void SearchCompleteEvent(object sender, SearchEventArgs e);
        public event SearchCompleteEvent SearchComplete;

        /// <summary>
        /// Labels come from resource strings rather than the designer text, and both inputs start
        /// disabled until ChangeBible receives a Bible, which keeps the book search in
        /// txtVerse_KeyPress from running without one.
        /// </summary>
        public AddBiblePassageBox()
        {
            InitializeComponent();
            btn_Add.Text = LangStrings.Word_Add;
            lbl_biblePassage.Text = BasicView.Search_BiblePassage + ":";
            txtVerseBox.Enabled = false;
            btn_Add.Enabled = false;
        }

        /// <summary>
        /// Swaps the Bible used for matching and enables the inputs only when one is given. The
        /// phase, selected book and numbers are left as they are.
        /// </summary>
        public void ChangeBible(DataStructures.Bible bible)
        {
            this.bible = bible;
            txtVerseBox.Enabled = (bible != null);
            btn_Add.Enabled = (bible != null);
        }
        
        /// <summary>
        /// Reports focus when either the control itself or its inner text box has it, since all
        /// typing happens in the text box.
        /// </summary>
        public override bool Focused
        {
            get
            {
                return base.Focused || txtVerseBox.Focused;
            }
        }

        /// <summary>
        /// Uses the same addPassage as the Return key in the number phases.
        /// </summary>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            addPassage();
        }

        /// <summary>
        /// Builds the query from the current phase. Every shape is the book index in lower case,
        /// then start chapter:verse and end chapter:verse joined by hyphens, with missing parts
        /// filled from chapter bounds. Chapter numbers index Chapters with minus one because the
        /// fields are one-based.
        /// </summary>
        private void addPassage()
        {
            string searchStr = "";
            switch (phase)
            {
                case phases.endVerseLong:
                    {
                        // Puts the earlier reference first, so 5:2 - 3:7 becomes 3:7-5:2. The swap
                        // stays in the fields while the text box still shows the typed order.
                        orderChaptersVerses();
                        searchStr = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + endVerse;
                    }
                    break;
                case phases.endVerseShort:
                    {
                        // An end verse of 0 means nothing was typed after the range separator, so
                        // the range runs to the start chapter's last verse; with 20 verses, 3:5 -
                        // gives 3:5-3:20.
                        if (endVerse == 0)
                            endVerse = selectedBook.Chapters[startChapter - 1].Verses.Count;
                        // The two verses are put in order with Min and Max and passed through
                        // Helper.Clamp with bounds 1 and the chapter's verse count; typing 3:9 - 4
                        // gives 3:4-3:9.
                        searchStr = selectedBook.Index.ToLower() + "-" + startChapter + ":" + DataStructures.Helper.Clamp(Math.Min(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count) + "-" + startChapter + ":" + DataStructures.Helper.Clamp(Math.Max(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count);
                    }
                    break;
                case phases.startVerse:
                    {
                        // Only a start verse was given, so both ends of the query are that one
                        // verse.
                        searchStr = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + startChapter + ":" + startVerse;
                    }
                    break;
                case phases.startChapter:
                    {
                        // Only a chapter was given, so the query spans it from verse 1 to its last
                        // verse.
                        searchStr = selectedBook.Index.ToLower() + "-" + startChapter + ":" + 1 + "-" + startChapter + ":" + selectedBook.Chapters[startChapter - 1].Verses.Count;
                    }
                    break;
                case phases.endChapterShort:
                    {
                        // A chapter range in either order runs from verse 1 of the lower chapter
                        // to the last verse of the higher one, so 7 - 4 gives 4:1 through the last
                        // verse of chapter 7.
                        searchStr = selectedBook.Index.ToLower() + "-" + Math.Min(startChapter, endChapter) + ":" + 1 + "-" + Math.Max(startChapter, endChapter) + ":" + selectedBook.Chapters[Math.Max(startChapter, endChapter) - 1].Verses.Count;
                    }
                    break;
                case phases.endChapterLong:
                    {
                        // An end chapter without an end verse runs to that chapter's last verse,
                        // or from its verse 1 when it comes before the start chapter.
                        searchStr = endChapter < startChapter
                            ? selectedBook.Index.ToLower() + "-" + endChapter + ":" + 1 + "-" + startChapter + ":" + startVerse
                            : selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + selectedBook.Chapters[endChapter - 1].Verses.Count;
                    }
                    break;
            }
            // An empty string means the phase produced no query. That is the case in book, which
            // has no case above, so the event is not raised. It is also not raised without
            // subscribers.
            if (SearchComplete != null && !(searchStr == ""))
                SearchComplete(this, new SearchEventArgs(searchStr));
        }

        /// <summary>
        /// Swaps start and end in place when the end comes first. A lower end chapter swaps both
        /// chapters and both verses; with equal chapters only the verses are swapped; equal
        /// references are left alone. Only the endVerseLong branch of addPassage calls it.
        /// </summary>
        private void orderChaptersVerses()
        {
            if (endChapter < startChapter)
            {
                int temp;

                temp = startChapter;
                startChapter = endChapter;
                endChapter = temp;

                temp = endVerse;
                endVerse = startVerse;
                startVerse = temp;
            }
            else //If chapters are the same...
                if ((endChapter == startChapter) && (endVerse < startVerse))
                {
                    int temp;

                    temp = startVerse;
                    startVerse = endVerse;
                    endVerse = temp;
                }
        }

        /// <summary>
        /// Handles every typed character. Marking it handled first means the text box never inserts
        /// the character itself; each accepted key rewrites the whole text from the fields, and a
        /// rejected one leaves text and fields unchanged. test is the text before the caret plus
        /// the new character, used only for book matching.
        /// </summary>
        private void txtVerse_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            int temp;
            string test = txtVerseBox.Text.Substring(0, txtVerseBox.SelectionStart) + e.KeyChar;
            switch (phase)
            {
                case phases.book:
                    // Letters, or any character while no book is chosen, go to name matching. A
                    // digit reaches the branch below only with a book already selected.
                    if (Char.IsLetter(e.KeyChar) || selectedBook == null)
                    {
                        // If the chosen book still starts with the longer prefix, only the
                        // selection moves: the matched part stays and the rest of the name is
                        // highlighted as a suggestion.
                        if (selectedBook != null && selectedBook.Name.StartsWith(test, true, CultureInfo.CurrentCulture))
                        {
                            txtVerseBox.SelectionStart = test.Length;
                            txtVerseBox.SelectionLength = selectedBook.Name.Length - txtVerseBox.SelectionStart;
                        }

                        else
                        {
                            // Otherwise the first book in list order whose name starts with the
                            // prefix, ignoring case, replaces the text. If none matches, text and
                            // selection stay as they were.
                            foreach (DataStructures.Bible.Book b in bible.Books)
                            {
                                if (b.Name.StartsWith(test, true, CultureInfo.CurrentCulture))
                                {
                                    selectedBook = b;
                                    txtVerseBox.Text = b.Name;
                                    // An all-digit prefix puts the caret one character further
                                    // than the prefix instead of right after it.
                                    if (int.TryParse(test, out temp))
                                        txtVerseBox.SelectionStart = test.Length + 1;
                                    else
                                        txtVerseBox.SelectionStart = test.Length;

                                    txtVerseBox.SelectionLength = b.Name.Length - txtVerseBox.SelectionStart;

                                    break;
                                }
                            }
                        }
                    }
                    else if (Char.IsDigit(e.KeyChar))
                    {
                        // A digit after a book name opens the chapter phase, with that digit as
                        // the chapter when it is between 1 and the book's chapter count.
                        phase = phases.startChapter;
                        // GetNumericValue returns a double, hence the conversion; here the
                        // character is already known to be a digit.
                        int chapter = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));

                        if (chapter > 0 && chapter <= selectedBook.Chapters.Count)
                        {
                            startChapter = chapter;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                    }
                    break;
                    

                case phases.startChapter:
                    // With the default chapter selected the digit replaces it; otherwise it is
                    // appended as a new last digit. Example: after Space shows 1 selected, typing
                    // 2 then 3 gives 2 and then 23, and 23 is kept only if the book has at least
                    // 23 chapters.
                    int start = 0;

                    if (txtVerseBox.SelectionLength > 0)
                        start = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                        start = startChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));

                    // The IsDigit check is needed because a non-digit's numeric value is -1, which
                    // gives values such as startChapter*10-1 that could pass the range test.
                    if (start > 0 && Char.IsDigit(e.KeyChar) && start <= selectedBook.Chapters.Count)
                    {
                        startChapter = start;
                        txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;

                        txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                    }
                    break;
                    

                case phases.startVerse:
                    {
                        // Same replace-or-append rule as the chapter, bounded by the verse count
                        // of the start chapter.
                        int verseStart = 0;
                        if (txtVerseBox.SelectionLength > 0)
                            verseStart = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        else
                            verseStart = startVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));

                        if (verseStart > 0 && Char.IsDigit(e.KeyChar) && verseStart <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                        {
                            startVerse = verseStart;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;

                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                    }
                    break;
                    
                case phases.endVerseShort:
                case phases.endChapterLong:
                    {
                        // One digit sequence is read both as an end verse and as an end chapter.
                        // On entry from startVerse both fields are 0, so the first digit starts
                        // each reading from scratch.
                        int endVerseFullBook = 0;
                        int endChapterFullBook = 0;
                        if (txtVerseBox.SelectionLength > 0)
                        {
                            endVerseFullBook = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                            endChapterFullBook = endVerseFullBook;
                        }
                        else
                        {
                            endVerseFullBook = endVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                            endChapterFullBook = endChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        }

                        // The verse reading wins while the number fits in the start chapter;
                        // otherwise it is taken as a chapter. Example: with 20 verses in the start
                        // chapter and 50 chapters, typing 2 gives verse 2, then 5 gives 25, which
                        // no longer fits as a verse and becomes end chapter 25.
                        if (endVerseFullBook > 0 && Char.IsDigit(e.KeyChar) && endVerseFullBook <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                        {
                            phase = phases.endVerseShort;

                            endVerse = endVerseFullBook;
                            // endChapter mirrors the verse so that a following digit, or a
                            // separator key moving to an end verse, reads the same number as a
                            // chapter.
                            endChapter = endVerseFullBook;

                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endVerse.ToString().Length > 0 ? endVerse.ToString() : "");
                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                        else if (endChapterFullBook > 0 && Char.IsDigit(e.KeyChar) && endChapterFullBook <= selectedBook.Chapters.Count)
                        {
                            // In the chapter reading endVerse keeps its previous value; only the
                            // chapter is shown.
                            phase = phases.endChapterLong;

                            endChapter = endChapterFullBook;

                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                    }
                    break;
                    

                case phases.endVerseLong:
                    {
                        // Digits here are the end verse inside endChapter, bounded by that
                        // chapter's verse count.
                        int endVerseFullBook = 0;
                        if (txtVerseBox.SelectionLength > 0)
                            endVerseFullBook = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        else
                            endVerseFullBook = endVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));

                        if (endVerseFullBook > 0 && Char.IsDigit(e.KeyChar) && endVerseFullBook <= selectedBook.Chapters[endChapter - 1].Verses.Count)
                        {
                            endVerse = endVerseFullBook;

                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + (endVerse.ToString().Length > 0 ? endVerse.ToString() : "");
                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                    }
                    break;
                    

                case phases.endChapterShort:
                    {
                        // End chapter of a chapter-only range, limited to the book's chapter
                        // count; its order against startChapter is settled later in addPassage.
                        int end = 0;

                        if (txtVerseBox.SelectionLength > 0)
                            end = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        else
                            end = endChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));

                        if (end > 0 && Char.IsDigit(e.KeyChar) && end <= selectedBook.Chapters.Count)
                        {
                            endChapter = end;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR + endChapter;

                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                        }
                    }
                    break;

            }
        }
        
        /// <summary>
        /// Handles navigation keys and runs before txtVerse_KeyPress for the same key press. A key
        /// that changes phase here, such as Space or minus, therefore reaches KeyPress in the new
        /// phase, where its non-digit character is rejected. Escape works in every phase and
        /// returns to an empty book entry.
        /// </summary>
        private void txtVerse_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            if (e.KeyCode == Keys.Escape)
            {
                txtVerseBox.Text = "";
                txtVerseBox.SelectionStart = 0;
                selectedBook = null;
                startChapter = 1;
                startVerse = 1;
                endChapter = 1;
                endVerse = 1;
                phase = phases.book;

                return;
            }

            switch (phase)
            {
                case phases.book:
                    switch (e.KeyCode)
                    {
                        // Space or Right accepts the suggested book and shows chapter 1 selected,
                        // so a typed digit replaces it.
                        case Keys.Space:
                        case Keys.Right:
                            if (selectedBook != null)
                            {
                                phase = phases.startChapter;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = startChapter.ToString().Length;
                            }
                            break;
                        // Backspace shortens the matched prefix by one and highlights the rest of
                        // the name again, keeping the same book; with the caret at 1 or 0 it
                        // clears the text and the book.
                        case Keys.Back:
                            if (txtVerseBox.SelectionStart > 1)
                            {
                                // This length equals SelectionStart minus one, so the caret moves
                                // one place left.
                                txtVerseBox.SelectionStart = txtVerseBox.Text.Substring(0, txtVerseBox.SelectionStart - 1).Length;
                                txtVerseBox.SelectionLength = selectedBook.Name.Length - txtVerseBox.SelectionStart;
                            }
                            else
                            {
                                txtVerseBox.Text = "";
                                selectedBook = null;
                            }
                            break;
                    }
                    break;

                case phases.startChapter:
                    switch (e.KeyCode)
                    {
                        // These keys are accepted and do nothing in this phase.
                        case Keys.Up:
                        case Keys.Oemplus:
                        case Keys.Oemcomma:
                            break;

                        // Any of these separator keys moves to the start verse, shown as 1 and
                        // selected.
                        case Keys.Space:
                        case Keys.Right:
                        case Keys.V:
                        case Keys.Decimal:
                        case Keys.OemSemicolon:
                        case Keys.OemPeriod:

                            phase = phases.startVerse;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;

                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = startVerse.ToString().Length;
                            break;

                        // A minus after a chapter makes a chapter-only range; endChapter shows its
                        // current value, selected.
                        case Keys.Subtract:
                        case Keys.OemMinus:
                            phase = phases.endChapterShort;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR + endChapter;
                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = endChapter.ToString().Length;
                            break;

                        // Left goes back to book choice, resets the chapter and selects the whole
                        // name, so the next letter is matched from the start of the name.
                        case Keys.Left:
                            phase = phases.book;
                            startChapter = 1;
                            txtVerseBox.Text = selectedBook.Name;
                            txtVerseBox.SelectionStart = 0;
                            txtVerseBox.SelectionLength = selectedBook.Name.Length;
                            break;

                        // Backspace has three outcomes by caret position counted from where the
                        // chapter digits begin. Example with a prefix of length 5: caret 7 after
                        // chapter 12 drops the last character of the text and reparses 1; caret 6
                        // after a single digit resets the chapter to 1, selected; caret 5 or less
                        // returns to the book phase with the caret after the name.
                        case Keys.Back:
                            if (txtVerseBox.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                            {
                                txtVerseBox.Text = txtVerseBox.Text.Substring(0, txtVerseBox.Text.Length - 1);
                                startChapter = int.Parse(txtVerseBox.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length));

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            else if (txtVerseBox.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                            {
                                startChapter = 1;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;

                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = 1;
                            }
                            else
                            {
                                phase = phases.book;
                                startChapter = 1;
                                txtVerseBox.Text = selectedBook.Name;

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            break;

                        // Return queries the whole start chapter.
                        case Keys.Return:
                            addPassage();
                            break;
                    }
                    break;

                case phases.startVerse:
                    switch (e.KeyCode)
                    {
                        case Keys.Up:
                        case Keys.Oemplus:
                        case Keys.Oemcomma:
                            break;

                        // Moving to the end zeroes endVerse and endChapter and leaves nothing
                        // selected, so the first digit in txtVerse_KeyPress starts the end number
                        // from 0 rather than appending to old values.
                        case Keys.Space:
                        case Keys.Right:
                        case Keys.Subtract:
                        case Keys.OemMinus:
                            phase = phases.endVerseShort;
                            endVerse = 0;
                            endChapter = 0;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR;
                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = 0;
                            break;

                        // Left returns to the start chapter with its number selected; startVerse
                        // keeps its value.
                        case Keys.Left:
                            phase = phases.startChapter;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = startChapter.ToString().Length;
                            break;

                        // Same three-way Backspace as the chapter phase, counted from where the
                        // verse digits begin; the last branch goes back to the chapter with the
                        // caret at its end.
                        case Keys.Back:
                            if (txtVerseBox.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                txtVerseBox.Text = txtVerseBox.Text.Substring(0, txtVerseBox.Text.Length - 1);
                                startVerse = int.Parse(txtVerseBox.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length));

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            else if (txtVerseBox.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                startVerse = 1;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;

                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = 1;
                            }
                            else
                            {
                                phase = phases.startChapter;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            break;

                        // Return queries the single start verse.
                        case Keys.Return:
                            addPassage();
                            break;
                    }
                    break;

                case phases.endVerseShort:
                case phases.endChapterLong:
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.Up:
                            case Keys.Oemplus:
                            case Keys.Oemcomma:
                                break;

                            // A separator turns the end number into a chapter and opens its verse,
                            // defaulting to 1 selected. While nothing has been typed endChapter is
                            // 0, so the range check keeps the phase as it is.
                            case Keys.Space:
                            case Keys.Right:
                            case Keys.V:
                            case Keys.Decimal:
                            case Keys.OemSemicolon:
                            case Keys.OemPeriod:


                                if (endChapter < 1 || endChapter > selectedBook.Chapters.Count)
                                    break;

                                endVerse = 1;
                                phase = phases.endVerseLong;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + (endVerse > 0 ? endVerse.ToString() : "");

                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = (endVerse > 0 ? endVerse.ToString().Length : 0);
                                break;

                            // Left keeps the fields but redisplays only the start, with the start
                            // verse selected.
                            case Keys.Left:
                                phase = phases.startVerse;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;

                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = (startVerse.ToString().Length);
                                break;

                            case Keys.Back:
                                // With two or more end digits, the last is dropped and the rest
                                // reparsed; endChapter follows it within 1 and the chapter count,
                                // and the phase falls back to endVerseShort when the shorter
                                // number fits as a start-chapter verse, else it stays. Example: 25
                                // with 20 verses becomes 2, a verse again.
                                if (txtVerseBox.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                                {
                                    txtVerseBox.Text = txtVerseBox.Text.Substring(0, txtVerseBox.Text.Length - 1);
                                    endVerse = int.Parse(txtVerseBox.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length));
                                    endChapter = DataStructures.Helper.Clamp(endVerse, 1, selectedBook.Chapters.Count);
                                    
                                    txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                    txtVerseBox.SelectionLength = 0;

                                    if (endVerse > 0 && endVerse <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                                        phase = phases.endVerseShort;
                                }
                                else if (txtVerseBox.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                                {
                                    // Removing the only end digit leaves the separator with no
                                    // number and both end fields at 0, the same state as just
                                    // after typing the separator.
                                    phase = phases.endVerseShort;
                                    endChapter = 0;
                                    endVerse = 0;
                                    txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endVerse > 0 ? endVerse.ToString() : "");

                                    txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                                    txtVerseBox.SelectionLength = 0;
                                }
                                else
                                {
                                    // Backspace at or before the separator returns to the start
                                    // verse with the caret at the end.
                                    phase = phases.startVerse;
                                    txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;

                                    txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                    txtVerseBox.SelectionLength = 0;

                                }
                                break;

                            // Return builds either the verse range in the start chapter or the
                            // range to the end chapter, depending on which of the two phases is
                            // current.
                            case Keys.Return:
                                addPassage();
                                break;
                        }
                    }
                    break;

                case phases.endVerseLong:
                    switch (e.KeyCode)
                    {
                        // Left drops back to the end chapter with it selected; endVerse keeps its
                        // value here but is reset to 1 on the way forward again.
                        case Keys.Left:
                            phase = phases.endChapterLong;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter);
                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = (endChapter.ToString().Length);
                            break;

                        // Same three-way Backspace, counted from where the end verse digits begin;
                        // removing the verse entirely goes back to endChapterLong.
                        case Keys.Back:
                            if (txtVerseBox.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter) + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                txtVerseBox.Text = txtVerseBox.Text.Substring(0, txtVerseBox.Text.Length - 1);
                                endVerse = int.Parse(txtVerseBox.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter) + CHAPTER_VERSE_SEPARATOR).Length));

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            else if (txtVerseBox.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter) + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                endVerse = 1;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter) + CHAPTER_VERSE_SEPARATOR + endVerse;

                                txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter) + CHAPTER_VERSE_SEPARATOR).Length;
                                txtVerseBox.SelectionLength = 1;
                            }
                            else
                            {
                                phase = phases.endChapterLong;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + (endChapter);

                                txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                                txtVerseBox.SelectionLength = 0;
                            }
                            break;

                        // Return orders the two references and queries the span between them.
                        case Keys.Return:
                            addPassage();
                            break;


                    }
                    break;

                case phases.endChapterShort:
                    switch (e.KeyCode)
                    {
                        // Left selects the start chapter again; endChapter keeps its value and is
                        // shown again if minus is pressed.
                        case Keys.Left:
                            phase = phases.startChapter;
                            txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;

                            txtVerseBox.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                            txtVerseBox.SelectionLength = startChapter.ToString().Length;
                            break;

                        // Backspace here has two outcomes: with two or more end digits the last is
                        // dropped and reparsed, otherwise the range is dropped and the chapter
                        // phase resumes; either way the caret ends at the end of the text.
                        case Keys.Back:
                            if (txtVerseBox.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length + 1)
                            {
                                txtVerseBox.Text = txtVerseBox.Text.Substring(0, txtVerseBox.Text.Length - 1);
                                endChapter = int.Parse(txtVerseBox.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length));
                            }
                            else
                            {
                                phase = phases.startChapter;
                                txtVerseBox.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            }
                            txtVerseBox.SelectionStart = txtVerseBox.Text.Length;
                            txtVerseBox.SelectionLength = 0;
                            break;

                        // Return queries whole chapters between the two numbers.
                        case Keys.Return:
                            addPassage();
                            break;
                    }
                    break;
            }
        }
    }
}
