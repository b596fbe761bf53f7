/*
 * Scores every song in the database against a search and keeps the ones worth listing; it also
 * picks the verse and title to open for a chosen song. SearchWorker builds one SongSearchResult
 * per song, seeded with the first title and author. It then adds points from titles, authors,
 * songbook numbers, lyrics and themes, as each is enabled in SongSearchSettings. Only songs with a
 * positive score are returned. The other two methods look the song up again in the same database
 * by its key.
 */
using DrareRa.Core.Utilities;
using DrareRa.DataStructures;
using DrareRa.DataStructures.Database.Songs;
using DrareRa.DataStructures.Settings;
using DrareRa.Languages;
using DrareRa.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace DrareRa.Model
{
    public class SongSearch : GenericSearcher
    {
        private const int DEFAULT_START_VERSE = 0;
        private const int DEFAULT_TITLE = 0;
        private const int DROPDOWN_BORDER_WIDTH = 2;
        /// <summary>
        /// Scoring weights: a songbook number hit outweighs a title hit, which outweighs author and
        /// theme hits, while lyric score grows with how often and how long each keyword appears.
        /// </summary>
        private const int SCORE_TITLE_MATCH = 200;
        private const int SCORE_START_WORD_TITLE = 50;
        private const int SCORE_TITLE_BEGIN_MULTIPLIER = 8;
        private const int SCORE_AUTHOR_MATCH = 60;
        private const int SCORE_START_WORD_AUTHOR = 30;
        private const int SCORE_LYRIC_MATCH = 1;
        private const int SCORE_LYRIC_KEYWORD = 10;
        private const int SCORE_LYRIC_ALL_KEYWORD = 50;
        private const int SCORE_SONGBOOK_ENTRY = 500;
        private const int SCORE_THEME = 70;

        public override List<ISearchResult> SearchWorker(BackgroundWorker worker, string text, string[] textKeywordsList, string textKeywordsRegex, ISearchSettings settings)
        {
            var songDatabase = DrareRaApp.Model.SongDatabase;

            // Any settings object other than SongSearchSettings is rejected before the scan
            // starts.
            if (settings is not SongSearchSettings searchSettings)
            {
                throw new ArgumentException("Search settings not set correctly", nameof(settings));
            }

            List<ISearchResult> searchResults = [];

            // Search all the songs
            foreach (KeyValuePair<string, Song> keyValuePair in songDatabase.Items)
            {
                // Cancellation is checked once per song; when requested, the method returns null
                // instead of a partial list, so callers must handle null.
                if (!worker.CancellationPending)
                {
                    SongSearchResult songSearchResult = new SongSearchResult([new StringMatch() { Content = keyValuePair.Value.Titles.Count > 0 ? keyValuePair.Value.Titles[0].Content : "" }], [new StringMatch() { Content = keyValuePair.Value.Authors.Count > 0 ? keyValuePair.Value.Authors[0].Content : "" }], keyValuePair.Key, keyValuePair.Value.Variant);

                    // Search the titles of the songs
                    if (searchSettings.Titles)
                    {
                        foreach (Song.Title title in keyValuePair.Value.Titles)
                        {
                            var titleContent = Helper.StripIllegalSearchChars(title.Content);
                            // text is used as a regular expression here, and its capturing group
                            // makes Regex.Split keep the matched text as separate chunks. The
                            // pieces therefore alternate between unmatched and matched text and
                            // can be rebuilt as a highlighted title.
                            string[] titleContentSeries = Regex.Split(titleContent, "(" + text + ")", RegexOptions.IgnoreCase);
                            if (titleContentSeries.Length > 1)
                            {
                                songSearchResult.TitleMatch = true;
                                songSearchResult.Title.Clear();

                                // A match at the very start of the title earns multiplier 8; after
                                // that, only a match right after a chunk ending in a space gets 1.
                                // For example, with text amazing and title Amazing Grace, the
                                // leading empty chunk is skipped and Amazing scores 200 plus 50
                                // times 8, giving 600. A match on Grace instead gives 200 plus 50,
                                // or 250.
                                var startWordMultiplier = SCORE_TITLE_BEGIN_MULTIPLIER;
                                foreach (string titleContentChunk in titleContentSeries)
                                {
                                    if (titleContentChunk != "")
                                    {
                                        var strippedTitleChunk = Helper.StripIllegalSearchChars(titleContentChunk.ToLower());
                                        // The comparison is exact against text, so a chunk counts
                                        // as a match only when text equals the lowercased,
                                        // stripped chunk.
                                        if (strippedTitleChunk == text)
                                        {
                                            songSearchResult.Score += SCORE_TITLE_MATCH;
                                            songSearchResult.Title.Add(new StringMatch() { Content = titleContentChunk, Match = true });
                                            if (startWordMultiplier > 0)
                                            {
                                                songSearchResult.Score += SCORE_START_WORD_TITLE * startWordMultiplier;
                                            }
                                        }
                                        else
                                        {
                                            songSearchResult.Title.Add(new StringMatch() { Content = titleContentChunk });
                                        }
                                        startWordMultiplier = titleContentChunk.EndsWith(" ") ? 1 : 0;
                                    }
                                }
                                // Only the first title that matches is scored and shown.
                                break;
                            }
                            else if (Regex.IsMatch(text, Helper.StripIllegalSearchChars(title.Content), RegexOptions.IgnoreCase))
                            {
                                // Reached when the stripped title, used as the pattern, matches
                                // inside the search text, meaning the search contains the whole
                                // title; this scores 200 without setting TitleMatch.
                                songSearchResult.Score += SCORE_TITLE_MATCH;
                                songSearchResult.Title.Clear();
                                songSearchResult.Title.Add(new StringMatch() { Content = title.Content, Match = true });
                                break;
                            }

                        }
                    }


                    if (searchSettings.Authors)
                    {
                        // Search the authors of the songs
                        foreach (Song.Author author in keyValuePair.Value.Authors)
                        {
                            var strippedAuthor = Helper.StripIllegalSearchChars(author.Content);
                            // Splitting on textKeywordsRegex breaks the author into chunks. Each
                            // chunk whose stripped, lowercased form is one of the keywords scores
                            // 60, plus 30 more when it is the first chunk or follows a chunk
                            // ending in a space.
                            string[] authorContentSeries = Regex.Split(strippedAuthor, textKeywordsRegex, RegexOptions.IgnoreCase);
                            if (authorContentSeries.Length > 1)
                            {
                                songSearchResult.AuthorMatch = true;
                                songSearchResult.Author.Clear();

                                bool first = true;
                                foreach (string authorContentChunk in authorContentSeries)
                                {
                                    var strippedAuthorChunk = Helper.StripIllegalSearchChars(authorContentChunk.ToLower());
                                    if (textKeywordsList.Contains(strippedAuthorChunk))
                                    {
                                        songSearchResult.Score += SCORE_AUTHOR_MATCH;
                                        songSearchResult.Author.Add(new StringMatch() { Content = authorContentChunk, Match = true });
                                        if (first)
                                        {
                                            songSearchResult.Score += SCORE_START_WORD_AUTHOR;
                                        }
                                    }
                                    else
                                    {
                                        songSearchResult.Author.Add(new StringMatch() { Content = authorContentChunk });
                                    }
                                    first = authorContentChunk.EndsWith(" ");
                                }
                                break;
                            }
                        }
                    }

                    if (searchSettings.Songbooks)
                    {
                        // Search the songbook entries of the songs
                        var allNumbersInSearch = Regex.Matches(textKeywordsRegex, "([0-9]+)");
                        // Numbers are taken from textKeywordsRegex rather than text and are tested
                        // by substring against every songbook entry, so 12 also matches entry 112.
                        // Every hit adds 500 and prepends the book name and entry to the displayed
                        // title, so several hits prepend several labels.
                        foreach (Match n in allNumbersInSearch)
                        {
                            foreach (Song.Songbook songbook in keyValuePair.Value.Songbooks)
                            {
                                if (songbook.Entry.Contains(n.Value))
                                {
                                    songSearchResult.Title.Insert(0, new StringMatch() { Content = songbook.Name + " " + songbook.Entry + " " });
                                    songSearchResult.Score += SCORE_SONGBOOK_ENTRY;
                                    songSearchResult.SongbookMatch = true;
                                }
                            }
                        }
                    }

                    // Search the lyrics of the songs, but ignore ones we already found
                    if (searchSettings.Lyrics)
                    {
                        int matchedWords = 0;
                        int resultScore = 0;
                        foreach (string keyword in textKeywordsList)
                        {
                            MatchCollection matches = Regex.Matches(keyValuePair.Value.AllLyricsSearchString, "(" + keyword + ")", RegexOptions.IgnoreCase);
                            if (matches.Count > 0)
                            {
                                // Each keyword that occurs adds its occurrence count times its
                                // length, plus 10, and matching every keyword adds 50 more. For
                                // example, keywords love and grace found 3 and 1 times give 3
                                // times 4 plus 10, which is 22, and 1 times 5 plus 10, which is
                                // 15; adding 50 makes 87.
                                resultScore += matches.Count * keyword.Length + SCORE_LYRIC_KEYWORD;
                                matchedWords++;
                                songSearchResult.LyricsMatch = true;
                            }
                        }
                        if (matchedWords == textKeywordsList.Length)
                        {
                            songSearchResult.Score += SCORE_LYRIC_ALL_KEYWORD;
                        }
                        songSearchResult.Score += resultScore;
                    }

                    // Search the themes of the songs
                    if (searchSettings.Themes)
                    {
                        foreach (string keyword in textKeywordsList)
                        {
                            foreach (Song.Theme theme in keyValuePair.Value.Themes)
                            {
                                // Scores 70 for every matching keyword and theme pair, so one
                                // theme can score several times.
                                if (Regex.IsMatch(theme.Content, "(" + keyword + ")", RegexOptions.IgnoreCase))
                                {
                                    songSearchResult.Score += SCORE_THEME;
                                    songSearchResult.ThemeMatch = true;
                                }
                            }
                        }
                    }

                    // We found a match if the score is above zero
                    if (songSearchResult.Score > 0)
                    {
                        searchResults.Add(songSearchResult);
                    }
                }
                else
                {
                    return null!;
                }
            }
            return searchResults;
        }

        /// <summary>
        /// For each verse, counts the matches of every space-separated keyword in the verse text
        /// and returns the first verse with the highest count. If no verse matches, the first verse
        /// is returned, and a song with no verses yields null.
        /// </summary>
        public Verse FindBestMatchedVerse(string songIndex, string keywords)
        {
            List<Verse> words = DrareRaApp.Model.SongDatabase[songIndex].Words;
            int bestMatched = 0;
            Verse bestVerse = words.FirstOrDefault()!;
            for (int i = 0; i < words.Count; i++)
            {
                Verse verse = words[i];
                int count = 0;
                string word = Helper.StripIllegalSearchChars(verse.ToString());
                foreach (string keyword in Helper.StripIllegalSearchChars(keywords).Split(' '))
                {
                    count += Regex.Matches(word, keyword, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace).Count;
                }
                if (count > bestMatched)
                {
                    bestMatched = count;
                    bestVerse = verse;
                }
            }
            return bestVerse;
        }

        /// <summary>
        /// Returns the index of the first title that contains the keywords as a case-insensitive
        /// regular expression match, after both are stripped and lowercased. When none does it
        /// returns 0, so the first title is the fallback.
        /// </summary>
        public int FindBestMatchedTitle(string songIndex, string keywords)
        {
            Song s = DrareRaApp.Model.SongDatabase[songIndex];
            for (int i = 0; i < s.Titles.Count; i++)
            {
                if (Regex.IsMatch(Helper.StripIllegalSearchChars(s.Titles[i].Content.ToLower()), Helper.StripIllegalSearchChars(keywords.ToLower()), RegexOptions.IgnoreCase))
                {
                    return i;
                }
            }
            return DEFAULT_TITLE;
        }

    }
}
