/*
 * Copies a deserialized PluginBible into the application's Bible model. Nested loops walk books,
 * then chapters, then verses, and add each child to its parent under its number.
 */
using DrareRa.DataStructures.Database;
using System;
using System.Linq;

namespace DrareRa.Bibles
{
    public class Converter
    {
        public static Bible FromPluginBible(PluginAPI.PluginBible plugin)
        {
            Bible bible = new Bible();

            // The ID is taken from the plugin's short name. NIVBible.GetBible overwrites both of
            // them afterwards.
            bible.ID = plugin.ShortName;

            bible.SetName(plugin.Name);
            bible.SetShortName(plugin.ShortName);

            bible.Copyright = plugin.Copyright;
            bible.Description = plugin.Description;
            bible.EnforceCopyright = plugin.EnforceCopyright;
            // Every Bible built here is marked as purchased, whatever the plugin data contains.
            bible.IsPurchased = true;

            foreach (PluginAPI.PluginBible.Book book in plugin.Books)
            {
                Bible.Book newBook = new Bible.Book(book.Num, book.Name, book.Index);

                foreach (PluginAPI.PluginBible.Chapter chapter in book.Chapters)
                {
                    Bible.Chapter newChapter = new Bible.Chapter(chapter.Num);

                    foreach (PluginAPI.PluginBible.Verse verse in chapter.Verses)
                    {
                        Bible.Verse newVerse = new Bible.Verse(verse.Num);
                        newVerse.Text = verse.Text;

                        // Verses, chapters and books are added keyed by their Num. The number in
                        // the source data, not the item's position in the list, decides where each
                        // entry lands.
                        newChapter.Verses.Add(newVerse.Num, newVerse);
                    }

                    newBook.Chapters.Add(newChapter.Num, newChapter);
                }

                bible.Books.Add(newBook.Num, newBook);
            }

            return bible;
        }
    }
}
