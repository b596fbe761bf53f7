/*
 * Defines comparable search results that carry an index and a score, plus a handler for result
 * events.
 */
using System;

namespace DrareRa.Model
{
    public delegate void SearchResultsHandler<TResult>(object sender, SearchResultsArgs<TResult> e)
        where TResult : ISearchResult;

    public interface ISearchResult : IComparable<ISearchResult>
    {
        string Index { get; set; }

        int Score { get; set; }

    }
}
