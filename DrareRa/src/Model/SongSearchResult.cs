/*
 * Holds one song's search score and the highlighted title and author pieces shown in the result
 * list, plus two placeholder entries marked by fixed Index values.
 */
using DrareRa.DataStructures.Database.Songs;
using DrareRa.Languages;
using System;
using System.Collections.Generic;

namespace DrareRa.Model
{
    public class SongSearchResult(List<StringMatch> title, List<StringMatch> author, string index, string variant = "") : ISearchResult, IComparable<ISearchResult>
    {
        public List<StringMatch> Title { get; set; } = title;
        public List<StringMatch> Author { get; set; } = author;
        public string Index { get; set; } = index;
        public string Variant { get; set; } = variant;
        public int Score { get; set; } = 0;

        public bool TitleMatch = false;
        public bool LyricsMatch = false;
        public bool AuthorMatch = false;
        public bool SongbookMatch = false;
        public bool ThemeMatch = false;

        // Compare result scores
        public int CompareTo(ISearchResult otherResult)
        {
            // Orders by Score ascending, so a plain sort puts the best result last.
            return Score.CompareTo(otherResult.Score);
        }

        public static SongSearchResult Spacer
        {
            get
            {
                return new SongSearchResult([new StringMatch() { Content = "--------------------" }], [], "SPACER");
            }
        }

        /// <summary>
        /// Unlike Spacer, which builds a new result on each read, this is one shared instance
        /// created once with the localised label.
        /// </summary>
        public static SongSearchResult WebSearch = new([new StringMatch() { Content = $"- - - {BasicView.Search_SearchWeb} - - -" }], [], "WEB_SEARCH");
    }
}
