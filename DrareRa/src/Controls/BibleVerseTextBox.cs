/*
 * A WPF text box for picking a Bible passage keystroke by keystroke, turning the typed book,
 * chapter and verse numbers into a passage string and raising a bubbling PassageChosen routed
 * event. Typed characters are routed from OnPreviewTextInput to inputChar, and navigation and
 * editing keys go through OnPreviewKeyDown. Both read and write the shared phase field, the
 * selected book and the start and end chapter and verse numbers, then rebuild Text from them.
 * GetPassage turns that state into the "index-c:v-c:v" form. When it raises the event, it writes
 * the result back to Verse, whose change callback runs loadVerse to parse it and redraw the text.
 * The box stays disabled until the Bible property is set, because book lookup and every chapter
 * and verse bound come from it.
 */
#nullable enable

using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DrareRa.DataStructures.Database;
using DrareRa.Events;
using DrareRa.Managers;
using static DrareRa.DataStructures.Database.Bible;
using NLog;
using System.Windows.Controls;
using DrareRa.Core.Utilities;
using DrareRa.Core.Extensions;
using DrareRa.Managers.Utilities;

namespace DrareRa.Controls;

/// <summary>
/// Editing state lives in private fields rather than in Text. Each handler rebuilds Text from those
/// fields and places the caret itself, so the fields and the visible text agree only while changes
/// go through these handlers.
/// </summary>
public class BibleVerseTextBox : FWTextBox
{
    /// <summary>
    /// Shared NLog logger used for the Debug trace of each key press and typed character.
    /// </summary>
    private static Logger logger = LogManager.GetCurrentClassLogger();
    #region Properties
    /// <summary>
    /// Both dependency properties share the verseChanged callback, so changing either the Bible or
    /// the passage string re-runs loadVerse. WPF calls the callback only when the stored value
    /// actually changes.
    /// </summary>
    public static DependencyProperty BibleProperty = DependencyProperty.Register("Bible", typeof(Bible), typeof(BibleVerseTextBox), new PropertyMetadata(null, verseChanged));
    /// <summary>
    /// The default is the empty string, which loadVerse treats as nothing to load after updating
    /// IsEnabled.
    /// </summary>
    public static readonly DependencyProperty VerseProperty = DependencyProperty.Register("Verse", typeof(string), typeof(BibleVerseTextBox), new PropertyMetadata("", verseChanged));
    public Bible Bible
    {
        get { return (Bible)GetValue(BibleProperty); }
        set { SetValue(BibleProperty, value); }
    }
    public string Verse
    {
        get { return (string)GetValue(VerseProperty); }
        set { SetValue(VerseProperty, value); }
    }
    #endregion

    /// <summary>
    /// These separators apply to the displayed text only, e.g. "Name 7:3 - 9:5". The key handlers
    /// compute caret offsets by rebuilding prefixes from these constants. The Verse string uses its
    /// own '-' and ':' format, built in GetPassage.
    /// </summary>
    private const string BOOK_CHAPTER_SEPARATOR = " ";
    private const string CHAPTER_VERSE_SEPARATOR = ":";
    private const string RANGE_SEPARATOR = " - ";

    /// <summary>
    /// States of the entry state machine, each with its own Text shape. Book shows a book name;
    /// StartChapter shows "Name C"; StartVerse "Name C:V"; EndVerseShort "Name C:V - V2";
    /// EndChapterLong "Name C:V - C2"; EndVerseLong "Name C:V - C2:V2"; EndChapterShort "Name C -
    /// C2". Separator keys move forward; Left and Backspace move back.
    /// </summary>
    private enum phases
    {
        Book, StartChapter, StartVerse, EndChapterShort, EndVerseShort, EndChapterLong, EndVerseLong
    }

    /// <summary>
    /// The cast is non-null because both properties are registered with this control as owner type.
    /// </summary>
    private static void verseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as BibleVerseTextBox)!.loadVerse();
    }

    /// <summary>
    /// Null until a typed prefix matches a book in the Book phase or loadVerse resolves one. Every
    /// phase after Book dereferences it without a check.
    /// </summary>
    private Book? selectedBook;
    /// <summary>
    /// Chapter and verse numbers of the range are 1-based, default to 1 and are reset to 1 by
    /// ClearText. While the end of the range is still ambiguous, the end pair can hold one number
    /// read both as a verse and as a chapter (see inputChar).
    /// </summary>
    private int startChapter = 1;
    private int startVerse = 1;
    private int endChapter = 1;
    private int endVerse = 1;
    private phases phase = phases.Book;

    /// <summary>
    /// The box starts disabled; loadVerse enables it once a Bible is assigned.
    /// </summary>
    public BibleVerseTextBox()
    {
        ContextMenu = null;
        IsEnabled = false;
    }

    /// <summary>
    /// Builds "index-c1:v1-c2:v2" from the current phase and fields, filling in implied ends: a
    /// lone chapter becomes verse 1 to its last verse, and a lone verse becomes a one-verse range.
    /// The book index is lowercased. With throwEvent set and a non-empty result, it stores the
    /// string in Verse, so loadVerse reparses it and redraws Text, then raises PassageChosen. The
    /// string is returned either way.
    /// </summary>
    public string GetPassage(bool throwEvent)
    {
        string passage = "";

        // The Book phase falls through with an empty passage, so no event is raised in that phase.
        switch (phase)
        {
            //FULL PASSAGE
            case phases.EndVerseLong:
                // This changes the fields themselves, so the start pair precedes the end pair both
                // in the string and in later reads.
                orderChaptersVerses();
                passage = $"{selectedBook!.Index.ToLower()}-{startChapter}:{startVerse}-{endChapter}:{endVerse}";
                break;
            case phases.EndVerseShort:
                // An end verse of 0 is replaced by the key of the last verse in the start chapter,
                // so the range runs to the chapter's end.
                if (endVerse == 0)
                {
                    endVerse = selectedBook!.Chapters[startChapter].Verses.Last().Key;
                }
                // Both verses lie in the start chapter. Min and Max order them, and each is
                // clamped to 1 through the last verse key; e.g. start 12 and end 4 in a 30-verse
                // chapter gives 4 to 12.
                passage = $"{selectedBook!.Index.ToLower()}-{startChapter}:{MathsUtilities.Clamp(Math.Min(startVerse, endVerse), 1, selectedBook!.Chapters[startChapter].Verses.Last().Key)}-{startChapter}:{MathsUtilities.Clamp(Math.Max(startVerse, endVerse), 1, selectedBook!.Chapters[startChapter].Verses.Last().Key)}";
                break;
            case phases.StartVerse: //LuANSV7-7:26-7:26
                passage = $"{selectedBook!.Index.ToLower()}-{startChapter}:{startVerse}-{startChapter}:{startVerse}";
                break;
            case phases.StartChapter: //LuANSV7-7:1-7:46
                // If the event is raised, loadVerse then sees the same chapter twice with
                // different verses and redraws this as EndVerseShort, e.g. "Name 7:1 - 46".
                passage = $"{selectedBook!.Index.ToLower()}-{startChapter}:1-{startChapter}:{selectedBook!.Chapters[startChapter].Verses.Last().Key}";
                break;
            case phases.EndChapterShort: //LuANSV7-7:1-9:62
                // Chapters are ordered with Min and Max, and the range ends at the last verse key
                // of the later chapter; e.g. start 9 and end 7 gives 7:1 through 9:last.
                passage = $"{selectedBook!.Index.ToLower()}-{Math.Min(startChapter, endChapter)}:1-{Math.Max(startChapter, endChapter)}:{selectedBook!.Chapters[Math.Max(startChapter, endChapter)].Verses.Last().Key}";
                break;
            case phases.EndChapterLong:
                // No end verse yet: the range runs to the end of the end chapter, or from verse 1
                // of the end chapter when it comes before the start.
                passage = endChapter < startChapter
                    ? $"{selectedBook!.Index.ToLower()}-{endChapter}:1-{startChapter}:{startVerse}"
                    : $"{selectedBook!.Index.ToLower()}-{startChapter}:{startVerse}-{endChapter}:{selectedBook!.Chapters[endChapter].Verses.Last().Key}";
                break;
        }

        // Verse is set before the event is raised, so handlers that read Verse already see the new
        // passage. If the string equals the current Verse, WPF skips the callback and the text is
        // not redrawn.
        if (throwEvent && !string.IsNullOrEmpty(passage))
        {
            Verse = passage;
            this.RaiseEvent(new PassageChosenEventArgs(passage, PassageChosenEvent));
        }
        return passage;
    }

    /// <summary>
    /// Swaps whole chapter:verse pairs when the end chapter comes first, e.g. 9:5 to 7:3 becomes
    /// 7:3 to 9:5. Within one chapter, only the verses swap, and equal pairs stay as they are.
    /// </summary>
    private void orderChaptersVerses()
    {
        if (endChapter < startChapter)
        {
            var swap = startChapter;
            startChapter = endChapter;
            endChapter = swap;
            swap = endVerse;
            endVerse = startVerse;
            startVerse = swap;
        }
        else if (endChapter == startChapter && endVerse < startVerse)
        {
            var swap = startVerse;
            startVerse = endVerse;
            endVerse = swap;
        }
    }

    /// <summary>
    /// Parses Verse back into the fields and the display text. Splitting on both ':' and '-' must
    /// yield exactly five parts, so any missing piece, or an index containing either character,
    /// throws ArgumentException from inside the property change. A non-numeric chapter or verse
    /// throws from int.Parse.
    /// </summary>
    private void loadVerse()
    {
        // This runs before the early returns, so removing the Bible disables the box and assigning
        // one enables it even when Verse is empty.
        IsEnabled = Bible is not null;

        if (Bible is null) return;
        if (string.IsNullOrEmpty(Verse)) return;

        string[] parts = Verse.Split(new[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 5)
        {
            throw new ArgumentException($"Bible verse is not in a valid format: {Verse}", nameof(Verse));
        }

        // A MatchBook result of 0 counts as no match; any other result is used as a key into
        // Books.
        int bookIndex = Bible!.MatchBook(parts[0]);
        if (bookIndex == 0)
        {
            throw new ArgumentException("Bible verse is not in a valid book: " + Verse, nameof(Verse));
        }
        selectedBook = Bible.Books[bookIndex];

        // The phase is chosen by comparing the raw number strings. Same chapter and verse gives
        // StartVerse ("Name 7:26"), same chapter only gives EndVerseShort ("Name 7:1 - 46"), and
        // different chapters give EndVerseLong ("Name 7:1 - 9:62").
        if (parts[1] == parts[3])
        {
            if (parts[2] == parts[4])
            {
                phase = phases.StartVerse;
                startChapter = int.Parse(parts[1]);
                startVerse = int.Parse(parts[2]);
                Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}";
            }
            else
            {
                phase = phases.EndVerseShort;
                startChapter = int.Parse(parts[1]);
                startVerse = int.Parse(parts[2]);
                endChapter = int.Parse(parts[1]);
                endVerse = int.Parse(parts[4]);
                Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}{RANGE_SEPARATOR}{endVerse}";
            }
        }
        else
        {
            phase = phases.EndVerseLong;
            startChapter = int.Parse(parts[1]);
            startVerse = int.Parse(parts[2]);
            endChapter = int.Parse(parts[3]);
            endVerse = int.Parse(parts[4]);
            Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}{RANGE_SEPARATOR}{endChapter}{CHAPTER_VERSE_SEPARATOR}{endVerse}";
        }
        // Places the caret at the end of the redrawn text, after the last number shown.
        SelectionStart = Text.Length;
    }

    #region Text input processing
    /// <summary>
    /// Every non-empty text input is marked handled after inputChar runs, so the base TextBox never
    /// inserts typed characters itself. Only the first character of a composition is used.
    /// </summary>
    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        if (e.Text.Length == 0) return;

        char keyChar = e.Text[0];
        inputChar(keyChar);
        e.Handled = true;
    }

    /// <summary>
    /// Applies one typed character to the current phase. In the number phases, a digit replaces the
    /// number when part of the text is selected; otherwise it is appended by multiplying the
    /// current field by ten, e.g. unselected 1 plus '2' gives 12. The result is kept only if it is
    /// positive and not past the key of the last chapter or verse entry; otherwise the character is
    /// dropped.
    /// </summary>
    private void inputChar(char keyChar)
    {
        logger.Debug($"BibleVerseTextBox.inputChar: Pressed {keyChar}. Current text is '{Text}'");

        // Only the text before the caret plus the new character is matched; any selected,
        // autocompleted tail of a name is ignored.
        string textSoFar = Text[..SelectionStart] + keyChar;

        switch (phase)
        {
            case phases.Book:
                // Book-name typing handles a letter, any character while no book is chosen or the
                // caret is at 0, and a space after a digit or after a prefix made only of the
                // letter i. Any other digit falls to the branch below, which starts the chapter.
                if (char.IsLetter(keyChar) || selectedBook is null || SelectionStart == 0 || (SelectionStart > 0 && ((char.IsDigit(Text[SelectionStart - 1]) || Text.ToLower().Substring(0, SelectionStart).All(c => c == 'i')) && keyChar == ' ')))
                {
                    // If the chosen book still matches the longer prefix, only the caret and
                    // selection move, leaving the rest of the name selected. Matching ignores case
                    // and diacritics under the invariant culture.
                    if (selectedBook is not null && selectedBook.Name.StartsWith(textSoFar, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace))
                    {
                        SelectionStart = textSoFar.Length;
                        SelectionLength = selectedBook.Name.Length - SelectionStart;
                        return;
                    }
                    // Otherwise the first book in Books.Values whose name has this prefix is
                    // chosen and its full name replaces Text. If no book matches, the character is
                    // dropped and nothing changes.
                    foreach (var book in Bible!.Books.Values)
                    {
                        if (book.Name.StartsWith(textSoFar, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace))
                        {
                            selectedBook = book;
                            Text = book.Name;
                            if (int.TryParse(textSoFar, out _))
                            {
                                //If it's the first chapter digit, we need to skip the first digit after the book name, which is a space
                                SelectionStart = textSoFar.Length + 1;
                            }
                            else
                            {
                                SelectionStart = textSoFar.Length;
                            }
                            // Selects the untyped rest of the name, so the next matching character
                            // only moves the caret forward.
                            SelectionLength = book.Name.Length - SelectionStart;
                            return;
                        }
                    }
                }
                else if (char.IsDigit(keyChar))
                {
                    // A digit after a chosen book begins the start chapter with this one digit. A
                    // 0, or a number past the last chapter key, is ignored and the phase stays
                    // Book.
                    int chapter = Convert.ToInt32(char.GetNumericValue(keyChar));
                    if (chapter <= 0 || chapter > selectedBook!.Chapters.Last().Key) return;

                    phase = phases.StartChapter;
                    startChapter = chapter;
                    Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}";
                    SelectionStart = Text.Length;
                }
                break;
            case phases.StartChapter:
                // With the chapter selected, as after Space or Right, the digit replaces it;
                // otherwise it is appended, e.g. 4 then 5 gives 45, kept only if 45 is not past
                // the last chapter key.
                int typedChapter = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : startChapter * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                if (typedChapter > 0 && char.IsDigit(keyChar))
                {
                    if (typedChapter <= selectedBook!.Chapters.Last().Key)
                    {
                        startChapter = typedChapter;
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}";
                        SelectionStart = Text.Length;
                    }
                }
                break;
            case phases.StartVerse:
                // The same rule applies to the start verse, bounded by the last verse key of the
                // start chapter.
                int typedVerse = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : startVerse * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                if (typedVerse > 0 && char.IsDigit(keyChar))
                {
                    if (typedVerse <= selectedBook!.Chapters[startChapter].Verses.Last().Key)
                    {
                        startVerse = typedVerse;
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}";
                        SelectionStart = Text.Length;
                    }
                }
                break;
            case phases.EndVerseShort:
            case phases.EndChapterLong:
                // In these two phases the typed number is ambiguous: it is tried first as an end
                // verse in the start chapter, then as an end chapter of the book.
                int typedVerseShort = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : endVerse * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                int typedChapterLong = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : endChapter * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                if (typedVerseShort > 0 && char.IsDigit(keyChar))
                {
                    // Example with a 30-verse start chapter in a 50-chapter book: typing 4 gives
                    // EndVerseShort with endVerse and endChapter both 4. Typing 5 next gives 45,
                    // too large for a verse, so the chapter branch below switches to
                    // EndChapterLong with endChapter 45.
                    if (typedVerseShort <= selectedBook!.Chapters[startChapter].Verses.Last().Key)
                    {
                        phase = phases.EndVerseShort;
                        endVerse = typedVerseShort;
                        // The number is copied into endChapter too, so a later separator key can
                        // promote it to a chapter for the long form.
                        endChapter = typedVerseShort;
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}{RANGE_SEPARATOR}{(endVerse.ToString().Length > 0 ? endVerse.ToString() : "")}";
                        SelectionStart = Text.Length;
                        return;
                    }
                }
                if (typedChapterLong > 0 && char.IsDigit(keyChar))
                {
                    // Reached only when the number does not fit as a verse. A value past both
                    // limits leaves everything unchanged.
                    if (typedChapterLong <= selectedBook!.Chapters.Last().Key)
                    {
                        phase = phases.EndChapterLong;
                        endChapter = typedChapterLong;
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}{RANGE_SEPARATOR}{endChapter}";
                        SelectionStart = Text.Length;
                    }
                }
                break;
            case phases.EndVerseLong:
                int typedVerseLong = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : endVerse * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                if (typedVerseLong > 0 && char.IsDigit(keyChar))
                {
                    // The end verse is bounded by the end chapter's verses, not the start
                    // chapter's.
                    if (typedVerseLong <= selectedBook!.Chapters[endChapter].Verses.Last().Key)
                    {
                        endVerse = typedVerseLong;
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{CHAPTER_VERSE_SEPARATOR}{startVerse}{RANGE_SEPARATOR}{endChapter}{CHAPTER_VERSE_SEPARATOR}{(endVerse.ToString().Length > 0 ? endVerse.ToString() : "")}";
                        SelectionStart = Text.Length;
                    }
                }
                break;
            case phases.EndChapterShort:
                int typedEndChapter = (SelectionLength > 0 ? Convert.ToInt32(char.GetNumericValue(keyChar)) : endChapter * 10 + Convert.ToInt32(char.GetNumericValue(keyChar)));
                if (typedEndChapter > 0 && char.IsDigit(keyChar))
                {
                    if (typedEndChapter <= selectedBook!.Chapters.Last().Key)
                    {
                        endChapter = typedEndChapter;
                        // This form shows no verses; GetPassage fills in verse 1 of the earlier
                        // chapter and the last verse of the later one.
                        Text = $"{selectedBook.Name}{BOOK_CHAPTER_SEPARATOR}{startChapter}{RANGE_SEPARATOR}{endChapter}";
                        SelectionStart = Text.Length;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Handles navigation and editing keys per phase; typed characters arrive separately through
    /// OnPreviewTextInput. Keys not listed in a phase's switch are not marked handled and reach the
    /// base TextBox. Escape resets everything in every phase and is also left unhandled.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        logger.Debug($"BibleVerseTextBox.OnPreviewKeyDown: Pressed {e.Key}. Current text is '{Text}'");

        if (e.Key == Key.Escape)
        {
            ClearText();
        }
        else
        {
            switch (phase)
            {
                #region Book
                case phases.Book:
                    switch (e.Key)
                    {
                        case Key.Space:
                            if (selectedBook is not null)
                            {
                                // A space right after a space, a digit or an i-only prefix is fed
                                // to inputChar as part of the book name instead of ending it.
                                if (SelectionStart > 0 && (Text[SelectionStart - 1] == ' ' || char.IsDigit(Text[SelectionStart - 1]) || Text.ToLower().Substring(0, SelectionStart).All(c => c == 'i')))
                                {
                                    //Don't jump from one chapter number to the next
                                    inputChar(' ');
                                    //Don't jump book names after a number or in "iii" or number.
                                }
                                else
                                {
                                    // Commits the book and shows startChapter selected, so the
                                    // first digit typed replaces it.
                                    phase = phases.StartChapter;
                                    Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                    this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                    this.SelectionLength = startChapter.ToString().Length;
                                }
                            }
                            else
                            {
                                inputChar(' ');
                            }
                            e.Handled = true;
                            break;
                        case Key.Back:
                            // Backspace shortens the matched prefix by one: Text keeps the full
                            // name, and the caret moves back with the rest selected. With the
                            // caret at 0 or 1, the text and the chosen book are cleared.
                            if (SelectionStart > 1)
                            {
                                this.SelectionStart = this.Text.Substring(0, this.SelectionStart - 1).Length;
                                this.SelectionLength = selectedBook!.Name.Length - this.SelectionStart;
                            }
                            else
                            {
                                Text = "";
                                selectedBook = null;
                            }
                            e.Handled = true;
                            break;
                        case Key.Right:
                            // Right commits the chosen book the same way Space does. Without a
                            // book, the key is only swallowed.
                            if (this.selectedBook is not null)
                            {
                                phase = phases.StartChapter;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                this.SelectionLength = startChapter.ToString().Length;
                            }
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                #endregion
                #region StartChapter
                case phases.StartChapter:
                    switch (e.Key)
                    {
                        case Key.Space:
                        case Key.Right:
                        // Space, Right, V, the numpad decimal, semicolon and period all move on to
                        // the start verse, shown selected so that a digit replaces it.
                        case Key.V:
                        case Key.Decimal:
                        case Key.OemSemicolon:
                        case Key.OemPeriod:
                            //Pick start verse
                            phase = phases.StartVerse;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                            this.SelectionLength = startVerse.ToString().Length;
                            e.Handled = true;
                            break;
                        case Key.Left:
                            // Returning to the book selects the whole name with the caret at 0, so
                            // the next typed character starts a fresh book search.
                            phase = phases.Book;
                            startChapter = 1;
                            Text = selectedBook!.Name;
                            this.SelectionStart = 0;
                            this.SelectionLength = selectedBook!.Name.Length;
                            e.Handled = true;
                            break;
                        case Key.Subtract:
                        case Key.OemMinus:
                            //Pick end chapter (short range)
                            phase = phases.EndChapterShort;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR + endChapter;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length;
                            this.SelectionLength = endChapter.ToString().Length;
                            e.Handled = true;
                            break;
                        case Key.Back:
                            // Three cases by caret position after "Name ". With more than one
                            // chapter digit before the caret, the last character of Text is
                            // dropped and reparsed, e.g. 12 becomes 1. With exactly one digit, the
                            // chapter resets to a selected 1. With the caret at the start of the
                            // number, the box returns to Book with the caret after the name.
                            if (SelectionStart > (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                            {
                                Text = this.Text.Substring(0, this.Text.Length - 1);
                                startChapter = int.Parse(this.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length));
                                SelectionStart = this.Text.Length;
                                SelectionLength = 0;
                            }
                            else if (SelectionStart == (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR).Length + 1)
                            {
                                startChapter = 1;
                                Text = this.selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                                this.SelectionLength = 1;
                            }
                            else
                            {
                                phase = phases.Book;
                                startChapter = 1;
                                Text = selectedBook.Name;
                                this.SelectionStart = this.Text.Length;
                                this.SelectionLength = 0;
                            }
                            e.Handled = true;
                            break;
                        case Key.Enter:
                            // Enter emits the whole start chapter as the passage.
                            GetPassage(true);
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                #endregion
                #region StartVerse
                case phases.StartVerse:
                    switch (e.Key)
                    {
                        case Key.Back:
                            // The same three-way Backspace rule applies to the start verse: trim
                            // and reparse, reset to a selected 1, or step back to StartChapter.
                            if (SelectionStart > (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                Text = this.Text.Substring(0, Text.Length - 1);
                                startVerse = int.Parse(this.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length));
                                SelectionStart = this.Text.Length;
                                SelectionLength = 0;
                            }
                            else if (SelectionStart == (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                startVerse = 1;
                                Text = this.selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                this.SelectionLength = 1;
                            }
                            else
                            {
                                phase = phases.StartChapter;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                                this.SelectionStart = Text.Length;
                                this.SelectionLength = 0;
                            }
                            e.Handled = true;
                            break;
                        case Key.Enter:
                            GetPassage(true);
                            e.Handled = true;
                            break;
                        case Key.Space:
                        case Key.Right:
                        case Key.Subtract:
                        case Key.OemMinus:
                            //Pick end verse (short range)
                            phase = phases.EndVerseShort;
                            this.endVerse = this.startVerse;
                            this.endChapter = this.startChapter;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endVerse;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                            this.SelectionLength = endVerse.ToString().Length;
                            e.Handled = true;
                            break;
                        case Key.Left:
                            phase = phases.StartChapter;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                            this.SelectionLength = startChapter.ToString().Length;
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                #endregion
                #region EndVerse
                case phases.EndVerseShort:
                case phases.EndChapterLong:
                    switch (e.Key)
                    {
                        case Key.Back:
                            // With more than one end digit, the last character is trimmed and the
                            // remaining number reparsed as both verse and chapter, the chapter
                            // clamped to 1 through the last chapter key. The phase returns to
                            // EndVerseShort only if the number now fits the start chapter, e.g. 45
                            // trimmed to 4 in a 30-verse chapter.
                            if (SelectionStart > (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                            {
                                Text = this.Text.Substring(0, Text.Length - 1);
                                endVerse = int.Parse(this.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length));
                                endChapter = MathsUtilities.Clamp(endVerse, 1, selectedBook.Chapters.Last().Key);
                                SelectionStart = this.Text.Length;
                                SelectionLength = 0;
                                if (endVerse > 0)
                                {
                                    if (endVerse <= selectedBook.Chapters[startChapter].Verses.Last().Key)
                                    {
                                        phase = phases.EndVerseShort;
                                    }
                                }
                            }
                            else if (SelectionStart == (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length + 1)
                            {
                                // With one end digit left, the end resets to the start verse and
                                // start chapter, shown selected.
                                phase = phases.EndVerseShort;
                                endChapter = startChapter;
                                endVerse = startVerse;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                                this.SelectionLength = endVerse.ToString().Length;
                            }
                            else
                            {
                                // With the caret at the start of the end number, the range is
                                // dropped and the box returns to StartVerse.
                                phase = phases.StartVerse;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                                this.SelectionStart = Text.Length;
                                this.SelectionLength = 0;
                            }
                            e.Handled = true;
                            break;
                        case Key.Enter:
                            GetPassage(true);
                            e.Handled = true;
                            break;
                        case Key.Space:
                        case Key.Right:
                        case Key.V:
                        case Key.Decimal:
                        case Key.OemSemicolon:
                        case Key.OemPeriod:
                            // A separator turns the typed end number into a chapter and asks for
                            // its verse, preset to the start verse when the chapters match and 1
                            // otherwise. If the number is not a valid chapter, e.g. end verse 40
                            // in a 20-chapter book, the key is left unhandled.
                            if (this.endChapter <= selectedBook!.Chapters.Last().Key)
                            {
                                //Pick end verse (long range)
                                this.endVerse = endChapter == this.startChapter ? this.startVerse : 1;
                                phase = phases.EndVerseLong;
                                Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + endVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                this.SelectionLength = endVerse.ToString().Length;
                                e.Handled = true;
                            }
                            break;
                        case Key.Left:
                            phase = phases.StartVerse;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR).Length;
                            this.SelectionLength = startVerse.ToString().Length;
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                case phases.EndVerseLong:
                    switch (e.Key)
                    {
                        case Key.Back:
                            // The same Backspace rule applies to the end verse. From the start of
                            // the verse, the verse is removed and the phase steps back to
                            // EndChapterLong.
                            if (SelectionStart > (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                Text = this.Text.Substring(0, Text.Length - 1);
                                endVerse = int.Parse(this.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length));
                                SelectionStart = Text.Length;
                                SelectionLength = 0;
                            }
                            else if (SelectionStart == (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length + 1)
                            {
                                endVerse = 1;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR + endVerse;
                                this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter + CHAPTER_VERSE_SEPARATOR).Length;
                                this.SelectionLength = endVerse.ToString().Length;
                            }
                            else
                            {
                                phase = phases.EndChapterLong;
                                Text = selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                                this.SelectionStart = Text.Length;
                                this.SelectionLength = 0;
                            }
                            e.Handled = true;
                            break;
                        case Key.Enter:
                            GetPassage(true);
                            e.Handled = true;
                            break;
                        case Key.Space:
                            e.Handled = true; //filter out key without changing anything
                            break;
                        case Key.Left:
                            // Left reopens the end chapter with it selected. endVerse keeps its
                            // value until a separator key sets it again.
                            phase = phases.EndChapterLong;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR + endChapter;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + CHAPTER_VERSE_SEPARATOR + startVerse + RANGE_SEPARATOR).Length;
                            this.SelectionLength = endChapter.ToString().Length;
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                case phases.EndChapterShort:
                    switch (e.Key)
                    {
                        case Key.Back:
                            // The end chapter is trimmed and reparsed while more than one digit
                            // precedes the caret. Otherwise the range is dropped and StartChapter
                            // returns with the caret after the chapter number.
                            if (SelectionStart > (selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length + 1)
                            {
                                Text = this.Text.Substring(0, Text.Length - 1);
                                this.endChapter = int.Parse(this.Text.Substring((selectedBook.Name + BOOK_CHAPTER_SEPARATOR + startChapter + RANGE_SEPARATOR).Length));
                            }
                            else
                            {
                                phase = phases.StartChapter;
                                Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            }
                            this.SelectionStart = Text.Length;
                            this.SelectionLength = 0;
                            e.Handled = true;
                            break;
                        case Key.Enter:
                            GetPassage(true);
                            e.Handled = true;
                            break;
                        case Key.Space:
                            e.Handled = true; //filter out key without changing anything
                            break;
                        case Key.Left:
                            // Left leaves the chapter range and selects the start chapter;
                            // endChapter keeps its value for a later minus key.
                            phase = phases.StartChapter;
                            Text = selectedBook!.Name + BOOK_CHAPTER_SEPARATOR + startChapter;
                            this.SelectionStart = (selectedBook.Name + BOOK_CHAPTER_SEPARATOR).Length;
                            this.SelectionLength = startChapter.ToString().Length;
                            e.Handled = true;
                            break;
                            //let it go
                    }
                    break;
                #endregion
            }
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Wraps the routed event so handlers can be attached with ordinary event syntax. It is raised
    /// only from GetPassage when throwEvent is set and the passage is non-empty.
    /// </summary>
    public event RoutedEventHandler OnPassageChosen
    {
        add { AddHandler(PassageChosenEvent, value); }
        remove { RemoveHandler(PassageChosenEvent, value); }
    }

    /// <summary>
    /// The event bubbles, so ancestors of the box can also handle it. It is registered under the
    /// name PassageChosen.
    /// </summary>
    public static readonly RoutedEvent PassageChosenEvent = EventManager.RegisterRoutedEvent("PassageChosen", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BibleVerseTextBox));
    #endregion

    /// <summary>
    /// Returns to an empty Book phase with every number at 1. Verse and Bible are left as they are,
    /// so the last chosen passage stays in Verse.
    /// </summary>
    public void ClearText()
    {
        Text = "";
        SelectionStart = 0;
        selectedBook = null;
        startChapter = 1;
        startVerse = 1;
        endChapter = 1;
        endVerse = 1;
        phase = phases.Book;
    }
}
