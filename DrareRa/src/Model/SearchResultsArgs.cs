using System;
using System.Collections.Generic;

namespace DrareRa.Model
{
    /// <summary>
    /// The results of one search, unsorted; receivers sort them by score.
    /// </summary>
    public class SearchResultsArgs<TResult> : EventArgs where TResult : ISearchResult
    {
        public SearchResultsArgs(List<TResult> results)
        {
            Results = results;
        }

        public List<TResult> Results { get; }
    }
}
