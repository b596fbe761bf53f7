/*
 * Turns keystrokes into a Bible passage reference by moving a text box through a fixed series of
 * input phases: book name, start chapter, start verse, and then an end chapter, an end verse or
 * both. The KeyPress handler takes typed characters. It autocompletes the book name from the Bible
 * set by ChangeBible and adds digits to the number being edited. The KeyDown handler takes
 * separators, arrows, Backspace, Escape and Return, which move between phases, trim numbers, reset
 * entry or raise the passage. Both handlers mark keys handled and rewrite Text and the selection
 * themselves from selectedBook, the phase and the number fields. GetPassage and addPassage read
 * that state and format it as an "index-chapter:verse-chapter:verse" string passed to
 * PassageChosen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using DrareRa.DataStructures;

namespace DrareRa.FormControls
{
    public class BibleVerseTextBox : FWTextBox
    {
        /// <summary>
        /// The part of the reference being edited, which also fixes the layout of Text: book is
        /// "Name", startChapter "Name c", startVerse "Name c:v", endChapterShort "Name c - e",
        /// endVerseShort "Name c:v - e", endChapterLong "Name c:v - E" and endVerseLong "Name c:v -
        /// E:e", built with the three separator fields.
        /// </summary>
        enum phases
        {
            book,
            startChapter,
            startVerse,
            /// <summary>
            /// A range of whole chapters, entered by pressing minus while in startChapter.
            /// </summary>
            endChapterShort,
            /// <summary>
            /// An end verse inside the start chapter; endChapter is kept equal to the typed number
            /// so that a separator key can turn it into an end chapter.
            /// </summary>
            endVerseShort,
            /// <summary>
            /// A typed end number that is too large to be a verse of the start chapter but within
            /// the book's chapter count, so it is taken as an end chapter.
            /// </summary>
            endChapterLong,
            /// <summary>
            /// End chapter plus end verse, reached from endVerseShort or endChapterLong by a
            /// separator key.
            /// </summary>
            endVerseLong
        }

        /// <summary>
        /// Signature of PassageChosen handlers; the event args carry the passage string built by
        /// GetPassage or addPassage.
        /// </summary>
        public delegate void PassageChosenEvent(object sender, PassageChosenEventArgs e);
        /// <summary>
        /// Raised only with a non-empty passage, so nothing fires while entry is still in the book
        /// phase.
        /// </summary>
        public event PassageChosenEvent PassageChosen;

        /// <summary>
        /// Disposed in Dispose when non-null; InitializeComponent leaves it unset.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Separators used to build Text. The Backspace branches compute their prefix lengths from
        /// these same strings, so the displayed layout and these values must stay in step.
        /// </summary>
        private string BOOK_CHAPTER_SEPARATOR = " ";
        private string CHAPTER_VERSE_SEPARATOR = ":";
        /// <summary>
        /// Three characters wide; each Backspace offset for an end number includes its full length.
        /// </summary>
        private string RANGE_SEPARATOR = " - ";

        /// <summary>
        /// Set through ChangeBible. The book search in onKeyPress reads its Books, so it has to be
        /// set before a book name is typed.
        /// </summary>
        private Bible bible = null;
        /// <summary>
        /// The book matched by the typed prefix; null until a match is found, and again after
        /// ClearText or a Backspace at the first character.
        /// </summary>
        private Bible.Book selectedBook = null;

        /// <summary>
        /// Starts in the book phase and is changed only by the key handlers and ClearText.
        /// </summary>
        private phases phase = phases.book;
        /// <summary>
        /// All four numbers are 1-based and start at 1; Chapters and Verses are indexed with the
        /// value minus one.
        /// </summary>
        private int startChapter = 1;
        private int startVerse = 1;
        /// <summary>
        /// While the phase is endVerseShort, this holds the same typed number as endVerse, ready
        /// for a separator key to read it as a chapter.
        /// </summary>
        private int endChapter = 1;
        private int endVerse = 1;

        public BibleVerseTextBox()
            : base()
        {
            // Runs before the handlers are attached; it only suspends and resumes layout.
            InitializeComponent();
            // KeyPress deals with characters that become part of the text, and KeyDown deals with
            // keys that change phase or edit. For a key that raises both events, KeyDown runs
            // first, so KeyPress sees the phase KeyDown has just set.
            this.KeyPress += new KeyPressEventHandler(onKeyPress);
            this.KeyDown += new KeyEventHandler(onKeyDown);
        }

        /// <summary>
        /// Replaces the book list used for matching without resetting selectedBook or the phase, so
        /// a book chosen from the previous Bible stays selected until ClearText runs.
        /// </summary>
        public void ChangeBible(Bible bible)
        {
            this.bible = bible;
        }
        public Bible GetBible()
        {
            return bible;
        }

        /// <summary>
        /// Formats the current state as "index-c1:v1-c2:v2", with the book's Index lowercased, and
        /// fills in missing parts so that each phase after book gives a full range. In the book
        /// phase the passage stays empty, no event fires and an empty string is returned.
        /// </summary>
        public string GetPassage(bool throwEvent)
        {
            string passage = "";
            switch (phase)
            {
                case phases.endVerseLong:
                    // Swaps the stored fields themselves, so they stay in ascending order while
                    // Text still shows the order in which they were typed; for example start 5:3
                    // with end 2:7 becomes 2:7-5:3.
                    orderChaptersVerses();
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + endVerse;
                    break;
                case phases.endVerseShort:
                    // A zero end verse stands for the last verse of the start chapter and is
                    // stored back into endVerse; in a chapter of 25 verses it becomes 25.
                    if (endVerse == 0)
                    {
                        endVerse = selectedBook.Chapters[startChapter - 1].Verses.Count;
                    }
                    // Start and end are ordered with Min and Max and passed through Helper.Clamp
                    // with bounds 1 and the chapter's verse count, so typing 3:9 - 4 gives
                    // index-3:4-3:9.
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" +
                                      Helper.Clamp(Math.Min(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count) + "-" +
                                      startChapter + ":" + Helper.Clamp(Math.Max(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count);
                    break;
                case phases.startVerse:
                    // A single verse: start and end are the same, so 3:5 gives index-3:5-3:5.
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + startChapter + ":" + startVerse;
                    break;
                case phases.startChapter:
                    // A whole chapter from verse 1 to its last verse; if chapter 2 has 31 verses,
                    // the result ends at 2:31.
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + "1" + "-" + startChapter + ":" + selectedBook.Chapters[startChapter - 1].Verses.Count;
                    break;
                case phases.endChapterShort:
                    // Whole chapters in ascending order; typing 5 - 2 gives 2:1 through the last
                    // verse of chapter 5.
                    passage = selectedBook.Index.ToLower() + "-" + Math.Min(startChapter, endChapter) + ":" + "1" + "-" +
                        Math.Max(startChapter, endChapter) + ":" + selectedBook.Chapters[Math.Max(startChapter, endChapter) - 1].Verses.Count;
                    break;
                case phases.endChapterLong:
                    // If the end chapter comes before the start, the range runs from verse 1 of
                    // endChapter to the start verse; otherwise it runs from the start verse to the
                    // last verse of endChapter. So 3:5 - 7, with 30 verses in chapter 7, gives
                    // 3:5-7:30, and 3:5 - 1 gives 1:1-3:5.
                    passage = endChapter < startChapter
                        ? selectedBook.Index.ToLower() + "-" + endChapter + ":" + "1" + "-" + startChapter + ":" + startVerse
                        : selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + selectedBook.Chapters[endChapter - 1].Verses.Count;
                    break;
            }
            // Raised only when the caller asks for it, a handler is attached and the phase
            // produced a passage.
            if (throwEvent && PassageChosen != null && passage != "")
                PassageChosen(this, new PassageChosenEventArgs(passage));
            return passage;
        }

        /// <summary>
        /// Puts start before end. When the end chapter is earlier, whole chapter:verse pairs are
        /// swapped; when the chapters match, only the verses are swapped, so 4:10 - 4:2 becomes 4:2
        /// - 4:10.
        /// </summary>
        private void orderChaptersVerses()
        {
            if (endChapter < startChapter)
            {
                int temp = startChapter;
                startChapter = endChapter;
                endChapter = temp;
                temp = endVerse;
                endVerse = startVerse;
                startVerse = temp;
            }
            else
            {
                if (endChapter == startChapter)
                {
                    if (endVerse < startVerse)
                    {
                        int temp = startVerse;
                        startVerse = endVerse;
                        endVerse = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Suppresses the control's own insertion. It works out the new value from the text before
        /// the caret plus the character, then rewrites Text and the selection; input that does not
        /// fit the current phase is dropped.
        /// </summary>
        private void onKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // In the book phase this is the prefix matched against book names, because the
            // selected remainder of an autocompleted name is ignored.
            string text = this.Text.Substring(0, this.SelectionStart) + e.KeyChar;
            switch (phase)
            {
                case phases.book:
                    // Stays in name matching for letters, when no book is chosen yet, or for a
                    // space that follows a digit or a prefix made only of i characters, so such
                    // names can contain a space. Any other space is left to onKeyDown, which
                    // treats it as the end of the name.
                    if (Char.IsLetter(e.KeyChar) || this.selectedBook == null || (((this.SelectionStart > 0 && Char.IsDigit(Text[this.SelectionStart - 1])) || Text.ToLower().Substring(0, this.SelectionStart).All(c => c == 'i')) && e.KeyChar == ' '))
                    {
                        // If the current book still matches, only the caret moves forward and the
                        // rest of its name stays selected, so the next letter is checked against
                        // the same book first.
                        if (selectedBook != null && selectedBook.Name.StartsWith(text, true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            this.SelectionStart = text.Length;
                            this.SelectionLength = selectedBook.Name.Length - this.SelectionStart;
                        }
                        else
                        {
                            // Takes the first book in list order whose name starts with the
                            // prefix, ignoring case; if no book matches, nothing changes and the
                            // character is lost.
                            foreach (Bible.Book book in bible.Books)
                            {
                                if (book.Name.StartsWith(text, true, System.Globalization.CultureInfo.CurrentCulture))
                                {
                                    this.selectedBook = book;
                                    // Text becomes the full name; the caret and selection below
                                    // separate what was typed from what was completed.
                                    this.Text = book.Name;
                                    int temp;
                                    // A prefix that parses as a whole number puts the caret one
                                    // place past the typed prefix, so typing 1 leaves it at
                                    // position 2.
                                    if (int.TryParse(text, out temp))
                                        this.SelectionStart = text.Length + 1;
                                    else
                                        this.SelectionStart = text.Length;
                                    // The completed remainder is selected to show it, and the next
                                    // prefix computation ignores it.
                                    this.SelectionLength = book.Name.Length - this.SelectionStart;
                                    break;
                                }
                            }
                        }
                    }
                    else if (Char.IsDigit(e.KeyChar))
                    {
                        // The phase moves to startChapter before the digit is range-checked, so a
                        // 0 or a digit above the chapter count leaves startChapter and Text as
                        // they were.
                        phase = phases.startChapter;
                        int temp = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        if (temp > 0 && temp <= selectedBook.Chapters.Count)
                        {
                            startChapter = temp;
                            this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            this.SelectionStart = Text.Length;
                        }
                    }
                    break;
                case phases.startChapter:
                    int startChapterLocal;
                    // A selected number, set up by the phase change in onKeyDown, is replaced by
                    // the typed digit; otherwise the digit is appended, so chapter 1 followed by 5
                    // gives 15.
                    if (SelectionLength > 0)
                        startChapterLocal = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                        startChapterLocal = startChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    // IsDigit is checked after the arithmetic because GetNumericValue gives -1 for
                    // non-digits, such as the space, period or v whose KeyDown already changed the
                    // phase, and those characters end up ignored here. A value above the chapter
                    // count, such as 15 in a 12-chapter book, is refused and Text is unchanged.
                    if (startChapterLocal > 0 && Char.IsDigit(e.KeyChar) && startChapterLocal <= selectedBook.Chapters.Count)
                    {
                        startChapter = startChapterLocal;
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                        this.SelectionStart = Text.Length;
                    }
                    break;
                case phases.startVerse:
                    int startVerseLocal;
                    if (SelectionLength > 0)
                        startVerseLocal = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                        startVerseLocal = startVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    // Bounded by the verse count of the start chapter, looked up with a zero-based
                    // index.
                    if (startVerseLocal > 0 && Char.IsDigit(e.KeyChar) && startVerseLocal <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                    {
                        startVerse = startVerseLocal;
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                        this.SelectionStart = Text.Length;
                    }
                    break;
                case phases.endVerseShort:
                case phases.endChapterLong:
                    int endVerseShortLocal;
                    int endChapterLongLocal;
                    // The digit is read two ways at once: as an end verse inside the start chapter
                    // and as an end chapter of the book.
                    if (SelectionLength > 0)
                        endChapterLongLocal = endVerseShortLocal = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                    {
                        endVerseShortLocal = endVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                        endChapterLongLocal = endChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    }
                    // The verse reading wins whenever it fits. Example: chapter 3 has 20 verses
                    // and the book has 50 chapters. After 3:5 - 2, typing 5 gives 25, too many for
                    // a verse, so the chapter reading makes 25 the end chapter and the phase
                    // becomes endChapterLong.
                    if (endVerseShortLocal > 0 && Char.IsDigit(e.KeyChar) && endVerseShortLocal <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                    {
                        phase = phases.endVerseShort;
                        endVerse = endVerseShortLocal;
                        // endChapter mirrors the number so that a later separator key can turn it
                        // into an end chapter without retyping.
                        endChapter = endVerseShortLocal;
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR +
                            (endVerse.ToString().Length > 0 ? endVerse.ToString() : "");
                        this.SelectionStart = Text.Length;
                    }
                    else if (endChapterLongLocal > 0 && Char.IsDigit(e.KeyChar) && endChapterLongLocal <= selectedBook.Chapters.Count)
                    {
                        phase = phases.endChapterLong;
                        endChapter = endChapterLongLocal;
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                        this.SelectionStart = Text.Length;
                    }
                    break;
                case phases.endVerseLong:
                    int endVerseLongLocal = 0;
                    if (SelectionLength > 0)
                        endVerseLongLocal = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                        endVerseLongLocal = endVerse * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    // Checked against the verse count of endChapter, not of the start chapter.
                    if (endVerseLongLocal > 0 && Char.IsDigit(e.KeyChar) && endVerseLongLocal <= selectedBook.Chapters[endChapter - 1].Verses.Count)
                    {
                        endVerse = endVerseLongLocal;
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR +
                            endChapter + CHAPTER_VERSE_SEPARATOR + (endVerse.ToString().Length > 0 ? endVerse.ToString() : "");
                        this.SelectionStart = Text.Length;
                    }
                    break;
                case phases.endChapterShort:
                    int endChapterShortLocal;
                    if (SelectionLength > 0)
                        endChapterShortLocal = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    else
                        endChapterShortLocal = endChapter * 10 + Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    if (endChapterShortLocal > 0 && Char.IsDigit(e.KeyChar) && endChapterShortLocal <= selectedBook.Chapters.Count)
                    {
                        endChapter = endChapterShortLocal;
                        // A chapter-only range, shown without any verse separator.
                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR + endChapter;
                        this.SelectionStart = Text.Length;
                    }
                    break;
            }
        }

        /// <summary>
        /// Separators and Right move forward, Left goes back to the previous part with it selected,
        /// Backspace trims the current number, Return raises PassageChosen through GetPassage, and
        /// Escape resets everything. Each phase case rebuilds Text from the fields and puts the
        /// selection on the part now being edited.
        /// </summary>
        private void onKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            // Escape works in every phase.
            if (e.KeyCode == Keys.Escape)
                ClearText();
            else
            {
                switch (phase)
                {
                    case phases.book:
                        switch (e.KeyCode)
                        {
                            // Right accepts the autocompleted book and selects the chapter number,
                            // so the first digit typed replaces it.
                            case Keys.Right:
                                if (selectedBook != null)
                                {
                                    phase = phases.startChapter;
                                    this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                    this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                    this.SelectionLength = startChapter.ToString().Length;
                                }
                                break;
                            case Keys.Space:
                                // A space accepts the book only where onKeyPress would not treat
                                // it as part of the name: not after a space, after a digit, or
                                // after a prefix made only of i characters.
                                if (selectedBook != null && this.SelectionStart > 0 && Text[this.SelectionStart - 1] != ' ' && !Char.IsDigit(Text[this.SelectionStart - 1]) && !Text.ToLower().Substring(0, this.SelectionStart).All(c => c == 'i'))
                                {
                                    phase = phases.startChapter;
                                    this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                    this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                    this.SelectionLength = startChapter.ToString().Length;
                                }
                                break;
                            case Keys.Back:
                                // Moves the caret back one place and reselects the rest of the
                                // name, so the matching prefix shrinks by one character; at the
                                // first character the book is dropped entirely.
                                if (this.SelectionStart > 1)
                                {
                                    this.SelectionStart = Text.Substring(0, this.SelectionStart - 1).Length;
                                    this.SelectionLength = selectedBook.Name.Length - this.SelectionStart;
                                }
                                else
                                {
                                    this.Text = "";
                                    selectedBook = null;
                                }
                                break;
                        }
                        break;
                    case phases.startChapter:
                        switch (e.KeyCode)
                        {
                            // Any of these keys ends the chapter and opens the verse, with the
                            // current startVerse selected.
                            case Keys.Space:
                            case Keys.V:
                            case Keys.Decimal:
                            case Keys.Right:
                            case Keys.OemPeriod:
                            case Keys.OemSemicolon:
                                phase = phases.startVerse;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                this.SelectionLength = startVerse.ToString().Length;
                                break;
                            case Keys.Left:
                                // startChapter is reset because the whole name is reselected for a
                                // fresh choice.
                                phase = phases.book;
                                startChapter = 1;
                                this.Text = selectedBook.Name;
                                this.SelectionStart = 0;
                                this.SelectionLength = selectedBook.Name.Length;
                                break;
                            case Keys.Back:
                                // Offsets count from the end of "Name ". A caret more than one
                                // place past it means the chapter has two or more digits, so the
                                // last character is cut and the chapter reparsed; "Name 15"
                                // becomes "Name 1" with chapter 1.
                                if (this.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                                {
                                    this.Text = this.Text.Substring(0, this.Text.Length - 1);
                                    startChapter = int.Parse(Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length));
                                    this.SelectionStart = this.Text.Length;
                                    this.SelectionLength = 0;
                                }
                                else
                                {
                                    // With one digit left, the chapter is reset to 1 and selected
                                    // instead of being emptied, so startChapter keeps a valid
                                    // value.
                                    if (this.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                                    {
                                        startChapter = 1;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                        this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                        this.SelectionLength = 1;
                                    }
                                    else
                                    {
                                        // Caret at or before the start of the number, for example
                                        // with the number selected: leave the chapter and return
                                        // to the book phase.
                                        phase = phases.book;
                                        startChapter = 1;
                                        this.Text = selectedBook.Name;
                                        this.SelectionStart = this.Text.Length;
                                        this.SelectionLength = 0;
                                    }
                                }
                                break;
                            case Keys.Subtract:
                            case Keys.OemMinus:
                                // A minus starts a chapter-only range and shows the current
                                // endChapter selected, which is 1 unless it was set earlier.
                                phase = phases.endChapterShort;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR + endChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length;
                                this.SelectionLength = endChapter.ToString().Length;
                                break;
                            case Keys.Return:
                                GetPassage(true);
                                break;
                            // These keys are accepted and do nothing.
                            case Keys.Up:
                                break;
                            case Keys.Oemplus:
                            case Keys.Oemcomma:
                                break;
                        }
                        break;
                    case phases.startVerse:
                        switch (e.KeyCode)
                        {
                            case Keys.Right:
                            case Keys.Space:
                            case Keys.Subtract:
                            case Keys.OemMinus:
                                // The end starts as a copy of the start verse and chapter, so
                                // Return right away gives a one-verse range.
                                phase = phases.endVerseShort;
                                endVerse = startVerse;
                                endChapter = startChapter;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                                this.SelectionLength = endVerse.ToString().Length;
                                break;
                            case Keys.Left:
                                phase = phases.startChapter;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                this.SelectionLength = startChapter.ToString().Length;
                                break;
                            case Keys.Back:
                                // Same trimming rule as for the chapter, with the offset measured
                                // from the end of "Name c:".
                                if (this.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                                {
                                    this.Text = this.Text.Substring(0, this.Text.Length - 1);
                                    startVerse = int.Parse(Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length));
                                    this.SelectionStart = this.Text.Length;
                                    this.SelectionLength = 0;
                                }
                                else
                                {
                                    if (this.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                                    {
                                        startVerse = 1;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                        this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                        this.SelectionLength = 1;
                                    }
                                    else
                                    {
                                        phase = phases.startChapter;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                        this.SelectionStart = this.Text.Length;
                                        this.SelectionLength = 0;
                                    }
                                }
                                break;
                            case Keys.Return:
                                GetPassage(true);
                                break;
                            case Keys.Up:
                                break;
                        }
                        break;
                    case phases.endVerseShort:
                    case phases.endChapterLong:
                        switch (e.KeyCode)
                        {
                            case Keys.Space:
                            case Keys.V:
                            case Keys.Decimal:
                            case Keys.Right:
                            case Keys.OemPeriod:
                            case Keys.OemSemicolon:
                                // A separator turns the end number into an end chapter. endVerse
                                // starts at startVerse when the chapters match and at 1 otherwise,
                                // so 3:5 - 7 followed by a period gives 3:5 - 7:1.
                                if (endChapter <= selectedBook.Chapters.Count)
                                {
                                    endVerse = endChapter == startChapter ? startVerse : 1;
                                    phase = phases.endVerseLong;
                                    this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR +
                                        startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + endVerse.ToString();
                                    this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                    this.SelectionLength = endVerse.ToString().Length;
                                }
                                break;
                            case Keys.Left:
                                phase = phases.startVerse;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                this.SelectionLength = startVerse.ToString().Length;
                                break;
                            case Keys.Back:
                                // Trims the end number by one digit. The result is parsed as
                                // endVerse, endChapter gets the same value through Helper.Clamp
                                // with bounds 1 and the chapter count, and the phase returns to
                                // endVerseShort only if the number is a verse of the start
                                // chapter; with 20 verses in chapter 3, 3:5 - 25 becomes 3:5 - 2
                                // in endVerseShort.
                                if (this.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                                {
                                    this.Text = this.Text.Substring(0, this.Text.Length - 1);
                                    endVerse = int.Parse(Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length));
                                    endChapter = Helper.Clamp(endVerse, 1, selectedBook.Chapters.Count);
                                    this.SelectionStart = this.Text.Length;
                                    this.SelectionLength = 0;
                                    if (endVerse > 0 && endVerse <= selectedBook.Chapters[startChapter - 1].Verses.Count)
                                        phase = phases.endVerseShort;
                                }
                                else
                                {
                                    // With one digit left, the end resets to the start verse and
                                    // chapter, which gives a one-verse range again.
                                    if (this.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                                    {
                                        phase = phases.endVerseShort;
                                        endChapter = startChapter;
                                        endVerse = startVerse;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endVerse.ToString();
                                        this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                                        this.SelectionLength = endVerse.ToString().Length;
                                    }
                                    else
                                    {
                                        phase = phases.startVerse;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                        this.SelectionStart = this.Text.Length;
                                        this.SelectionLength = 0;
                                    }
                                }
                                break;
                            case Keys.Return:
                                GetPassage(true);
                                break;
                            case Keys.Up:
                                break;
                        }
                        break;
                    case phases.endVerseLong:
                        switch (e.KeyCode)
                        {
                            case Keys.Left:
                                phase = phases.endChapterLong;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                                this.SelectionLength = endChapter.ToString().Length;
                                break;
                            case Keys.Back:
                                // Same trimming rule for the end verse, measured from the end of
                                // "Name c:v - E:".
                                if (this.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                                {
                                    this.Text = this.Text.Substring(0, this.Text.Length - 1);
                                    endVerse = int.Parse(Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length));
                                    this.SelectionStart = this.Text.Length;
                                    this.SelectionLength = 0;
                                }
                                else
                                {
                                    if (this.SelectionStart == (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                                    {
                                        endVerse = 1;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + endVerse;
                                        this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                        this.SelectionLength = 1;
                                    }
                                    else
                                    {
                                        phase = phases.endChapterLong;
                                        this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                                        this.SelectionStart = this.Text.Length;
                                        this.SelectionLength = 0;
                                    }
                                }
                                break;
                            case Keys.Return:
                                GetPassage(true);
                                break;
                        }
                        break;
                    case phases.endChapterShort:
                        switch (e.KeyCode)
                        {
                            case Keys.Left:
                                phase = phases.startChapter;
                                this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                this.SelectionLength = startChapter.ToString().Length;
                                break;
                            case Keys.Back:
                                // With more than one digit, the last one is cut and endChapter
                                // reparsed; otherwise the range is dropped and entry returns to
                                // the start chapter, while endChapter keeps its value.
                                if (this.SelectionStart > (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length + 1)
                                {
                                    this.Text = this.Text.Substring(0, this.Text.Length - 1);
                                    endChapter = int.Parse(Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length));
                                }
                                else
                                {
                                    phase = phases.startChapter;
                                    this.Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                }
                                this.SelectionStart = this.Text.Length;
                                this.SelectionLength = 0;
                                break;
                            case Keys.Return:
                                GetPassage(true);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the passage with the same rules as GetPassage and raises PassageChosen whenever a
        /// handler is attached and the phase gives a passage, without returning it. Its switch
        /// repeats the one in GetPassage, so any change to the passage format has to be made in
        /// both.
        /// </summary>
        public void addPassage()
        {
            string passage = "";
            switch (phase)
            {
                case phases.endVerseLong:
                    // As in GetPassage, the stored fields are reordered in place.
                    orderChaptersVerses();
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + endVerse;
                    break;
                case phases.endVerseShort:
                    if (endVerse == 0)
                    {
                        endVerse = selectedBook.Chapters[startChapter - 1].Verses.Count;
                    }
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" +
                                      Helper.Clamp(Math.Min(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count) + "-" +
                                      startChapter + ":" + Helper.Clamp(Math.Max(startVerse, endVerse), 1, selectedBook.Chapters[startChapter - 1].Verses.Count);
                    break;
                case phases.startVerse:
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + startChapter + ":" + startVerse;
                    break;
                case phases.startChapter:
                    passage = selectedBook.Index.ToLower() + "-" + startChapter + ":" + "1" + "-" + startChapter + ":" + selectedBook.Chapters[startChapter - 1].Verses.Count;
                    break;
                case phases.endChapterShort:
                    passage = selectedBook.Index.ToLower() + "-" + Math.Min(startChapter, endChapter) + ":" + "1" + "-" +
                        Math.Max(startChapter, endChapter) + ":" + selectedBook.Chapters[Math.Max(startChapter, endChapter) - 1].Verses.Count;
                    break;
                case phases.endChapterLong:
                    passage = endChapter < startChapter
                        ? selectedBook.Index.ToLower() + "-" + endChapter + ":" + "1" + "-" + startChapter + ":" + startVerse
                        : selectedBook.Index.ToLower() + "-" + startChapter + ":" + startVerse + "-" + endChapter + ":" + selectedBook.Chapters[endChapter - 1].Verses.Count;
                    break;
            }
            if (PassageChosen != null && passage != "")
                PassageChosen(this, new PassageChosenEventArgs(passage));
        }

        /// <summary>
        /// Returns the control to its starting state: empty text, no book, every number set to 1,
        /// and the book phase. Escape calls it, and the Bible set by ChangeBible is kept.
        /// </summary>
        public void ClearText()
        {
            this.Text = "";
            this.SelectionStart = 0;
            this.selectedBook = null;
            this.startChapter = 1;
            this.startVerse = 1;
            this.endChapter = 1;
            this.endVerse = 1;
            this.phase = phases.book;
        }

        /// <summary>
        /// Disposes components only when called with disposing true and the container exists, then
        /// lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only brackets an empty layout pass; no child components are created.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
