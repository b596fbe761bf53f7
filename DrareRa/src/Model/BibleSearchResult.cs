/*
 * Holds one scored verse hit: the verse as text pieces flagged as keyword matches, its reference
 * string and its score.
 */
using DrareRa.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DrareRa.Model
{
    public class BibleSearchResult : ISearchResult, IComparable<ISearchResult>
    {
        public List<StringMatch> Verse { get; set; }
        public string Index { get; set; }
        public int Score { get; set; }

        public bool VerseMatch;

        public BibleSearchResult(List<StringMatch> verse, string index)
        {
            this.Verse = verse;
            this.Index = index;
            this.Score = 0;
            this.VerseMatch = false;
        }

        /// <summary>
        /// Orders by Score, ascending; the argument must not be null.
        /// </summary>
        public int CompareTo(ISearchResult? b)
        {
            return Score.CompareTo(b!.Score);
        }
    }
}
