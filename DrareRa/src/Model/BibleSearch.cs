/*
 * Scans every verse of the selected Bible for the query keywords and turns each hit into a scored
 * BibleSearchResult; if the selected name is not in the database, the default Bible is used
 * instead. Each verse is stripped and lowercased, then tested for any keyword as a substring. A
 * hit is split with the caller's regex so that keyword pieces can be flagged and scored. The
 * worker's cancellation flag is polled once per verse. Results come back in book, chapter and
 * verse order, unsorted.
 */
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace DrareRa.Model
{
    public class BibleSearch : GenericSearcher
    {
        /// <summary>
        /// Scoring weights: each matched keyword piece earns 60, plus 20 for every keyword piece
        /// right before it in the current run, plus 30 if it starts a word.
        /// </summary>
        const int SCORE_VERSE_MATCH = 60;
        const int SCORE_START_WORD_VERSE = 30;
        const int SCORE_CONTINUOUS_BONUS = 20;

        public override List<ISearchResult> SearchWorker(BackgroundWorker worker, string text, string[] textKeywordsList, string textKeywordsRegex, ISearchSettings settings)
        {
            // Get Settings
            var bibleSettings = settings as BibleSearchSettings;

            Bible bible;
            if (DrareRaApp.Model.BibleDatabase.Items.ContainsKey(bibleSettings.SelectedBible))
            {
                bible = DrareRaApp.Model.BibleDatabase[bibleSettings.SelectedBible];
            }
            else
            {
                bible = DrareRaApp.Model.DefaultBible;
            }

            // Create splitting regex
            var splittingRegex = new Regex(textKeywordsRegex, RegexOptions.IgnoreCase);

            List<ISearchResult> searchResults = [];

            // Search
            foreach (Bible.Book book in bible.Books.Values)
            {
                foreach (Bible.Chapter chapter in book.Chapters.Values)
                {
                    foreach (Bible.Verse verse in chapter.Verses.Values)
                    {
                        /* Stops searching if user changes query */
                        if (worker.CancellationPending)
                        {
                            // Null rather than the partial list is returned, so a cancelled run
                            // can be told apart from one with no hits.
                            return null;
                        }

                        // Get verse without illegal chars
                        string stripped = Helper.StripIllegalSearchChars(verse.Text, true);
                        string compareVerse = stripped.ToLower();

                        // Handle normal search
                        foreach (string targetWord in textKeywordsList)
                        {
                            // A plain substring test decides the hit, so a keyword inside a longer
                            // word also counts, and only lowercase keywords can match the
                            // lowercased text. The break below stops the keyword loop after the
                            // first hit, so each verse gives at most one result.
                            if (compareVerse.Contains(targetWord))
                            {
                                // Split verse around keywords
                                var splits = splittingRegex.Split(stripped);

                                bool wholeWord = true;
                                int numContinuous = 0;
                                int score = 0;

                                // Recreate full verse with html source formatting
                                List<StringMatch> currentVerse = [];
                                // Each keyword is removed when first matched, so a word repeated
                                // in the verse scores only once.
                                List<string> leftoverKeywords = new(textKeywordsList);

                                foreach (string subStr in splits)
                                {
                                    string lowerSubStr = subStr.ToLower();
                                    if (leftoverKeywords.Contains(lowerSubStr))
                                    {
                                        leftoverKeywords.Remove(lowerSubStr);

                                        // Add to the score
                                        score += SCORE_VERSE_MATCH + (numContinuous * SCORE_CONTINUOUS_BONUS);
                                        numContinuous++;

                                        // Format Text
                                        currentVerse.Add(new StringMatch { Content = subStr, Match = true });

                                        // Example with keywords lord and god and pieces "the ",
                                        // "Lord", " ", "God": "the " resets the run. Lord scores
                                        // 60 + 0 + 30 = 90. The space keeps the run going. God
                                        // then scores 60 + 20 + 30 = 110, for a total of 200.
                                        if (wholeWord)
                                        {
                                            // Add to the score
                                            score += SCORE_START_WORD_VERSE;
                                        }
                                    }
                                    else
                                    {
                                        // Reset if there is new text (not spaces)
                                        if (subStr.Trim() != "")
                                        {
                                            // Only non-blank text breaks a run, so keywords
                                            // separated by whitespace still earn the continuous
                                            // bonus.
                                            numContinuous = 0;
                                        }

                                        // Format Text
                                        currentVerse.Add(new StringMatch { Content = subStr });
                                    }

                                    // A piece ending in a space marks the next piece as a word
                                    // start. wholeWord starts true, so a keyword opening the verse
                                    // also gets the 30 bonus.
                                    wholeWord = subStr.EndsWith(" ");
                                }

                                // The reference is a one-verse range, e.g. book index 1, chapter
                                // 3, verse 16 gives 1-3:16-3:16.
                                string formattedIndex = book.Index + "-" + chapter.Num + ":" + verse.Num + "-" + chapter.Num + ":" + verse.Num;
                                BibleSearchResult result = new(currentVerse, formattedIndex)
                                {
                                    VerseMatch = true,
                                    Score = score
                                };

                                // Nice formats end of verse text
                                result.Verse.Last().Content = result.Verse.Last().Content.TrimEnd('\n', '\r', ' ');

                                searchResults.Add(result);
                                break;
                            }
                        }
                    }
                }
            }

            return searchResults;
        }
    }
}
