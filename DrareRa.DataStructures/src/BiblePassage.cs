/*
 * Resolves a reference against a Bible into an ordered, immutable verse list that is fixed at
 * construction. With book, chapter and verse set, it walks each chapter from Chapter to EndChapter
 * (or Chapter alone). The first chapter starts at Verse and later chapters start at verse 1. With
 * only book and chapter, it takes the whole chapter; otherwise Verses stays empty.
 */
using System.Collections.Immutable;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Database;

namespace DrareRa.DataStructures;

public class BiblePassage:ObservableObject
{
    private Bible bible;
    private readonly BibleReference reference;

    public ImmutableList<Bible.Verse> Verses { get; private set; } = new List<Bible.Verse>().ToImmutableList();

    public BiblePassage(Bible bible, BibleReference reference)
    {
        this.bible = bible;
        this.reference = reference;

        //Split it into the indiviual verses
        if (this.reference.Book != null && this.reference.Chapter != null && this.reference.Verse != null)
        {
            var verses = new List<Bible.Verse>();
            for (int chapter = (int)this.reference.Chapter;
                 chapter <= (this.reference.EndChapter ?? (int)this.reference.Chapter);
                 chapter++)
            {
                int startVerse = chapter == reference.Chapter && reference.Verse != null ? (int)reference.Verse : 1;
                // Only the last chapter stops at EndVerse, or at Verse when EndVerse is null,
                // which gives a single verse; earlier chapters run to their verse count. For
                // example, 3:16-4:2 yields 3:16 to the end of chapter 3, then 4:1 and 4:2.
                int endVerse = chapter == (this.reference.EndChapter ?? (int)reference.Chapter)
                               ? reference.EndVerse ?? (int)reference.Verse
                               : bible[(BookName)reference.Book][chapter].Verses.Count;
                for (int verse = startVerse; verse <= endVerse; verse++)
                    verses.Add(bible[(BookName)reference.Book][chapter][verse]);
            }

            Verses = verses.ToImmutableList();
        }
        else if (this.reference.Book != null && this.reference.Chapter != null)
        {
            Verses = bible[(BookName)this.reference.Book][(int)this.reference.Chapter].Verses.Values.ToImmutableList();
        }
    }
}
