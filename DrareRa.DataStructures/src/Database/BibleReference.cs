/*
 * Holds a scripture reference: a known BookName or a free-text CustomBook, plus optional start and
 * end chapter and verse. ToString renders it as "Book 3:16-4:2" and its shorter forms, and Parse
 * reads that form back through a regex and Humanizer's dehumanising of the book name.
 */
using System.Text.RegularExpressions;
using Humanizer;
using DehumanizeEnum = Humanizer.EnumDehumanizeExtensions;

namespace DrareRa.DataStructures.Database;

public struct BibleReference
{
    private const string CHAPTER_VERSE_SEPARATOR = ":";
    private const string START_END_SEPARATOR = "-";
    public BibleReference(BookName book, int? chapter = null, int? verse = null, int? endChapter = null, int? endVerse = null)
    {
        CustomBook = null;
        EndChapter = null;
        Book = book;
        Chapter = chapter;
        Verse = verse;
        EndVerse = endVerse;
        EndChapter = endChapter;
    }

    /// <summary>
    /// This overload has no end chapter, so EndChapter always stays null.
    /// </summary>
    public BibleReference(string book, int? chapter = null, int? verse = null, int? endVerse = null)
    {
        CustomBook = null;
        EndChapter = null;
        // Enum.IsDefined matches member names case-sensitively, so only an exact enum name becomes
        // Book; any other text, including a different casing, is kept as CustomBook.
        if (Enum.IsDefined(typeof(BookName), book))
            Book = (BookName)Enum.Parse(typeof(BookName), book, true);
        else
        {
            Book = null;
            CustomBook = book;
        }

        Chapter = chapter;
        Verse = verse;
        EndVerse = endVerse;
    }

    public BookName? Book { get; }
    public string? CustomBook { readonly get; set; }
    public int? Chapter { get; }
    public int? Verse { get; }
    public int? EndChapter { get; }
    public int? EndVerse { get; }

    public override string ToString()
    {
        var bookname = Book?.Humanize() ?? CustomBook;
        var chapterverse = "";
        // The start verse is printed only together with a chapter, and a reference without a
        // chapter gets no chapter or verse text.
        if (Chapter != null)
            if (Verse != null)
                chapterverse = $" {Chapter}{CHAPTER_VERSE_SEPARATOR}{Verse}";
            else if (Chapter != null) chapterverse = $" {Chapter}";

        var startEnd = "";
        // An end with both parts prints as "-4:2". An end verse alone gives "-18", as in
        // "3:16-18", and an end chapter alone gives "-4".
        if (EndChapter != null && EndVerse != null)
            startEnd = $"{START_END_SEPARATOR}{EndChapter}{CHAPTER_VERSE_SEPARATOR}{EndVerse}";
        else if (EndVerse != null)
            startEnd = $"{START_END_SEPARATOR}{EndVerse}";
        else if (EndChapter != null) startEnd = $"{START_END_SEPARATOR}{EndChapter}";

        return bookname + chapterverse + startEnd;
    }

    public static BibleReference Parse(string reference)
    {
        if (string.IsNullOrEmpty(reference)) throw new ArgumentException();
        // The regex is not anchored, so it takes the first match anywhere in the text. For
        // example, "1 John 3:16-18" gives book "1 John", chapter 3, verse 16 and endVerseOnly 18,
        // because the chapter:verse branch needs a colon. "John 3:16-4:2" gives endChapter 4 and
        // endVerse 2.
        var regex = new Regex(
            @"(?<book>\d? ?[A-z]+(?: [A-z]+)*) ?((?<startChapter>\d+)(?::(?<startVerse>\d+))?)?(?:-(((?<endChapter>\d+):(?<endVerse>\d+)?)|(?<endVerseOnly>\d+)))?");
        var match = regex.Match(reference);
        if (match.Success)
        {
            var book = DehumanizeEnum.DehumanizeTo<BookName>(match.Groups["book"].Value);
            var chapter = IntParseNullable(match.Groups["startChapter"].Value);
            var verse = IntParseNullable(match.Groups["startVerse"].Value);
            var endChapter = IntParseNullable(match.Groups["endChapter"].Value);
            var endVerse = IntParseNullable(match.Groups["endVerse"].Value);
            var endVerseOnly = IntParseNullable(match.Groups["endVerseOnly"].Value);
            // An end verse from either regex branch lands in EndVerse.
            return new BibleReference(book, chapter, verse, endChapter, endVerse ?? endVerseOnly);
        }

        // Text the regex cannot match yields a reference with every member null.
        return new BibleReference();
    }


    /// <summary>
    /// Returns null for an absent (empty) group and for digits too large for an int, so neither
    /// case throws.
    /// </summary>
    private static int? IntParseNullable(string input)
    {
        if (string.IsNullOrEmpty(input))
            return null;
        if (!int.TryParse(input, out var number))
            return null;
        return number;
    }
}
