using DrareRa.DataStructures;
using DrareRa.DataStructures.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DrareRa.Model
{
    /// <summary>
    /// Runs a search on a background worker and raises SearchCompleted with its results. A new
    /// search while one runs cancels it and starts again with the newest text once it stops.
    /// </summary>
    public abstract class GenericSearcher
    {
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };
        private (string text, ISearchSettings settings)? pendingSearch;

        public event SearchResultsHandler<ISearchResult> SearchCompleted;

        protected GenericSearcher()
        {
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Scores the items against the search. text is lower case and stripped of illegal search
        /// characters; keywords shorter than three letters match only as whole words (\sxx\s).
        /// Returns null when the worker is cancelled.
        /// </summary>
        public abstract List<ISearchResult> SearchWorker(BackgroundWorker worker, string text, string[] textKeywordsList, string textKeywordsRegex, ISearchSettings settings);

        public void StartSearch(string text, ISearchSettings settings)
        {
            if (worker.IsBusy)
            {
                // Only the newest search is run again once the current one has stopped.
                pendingSearch = (text, settings);
                if (!worker.CancellationPending)
                    worker.CancelAsync();
                return;
            }
            worker.RunWorkerAsync((text, settings));
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var (searchText, settings) = ((string, ISearchSettings))e.Argument;
            string text = Helper.StripIllegalSearchChars(searchText.ToLower());

            // "god is love" gives the keywords god, \sis\s and love and the pattern (god|\sis\s|love).
            string[] keywords = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < keywords.Length; i++)
            {
                if (keywords[i].Length < 3)
                    keywords[i] = @"\s" + keywords[i] + @"\s";
            }
            string keywordsRegex = "(" + string.Join("|", keywords) + ")";

            List<ISearchResult> results = SearchWorker((BackgroundWorker)sender, text, keywords, keywordsRegex, settings);
            if (results == null || ((BackgroundWorker)sender).CancellationPending)
                e.Cancel = true;
            else
                e.Result = results;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (pendingSearch is { } next)
            {
                pendingSearch = null;
                worker.RunWorkerAsync(next);
                return;
            }
            if (e.Cancelled)
                return;
            // Reading Result rethrows an exception the search threw.
            SearchCompleted?.Invoke(this, new SearchResultsArgs<ISearchResult>((List<ISearchResult>)e.Result));
        }
    }
}
