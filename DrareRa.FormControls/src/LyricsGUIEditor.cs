using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.Resources;
using System.Drawing;
using System.Linq;

namespace DrareRa.FormControls {
    /// <summary>
    /// Graphical lyrics editor to allow users to add new slides
    /// </summary>
    public partial class LyricsGUIEditor : UserControl {
        #region Fields, Constructor and Properties
        #region Constants

        // Constants for ScrollDerection (WM_VSCROLL)
        private const int WM_VSCROLL = 277;
        // Constants for ScrollDerection (SB_LINEUP)
        private const int SB_LINEUP = -1;
        // Constants for ScrollDerection (SB_LINEDOWN)
        private const int SB_LINEDOWN = 1;

        #endregion
        private int oldLyricsFlowWidth; // Keep track of lyrics panel width, to update control width when window resizes
        // Variables for Drag & Drop
        private System.Drawing.Rectangle oldRect;   //Store previous location of Drop target Box
        /// <summary>
        /// DrawLine redraws only when the index differs from this value; -1 means no marker is
        /// shown.
        /// </summary>
        private int oldTargetIndex; //Store previous index of Drop target Box
        /// <summary>
        /// This is true only while onDragDrop is running.
        /// </summary>
        public bool DraggingAndDropping; //Store a indicator of Dragging/Dropping status
        /// <summary>
        /// This is -1 for up and 1 for down, multiplied by the pixel step in timerScroll_Tick.
        /// </summary>
        private int mintScrollDirection;
        /// <summary>
        /// Create a new Lyrics Editor
        /// </summary>
        public LyricsGUIEditor() {
            InitializeComponent();
            lyricsPanel.VerticalScroll.Visible = true; // The Vertical ScrollBar needs to Be Visible, if not the control will not update correctly
            // Children are sized to the panel width minus the scroll bar, so no horizontal
            // scrolling is needed.
            lyricsPanel.HorizontalScroll.Enabled = false;
            // This gives the first Resize a width to compare against.
            oldLyricsFlowWidth = lyricsPanel.Width;

            // Localize the UI
            btn_addEnding.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Ending));
            btn_addBridge.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Bridge));
            btn_addPreChorus.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.PreChorus));
            btn_addChorus.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Chorus));
            btn_addVerse.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Verse));

            toolStripDropDownButton1.Text = SongEdit.SongEdit_NewItem;
            addVerseToolStripMenuItem1.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Verse));
            addChorusToolStripMenuItem1.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Chorus));
            addPreChorusToolStripMenuItem1.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.PreChorus));
            addBridgeToolStripMenuItem1.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Bridge));
            addEnfingToolStripMenuItem.Text = string.Format(BasicView.AltText_AddObject, StringEnum.GetStringValue(Song.VerseTypes.Ending));
            tlStrp_addRepeated.Text = SongEdit.SongEdit_RepeatedItem;
        }
        #endregion

        #region UI Manipulation


        /// <summary>
        /// Use the combined setter to set the data in the Editor
        /// </summary>
        /// <param name="verses">A list of verses</param>
        /// <param name="verseOrder">A list of which order the verses should be show, repeated verseIds can be used</param>
        /// <example>List of verses: { <example id="Verse1">...</example>, <example id="Verse2">...</example>, <example id="Chorus1">...</example>, <example id="Bridge1">...</example> } The Verse OrderList: {<example>"Verse1"</example>, <example>"Chorus1"</example>, <example>"Verse2"</example>, <example>"Chorus1"</example>, <example>"Bridge1"</example>}</example>
        public void SetLyrics(List<Song.Verse> verses, List<string> verseOrder) {
            // Layout is suspended so the panel arranges all new children once, at ResumeLayout.
            lyricsPanel.SuspendLayout();

            // First we need to clear it
            lyricsPanel.Controls.Clear();

            // Dictionary<verseName, list of verses>
            Dictionary<string, List<Song.Verse>> versesByName = new Dictionary<string, List<Song.Verse>>();
            // Verses into Dictionary
            foreach (Song.Verse verse in verses) {
                // Verses sharing a NameNoPart are grouped so that all their parts go into a single
                // editor control.
                if (!versesByName.ContainsKey(verse.NameNoPart))
                    versesByName.Add(verse.NameNoPart, new List<Song.Verse>());
                versesByName[verse.NameNoPart].Add(verse);
            }

            {
                // Dictionary<verseName, created Editor Verse>
                Dictionary<string, NewLyricsEditorVerse> createdNew = new Dictionary<string, NewLyricsEditorVerse>();
                // The first occurrence of a key creates an editor and removes the key from
                // versesByName; later occurrences become repeat references. Keys found in neither
                // dictionary are skipped. Example: {"Verse1","Chorus1","Verse2","Chorus1"} gives
                // three new editors and one repeat of Chorus1.
                foreach (string key in verseOrder) {
                    if (versesByName.ContainsKey(key)) {
                        addEditorVerse(versesByName[key], false);
                        versesByName.Remove(key);
                        // The new editor is the last child because SetupNewNewVerse appends it. A
                        // key is added here only once, since it was just removed from
                        // versesByName.
                        createdNew.Add(key, (NewLyricsEditorVerse)lyricsPanel.Controls[lyricsPanel.Controls.Count - 1]);
                    }
                    else {
                        if (createdNew.ContainsKey(key)) {
                            // A repeat sees only the editors created so far. The refresh after the
                            // loop gives it the full list.
                            ExistingLyricsEditorVerse newRepeatedVerse = SetupNewExistingVerse();
                            newRepeatedVerse.SetVersesList(createdNew.Values.ToList());
                            newRepeatedVerse.SetSelected(createdNew[key]);

                        }
                    }
                }

                // Verses missing from verseOrder are appended after the ordered ones.
                foreach (System.Collections.Generic.KeyValuePair<string, List<Song.Verse>> i in versesByName)
                    addEditorVerse(i.Value, false);
                UpdateExistingVerseLists();
                UpdateVerseNumbers(this);
                // A repeat needs a verse to point at, so the repeat button is enabled only while
                // at least one NewLyricsEditorVerse exists.
                tlStrp_addRepeated.Enabled = lyricsPanel.Controls.OfType<NewLyricsEditorVerse>().ToList().Count > 0;

                lyricsPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Update the lists that have the verses 
        /// </summary>
        public void UpdateExistingVerseLists() {
            // Every child is cast to LyricsEditorVerse, so the panel must hold only such controls.
            // The exact-type test does not match subclasses.
            foreach (LyricsEditorVerse c in lyricsPanel.Controls) {
                if (c.GetType() == typeof(ExistingLyricsEditorVerse))
                    ((ExistingLyricsEditorVerse)c).SetVersesList(lyricsPanel.Controls.OfType<NewLyricsEditorVerse>().ToList());
            }
        }

        /// <summary>
        /// Combined Getter for the lyrics 
        /// </summary>
        /// <returns>A list of Verses that are in the editor</returns>
        public List<Song.Verse> GetLyrics() {
            // Only NewLyricsEditorVerse controls add verses, in panel order; repeats add none.
            List<Song.Verse> ret = new List<Song.Verse>();
            foreach (LyricsEditorVerse c in lyricsPanel.Controls) {
                if (c.GetType() == typeof (NewLyricsEditorVerse))
                    ret.AddRange(((NewLyricsEditorVerse) c).GetVerses());
            }
            return ret;
        }

        /// <summary>
        /// Get the verse order of the verses in the Editor
        /// </summary>
        /// <returns>The verse order as a list</returns>
        public List<string> GetVerseOrder() {
            // Repeats are included here, so a name can appear more than once. Controls whose name
            // is empty are left out.
            List<string> ret = new List<string>();
            foreach (LyricsEditorVerse c in lyricsPanel.Controls) {
                if (c.GetVerseName() != "")
                    ret.Add(c.GetVerseName());
            }
            return ret;
        }

        /// <summary>
        /// Change the size of lyricpanels to the panels width when the window has been resized
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void flowLayoutPanel1_Resize(object sender, EventArgs e) {
            // Children are widened only when the panel width actually changes. Example: a
            // 528-pixel panel with a 17-pixel scroll bar gives 528 - 17 - 6 = 505.
            if (oldLyricsFlowWidth != lyricsPanel.Width) {
                foreach (Control control in lyricsPanel.Controls) {
                    control.Width = lyricsPanel.Width - SystemInformation.VerticalScrollBarWidth - 6;
                }
            }
            oldLyricsFlowWidth = lyricsPanel.Width;
        }


        /// <summary>
        /// Update the names of the verses in the UI
        /// </summary>
        /// <param name="sender">The Object that triggered this method</param>
        private void UpdateVerseNumbers(object sender) {
            // Dictionary<verseType, oldAmount>
            Dictionary<Song.VerseTypes, int> allNumbers = new Dictionary<Song.VerseTypes, int>();
            // Dictionary<verseType, toBeAmount>
            Dictionary<Song.VerseTypes, int> currentNumbers = new Dictionary<Song.VerseTypes, int>();

            // Initialize the dictionaries
            foreach (DrareRa.DataStructures.Song.VerseTypes type in Enum.GetValues(typeof(DrareRa.DataStructures.Song.VerseTypes))) {
                // Every verse type starts at 0 so the counting loops below never hit a missing
                // key.
                allNumbers.Add(type, 0);
                currentNumbers.Add(type, 0);
            }

            //count up all numbers
            foreach (LyricsEditorVerse c in lyricsPanel.Controls)
                if (c.GetType() == typeof(NewLyricsEditorVerse))
                    allNumbers[c.VerseType]++;

            //find the correct new name
            foreach (LyricsEditorVerse c in lyricsPanel.Controls)
                if (c.GetType() == typeof(NewLyricsEditorVerse)) {
                    // The counter is raised before SetNumbers, so numbering is 1-based. Example:
                    // with three verses, the second receives current 2 and total 3.
                    currentNumbers[c.VerseType]++;
                    NewLyricsEditorVerse tmpC = (NewLyricsEditorVerse)c;
                    tmpC.SetNumbers(allNumbers, currentNumbers, sender);
                }

            // Repeats are refreshed after renumbering so their lists show the new names.
            UpdateExistingVerseLists();
        }

        #region Updating Numbering
        /// <summary>
        /// Move a verse up (the childIndex is reduced)
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onMoveVerseUp(object sender, EventArgs e) {
            LyricsEditorVerse oldUserControl = (LyricsEditorVerse)sender;
            // FlowLayoutPanel places children by child index, so changing the index reorders the
            // verses on screen.
            int oldIndex = lyricsPanel.Controls.IndexOf(oldUserControl);
            //Can never be index 0 (the top)
            if (oldIndex > 0) {
                lyricsPanel.SuspendLayout();
                //Move it
                lyricsPanel.Controls.SetChildIndex(oldUserControl, oldIndex - 1);
                //Update the names
                UpdateVerseNumbers(this);
                lyricsPanel.ResumeLayout();

            }
        }

        /// <summary>
        /// Move a verse down (the childIndex is increased)
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onMoveVerseDown(object sender, EventArgs e) {
            LyricsEditorVerse oldUserControl = (LyricsEditorVerse)sender;
            int oldIndex = lyricsPanel.Controls.IndexOf(oldUserControl);
            //Can never be the last one
            if (oldIndex < lyricsPanel.Controls.Count - 1) {
                lyricsPanel.SuspendLayout();
                //Move it
                lyricsPanel.Controls.SetChildIndex(oldUserControl, oldIndex + 1);
                //Update the names
                UpdateVerseNumbers(this);
                lyricsPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Method that is called when the verse should be deleted
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onDeleteVerse(object sender, EventArgs e) {
            //Simply remove it from the Parent and update the numbers
            lyricsPanel.Controls.Remove((Control)sender);
            // Removing a repeat leaves the verses unchanged, so renumbering is skipped. The test
            // is on the exact type.
            if (sender.GetType() == typeof(NewLyricsEditorVerse)) { //Dont update numbers when removing a reference, because no actual verse is removed
                UpdateVerseNumbers(this);
                tlStrp_addRepeated.Enabled = lyricsPanel.Controls.OfType<NewLyricsEditorVerse>().ToList().Count > 0;
            }   
        }

        /// <summary>
        /// Method that is called when a verseNumber is been changed
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onStartUpdateNumbering(object sender, EventArgs e) {
            //Simply Update The Numbers (Weird you say I know. Have you found a better name?)
            UpdateVerseNumbers(sender);
        }
        #endregion

        /// <summary>
        /// Method that is called when the MouseWheel is moved
        /// </summary>
        /// <remarks>The need for this event is that the VS designer didnt allow the MouseWheel to be bubled up properly</remarks>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onMouseWheelMoved(object sender, MouseEventArgs e) {
            // A negative Delta means the wheel turned toward the user, so the panel scrolls down.
            // Each event moves 20 pixels whatever the Delta size, clamped to 0 and Maximum.
            if (e.Delta < 0) {
                int old = lyricsPanel.VerticalScroll.Value;
                lyricsPanel.VerticalScroll.Value = Math.Min(old + 20, lyricsPanel.VerticalScroll.Maximum);
                // The value is set twice, because the first assignment does not always take effect
                lyricsPanel.VerticalScroll.Value = Math.Min(old + 20, lyricsPanel.VerticalScroll.Maximum);
            }
            else {
                int old = lyricsPanel.VerticalScroll.Value;
                lyricsPanel.VerticalScroll.Value = Math.Max(old - 20, 0);
                // The value is set twice, because the first assignment does not always take effect
                lyricsPanel.VerticalScroll.Value = Math.Max(old - 20, 0);
            }
        }
        #endregion

        #region Adding and Removing verses from the editor

        #region Add Verse Clicks
        /// <summary>
        /// Method that is called when the "add Verse"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void btn_addVerse_Click(object sender, EventArgs e) {
            addNewVerse(Song.VerseTypes.Verse);
        }

        /// <summary>
        /// Method that is called when the "add Chorus"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void btn_addChorus_Click(object sender, EventArgs e) {
            addNewVerse(Song.VerseTypes.Chorus);
        }

        /// <summary>
        /// Method that is called when the "add PreChorus"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void btn_addPreChorus_Click(object sender, EventArgs e) {
            addNewVerse(Song.VerseTypes.PreChorus);
        }

        /// <summary>
        /// Method that is called when the "add Bridge"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void btn_addBridge_Click(object sender, EventArgs e) {
            addNewVerse(Song.VerseTypes.Bridge);
        }

        /// <summary>
        /// Method that is called when the "add Ending"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void btn_addEnding_Click(object sender, EventArgs e) {
            addNewVerse(Song.VerseTypes.Ending);
        }
        #endregion

        /// <summary>
        /// Add a new Verse of the specified type to the editor, update the numbering and focus the new verse
        /// </summary>
        /// <param name="type">The given type of the new Verse</param>
        private void addNewVerse(Song.VerseTypes type) {
            // The displayed number comes from the UpdateVerseNumbers call that follows.
            addEditorVerse(new Song.Verse(type, 0, 0), true);
            UpdateVerseNumbers(this);
            tlStrp_addRepeated.Enabled = lyricsPanel.Controls.OfType<NewLyricsEditorVerse>().ToList().Count > 0;
        }

        /// <summary>
        /// Set upp a new LyricsEditorVerse and add events. Does not focus on the new editor
        /// </summary>
        /// <returns>The newly created LyricsEditorVerse</returns>
        private NewLyricsEditorVerse SetupNewNewVerse() {
            NewLyricsEditorVerse ret = new NewLyricsEditorVerse();
            // Subcribe and setup events and controls
            lyricsPanel.Controls.Add(ret);
            ret.Width = lyricsPanel.Width - SystemInformation.VerticalScrollBarWidth - 6;
            ret.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // Only new verses raise startUpdateNumbering; repeats do not subscribe.
            ret.startUpdateNumbering += onStartUpdateNumbering;
            ret.deleteThisVerse += onDeleteVerse;
            ret.moveDown += onMoveVerseDown;
            ret.moveUp += onMoveVerseUp;
            // Children receive wheel events themselves, so they are forwarded here to scroll the
            // panel.
            ret.MouseWheel += onMouseWheelMoved;
            ret.DragOver += onDragOver; // Drag & Drop event that enables scrolling when doing a overlay
            return ret;

        }

        /// <summary>
        /// Set upp a new ExistingLyricsEditorVerse and add events. Does not focus on the new editor
        /// </summary>
        /// <returns>The newly created ExistingLyricsEditorVerse</returns>
        private ExistingLyricsEditorVerse SetupNewExistingVerse() {
            ExistingLyricsEditorVerse ret = new ExistingLyricsEditorVerse();
            // Subcribe and setup events and controls
            lyricsPanel.Controls.Add(ret);
            ret.Width = lyricsPanel.Width - SystemInformation.VerticalScrollBarWidth - 6;
            ret.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            ret.deleteThisVerse += onDeleteVerse;
            ret.moveDown += onMoveVerseDown;
            ret.moveUp += onMoveVerseUp;
            ret.MouseWheel += onMouseWheelMoved;
            ret.DragOver += onDragOver; // Drag & Drop event that enables scrolling when doing a overlay
            return ret;
        }


        /// <summary>
        /// Add a new user-made LyricsEditorVerse and add events
        /// </summary>
        /// <param name="songVerse">The song verse that should be inserted</param>
        /// <param name="selectItem">Indicate if the new item should be focused</param>
        private void addEditorVerse(Song.Verse songVerse, bool selectItem) {
            NewLyricsEditorVerse newVerse = SetupNewNewVerse();

            newVerse.SetVerse(songVerse);
            // Focus on it or not
            if (selectItem)
                newVerse.Focus();
        }

        /// <summary>
        /// Add a new user-made LyricsEditorVerse and add events
        /// </summary>
        /// <param name="songVerses">The list of song verses that should be inserted</param>
        /// <param name="selectItem">Indicate if the new item should be focused</param>
        private void addEditorVerse(List<Song.Verse> songVerses, bool selectItem) {
            NewLyricsEditorVerse newVerse = SetupNewNewVerse();

            newVerse.SetVerse(songVerses);
            // Focus on it or not
            if (selectItem)
                newVerse.Focus();
        }

        /// <summary>
        /// Method that is called when the "add Repeated"-Button is clicked
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void tlStrp_addRepeated_Click(object sender, EventArgs e) {
            // The repeat is appended at the end and lists every new verse present now.
            ExistingLyricsEditorVerse newVerse = SetupNewExistingVerse();
            newVerse.SetVersesList(lyricsPanel.Controls.OfType<NewLyricsEditorVerse>().ToList());
            newVerse.Focus();
        }
        #endregion

        #region Drag & DropRegion

        /// <summary>
        /// onDragDrop method that places the item where the user has droppen it (The line/marker)
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="drgevent">The data for the event</param>
        private void onDragDrop(object sender, DragEventArgs drgevent) {
            DraggingAndDropping = true;
            // The auto-scroll timer is stopped so the panel does not move while the item is being
            // placed.
            timerScroll.Enabled = false;
            SuspendLayout();

            // Drag coordinates are in screen space and must be converted to panel client space.
            Point p = lyricsPanel.PointToClient(new Point(drgevent.X, drgevent.Y));
            //Get the index of the item the mouse is below.
            int targetIndex = GetTargetIndex(p);

            //If dropped below the last item, target the end of the list (MoveItem accounts for the removed old position)
            if (targetIndex < 0) {
                targetIndex = lyricsPanel.Controls.Count;
            }

            //Move the dragged node when the mouse is dropped
            targetIndex = MoveItem(drgevent.Data, targetIndex);

            //Removes the Line
            DrawLine(-1);

            // Moving a verse can change its number within its type, so all names are rebuilt.
            UpdateVerseNumbers(this);

            ResumeLayout();
            DraggingAndDropping = false;
        }

        /// <summary>
        /// method that is called when the user drags something over theg iven area
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="e">The data for the event</param>
        private void onDragEnter(object sender, DragEventArgs e) {
            //Move it cause we are Draging and Droping
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// OnDragOver method that places the red line indicator
        /// </summary>
        /// <param name="sender">The Object that sent the event</param>
        /// <param name="drgevent">The data for the event</param>
        private void onDragOver(object sender, DragEventArgs drgevent) {
            // Child controls forward DragOver here, so the effect is set again for every position.
            drgevent.Effect = DragDropEffects.Move;
            Point p = lyricsPanel.PointToClient(new Point(drgevent.X, drgevent.Y));
            int targetIndex = GetTargetIndex(p);

            DrawLine(targetIndex);
            // Auto-scroll starts within one font height of the top or bottom edge. With a 13-pixel
            // font and a 352-pixel panel, the bottom zone begins at Y 339.
            if (p.Y <= Font.Height) { // Check if its near the top
                mintScrollDirection = -1;
                timerScroll.Enabled = true;
            }
            else if(p.Y >= lyricsPanel.Height - Font.Height) { // or the bottom
                mintScrollDirection = 1;
                timerScroll.Enabled = true;
            }
            else
                timerScroll.Enabled = false;
        }

        private void timerScroll_Tick(object sender, EventArgs e) {
            // The marker is erased before scrolling, because a line drawn with CreateGraphics
            // would stay at its old screen position. This also sets oldTargetIndex to -1, so the
            // next DragOver draws it again.
            DrawLine(-1);
            // Each tick moves 5 pixels in mintScrollDirection, held between Minimum and Maximum.
            // With the 10 ms timer interval that is up to about 500 pixels a second.
            lyricsPanel.VerticalScroll.Value = Helper.Clamp(lyricsPanel.VerticalScroll.Value + (mintScrollDirection * 5), lyricsPanel.VerticalScroll.Minimum, lyricsPanel.VerticalScroll.Maximum);
        }

        /// <summary>
        /// Moves the item by index
        /// </summary>
        /// <param name="oldItem">Odl Item index</param>
        /// <param name="newIndex">New item index</param>
        /// <returns>TargetIndex of the moved Item</returns>
        protected virtual int MoveItem(System.Windows.Forms.IDataObject oldItem, int newIndex) {
            // The drag data is looked up by concrete type, first as a new verse and then as a
            // repeat.
            LyricsEditorVerse oldDragedItem = (LyricsEditorVerse)oldItem.GetData(typeof (NewLyricsEditorVerse));
            if (oldDragedItem == null)
                oldDragedItem = (LyricsEditorVerse)oldItem.GetData(typeof(ExistingLyricsEditorVerse));
            if (oldDragedItem == null)
                return newIndex;
            int oldIndex = lyricsPanel.Controls.IndexOf(oldDragedItem);
            //Need to do this because, if the new position is lower, when we remove the old one,
            //The new index becomes 1 lower
            if (newIndex > oldIndex) {
                // Example: children A,B,C,D with A dragged before D (target 3). Once A leaves
                // index 0, D sits at index 2, so A is set to 2, giving B,C,A,D.
                newIndex--;
            }
            //Remove Old Node and insert it at new location
            lyricsPanel.Controls.SetChildIndex(oldDragedItem, newIndex);
            return newIndex;
        }

        /// <summary>
        /// Draws the Drop Item marker (The red Line)
        /// </summary>
        /// <param name="index">The index where to draw it (-1 to move it away)</param>
        private void DrawLine(int index) {
            // Redrawing only when the index changes avoids flicker while the mouse moves inside
            // one slot.
            if (index != oldTargetIndex) {
                // The marker is painted straight onto the panel surface and is not kept, so any
                // repaint or scroll of the panel wipes or strands it.
                Graphics g = lyricsPanel.CreateGraphics();
                // Remove the old mark
                g.DrawLine(new Pen(lyricsPanel.BackColor), oldRect.X, oldRect.Y - 3, oldRect.X + oldRect.Width, oldRect.Y - 3);
                if (index == -1) {
                    oldRect = new System.Drawing.Rectangle(0, 0, 0, 0);
                }
                else if (index >= lyricsPanel.Controls.Count) {
                    //append to the end
                    System.Drawing.Rectangle rc = lyricsPanel.Controls[lyricsPanel.Controls.Count - 1].Bounds;
                    g.DrawLine(System.Drawing.Pens.Black, rc.X, rc.Y + rc.Height + 3, rc.X + rc.Width, rc.Y + rc.Height + 3);
                    // The stored rectangle is shifted 6 pixels down so that the erase, drawn at
                    // oldRect.Y - 3, lands on this line. Example: last control at Y 200 with
                    // height 100 puts the line at 303; oldRect.Y is 306, and 306 - 3 = 303.
                    oldRect = new System.Drawing.Rectangle(rc.X, rc.Y + rc.Height + 6, rc.Width, rc.Height + 6);
                }
                else {
                    //insert into the middle
                    System.Drawing.Rectangle rc = lyricsPanel.Controls[index].Bounds;
                    g.DrawLine(System.Drawing.Pens.Black, rc.X, rc.Y - 3, rc.X + rc.Width, rc.Y - 3);
                    // Storing the target's own bounds makes the next erase at rc.Y - 3 hit the
                    // line just drawn above it.
                    oldRect = rc;
                }
                oldTargetIndex = index;
            }
        }

        /// <summary>
        /// Get the traget index from where the mouse should be placed
        /// </summary>
        /// <param name="p">The current mouse location</param>
        /// <returns>The target index</returns>
        private int GetTargetIndex(Point p) {
            //Get the item position on screen where mouse is at.
            int targetIndex = lyricsPanel.Controls.IndexOf(lyricsPanel.GetChildAtPoint(p));

            //If not find need to append at the end
            if (targetIndex > -1) {
                System.Drawing.Rectangle rc = lyricsPanel.Controls[targetIndex].Bounds;

                // A point in the lower half of a control means inserting after it. Example: a
                // control at Y 100 with height 80 has its middle at 140, so Y 150 gives index + 1
                // and Y 140 does not.
                if (p.Y - rc.Y - (rc.Height / 2) > 0) {
                    targetIndex++;
                }
            }
            // This is -1 when no child is under the point, such as a gap or the empty area below
            // the last control.
            return targetIndex;
        }

        #endregion
    }
}
