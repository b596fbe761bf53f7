/*
 * A WinForms user control that searches the song database as the user types and lets them pick a
 * song from a dropdown of scored results. Each text change builds a settings snapshot and hands it
 * to a single BackgroundWorker. The worker scores every song against titles, authors, songbook
 * entries, lyrics and themes, keeping only songs with a positive score. If the user types while
 * the worker is busy, the running search is cancelled and reSearch is set, so the completion
 * handler starts one fresh search with the current text. Finished results are copied into
 * lastResults, sorted, and shown in a borderless ToolStripDropDown under the text box. Enter,
 * double-click or the context menu then raise SongSelected, or open a browser for the web-search
 * entry.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DrareRa.Logging;
using System.Linq;
using DrareRa.FormControls;
using System.Drawing;

namespace DrareRa
{
    /// <summary>
    /// Data control for searching the song database and starting song events
    /// </summary>
    public class SearchBox : System.Windows.Forms.UserControl
    {
        #region Constant/Static fields

        /// <summary>
        /// Index into Song.GetAllVerses() used as the fallback verse when no verse matches better.
        /// </summary>
        const int DEFAULT_START_VERSE = 0;
        /// <summary>
        /// Serves as both the fallback title index in findBestMatchedTitle and the minimum height
        /// (0) of the results list.
        /// </summary>
        const int DEFAULT_TITLE = 0;
        private const int DROPDOWN_BORDER_WIDTH = 2;
        /// <summary>
        /// Scoring weights that all add into SearchResult.Score; the derived constants below are
        /// computed from these bases.
        /// </summary>
        private const int SCORE_TITLE_MATCH = 200;
        /// <summary>
        /// 200 / 4 = 50 per unit of multiplier: a title match at the very start earns 200 + 50 × 8
        /// = 600, one right after a space earns 200 + 50 = 250, and one inside a word earns 200.
        /// </summary>
        private const int SCORE_START_WORD_TITLE = SCORE_TITLE_MATCH / 4;
        private const int SCORE_TITLE_BEGIN_MULTIPLIER = 8;
        /// <summary>
        /// An author keyword match earns 60, plus 60 / 2 = 30 when it begins the name or follows a
        /// space.
        /// </summary>
        private const int SCORE_AUTHOR_MATCH = 60;
        private const int SCORE_START_WORD_AUTHOR = SCORE_AUTHOR_MATCH / 2;
        private const int SCORE_LYRIC_MATCH = 1;
        /// <summary>
        /// Added once per keyword that occurs at least once in the lyrics, on top of that keyword's
        /// occurrence count times its length.
        /// </summary>
        private const int SCORE_LYRIC_KEYWORD = 10;
        private const int SCORE_LYRIC_ALL_KEYWORD = 50;
        /// <summary>
        /// Added for every songbook entry whose number text contains a number typed in the search,
        /// so an entry match outranks any single title match.
        /// </summary>
        private const int SCORE_SONGBOOK_ENTRY = 500;
        private const int SCORE_THEME = 70;
      
        #endregion

        #region Fields

        /// <summary>
        /// Must be assigned before the first search, because the worker iterates Database.songList
        /// on a background thread and selectSong looks songs up in it.
        /// </summary>
        public SongDatabase Database;
        /// <summary>
        /// The settings of what to search
        /// </summary>
        private ApplicationSettings.SearchSettings searchSettings;
        /// <summary>
        /// The only worker; runSearch never starts a second one, and overlapping requests go
        /// through cancellation plus the reSearch flag.
        /// </summary>
        private BackgroundWorker searchThread;
        /// <summary>
        /// Last search results.
        /// </summary>
        private searchResultArguments lastResults;
        /// <summary>
        /// A new (recent) search is needed. Changes that happened since the last method occured.
        /// </summary>
        private bool reSearch;

        /// <summary>
        /// Dropdown to show when 
        /// </summary>
        ToolStripDropDown resultsBoxDropDown;
        /// <summary>
        /// The actual searchbox
        /// </summary>
        ToolStripControlHost resultsBoxHost;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets whether focus should be in this searchbox or related objects
        /// </summary>
        public override bool Focused
        {
            // The control counts as focused when the inner search text box holds focus, since that
            // box is where keyboard input goes.
            get
            {
                return base.Focused || txtBx_search.Focused;
            }
        }

        /// <summary>
        /// Gets or sets the settings that determine what is searched in the searchbox
        /// </summary>
        public ApplicationSettings.SearchSettings SearchSettings
        {
            get
            {
                return searchSettings;
            }
            // Pushing the settings into the checkboxes fires their CheckedChanged handlers, which
            // write the same values back into searchSettings; nothing is searched until the next
            // text change.
            set
            {
                // save the new settings
                searchSettings = value;
                // display the settings
                updateCheckBoxes();
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the designer controls, sets localized texts, sizes the text box and dropdown, and
        /// wires the worker. Any exception is only logged, so the control can end up partly
        /// initialized.
        /// </summary>
        public SearchBox()
        {
            try
            {
                // create all the form controls
                InitializeComponent();

                // set the langauge strings
                ckbx_searchTitles.Text = String.Format(BasicView.Search_CkBx_Search, LangStrings.Word_SongTitles);
                ckbx_searchLyrics.Text = String.Format(BasicView.Search_CkBx_Search, BasicView.Search_Lyrics);
                addToServiceToolStripMenuItem.Text = BasicView.AltText_AddToService;
                editSongToolStripMenuItem.Text = BasicView.AltText_EditSong;
                deleteSongToolStripMenuItem.Text = BasicView.AltText_DeleteSong;
                ckBx_searchAuthors.Text = String.Format(BasicView.Search_CkBx_Search, SongEdit.SongEdit_Authors);
                ckBx_searchThemes.Text = String.Format(BasicView.Search_CkBx_Search, SongEdit.SongEdit_Themes);

                

                // set the width and position of the controls
                txtBx_search.Width = (this.Width - 6 > 30) ? this.Width - 6 : 30;
                // With the designer width of 238, the text box becomes 238 − 6 = 232 wide (never
                // below 30), the list 230, and the dropdown 232, so the list fits inside the
                // dropdown's 1-pixel padding.
                searchResultsBox1.MaximumSize = new Size(txtBx_search.Width - 2, 300);
                // Minimum height is DEFAULT_TITLE, i.e. 0, so the list can shrink to its contents
                // up to the 300-pixel maximum.
                searchResultsBox1.MinimumSize = new Size(txtBx_search.Width - 2, DEFAULT_TITLE);

                //Create a ToolStripControlHost to host the SearchResultsBox
                this.resultsBoxHost = new ToolStripControlHost((Control)searchResultsBox1);
                // No margin keeps the hosted list flush with the dropdown edges.
                this.resultsBoxHost.Margin = Padding.Empty;
                //Create a ToolStripDropDown to host the ToolStripControlHost
                this.resultsBoxDropDown = new ToolStripDropDown();
                this.resultsBoxDropDown.MaximumSize = new Size(txtBx_search.Width, 600);
                this.resultsBoxDropDown.MinimumSize = new Size(txtBx_search.Width, 0);
                this.resultsBoxDropDown.Padding = new Padding(1);
                // With AutoClose off the dropdown does not close on focus loss. Closing happens
                // only through CloseResults (via hideListBoxTimer), selecting a song, or
                // updateResultsBox finding no results.
                this.resultsBoxDropDown.AutoClose = false;
                this.resultsBoxDropDown.DropShadowEnabled = false;
                //Add the ToolStripControlHost to the ToolStripDropDown
                this.resultsBoxDropDown.Items.Add(this.resultsBoxHost);


                // default settings
                searchSettings = new ApplicationSettings.SearchSettings();
                // Syncs the checkboxes with the fresh default settings object rather than relying
                // on the designer, which checks all four boxes.
                updateCheckBoxes();

                //-----------------------search thread setup-----------------------//
                this.searchThread = new BackgroundWorker();
                // Cancellation must be supported because runSearch calls CancelAsync whenever the
                // user types during a running search.
                this.searchThread.WorkerSupportsCancellation = true;
                this.searchThread.WorkerReportsProgress = true;
                this.searchThread.DoWork += this.runSearch_worker;
                // The completed handler runs on the UI thread, so it is where results reach the
                // controls and where a pending re-search is started.
                this.searchThread.RunWorkerCompleted += search_RunWorkerCompleted;
                this.searchThread.ProgressChanged += search_ProgressChanged;
                // Starts false; it is only set while a search is running and cleared once the
                // replacement search has been started.
                this.reSearch = false;
                
                this.Capture = true;
                //-----------------------end search thread setup-----------------------//
            }
            catch (Exception e)
            {
                // Failure is swallowed after logging, so the control still gets created even if a
                // resource string or size step throws.
                Logger.WriteLog(Logger.LogLevel.Basic, "Could not initialize search box\n"+e.Message);
            }
        }

        /// <summary>
        /// Every keystroke, paste or programmatic text change (including Escape clearing the box)
        /// starts or queues a search.
        /// </summary>
        private void txtBx_search_TextChanged(object sender, EventArgs e)
        {
            // search if anything changes
            runSearch();
        }
        #endregion

        #region Events

        /// <summary>
        /// selectSong invokes this without a null check, so a handler must be subscribed before any
        /// result is chosen.
        /// </summary>
        public event SearchCompleteEvent SongSelected;
        /// <summary>
        /// Event for when a song should be deleted
        /// </summary>
        public event SongEventHandler DeleteSong;
        /// <summary>
        /// Event for when the user wants to start editing the song
        /// </summary>
        public event SongEventHandler StartSongEdit;
        #endregion

        #region Methods

        /// <summary>
        /// Builds the arguments and sends them to the thread to start the search
        /// </summary>
        private void runSearch()
        {
            // A struct snapshot of the query and settings, so the worker never reads UI controls
            // or settings that may change while it runs.
            searchSendArguments args=new searchSendArguments();

            // update the search arguments
            args.searchText = Helper.StripIllegalSearchChars(txtBx_search.Text.ToLower());// the keywords for the search
            // set the selected index
            if (searchResultsBox1.SelectedIndex != -1)
                args.selectedValue = ((DrareRa.FormControls.SearchResult)searchResultsBox1.SelectedItem).Index;
            // Copied from the current settings at call time; a checkbox change only takes effect
            // on the next runSearch.
            args.SearchLyrics = this.SearchSettings.Lyrics;
            args.SearchTitles = this.SearchSettings.Titles;
            args.SearchAuthors = SearchSettings.Authors;
            args.SearchThemes = SearchSettings.Themes;
            args.SearchSongbooks = SearchSettings.Songbooks;
            args.MatchAllKeywordsLyrics = false;

            // if the search needs to be redone when the current search thread completes.
            if (searchThread.IsBusy)
            {
                // stop the current search thread if needed
                if (!searchThread.CancellationPending)
                    searchThread.CancelAsync();
                // signal for re-search
                reSearch = true;
            }
            // Start the search thread
            else
            {
                // The snapshot is boxed into e.Argument. When the worker is busy, the branch above
                // only cancels and sets reSearch, so a burst of keystrokes collapses into one
                // follow-up search that reads the text box afresh.
                searchThread.RunWorkerAsync(args);
            }

        }
        /// <summary>
        /// Performs the actual matching for the searching.
        /// </summary>
        private void runSearch_worker(object sender, DoWorkEventArgs e)
        {
            #region Search Initialization
            // Runs on a thread-pool thread, so it only builds a results object and hands it back
            // through e.Result instead of touching controls.
            BackgroundWorker worker = sender as BackgroundWorker;
            // retrieve arguments
            searchSendArguments args = (searchSendArguments)e.Argument;
            // create new search results
            searchResultArguments results = new searchResultArguments();
            results.songResults = new List<SearchResult>();
            results.numresults = 0;
            // Carries the filename of the song that was highlighted, so the finish step can tell
            // whether it is still among the hits.
            results.selectedValue = args.selectedValue;
            results.selectedValueFound = false;

            // if there is anything to search for
            if (args.searchText.Length < 1)
            {
                // An empty query yields an empty list, which makes updateResultsBox close the
                // dropdown.
                results.numresults = 0;
            }
            else
            {
                // searchText is already lowercased and stripped in runSearch; keywords are split
                // on single spaces and empty pieces dropped.
                string[] keywords = args.searchText.ToLower().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string keywordsRegexLoose = "";
                // Builds one alternation of all keywords. Keywords shorter than 3 characters are
                // wrapped in \s on both sides, in the pattern and in the keywords array itself: "o
                // god" gives keywords {"\so\s", "god"} and the pattern \so\s|god.
                for (int i=0; i<keywords.Length;i++)
                {
                    if (keywordsRegexLoose != "") keywordsRegexLoose += "|";
                    if (keywords[i].Length < 3)
                    {
                        keywordsRegexLoose += @"\s" + keywords[i] + @"\s";
                        keywords[i] = @"\s" + keywords[i] + @"\s";
                    }
                    else
                    {
                        keywordsRegexLoose += keywords[i];
                    }
                }
                // The parentheses make the whole alternation a capture group, so Regex.Split keeps
                // each matched word as its own element in the split output.
                keywordsRegexLoose = "(" + keywordsRegexLoose + ")";
                
                #endregion
                    //if we didn't cancel
                    // go through all the songs
                    foreach (var item in Database.songList)
                    {
                        // stop if we're asked to stop
                        if (worker.CancellationPending != true)
                        {
                            // The default displayed title and author are the first entries, or
                            // empty strings when a song has none; the matching steps below replace
                            // them with highlighted parts.
                            List<SearchResult.StringMatch> title = new List<SearchResult.StringMatch>() {
                                new SearchResult.StringMatch() { Content = (item.Value.Titles.Count>0)?item.Value.Titles[0].Content:"" }
                            };
                            // item.Key becomes the result's Index, the key later used to look the
                            // song up in Database.
                            SearchResult songResult = new SearchResult(title
                                , new List<SearchResult.StringMatch>() { new SearchResult.StringMatch() { Content = (item.Value.Authors.Count>0)?item.Value.Authors[0].Content:"" } }
                                , item.Key);
                            #region Check Titles
                            // compare all titles (song title) 
                            if (args.SearchTitles)
                            {
                                // Titles are tried in order and the loop stops at the first one
                                // that matches, so at most one title is scored and highlighted.
                                foreach (var titleItem in item.Value.Titles)
                                {
                                    // hide anything not to search
                                    string[] titleregexSplit = Regex.Split(Helper.StripIllegalSearchChars(titleItem.Content), "(" + args.searchText + ")", RegexOptions.IgnoreCase);
                                    // Because the whole search text is a capture group, a match
                                    // splits the title into more than one element, e.g. "Amazing
                                    // Grace" with "grace" gives ["Amazing ", "Grace", ""]. No
                                    // match gives a single element.
                                    if (titleregexSplit.Length > 1)
                                    {
                                        // we found match!
                                        songResult.TitleMatch = true;
                                        // Drops the default unhighlighted title so the list shows
                                        // the split parts with matches marked.
                                        songResult.Title.Clear();

                                        /// Extra scoring and highlighting
                                        // a multiplier for scoring higher if earlier in title
                                        int multiplier = SCORE_TITLE_BEGIN_MULTIPLIER;
                                        // go thru all parts of the title
                                        foreach (string part in titleregexSplit)
                                        {
                                            // Split yields empty strings when the match sits at
                                            // the start or end; skipping them keeps them from
                                            // resetting the multiplier. For "Grace Alone", the
                                            // parts ["", "Grace", " Alone"] score "Grace" at 200 +
                                            // 50 × 8 = 600.
                                            if (part != "")
                                            {
                                                // this is the match, highlight it
                                                if (Helper.StripIllegalSearchChars(part.ToLower()) == args.searchText)
                                                {
                                                    songResult.Score += SCORE_TITLE_MATCH;
                                                    songResult.Title.Add(new SearchResult.StringMatch() { Content = part, Match = true });
                                                    if (multiplier > 0)
                                                    {
                                                        songResult.Score += SCORE_START_WORD_TITLE * multiplier;
                                                    }
                                                }
                                                else
                                                {
                                                    // not a match
                                                    songResult.Title.Add(new SearchResult.StringMatch() { Content = part, Match = false });
                                                }

                                                // A later match gets the ×1 bonus only if the part
                                                // before it ends with a space, i.e. the match starts
                                                // a new word; otherwise the bonus drops to 0.
                                                multiplier = (part.EndsWith(" ")) ? 1 : 0;
                                            } // end of if not empty
                                        } // end of foreach title part
                                        // we found the best title already
                                        break;
                                    }// end of if regexMatch
                                    else if (Regex.IsMatch(args.searchText, Helper.StripIllegalSearchChars(titleItem.Content), RegexOptions.IgnoreCase))
                                    {
                                        // Reverse case: the title itself, used as a pattern,
                                        // occurs inside the search text, e.g. typing "amazing
                                        // grace how sweet" finds title "Amazing Grace". This case
                                        // earns the flat 200 with the whole title highlighted.
                                        songResult.Score += SCORE_TITLE_MATCH;
                                        songResult.Title.Clear();
                                        songResult.Title.Add(new SearchResult.StringMatch() { Content=titleItem.Content, Match=true });
                                        break;
                                    }
                                }// end of foreach title
                            }

                            #endregion

                            #region Check Authors
                            // compare all authors
                            if (args.SearchAuthors)
                            {
                                // Authors use the loose pattern, so any single keyword can match,
                                // unlike titles, which need the whole search text.
                                foreach (var authorItem in item.Value.Authors)
                                {
                                    // hide anything not to search
                                    string[] authorParts = Regex.Split(Helper.StripIllegalSearchChars(authorItem.Content), keywordsRegexLoose, RegexOptions.IgnoreCase);
                                    // As with titles, more than one part means at least one
                                    // keyword was captured; the first matching author wins.
                                    if (authorParts.Length > 1)
                                    {
                                        // we found match!
                                        songResult.AuthorMatch = true;
                                        songResult.Author.Clear();

                                        /// Extra scoring and highlighting

                                        // start with something in front if it's the first word
                                        bool multiplier = true;
                                        // go thru all parts of the author
                                        foreach (string part in authorParts)
                                        {
                                            // this is the match, highlight it
                                            if (keywords.Contains(Helper.StripIllegalSearchChars(part.ToLower())))
                                            {
                                                // Each captured keyword part earns 60. For "John
                                                // Newton" with "newton", "John " sets the flag and
                                                // "Newton" earns 60 + 30 = 90.
                                                songResult.Score += SCORE_AUTHOR_MATCH;
                                                songResult.Author.Add(new SearchResult.StringMatch() { Content = part, Match = true });
                                                if (multiplier)
                                                {
                                                    songResult.Score += SCORE_START_WORD_AUTHOR;
                                                }
                                            }
                                            else
                                            {
                                                // not a match
                                                songResult.Author.Add(new SearchResult.StringMatch() { Content = part});
                                            }

                                            // Empty parts are not skipped here, and an empty part
                                            // does not end with a space, so it clears the
                                            // start-of-word flag.
                                            multiplier = (part.EndsWith(" "));
                                        } // end of foreach author part
                                        // we found the best author already
                                        break;
                                    }// end of if regexMatch
                                }// end of foreach author
                            }
                            #endregion

                            #region Check Songbooks
                            // Songbook search is controlled only through SearchSettings.Songbooks;
                            // no checkbox in this control changes it.
                            if (args.SearchSongbooks)
                            {
                                // Pulls each run of digits out of the loose pattern, e.g. "hymn
                                // 12" yields "12" even though the short keyword was wrapped as
                                // \s12\s.
                                MatchCollection numbersAlteredRegex = Regex.Matches(keywordsRegexLoose, @"([0-9]+)");
                                foreach (Match entry in numbersAlteredRegex)
                                {
                                    foreach (var songbookItem in item.Value.Songbooks)
                                    {
                                        // A substring test on the entry's text, so "12" also hits
                                        // entries 112 or 120. Each hit prepends "Name Entry "
                                        // unhighlighted to the title and adds 500.
                                        if (songbookItem.Entry.ToString().Contains(entry.Value))
                                        {
                                            songResult.Title.Insert(0, new SearchResult.StringMatch() {
                                                Content = songbookItem.Name + " " + songbookItem.Entry.ToString() + " ",
                                                Match = false
                                            });
                                            songResult.Score += SCORE_SONGBOOK_ENTRY;
                                            songResult.SongbookMatch = true;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Check Lyrics
                            //// and check for match in the lyrics if needed
                            //// if we need to search for lyrics and the song has lyrics
                            if (args.SearchLyrics)
                            {
                                // keywordsMatches counts keywords found at least once.
                                // foundOccurence adds, per found keyword, its occurrence count
                                // times its length plus 10: "grace" found 3 times gives 3 × 5 + 10
                                // = 25.
                                int keywordsMatches = 0;
                                int foundOccurence = 0;
                                for (int i = 0; i < keywords.Length; i++)
                                {
                                    // Each keyword is used as a regex against the song's
                                    // AllLyrics. For a wrapped short keyword, Length counts the \s
                                    // characters too, so "\so\s" counts as 5.
                                    MatchCollection matches = Regex.Matches(item.Value.AllLyrics, "(" + keywords[i] + ")", RegexOptions.IgnoreCase);
                                    if (matches.Count > 0)
                                    {
                                        foundOccurence += matches.Count * keywords[i].Length + SCORE_LYRIC_KEYWORD;
                                        keywordsMatches++;
                                        songResult.LyricsMatch = true;
                                    }
                                }
                                // bonus when song matches all keywords
                                if (keywordsMatches == keywords.Length)
                                {
                                    // A 50-point bonus when every keyword occurs somewhere in the
                                    // lyrics.
                                    songResult.Score += SCORE_LYRIC_ALL_KEYWORD;
                                }

                                if (args.MatchAllKeywordsLyrics && keywordsMatches == keywords.Length)
                                {
                                    songResult.Score += foundOccurence;
                                }
                                else
                                {
                                        songResult.Score += foundOccurence;
                                }
                            }
                            #endregion

                            #region Check Theme
                            // compare all themes if needed
                            if (args.SearchThemes)
                            {
                                // Every keyword/theme pair where the theme contains the keyword
                                // adds 70, so one keyword matching two themes adds 140.
                                for (int i = 0; i < keywords.Length; i++)
                                {
                                    foreach (var theme in item.Value.Themes)
                                    {
                                        if (Regex.IsMatch(theme.Content, "(" + keywords[i] + ")", RegexOptions.IgnoreCase))
                                        {
                                            songResult.Score += SCORE_THEME;
                                            songResult.ThemeMatch = true;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Finish
                            // Only songs with a positive total are returned; the displayed title
                            // and author defaults alone do not make a hit.
                            if (songResult.Score > 0)
                            {
                                // Marks whether the previously highlighted song is still among the
                                // hits.
                                if (item.Value.Filename == args.selectedValue) results.selectedValueFound = true;
                                results.songResults.Add(songResult);
                            }
                            
                        }// end of cancel
                        else
                        {
                            // Marks the run as cancelled so the completion handler ignores its
                            // partial list.
                            e.Cancel = true;
                            break;
                        }
                    }// end of foreach song
                }// end of if empty search
            // Set even on cancel or empty input, so e.Result is never left unset when the worker
            // finishes normally.
            e.Result = results;
            #endregion
        }

        /// <summary>
        /// Event for handling intermediate search results
        /// </summary>
        private void search_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The as-cast gives null for any other state type, which updateResultsBox treats the
            // same as no results.
            searchResultArguments lastresults=e.UserState as searchResultArguments;
            lastResults = lastresults;
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends.
        /// </summary>
        private void search_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run, or one that became stale because the user typed meanwhile, is
            // discarded.
            if (e.Cancelled || reSearch)
            {
                if (reSearch)
                {
                    // The worker is no longer busy here, so runSearch starts it directly with the
                    // current text. The flag is cleared afterwards so the next completion shows
                    // its results.
                    runSearch();
                    reSearch = false;
                }
            }
            else
            {
                searchResultArguments results = (searchResultArguments)e.Result;
                // A copy with its own list, so sorting and appending the web entry never reorder
                // the list the finished worker built.
                lastResults = results.Copy();
                // Must run before updateResultsBox, which displays lastResults in its final sorted
                // order, including any web entry.
                buildSongsList();
                updateResultsBox();
            }
        }
        /// <summary>
        /// Rebuilds the list items from lastResults and shows the dropdown under the text box, or
        /// closes it when there is nothing to show.
        /// </summary>
        private void updateResultsBox()
        {
            // Clearing the dropdown items removes the list host too; it is added back further down
            // whenever results exist.
            if (lastResults == null || lastResults.songResults.Count == 0)
            {
                resultsBoxDropDown.Items.Clear();
                resultsBoxDropDown.Close();
                return;
            }
            // Layout is suspended on both containers while the items are replaced, then resumed,
            // so the list is not relaid out per added item.
            this.resultsBoxDropDown.SuspendLayout();
            this.searchResultsBox1.SuspendLayout();
            searchResultsBox1.Items.Clear();
            searchResultsBox1.Items.AddRange(lastResults.songResults.ToArray());
            resultsBoxDropDown.Items.Add(resultsBoxHost);
            // Anchors the dropdown to the text box: 3 pixels above its bottom edge, shifted 2
            // pixels left, or aligned from the right edge when the control is right-to-left.
            resultsBoxDropDown.Show(txtBx_search, (RightToLeft == System.Windows.Forms.RightToLeft.Yes)? txtBx_search.Width - 2 : -2, txtBx_search.Height-3);
            this.searchResultsBox1.ResumeLayout();
            this.resultsBoxDropDown.ResumeLayout();
        }
        /// <summary>
        /// Builds the list of songs
        /// to add the correct information to each song
        /// </summary>
        private void buildSongsList()
        {
            // The count is taken before the web entry is appended, and then incremented if that
            // entry is added.
            lastResults.numresults = lastResults.songResults.Count;
            // Checks the live text box, not the text that was searched, so a box cleared since the
            // search starts skips sorting and the web entry.
            if (txtBx_search.Text.Length > 0)
            {
                lastResults.songResults.Sort();
                // Sort uses SearchResult's own comparison; reversing gives the opposite of that
                // order.
                lastResults.songResults.Reverse();

                // The web-search entry is appended after sorting, so it always sits last in the
                // list.
                if (SearchSettings.Web)
                {
                    lastResults.songResults.Add(SearchResult.WebSearch);
                    lastResults.numresults++;
                }
            }
        }
        /// <summary>
        /// Puts focus back in the text box after a list click, so Up, Down and Return keep going
        /// through txtBx_Search_KeyDown. This also fires Enter, which stops the hide timer.
        /// </summary>
        private void lstBx_results_SelectedIndexChanged(object sender, EventArgs e)
        {
            // responsiveness to keyboard navigation
            txtBx_search.Focus();
        }

        /// <summary>
        /// Handles navigation keys on the text box, so the user can move through results without
        /// the list ever taking focus.
        /// </summary>
        private void txtBx_Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                // Stops at the first item; index -1 (nothing selected) stays unchanged.
                if (searchResultsBox1.SelectedIndex > 0)
                {
                    searchResultsBox1.SelectedIndex--;
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                // The upper bound is the count of lastResults, which includes the appended web
                // entry, so the arrow can reach it.
                if (lastResults != null && searchResultsBox1.SelectedIndex < lastResults.songResults.Count - 1)
                {
                    searchResultsBox1.SelectedIndex++;
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (searchResultsBox1.SelectedIndex != -1)
                {
                    // A reference comparison with the shared WebSearch instance appended in
                    // buildSongsList.
                    if (searchResultsBox1.SelectedItem == SearchResult.WebSearch)
                    {
                        SearchOnGoogle(txtBx_search.Text);
                        return;
                    }
                    else
                    {
                        selectSong((SearchResult)searchResultsBox1.SelectedItem);
                    }
                }
                // Marked handled so the text box does not process Return; txtBx_search_KeyPress
                // also swallows the Return character.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Clearing the text fires TextChanged, and the empty search then closes the
                // dropdown in updateResultsBox.
                txtBx_search.Text = "";
            }
        }

        /// <summary>
        /// Clicking the text box while the dropdown is hidden selects all text and re-runs the
        /// search to bring the dropdown back.
        /// </summary>
        private void txtBx_search_MouseDown(object sender, MouseEventArgs e)
        {
            if (!resultsBoxDropDown.Visible)
            {
                txtBx_search.SelectAll();
                runSearch();
            }

        }

        /// <summary>
        /// Responsiveness to clicking on an individual result
        /// </summary>
        private void lstBx_results_MouseDown(object sender, MouseEventArgs e)
        {
            // right click
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // if the location of the right click is on an item
                if (searchResultsBox1.IndexFromPoint(new Point(e.X, e.Y)) != -1)
                {
                    // select the item
                    searchResultsBox1.SelectedIndex = searchResultsBox1.IndexFromPoint(new Point(e.X, e.Y));
                    // and show the context menu
                    contextMenuStrip1.Show(searchResultsBox1, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Double-clicking a result selects it the same way as pressing Return.
        /// </summary>
        private void lstBx_results_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // select the current song, if there is one
            if (searchResultsBox1.SelectedItem != null)
                selectSong((SearchResult)searchResultsBox1.SelectedItem);

        }

        /// <summary>
        /// Focus came back within the timer interval (200 ms), so the pending close is cancelled
        /// and the dropdown stays open.
        /// </summary>
        private void txtBx_search_Enter(object sender, EventArgs e)
        {
            hideListBoxTimer.Stop();
            hideListBoxTimer.Enabled = false;
        }

        /// <summary>
        /// Closing is delayed rather than immediate, so a click in the dropdown that briefly takes
        /// focus can return it to the text box before the timer fires.
        /// </summary>
        private void txtBx_search_Leave(object sender, EventArgs e)
        {
            hideListBoxTimer.Enabled = true;
            hideListBoxTimer.Start();
        }

        /// <summary>
        /// The timer is stopped first so it fires once per focus loss.
        /// </summary>
        private void hideListBoxTimer_Tick(object sender, EventArgs e)
        {
            hideListBoxTimer.Stop();
            hideListBoxTimer.Enabled = false;
            CloseResults();
        }

        /// <summary>
        /// Public so the hosting form can hide the dropdown, for example before it moves or hides
        /// this control.
        /// </summary>
        public void CloseResults()
        {
            resultsBoxDropDown.Close();
        }
        /// <summary>
        /// Only four settings have checkboxes; Songbooks and Web are read in searches but never
        /// shown or changed here.
        /// </summary>
        private void updateCheckBoxes()
        {
            ckbx_searchTitles.Checked = SearchSettings.Titles;
            ckbx_searchLyrics.Checked = SearchSettings.Lyrics;
            ckBx_searchAuthors.Checked = SearchSettings.Authors;
            ckBx_searchThemes.Checked = SearchSettings.Themes;
        }
        /// <summary>
        /// These handlers only store the setting; the new value takes effect at the next search,
        /// since none of them re-run one.
        /// </summary>
        private void ckbx_searchTitles_CheckedChanged(object sender, EventArgs e)
        {
            searchSettings.Titles = ckbx_searchTitles.Checked;
        }

        private void ckbx_searchLyrics_CheckedChanged(object sender, EventArgs e)
        {
            searchSettings.Lyrics = ckbx_searchLyrics.Checked;
        }
        private void ckBx_searchAuthors_CheckedChanged(object sender, EventArgs e)
        {
            searchSettings.Authors = ckBx_searchAuthors.Checked;
        }
        private void ckBx_searchThemes_CheckedChanged(object sender, EventArgs e)
        {
            searchSettings.Themes = ckBx_searchThemes.Checked;
        }

        /// <summary>
        /// Selects a song:
        /// Calls songSelected with the song info
        /// </summary>
        private void selectSong(SearchResult result)
        {

            // Chosen through the web entry, so the browser opens instead of a song being sent.
            if (result == SearchResult.WebSearch)
            {
                SearchOnGoogle(txtBx_search.Text);
            }
            else
            {

                // Results can outlive the database entry, so a deleted or missing key just does
                // nothing.
                if (Database.songList.ContainsKey(result.Index))
                {
                    Song song = Database[result.Index];
                    // song hide
                    resultsBoxDropDown.Close();

                    // Looks up this song's result in the last search to learn whether its lyrics
                    // matched; a result can only be selected from that list, so lastResults is
                    // set.
                    List<SearchResult> results = lastResults.songResults.Where<SearchResult>(songResult => { return songResult.Index == song.Filename; }).ToList();
                    // show the song
                    if (results.Count > 0 && results[0].LyricsMatch)
                    {
                        // When the lyrics matched, the song opens at the verse with the most
                        // keyword hits, found by position in the same verse list, with title index
                        // 0.
                        int startVerse = song.GetAllVerses().IndexOf(findBestMatchedVerse(song, txtBx_search.Text));
                        SongSelected(this, new SearchCompleteEventArgs(song.Filename, startVerse, 0));
                    }
                    else
                    {
                        // Otherwise the song opens at verse 0 with the first title that contains
                        // the typed text, or title 0.
                        int titleIndex = findBestMatchedTitle(song, txtBx_search.Text);
                        SongSelected(this, new SearchCompleteEventArgs(song.Filename, 0, titleIndex));
                    }
                }
            }
        }

        /// <summary>
        /// This menu item is hidden in the designer. When a handler exists, the song is deleted
        /// through it and the search re-run, so the removed song leaves the list.
        /// </summary>
        private void deleteSongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DeleteSong != null)
            {
                DeleteSong(this, new SongEventArgs(((SearchResult)searchResultsBox1.SelectedItem).Index));
                this.runSearch();
            }
        }

        /// <summary>
        /// Adding to the service goes through the same path as Return or double-click.
        /// </summary>
        private void addToServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectSong((SearchResult)searchResultsBox1.SelectedItem);
        }

        /// <summary>
        /// Keeps the text box, list and dropdown widths in step with the control, using the same
        /// 6-pixel and 2-pixel insets as the constructor but without the 30-pixel minimum.
        /// </summary>
        private void SearchBox_Resize(object sender, EventArgs e)
        {
            try
            {
            if (txtBx_search!=null)
            {
                // adjust the width of the search box
                txtBx_search.Width = this.Width - 6;

                // sef the size and position of the search results box
                if (searchResultsBox1 != null)
                {
                    searchResultsBox1.MaximumSize = new Size(txtBx_search.Width-2, 300);
                    searchResultsBox1.MinimumSize = new Size(txtBx_search.Width - 2, DEFAULT_TITLE);
                }
                if (resultsBoxDropDown != null)
                {
                    resultsBoxDropDown.MaximumSize = new Size(txtBx_search.Width, 600);
                    resultsBoxDropDown.MinimumSize = new Size(txtBx_search.Width, 0);
                }
            }
        }
        catch(NullReferenceException nullEx)
        {
            Logger.WriteLog(Logger.LogLevel.Basic, "Could not resize search box\n" + nullEx.Message);
        }
        }

        #region Helpers

        /// <summary>
        /// Tries to find the verse with the keywords matching the best. 
        /// </summary>
        /// <returns></returns>
        private Song.Verse findBestMatchedVerse(Song song, string keywords)
        {
            // Scores each verse by the total count of all keyword occurrences in it. Only a
            // strictly higher score replaces the current pick, so ties keep the earlier verse and
            // no hits return verse 0. The song must have at least one verse.
            int bestMatch = 0;
            Song.Verse foundVerse=song.GetAllVerses()[DEFAULT_START_VERSE];
            foreach (Song.Verse verse in song.GetAllVerses())
            {
                int currentScore = 0;
                string curverse = verse.ToString(true);
                string[] keywordList = keywords.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var keyword in keywordList)
                {
                    // Keywords are escaped here, so unlike the main search they are matched as
                    // literal text. With "grace amazing", a verse with 2 "grace" and 1 "amazing"
                    // scores 3.
                    currentScore += Regex.Matches(curverse, Regex.Escape(keyword), RegexOptions.IgnoreCase|RegexOptions.IgnorePatternWhitespace).Count;
                }
                if (currentScore > bestMatch)
                {
                    bestMatch = currentScore;
                    foundVerse = verse;
                }
            }
            return foundVerse;
        }

        /// <summary>
        /// Finds the title that matches the keywords
        /// </summary>
        /// <returns></returns>
        private int findBestMatchedTitle(Song song, string title)
        {
            // Returns the index of the first title containing the stripped, lowercased search text
            // as a pattern; otherwise DEFAULT_TITLE (0).
            for (int i=0;i<song.Titles.Count;i++)
            {
                if (Regex.IsMatch(Helper.StripIllegalSearchChars(song.Titles[i].Content.ToLower()), Helper.StripIllegalSearchChars(title.ToLower()), RegexOptions.IgnoreCase))
                    return i;
            }
            return DEFAULT_TITLE;
        }
        /// <summary>
        /// Searches google for the keywords
        /// </summary>
        /// <param name="keywords"></param>
        private void SearchOnGoogle(string keywords)
        {
            // start google search with the lyrics
            string url = "http://www.google.com#q=" + Uri.EscapeDataString(keywords).Replace("%20", "+") + "+lyrics";

            // Opens the default browser on a Google query built from the escaped text with spaces
            // as "+" and "+lyrics" appended: "amazing grace" becomes q=amazing+grace+lyrics.
            System.Diagnostics.Process.Start(Helper.GetDefaultBrowserPath(), url);
        }
        #endregion
        #endregion

        /// <summary>
        /// Swallows the Return character, which the AcceptsReturn text box would otherwise receive,
        /// after KeyDown has already acted on the key.
        /// </summary>
        private void txtBx_search_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;
            }
        }

        // ContextMenu handling

        /// <summary>
        /// Starts the edit song screen
        /// </summary>
        private void editSongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dropdown is closed first so it does not stay over the edit screen; the event is
            // then raised only when a handler is attached.
            CloseResults();
            if (StartSongEdit != null)
                StartSongEdit(sender, new SongEventArgs(((SearchResult)searchResultsBox1.SelectedItem).Index));
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DrareRa.FormControls.FWTextBox txtBx_search;
        private System.Windows.Forms.CheckBox ckbx_searchTitles;
        private System.Windows.Forms.CheckBox ckbx_searchLyrics;
        /// <summary>
        /// Interval 200 ms, set in InitializeComponent: the delay between the text box losing focus
        /// and the dropdown closing.
        /// </summary>
        private System.Windows.Forms.Timer hideListBoxTimer;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editSongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DrareRa.FormControls.SearchResultsBox searchResultsBox1;
        private System.Windows.Forms.CheckBox ckBx_searchThemes;
        private System.Windows.Forms.CheckBox ckBx_searchAuthors;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as the timer and context menu; the dropdown, its
            // host and the worker are created outside components and not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: all four checkboxes start checked, the delete item is hidden, and the
        /// results list starts invisible because it is shown only through the dropdown host.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ckbx_searchTitles = new System.Windows.Forms.CheckBox();
            this.ckbx_searchLyrics = new System.Windows.Forms.CheckBox();
            this.hideListBoxTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.editSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchResultsBox1 = new DrareRa.FormControls.SearchResultsBox();
            this.txtBx_search = new DrareRa.FormControls.FWTextBox(this.components);
            this.ckBx_searchThemes = new System.Windows.Forms.CheckBox();
            this.ckBx_searchAuthors = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbx_searchTitles
            // 
            this.ckbx_searchTitles.AutoSize = true;
            this.ckbx_searchTitles.Checked = true;
            this.ckbx_searchTitles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbx_searchTitles.Location = new System.Drawing.Point(3, 26);
            this.ckbx_searchTitles.Name = "ckbx_searchTitles";
            this.ckbx_searchTitles.Size = new System.Drawing.Size(88, 17);
            this.ckbx_searchTitles.TabIndex = 2;
            this.ckbx_searchTitles.Text = "Search Titles";
            this.ckbx_searchTitles.UseVisualStyleBackColor = true;
            this.ckbx_searchTitles.CheckedChanged += new System.EventHandler(this.ckbx_searchTitles_CheckedChanged);
            // 
            // ckbx_searchLyrics
            // 
            this.ckbx_searchLyrics.AutoSize = true;
            this.ckbx_searchLyrics.Checked = true;
            this.ckbx_searchLyrics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbx_searchLyrics.Location = new System.Drawing.Point(124, 26);
            this.ckbx_searchLyrics.Name = "ckbx_searchLyrics";
            this.ckbx_searchLyrics.Size = new System.Drawing.Size(90, 17);
            this.ckbx_searchLyrics.TabIndex = 3;
            this.ckbx_searchLyrics.Text = "Search Lyrics";
            this.ckbx_searchLyrics.UseVisualStyleBackColor = true;
            this.ckbx_searchLyrics.CheckedChanged += new System.EventHandler(this.ckbx_searchLyrics_CheckedChanged);
            // 
            // hideListBoxTimer
            // 
            this.hideListBoxTimer.Interval = 200;
            this.hideListBoxTimer.Tick += new System.EventHandler(this.hideListBoxTimer_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToServiceToolStripMenuItem,
            this.toolStripSeparator1,
            this.editSongToolStripMenuItem,
            this.deleteSongToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(220, 76);
            // 
            // addToServiceToolStripMenuItem
            // 
            this.addToServiceToolStripMenuItem.Image = ResourcesManager.NewPlaylistIcon;
            this.addToServiceToolStripMenuItem.Name = "addToServiceToolStripMenuItem";
            this.addToServiceToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.addToServiceToolStripMenuItem.Text = "Add To Service";
            this.addToServiceToolStripMenuItem.Click += new System.EventHandler(this.addToServiceToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // editSongToolStripMenuItem
            // 
            this.editSongToolStripMenuItem.Image = ResourcesManager.EditSongIcon;
            this.editSongToolStripMenuItem.Name = "editSongToolStripMenuItem";
            this.editSongToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.editSongToolStripMenuItem.Text = "Edit Song";
            this.editSongToolStripMenuItem.Click += new System.EventHandler(this.editSongToolStripMenuItem_Click);
            // 
            // deleteSongToolStripMenuItem
            // 
            this.deleteSongToolStripMenuItem.Image = ResourcesManager.DeleteSongIcon;
            this.deleteSongToolStripMenuItem.Name = "deleteSongToolStripMenuItem";
            this.deleteSongToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.deleteSongToolStripMenuItem.Text = "Delete Song From Database";
            this.deleteSongToolStripMenuItem.Visible = false;
            this.deleteSongToolStripMenuItem.Click += new System.EventHandler(this.deleteSongToolStripMenuItem_Click);
            // 
            // searchResultsBox1
            // 
            this.searchResultsBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.searchResultsBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchResultsBox1.FormattingEnabled = true;
            this.searchResultsBox1.ItemHeight = 15;
            this.searchResultsBox1.Location = new System.Drawing.Point(170, 7);
            this.searchResultsBox1.Name = "searchResultsBox1";
            this.searchResultsBox1.Size = new System.Drawing.Size(229, 39);
            this.searchResultsBox1.TabIndex = 4;
            this.searchResultsBox1.Visible = false;
            this.searchResultsBox1.SelectedIndexChanged += new System.EventHandler(this.lstBx_results_SelectedIndexChanged);
            this.searchResultsBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstBx_results_MouseDoubleClick);
            this.searchResultsBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstBx_results_MouseDown);
            // 
            // txtBx_search
            // 
            this.txtBx_search.AcceptsReturn = true;
            this.txtBx_search.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBx_search.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtBx_search.Location = new System.Drawing.Point(3, 1);
            this.txtBx_search.Name = "txtBx_search";
            this.txtBx_search.Size = new System.Drawing.Size(229, 21);
            this.txtBx_search.TabIndex = 0;
            this.txtBx_search.TextChanged += new System.EventHandler(this.txtBx_search_TextChanged);
            this.txtBx_search.Enter += new System.EventHandler(this.txtBx_search_Enter);
            this.txtBx_search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBx_Search_KeyDown);
            this.txtBx_search.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBx_search_KeyPress);
            this.txtBx_search.Leave += new System.EventHandler(this.txtBx_search_Leave);
            this.txtBx_search.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBx_search_MouseDown);
            // 
            // ckBx_searchThemes
            // 
            this.ckBx_searchThemes.AutoSize = true;
            this.ckBx_searchThemes.Checked = true;
            this.ckBx_searchThemes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBx_searchThemes.Location = new System.Drawing.Point(124, 45);
            this.ckBx_searchThemes.Name = "ckBx_searchThemes";
            this.ckBx_searchThemes.Size = new System.Drawing.Size(101, 17);
            this.ckBx_searchThemes.TabIndex = 6;
            this.ckBx_searchThemes.Text = "Search Themes";
            this.ckBx_searchThemes.UseVisualStyleBackColor = true;
            this.ckBx_searchThemes.CheckedChanged += new System.EventHandler(this.ckBx_searchThemes_CheckedChanged);
            // 
            // ckBx_searchAuthors
            // 
            this.ckBx_searchAuthors.AutoSize = true;
            this.ckBx_searchAuthors.Checked = true;
            this.ckBx_searchAuthors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckBx_searchAuthors.Location = new System.Drawing.Point(3, 45);
            this.ckBx_searchAuthors.Name = "ckBx_searchAuthors";
            this.ckBx_searchAuthors.Size = new System.Drawing.Size(99, 17);
            this.ckBx_searchAuthors.TabIndex = 5;
            this.ckBx_searchAuthors.Text = "Search Authors";
            this.ckBx_searchAuthors.UseVisualStyleBackColor = true;
            this.ckBx_searchAuthors.CheckedChanged += new System.EventHandler(this.ckBx_searchAuthors_CheckedChanged);
            // 
            // SearchBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckBx_searchThemes);
            this.Controls.Add(this.ckBx_searchAuthors);
            this.Controls.Add(this.searchResultsBox1);
            this.Controls.Add(this.ckbx_searchLyrics);
            this.Controls.Add(this.ckbx_searchTitles);
            this.Controls.Add(this.txtBx_search);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SearchBox";
            this.Size = new System.Drawing.Size(238, 80);
            this.Resize += new System.EventHandler(this.SearchBox_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Carries one search's output from the worker to the UI thread and is then kept as
        /// lastResults for navigation and selection.
        /// </summary>
        private class searchResultArguments
        {
            public string selectedValue;
            public int numresults;
            public int numresultsShow;
            public bool selectedValueFound;
            public List<SearchResult> songResults;

            /// <summary>
            /// Creates a new search argument set and initializes all values
            /// </summary>
            public searchResultArguments()
            {
                selectedValue = "";
                numresults = 0;
                numresultsShow = 0;
                selectedValueFound = false;
                songResults = new List<SearchResult>();
            }

            /// <summary>
            /// Copies the current datastring in a new object
            /// </summary>
            public searchResultArguments Copy()
            {
                // The list is new but holds the same SearchResult objects, so sorting or appending
                // to the copy leaves the worker's list order alone while shared items stay shared.
                return new searchResultArguments()
                {
                    selectedValue = this.selectedValue,
                    numresults = this.numresults,
                    numresultsShow = this.numresultsShow,
                    selectedValueFound = this.selectedValueFound,
                    songResults = new List<SearchResult>(songResults)
                };
            }
        }

        /// <summary>
        /// StartVerse indexes Song.GetAllVerses() and TitleIndex indexes Song.Titles; selectSong
        /// sets one from the search and the other to 0.
        /// </summary>
        public class SearchCompleteEventArgs : EventArgs
        {
            public string Filename { get; set; }
            public int StartVerse { get; set; }
            public int TitleIndex { get; set; }

            public SearchCompleteEventArgs(string filename, int startVerse, int titleIndex)
            {
                Filename = filename;
                StartVerse = startVerse;
                TitleIndex = titleIndex;
            }
        }

        /// <summary>
        /// Signature of SongSelected; sender is this SearchBox.
        /// </summary>
        public delegate void SearchCompleteEvent(object sender, SearchCompleteEventArgs e);
        
        /// <summary>
        /// A value type, so the copy boxed into the worker's argument is unaffected by anything the
        /// UI does after RunWorkerAsync.
        /// </summary>
        private struct searchSendArguments
        {
            public string searchText;
            public string selectedValue;
            public bool SearchTitles;
            public bool SearchLyrics;
            public bool SearchAuthors;
            public bool SearchSongbooks;
            public bool SearchThemes;
            public bool MatchAllKeywordsLyrics;
        }

    }
}
