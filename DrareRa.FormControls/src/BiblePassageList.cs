using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DrareRa.DataStructures;
using System.Drawing;
using System.Windows.Resources;

namespace DrareRa.FormControls
{
    /// <summary>
    /// A scrolling list of bible verses with an optimized memory allocation when scrolling with different sized items and module handling
    /// </summary>
    public class BiblePassageList : GenericServiceItemList
    {
        /// <summary>
        /// This hides the base constant with the same value; base members still read the base one.
        /// </summary>
        protected new const int ITEM_VERTICAL_MARGIN = 10;

        Bible bible;
        string verse;

        Font basefont;

        public int DefaultSelectionNum { get; set; }

        /// <summary>
        /// Multiple selectio via ctrl + click, to select from items via the up and down arrows
        /// </summary>
        [DefaultValue(SelectionMode.MultiExtended)]
        [Browsable(false)]
        public new SelectionMode SelectionMode
        {
            get
            {
                return base.SelectionMode;
            }
            set
            {
                 base.SelectionMode = value;
            }
        }

        /// <summary>
        /// Used to display the item index number (1-6)
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool DrawItemIndex
        {
            get
            {
                return base.DrawItemIndex;
            }
            set
            {
                base.DrawItemIndex = value;
            }
        }

        /// <summary>
        /// Constuctor, initialize event things
        /// </summary>
        public BiblePassageList()
            : base(){

            this.SelectionMode = SelectionMode.MultiExtended;

            this.DrawItemIndex = false;

            // A font is set up front so measuring works before the first draw; drawing then swaps
            // in the control's font.
            basefont = new Font("Arial", 8);

            this.DoubleBuffered = true;
            DefaultSelectionNum = 3;
        }

        /// <summary>
        /// Print the passage onto the screen
        /// </summary>
        /// <param name="bible">the bible object</param>
        /// <param name="verse">the verse to load</param>
        /// <param name="showVerseNum">Show the verse number in the list line items</param>
        public void SetBiblePassage(Bible bible, string verse, bool showVerseNum)
        {
            this.Items.Clear();

            // The passage string is the key matched against the live key, so the same passage
            // shown again keeps its live highlight.
            currentServiceItemIndex = verse;

            this.bible = bible;
            this.verse = verse;

            setPassage(showVerseNum);
        }

        /// <summary>
        /// Take the previous variables and put them on the screen
        /// </summary>
        /// <param name="showVerseNum"></param>
        private void setPassage(bool showVerseNum=true){

            if (bible != null){
                Bible.BiblePassage bp = new Bible.BiblePassage(this.bible, this.verse, "");

                Bible.Book book = bp.GetPassage();

                for (int cNum = 0; cNum < book.Chapters.Count; cNum++)
                {
                    for (int vNum = 0; vNum < book.Chapters[cNum].Verses.Count; vNum++)
                    {
                        this.Items.Add(book.Chapters[cNum].Verses[vNum].ToString(showVerseNum));
                    }
                }

                // When the shown passage is the one that is live, the selection moves to the block
                // after the live verses.
                if (currentServiceItemIndex == liveServiceItemIndex)
                {
                    selectSetItemsAfter(this.liveIndexes);
                }

                else if (Items.Count > 0)
                {
                    Loading = true;

                    //highlight the first DefaultSelectionNum items
                    SelectedIndices.Clear();
                    // Otherwise the first DefaultSelectionNum verses are selected, with events
                    // held back until the end.
                    for (int i = 0; i < DefaultSelectionNum && i < this.Items.Count; i++)
                    {
                        this.SetSelected(i, true);
                    }

                    Loading = false;
                    this.OnSelectedIndexChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Get the text from each of the items that are selected
        /// </summary>
        /// <returns>the text of the selected verses</returns>
        public string GetSelectedVerses()
        {
            string snd = "";
            foreach (int i in SelectedIndices)
            {
                // A verse ending with a line break makes the joined text start it on a new line,
                // except for the first item.
                if (Items[i].ToString().EndsWith("\r\n") && i > 0)
                    snd += "\r\n";

                snd += this.Items[i].ToString() + " ";
            }

            return snd;
        }

        /// <summary>
        /// Draw the verse text over the background drawn by the base list, in bold when it is live
        /// </summary>
        /// <param name="e">Even from the super</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // The draw font is kept so that later OnMeasureItem calls measure with the same font
            // the text is drawn in.
            basefont = e.Font;

            Font drawFont = e.Font;

            if (Items != null && Items.Count > 0)
            {
                if (this.liveIndexes.Contains(e.Index)  && liveServiceItemIndex == currentServiceItemIndex)
                    drawFont = new System.Drawing.Font(drawFont, FontStyle.Bold);
            }

            Brush currentForeBrush = System.Drawing.Brushes.Black;



            //text display
            if (this.Items.Count > e.Index && e.Index > -1)
            {
                String txt = this.Items[e.Index].ToString();

                // Text starts 5 pixels down and is ITEM_VERTICAL_MARGIN shorter, so the margin
                // splits above and below the text.
                Rectangle textRec = Helper.RectangleRTL(new Rectangle(e.Bounds.X, e.Bounds.Y + 5, e.Bounds.Width, e.Bounds.Height - ITEM_VERTICAL_MARGIN), e.Bounds.Width);
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                e.Graphics.DrawString(txt, drawFont, currentForeBrush, textRec, StringFormat.GenericDefault);
            }
        }

        /// <summary>
        /// We want to determine how long the text is before we draw it on the screen
        /// </summary>
        /// <param name="e">event</param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (Items.Count > e.Index)
            {
                //at least one line:
                e.ItemHeight = LINE_HEIGHT + ITEM_VERTICAL_MARGIN;
                // The height is the wrapped text height at the control's width plus the margin;
                // the one-line value above is overwritten at once.
                e.ItemHeight = (int)e.Graphics.MeasureString(Items[e.Index].ToString(), basefont, this.Width).Height + ITEM_VERTICAL_MARGIN;
            }
        }

        /// <summary>
        /// Change the underlying bible's version, and we should recreate the items because it could make the items form a different number of lines
        /// </summary>
        /// <param name="bible">new bible</param>
        public void ChangeBible(Bible bible, bool showVerseNums)
        {
            this.bible = bible;

            // Without a loaded passage there is nothing to rebuild; only the bible is kept for the
            // next SetBiblePassage.
            if (this.verse != null)
            {
                //get previous selected stuff:
                List<int> oldSelectedIndexes = new List<int>();
                foreach (int i in this.SelectedIndices)
                {
                    oldSelectedIndexes.Add(i);
                }

                this.SuspendLayout();
                //clear out previous items
                this.Items.Clear();
                this.setPassage(showVerseNums);

                //select previous things (now that things have been resized)
                this.SelectedIndices.Clear();
                foreach (int i in oldSelectedIndexes)
                {
                    this.SelectedIndices.Add(i);
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Get the verse and selected items's indexes
        /// </summary>
        /// <returns>just a passage</returns>
        public Bible.BiblePassage GetPassage(){

            List<int> selected = new List<int>();
            foreach (int i in this.SelectedIndices)
            {
                selected.Add(i);
            }

            return new Bible.BiblePassage(bible, this.verse, selected);
        }
    }
}
