using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using DrareRa.DataStructures;
using EventTriggerHandler = DrareRa.DataStructures.EventTriggerHandler;

namespace DrareRa.FormControls
{
    /// <summary>
    /// Handles variably-sized double-clickable selectable items, handles one item that is chosen (colored red)
    /// </summary>
    public class GenericServiceItemList : ListBox
    {
        protected const int LINE_HEIGHT = 13;
        protected const int ITEM_VERTICAL_MARGIN = 10;
        protected const int ITEM_INDEX_WIDTH = 30;

        /// <summary>
        /// Items are drawn by the list itself and may have different heights
        /// </summary>
        [DefaultValue(DrawMode.OwnerDrawVariable)]
        [Browsable(false)]
        public new DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
                base.DrawMode = value;
            }
        }


        /// <summary>
        /// Used to display the item index number (1-6)
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        public bool DrawItemIndex { get; set; }
        /// <summary>
        /// When using the keyboard to move up or down and reaching the end, it will wrap around
        /// </summary>
        [DefaultValue(true)]
        public bool WrapAroundSelection { get; set; }


        public event EventTriggerHandler itemChosenChanged;

        public event EventTriggerHandler previewApplyTriggered;

        /// <summary>
        /// The index of the selected stuff for the preview screen
        /// </summary>
        protected string liveServiceItemIndex;
        /// <summary>
        /// The selected items which are live
        /// </summary>
        protected List<int> liveIndexes;
        /// <summary>
        /// The index of the service item that is currently displayed
        /// </summary>
        protected string currentServiceItemIndex;
        /// <summary>
        /// For stopping events while we update the list with current selection and stuff
        /// </summary>
        protected bool Loading = false;

        /// <summary>
        /// Holds the last digit typed; zero is kept here but selects nothing.
        /// </summary>
        int numberSelection;

        /// <summary>
        /// Size of the block that moves on after going live; it is set on every selection change,
        /// including an empty one.
        /// </summary>
        int numSelected;

        /// <summary>
        /// if we should suspend events from happening right now
        /// </summary>
        protected bool bolSuspendSelectionEvents;

        /// <summary>
        /// Constuctor, initialize event things
        /// </summary>
        public GenericServiceItemList()
            : base()
        {
            // Live and current keys both start empty, so the two compare equal until one of them
            // is set.
            liveServiceItemIndex = "";
            currentServiceItemIndex = "";
            liveIndexes = new List<int>();
            WrapAroundSelection = true;

            // Variable owner-draw is needed so each item gets its own measured height and the
            // custom background.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DrawItemIndex = true;
            this.Loading = false;
        }

        /// <summary>
        /// Refresh the displayed list of slide names
        /// </summary>
        public virtual void UpdateDisplay()
        {
            this.DataSource = null;
        }

        /// <summary>
        /// Remember how many items are selected and notify listeners of the chosen items
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The count is stored even while Loading, but listeners are only told about a
            // non-empty selection made outside a bulk update.
            numSelected = this.SelectedIndices.Count;
            if (!Loading && numSelected > 0 )
            {
                if( itemChosenChanged != null)
                    itemChosenChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Trigger the preview activity
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (previewApplyTriggered != null)
                previewApplyTriggered(this, new EventArgs());
            //Go Live w/ the selected item()s
            GoLiveWithSelected();

        }

        /// <summary>
        /// Go live, move the selection or select an item by its number
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
                //enter means go live
                case Keys.Enter:
                case Keys.Space:

                    //trigger event
                    if (previewApplyTriggered != null)
                        previewApplyTriggered(this, new EventArgs());

                    GoLiveWithSelected();
                    break;


                case Keys.Up:
                    // Shift+Up grows the selection by one item above the first selected, wrapping
                    // to the last item from index 0. It needs at least one selected item.
                    if (e.Shift && this.SelectionMode == SelectionMode.MultiExtended && this.SelectedIndices.Count > 0)
                    {
                        this.SuspendLayout();
                        this.SelectedIndices.Add((SelectedIndices[0] - 1 + this.Items.Count) % this.Items.Count);
                        this.ResumeLayout();
                    }
                    else
                    {
                        // Plain Up shifts each selected index back by one, with wrap: with 5
                        // items, {0,1} becomes {4,0}. The copy is taken first because Clear
                        // empties the live collection.
                        List<int> currentlySelected = SelectedIndices.Cast<int>().ToList();

                        this.SuspendLayout();
                        SelectedIndices.Clear();
                        for (int i = 0; i < currentlySelected.Count; i++)
                        {
                            SelectedIndices.Add((currentlySelected[i] - 1 + this.Items.Count) % this.Items.Count);
                        }
                        this.ResumeLayout();
                    }

                    break;
                case Keys.Down:

                    if (e.Shift && this.SelectionMode == SelectionMode.MultiExtended && this.SelectedIndices.Count > 0)
                    {
                        this.SuspendLayout();
                        // Shift+Down adds the item after the last selected, wrapping to index 0
                        // after the end.
                        this.SelectedIndices.Add((SelectedIndices[this.SelectedIndices.Count - 1] + 1 + this.Items.Count) % this.Items.Count);
                        this.ResumeLayout();
                    }
                    else
                    {
                        List<int> currentlySelected = SelectedIndices.Cast<int>().ToList();

                        this.SuspendLayout();
                        SelectedIndices.Clear();
                        for (int i = 0; i < currentlySelected.Count; i++)
                        {
                            // Plain Down shifts each selected index forward by one, with wrap:
                            // with 5 items, {3,4} becomes {4,0}.
                            SelectedIndices.Add((currentlySelected[i] + 1) % this.Items.Count);
                        }
                        this.ResumeLayout();
                    }
                    break;


                case Keys.Shift:
                    break;
                case Keys.Control:
                    break;



                default:
                    // Key codes 48-57 are the top-row digits and 96-105 the numpad digits; both
                    // are mapped to 0-9.
                    if (e.KeyValue >= 48 && e.KeyValue <= 57 || e.KeyValue >= 96 && e.KeyValue <= 105)
                    {
                        int num;
                        if (e.KeyValue >= 96 && e.KeyValue <= 105)
                            num = e.KeyValue - 96;
                        else
                            num = e.KeyValue - 48;

                        numberSelection = num;
                        if (numberSelection != 0)
                        {
                            // Digits pick items by their 1-based number, so 3 selects index 2; a
                            // number past the end selects the last item.
                            if (numberSelection <= this.Items.Count)
                            {
                                this.SelectedIndex = numberSelection - 1;
                            }
                            else
                            {
                                this.SelectedIndex = this.Items.Count - 1;
                            }
                        }
                    }
                    break;
            }

            // Every key is marked handled so the base ListBox does no navigation of its own on top
            // of the handling above.
            e.Handled = true;
        }


        /// <summary>
        /// We don't want to use key presses for anything
        /// </summary>
        /// <param name="e">Event</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Draw the item background, highlighting selected and live items, and the item index
        /// </summary>
        /// <param name="e">event</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //fonts
            Font drawFont = e.Font;

            //each items text display
            if (this.Items != null && this.Items.Count > 0)
            {
                // A selected item is always drawn blue, also when it is live; the dashed border
                // marks keyboard focus.
                if (e.State.HasFlag(DrawItemState.Selected))
                {
                    if (this.Focused)
                    {
                        e.Graphics.FillRectangle(Brushes.DodgerBlue, e.Bounds);

                        Pen pen = new Pen(Color.DarkBlue, 1f);
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
                        e.Graphics.DrawRectangle(pen, rect);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.DodgerBlue, e.Bounds);
                    }

                }
                else
                {
                    // Live highlighting only counts when the live service item is the one on
                    // display, so a live index from another passage is not shaded.
                    if (this.liveIndexes.Contains(e.Index) && this.liveServiceItemIndex == this.currentServiceItemIndex)
                    {
                        e.Graphics.FillRectangle(System.Drawing.Brushes.PeachPuff, e.Bounds);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                    }
                }

                if (this.liveIndexes.Contains(e.Index) && this.liveServiceItemIndex == this.currentServiceItemIndex)
                    drawFont = new System.Drawing.Font(drawFont, FontStyle.Bold);
            }

            Brush currentForeBrush = System.Drawing.Brushes.Black;



            //item index too
            if (this.Items.Count > 0 && this.DrawItemIndex)
            {
                // The item number sits in a fixed 30-pixel column, mirrored for right-to-left
                // layout by Helper.RectangleRTL.
                Rectangle theRec = Helper.RectangleRTL(new Rectangle(e.Bounds.X, e.Bounds.Y, ITEM_INDEX_WIDTH, e.Bounds.Height), e.Bounds.Width);
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                StringFormat s = new StringFormat(StringFormat.GenericDefault);
                s.LineAlignment = StringAlignment.Center;
                s.Alignment = StringAlignment.Center;
                e.Graphics.DrawString((e.Index + 1).ToString(), drawFont, currentForeBrush, theRec, s);
            }
        }

        /// <summary>
        /// Set the currently selected items to be live
        /// </summary>
        public void GoLiveWithSelected()
        {
            // The old live list is kept so its rows can be repainted without the bold live
            // styling.
            List<int> old = liveIndexes;

            liveIndexes = SelectedIndices.Cast<int>().ToList();

            //is everything the same?
            if (liveServiceItemIndex == currentServiceItemIndex)
            {
                //invalidate old before we reset with new items
                foreach (int i in old)
                {
                    // Old live indexes may lie past the current item count, where GetItemRectangle
                    // throws; those rows are skipped.
                    try
                    {
                        this.Invalidate(this.GetItemRectangle(i));
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
            }
            else
            {
                // When another service item was live, the new live rows are repainted to show the
                // change.
                foreach(int i in liveIndexes)
                {
                    this.Invalidate(this.GetItemRectangle(i));
                }
            }

            this.liveServiceItemIndex = this.currentServiceItemIndex;

            // After going live the selection moves on to the next block of the same size, ready
            // for the next go-live.
            selectNextSetItems();
        }

        /// <summary>
        /// Select the previous live item's indication
        /// </summary>
        public void SelectBeforeLive()
        {
            selectSetItemsBefore(this.liveIndexes);
        }

        /// <summary>
        /// Take the max number of selected indexes, and select the given amount after the max index
        /// </summary>
        protected void selectNextSetItems()
        {
            selectSetItemsAfter(SelectedIndices.Cast<int>().ToList());
        }

        /// <summary>
        /// From the max index of currenly selected, select next items
        /// </summary>
        /// <param name="currentlySelected">currently selected items</param>
        protected void selectSetItemsAfter(List<int> currentlySelected)
        {
            // Nothing happens with an empty block size or an empty list; Loading stops listeners
            // from seeing each single Add.
            if (numSelected > 0 && currentlySelected.Count > 0)
            {
                int toSelect = numSelected;
                this.Loading = true;

                // The next block starts after the highest given index. With wrap on, 10 items and
                // a block of 3 ending at 9, it starts at 0.
                int start = currentlySelected[currentlySelected.Count - 1] + 1;
                if (this.WrapAroundSelection)
                {
                    start %= this.Items.Count;
                }

                this.SuspendLayout();
                SelectedIndices.Clear();
                // The block is cut at the end of the list: starting at 9 with 10 items, only index
                // 9 is selected.
                for (int i = start; i < start + toSelect && i < this.Items.Count; i++)
                {
                    SelectedIndices.Add(i);
                }

                this.ResumeLayout();
                this.Loading = false;
                // The handler runs again after Loading is cleared, so listeners are told once
                // about the final block.
                this.OnSelectedIndexChanged(new EventArgs());

                numSelected = toSelect;
            }
        }

        /// <summary>
        /// From the min index of currenly selected, select previous items
        /// </summary>
        /// <param name="currentlySelected">currently selected items</param>
        protected void selectSetItemsBefore(List<int> currentlySelected)
        {
            if (numSelected > 0 && currentlySelected.Count > 0)
            {
                int toSelect = numSelected;
                this.Loading = true;

                // The block before starts numSelected items below the first live index: live
                // {6,7,8} with 3 gives {3,4,5}.
                int start = currentlySelected[0] - numSelected;

                // With wrap on, a live block starting at index 0 jumps to the last aligned block.
                // Loading is then cleared by SelectLastItems.
                if (this.WrapAroundSelection && start + numSelected <= 0)
                {
                    this.SelectLastItems();
                    return;
                }

                this.SuspendLayout();
                SelectedIndices.Clear();
                for (int i = start; i < start + toSelect; i++)
                {
                    // Without wrap, negative indexes are dropped, so the first block can come out
                    // shorter.
                    if (i >= 0)
                        SelectedIndices.Add(i);
                }

                this.ResumeLayout();
                this.Loading = false;
                this.OnSelectedIndexChanged(new EventArgs());

                numSelected = toSelect;
            }
        }

        /// <summary>
        /// No longer showing any live items
        /// </summary>
        public void ClearLive()
        {
            liveIndexes.Clear();
            liveServiceItemIndex = "";
        }

        /// <summary>
        /// At least one element is live
        /// </summary>
        public bool IsLive
        {
            // Live state always needs the live key to match the current one; ClearLive resets that
            // key so it matches no loaded passage.
            get { return liveIndexes.Count > 0 && liveServiceItemIndex == currentServiceItemIndex; }
        }

        /// <summary>
        /// Last element is live
        /// </summary>
        public bool LastIsLive()
        {
            return liveIndexes.Contains(this.Items.Count - 1) && liveServiceItemIndex == currentServiceItemIndex;
        }

        /// <summary>
        /// First element is live
        /// </summary>
        public bool FirstIsLive()
        {
            return liveIndexes.Contains(0) && liveServiceItemIndex == currentServiceItemIndex;
        }

        /// <summary>
        /// Select a set of items with the last item's live
        /// </summary>
        public void SelectLastItems()
        {
            if (numSelected > 0)
            {

                int toSelect = numSelected;
                this.Loading = true;

                // The start is the last multiple of the block size below the count: 10 items,
                // block 3 gives ceil(10/3)*3-3 = 9, so only index 9 is selected.
                int start = (int)Math.Ceiling((double)this.Items.Count / (double)numSelected) * numSelected - numSelected;

                this.SuspendLayout();
                SelectedIndices.Clear();
                for (int i = start; i < start + toSelect && i < this.Items.Count; i++)
                {
                    SelectedIndices.Add(i);
                }

                this.ResumeLayout();
                this.Loading = false;
                this.OnSelectedIndexChanged(new EventArgs());

                numSelected = toSelect;
            }
        }

        /// <summary>
        /// Suspend selection events - for loading
        /// </summary>
        public void SuspendSelectionEvents()
        {
            this.bolSuspendSelectionEvents = true;
        }

        /// <summary>
        /// Resume selection events
        /// </summary>
        public void ResumeSelectionEvents()
        {
            this.bolSuspendSelectionEvents = false;
        }
    }
}
