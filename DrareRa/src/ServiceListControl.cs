/*
 * Shows a service running order as a ServiceListBox with a toolbar and a context menu, and keeps
 * that order in the ServiceList bound to the list box. Structural edits (add, insert, move,
 * remove, paste) change the bound list directly. Song, image-set and removal actions are passed to
 * the host through events. Every selection change goes through one handler, which compares the
 * selection with lastItem and checks forceReselect before raising selectItem or selectNone. Code
 * that moves the selection sets the list box's Updating flag to hold that handler back, then calls
 * it directly. LinkServiceList must supply a ServiceList before the other members read
 * lstBx_service.Items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DrareRa.Resources;
using DrareRa.DataStructures;

namespace DrareRa
{
	/// <summary>
	/// The service running order panel: a toolbar and context menu around a ServiceListBox,
	/// relaying user actions through events.
	/// </summary>
	public class ServiceListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised only for a selected Song item and carries item.Index. The handler may change the
		/// list before the selection is clamped back into range.
		/// </summary>
		public event SongEventHandler deleteSong;
		/// <summary>
		/// Carries the selected value as a string; afterwards the same item is announced again
		/// through selectItem.
		/// </summary>
		public event SongEventHandler editSong;
		/// <summary>
		/// Raised by the new-song button with an empty string as the song identifier.
		/// </summary>
		public event SongEventHandler newSong;
		/// <summary>
		/// Raised from the selection handler with the newly selected item, or with the same item
		/// again when forceReselect is set.
		/// </summary>
		public event ItemEventHandler selectItem;

        /// <summary>
        /// Raised by the rename image set menu entry with the selected item; that entry is shown
        /// only for Images items.
        /// </summary>
        public event ItemEventHandler editImageSet;
        /// <summary>
        /// Handlers receive the item that was removed, not the item that takes its row.
        /// </summary>
        public event ItemEventHandler ItemRemoved;

        /// <summary>
        /// Raised by the selection handler when the selection becomes -1, after lastItem has been
        /// set to null.
        /// </summary>
        public event EventHandler selectNone;

		/// <summary>
		/// When true, the next pass of the selection handler raises selectItem or selectNone even
		/// for the same item. It is cleared inside that pass.
		/// </summary>
		private bool forceReselect;


        /// <summary>
        /// Passes straight through to the list box. Setting a new value raises
        /// SelectedIndexChanged, so the selection handler runs just as it does for a click unless
        /// Updating is set.
        /// </summary>
        public int SelectedIndex
        {
            get { return lstBx_service.SelectedIndex; }
            set { lstBx_service.SelectedIndex = value; }
        }


		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its Items property holds the ServiceList set by LinkServiceList, and every index in this
        /// class refers to that list.
        /// </summary>
        private DrareRa.FormControls.ServiceListBox lstBx_service;
		/// <summary>
		/// The item selectItem was last raised for, compared by reference. It is null after
		/// selectNone.
		/// </summary>
		private ServiceItem lastItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem cntxtMnu1_removeFromService;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem cntxtMnu1_editSong;
		private System.Windows.Forms.ToolStripMenuItem cntxtMnu1_deleteSong;
        private System.Windows.Forms.Panel Panel_ServiceListBoxContainer;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tlStrp_newSong;
        private System.Windows.Forms.ToolStripButton tlStrp_editSong;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tlStrp_removeFromService;
        private System.Windows.Forms.ToolStripButton tlStrp_moveSongUp;
        private System.Windows.Forms.ToolStripButton tlStrp_moveSongDown;

        private ToolStripMenuItem cntxtMnu1_renameItem;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem cntxtMnu1_renameImageSet;

        private ToolStripMenuItem cntxtMnu1_editNote;
        private ToolStripButton tlStrp_AddTimer;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tlStrp_addHeader;
        private ToolStripMenuItem cntxtMnu1_copy;
        private ToolStripMenuItem cntxtMnu1_paste;
        private ToolStripMenuItem cntxtMnu1_cut;
		
		/// <summary>
		/// The selection handler is not run here, so selectItem and selectNone stay quiet until
		/// LinkServiceList runs it.
		/// </summary>
		public ServiceListControl()
		{
            InitializeComponent();
            // Menu and toolbar texts from resources replace the designer's fixed English text.
            this.cntxtMnu1_editNote.Text = BasicView.AltText_EditServiceNote;
            this.cntxtMnu1_removeFromService.Text = BasicView.AltText_RemoveFromService;
            this.cntxtMnu1_editSong.Text = BasicView.AltText_EditSong;
            this.cntxtMnu1_deleteSong.Text = BasicView.AltText_DeleteSong;
            this.cntxtMnu1_renameImageSet.Text = BasicView.AltText_RenameImages;
            this.cntxtMnu1_renameItem.Text = BasicView.AltText_RenameItem;

            this.tlStrp_newSong.Text = string.Format(BasicView.AltText_CreateObject, LangStrings.Word_Song);
            this.tlStrp_editSong.Text = BasicView.AltText_EditSong;
            this.tlStrp_moveSongUp.Text = BasicView.AltText_Service_MoveUp;
            this.tlStrp_moveSongDown.Text = BasicView.AltText_Service_MoveDown;
            this.tlStrp_removeFromService.Text = BasicView.AltText_RemoveFromService;
            this.tlStrp_AddTimer.Text = string.Format(BasicView.AltText_AddObject, BasicView.AltText_Item_Clock);
            this.tlStrp_addHeader.Text = string.Format(BasicView.AltText_AddObject, BasicView.AltText_Item_Header);

            this.cntxtMnu1_cut.Text = LangStrings.TextContextMenu_Cut;
            this.cntxtMnu1_copy.Text = LangStrings.TextContextMenu_Copy;
            this.cntxtMnu1_paste.Text = LangStrings.TextContextMenu_Paste;
            this.cntxtMnu1_cut.Image = (Image)Images.CutIcon;
            this.cntxtMnu1_copy.Image = (Image)Images.CopyIcon;
            this.cntxtMnu1_paste.Image = (Image)Images.PasteIcon;


			forceReselect = false;


		}

		/// <summary>
		/// Each image is copied into a new Bitmap, so the list box keeps its own icons apart from
		/// the image list passed in.
		/// </summary>
		public void SetIcons(ImageList images)
		{
			// The image list must hold at least eight images in this fixed order: song, bible,
			// note, image, video, slide, time, stream.
			lstBx_service.SongIcon    = new System.Drawing.Bitmap(images.Images[0] );
			lstBx_service.BibleIcon   = new System.Drawing.Bitmap(images.Images[1] );
			lstBx_service.NoteIcon    = new System.Drawing.Bitmap(images.Images[2] );
			lstBx_service.ImageIcon   = new System.Drawing.Bitmap(images.Images[3] );
			lstBx_service.VideoIcon   = new System.Drawing.Bitmap(images.Images[4] );
			lstBx_service.SlideIcon   = new System.Drawing.Bitmap(images.Images[5] );
			lstBx_service.TimeIcon    = new System.Drawing.Bitmap(images.Images[6] );

			lstBx_service.StreamIcon  = new System.Drawing.Bitmap(images.Images[7] );
		}
		
		/// <summary>
		/// Called after each change to the list's structure and before the selection is set, so the
		/// selected row matches what is drawn.
		/// </summary>
		public void UpdateDisplay()
		{
			this.lstBx_service.UpdateList();
		}

		/// <summary>
		/// Handles right clicks only; left clicks are left to the list box's own selection.
		/// IndexFromPoint gives -1 for a point below the last row, and the Count check keeps the
		/// index inside the items.
		/// </summary>
		private void lstBx_service_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int newSelection;
			newSelection = lstBx_service.IndexFromPoint( e.X, e.Y );

			// If we clicked on something, check for right-click to show context menu
			if ( ( e.Button == System.Windows.Forms.MouseButtons.Right ) && (newSelection != -1) && (newSelection < lstBx_service.Items.Count) )
			{
                // Select the clicked row first so the menu commands act on it.
                lstBx_service.SelectedIndex = newSelection;

				ServiceItem item = (ServiceItem)lstBx_service.SelectedItem;

                // Only the entries that fit the item's type are shown. Cut, copy, paste, remove
                // and the note entry stay visible for every type.
                switch (item.Type)
                {
                    case ServiceItemTypes.Song:

                        cntxtMnu1_editSong.Visible   = true;
                        // Editing needs a list that is not exported and a song that still exists.
                        cntxtMnu1_editSong.Enabled   = !lstBx_service.Items.Exported && item.ItemExists;
                        cntxtMnu1_deleteSong.Visible = true;
                        cntxtMnu1_deleteSong.Enabled = !lstBx_service.Items.Exported && item.ItemExists;
                        cntxtMnu1_renameItem.Visible = false;
                        cntxtMnu1_renameImageSet.Visible = false;

                        break;
                    // For notes and headers only Visible changes, so rename keeps the Enabled
                    // state that LinkServiceList gave it.
                    case ServiceItemTypes.Note:

                        cntxtMnu1_editSong.Visible = false;
                        cntxtMnu1_deleteSong.Visible = false;
                        cntxtMnu1_renameItem.Visible = true;
                        cntxtMnu1_renameImageSet.Visible = false;

                        break;
                    case ServiceItemTypes.Images:

                        cntxtMnu1_editSong.Visible = false;
                        cntxtMnu1_deleteSong.Visible = false;
                        cntxtMnu1_renameItem.Visible = false;
                        cntxtMnu1_renameImageSet.Visible = true;
                        // Uses the same rule as editing a song: the list must not be exported and
                        // the image set must still exist.
                        cntxtMnu1_renameImageSet.Enabled = !lstBx_service.Items.Exported && item.ItemExists;

                        break;
                    case ServiceItemTypes.Header:

                        cntxtMnu1_editSong.Visible = false;
                        cntxtMnu1_deleteSong.Visible = false;
                        cntxtMnu1_renameItem.Visible = true;
                        cntxtMnu1_renameImageSet.Visible = false;

                        break;
                    // Any other type shows only the shared entries.
                    default:

                        cntxtMnu1_editSong.Visible = false;
                        cntxtMnu1_deleteSong.Visible = false;
                        cntxtMnu1_renameItem.Visible = false;
                        cntxtMnu1_renameImageSet.Visible = false;

                        break;
                }

                // The same menu entry reads as "edit" when a note exists and "add" when it is null
                // or empty.
                if ((item.Note != "") && (item.Note != null))
                {
                    this.cntxtMnu1_editNote.Text = BasicView.AltText_EditServiceNote;
                }
                else
                {
                    this.cntxtMnu1_editNote.Text = BasicView.AltText_AddServiceNote;
                }

				// The point is relative to the list box, so the menu opens where the click landed.
				contextMenuStrip1.Show( lstBx_service, new System.Drawing.Point( e.X, e.Y ) );
			}
		}
		
		/// <summary>
		/// The item is appended to the bound list, so the list must already be linked.
		/// </summary>
		public void AddServiceItem( ServiceItem item)
		{
            lstBx_service.Items.Add(item);

            UpdateDisplay();
			// A newly added item becomes the selected last row.
			SelectLastItem();
		}

		/// <summary>
		/// The index may run from 0 to Count; paste passes SelectedIndex + 1, which can equal Count
		/// to append.
		/// </summary>
		public void InsertServiceItem(int index, ServiceItem item)
		{
            lstBx_service.Items.Insert(index, item);

            UpdateDisplay();
            // The inserted item becomes the selection once the display has been refreshed.
            lstBx_service.SelectedIndex = index;
		}

		/// <summary>
		/// Replaces the bound list. Edit-song entries enabled here are narrowed again per item by
		/// the right-click handler and the selection handler.
		/// </summary>
		public void LinkServiceList( ServiceList serviceList )
		{
			lstBx_service.Items = serviceList;

			// An exported list is read-only, so every editing command is disabled.
			if (serviceList.Exported)
			{
				this.tlStrp_newSong.Enabled = false;
				this.tlStrp_editSong.Enabled = false;
				this.tlStrp_removeFromService.Enabled = false;
				this.tlStrp_moveSongDown.Enabled = false;
				this.tlStrp_moveSongUp.Enabled = false;
				this.cntxtMnu1_editSong.Enabled = false;
				this.cntxtMnu1_removeFromService.Enabled = false;
				this.cntxtMnu1_deleteSong.Enabled = false;
                this.cntxtMnu1_renameImageSet.Enabled = false;
                this.cntxtMnu1_renameItem.Enabled = false;
                this.cntxtMnu1_paste.Enabled = false;
			}
			else
			{
				this.tlStrp_newSong.Enabled = true;
				this.tlStrp_editSong.Enabled = true;
				this.tlStrp_removeFromService.Enabled = true;
				this.tlStrp_moveSongDown.Enabled = true;
				this.tlStrp_moveSongUp.Enabled = true;
				this.cntxtMnu1_editSong.Enabled = true;
				this.cntxtMnu1_removeFromService.Enabled = true;
				this.cntxtMnu1_deleteSong.Enabled = true;
                this.cntxtMnu1_renameImageSet.Enabled = true;
                this.cntxtMnu1_renameItem.Enabled = true;
                this.cntxtMnu1_paste.Enabled = true;
			}

            UpdateDisplay();

            // Run the selection logic directly so the edit button and listeners match the newly
            // linked list.
            lstBx_service_SelectedIndexChanged(this.lstBx_service, new EventArgs());
		}

		/// <summary>
		/// Both the toolbar button and the context menu's remove entry are wired to this handler.
		/// </summary>
		private void tlStrp_removeFromService_Click(object sender, System.EventArgs e)
		{
            // Delete and cut come through here too, so they follow the remove button's state.
            if (tlStrp_removeFromService.Enabled)
            {
                RemoveSelectedItem();
            }
		}

        /// <summary>
        /// Public entry point. It does nothing when there is no selection, and afterwards it
        /// announces the new selection, or selectNone if the list is now empty.
        /// </summary>
        public void RemoveSelectedItem()
        {
            if (lstBx_service.SelectedIndex != -1)
            {
                // Capture the index and item before RemoveAt, because removal shifts the rows and
                // the selection.
                int index = lstBx_service.SelectedIndex;
                ServiceItem item = (ServiceItem)lstBx_service.SelectedItem;

                lstBx_service.Items.RemoveAt(lstBx_service.SelectedIndex);
                // ItemRemoved is raised after the item has left the list but before the display is
                // redrawn.
                if (ItemRemoved != null) { ItemRemoved(this, new ServiceItemEventArgs(item)); }
                UpdateDisplay();

                // Updating holds back the handler while the selection is moved to its new index.
                // Without it, selectItem could fire for an intermediate row.
                lstBx_service.Updating = true;
                if (lstBx_service.Items.Count > 0)
                {
                    // Keep the same position, pulled back inside the shorter list. Removing index
                    // 4 of 5 items leaves 4 items, so Clamp(4, 0, 3) selects 3.
                    lstBx_service.SelectedIndex = Helper.Clamp(index, 0, lstBx_service.Items.Count - 1);
                }
                else
                {
                    lstBx_service.SelectedIndex = -1;
                }
                lstBx_service.Updating = false;


                // Force the selection events even if the newly selected item is the one already
                // recorded in lastItem.
                forceReselect = true;
                lstBx_service_SelectedIndexChanged(this.lstBx_service, new EventArgs());
            }
        }

		/// <summary>
		/// Only Song items reach deleteSong; every other type is ignored. Nothing happens when no
		/// handler is attached.
		/// </summary>
		private void tlStrp_deleteSong_Click(object sender, System.EventArgs e)
		{
			if (lstBx_service.SelectedItem != null)
			{
				ServiceItem item = (ServiceItem)lstBx_service.SelectedItem;
                switch (item.Type)
                {
                    case ServiceItemTypes.Song:

                        if (deleteSong != null)
                        {
                            // The song is identified by item.Index, not by its position in the
                            // list.
                            deleteSong(this, new SongEventArgs(item.Index));

                            // The deleteSong handler may change the list, so bring the selection
                            // back inside the current item range.
                            lstBx_service.SelectedIndex = Helper.Clamp(lstBx_service.SelectedIndex, 0, lstBx_service.Items.Count - 1);
                            UpdateDisplay();
                        }

                        break;
                }
			}
		}

		// select the different modes based on the selected list item index
		private void lstBx_service_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // While Updating is set, selection changes made in code raise no selectItem or
            // selectNone. The caller then runs this handler itself once the selection is final.
            if (!lstBx_service.Updating)
            {
                // Reads the selection from the list box rather than from the sender, so direct
                // calls that pass this or the toolbar sender behave the same way.
                int selIndex = lstBx_service.SelectedIndex;
                ServiceItem selItem;

                if (selIndex != -1)
                {
                    selItem = lstBx_service.Items[selIndex];
                }
                else { selItem = null; }

                // Keep looping until the item last announced matches the current selection,
                // because a selectItem or selectNone handler may change the selection itself.
                // forceReselect forces at least one pass even when the selected item is unchanged.
                while ((lastItem != selItem) || (forceReselect))
                {
                    forceReselect = false;
                    if (selIndex != -1)
                    {
                        lastItem = selItem;

                        // Only a Song can enable the edit button, so the button follows whatever
                        // item was last announced.
                        switch (selItem.Type)
                        {
                            case ServiceItemTypes.Song:

                                // Needs a list that is not exported and a song that still exists,
                                // the same rule the context menu uses.
                                this.tlStrp_editSong.Enabled = !lstBx_service.Items.Exported && selItem.ItemExists;

                                break;

                            default:

                                this.tlStrp_editSong.Enabled = false;

                                break;
                        }

                        if (selectItem != null)
                        {
                            // A new event args object is built on each pass, so a handler that
                            // changes the selection gets fresh args on the next pass.
                            ServiceItemEventArgs ie = new ServiceItemEventArgs(selItem);

                            selectItem(this, ie);
                        }
                    }
                    else
                    {
                        lastItem = null;

                        if (selectNone != null)
                        {
                            selectNone(this, new EventArgs());
                        }
                    }

                    // The selection is read again after the handlers have run, and the loop ends
                    // once it equals lastItem.
                    selIndex = lstBx_service.SelectedIndex;
                    if (selIndex != -1)
                    {
                        selItem = lstBx_service.Items[selIndex];
                    }
                    else { selItem = null; }
                }
            }
		}

		/// <summary>
		/// Wired to both the toolbar button and the context menu's edit entry. Nothing is done
		/// unless the selected item is a Song that still exists.
		/// </summary>
		private void tlStrp_editSong_Click(object sender, System.EventArgs e)
		{
			if (editSong != null)
			{
				// SelectedValue comes from ValueMember "Index" and is cast to String for the
				// event. A null value means nothing is selected.
				if ((lstBx_service.SelectedValue != null) && (((ServiceItem)lstBx_service.SelectedItem).Type == ServiceItemTypes.Song) && (((ServiceItem)lstBx_service.SelectedItem).ItemExists))
				{
                    editSong(this, new SongEventArgs((String)lstBx_service.SelectedValue));

					// Re-raise selectItem for the same song so listeners show it as edited.
					forceReselect = true;
                    lstBx_service_SelectedIndexChanged(sender, e);
					UpdateDisplay();
				}
			}
		}

		/// <summary>
		/// Nothing in the list changes here; any new song is left to the newSong handler.
		/// </summary>
		private void tlStrp_newSong_Click(object sender, System.EventArgs e)
		{
			this.newSong(this, new SongEventArgs(""));
		}
		
		/// <summary>
		/// Only Delete is handled; every other key goes on to the list box's default handling.
		/// </summary>
		private void lstBx_service_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode )
			{
				case Keys.Delete:
					// Delete acts like the remove button. Handled stops further processing of the
					// key.
					this.tlStrp_removeFromService_Click( sender, e );
					e.Handled = true;
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Setting SelectedIndex raises the selection handler, so listeners get selectItem for the
		/// last row.
		/// </summary>
		public void SelectLastItem()
		{
            if (lstBx_service.Items.Count > 0)
			{
				lstBx_service.SelectedIndex = lstBx_service.Items.Count - 1;
			}
			else
			{
                // An empty list clears the selection, which raises selectNone through the
                // selection handler.
                lstBx_service.ClearSelected();
			}
		}

		/// <summary>
		/// The item object is kept and inserted again, so any references to it stay valid after the
		/// move.
		/// </summary>
		private void tlStrp_moveSongUp_Click(object sender, System.EventArgs e)
		{
			// Row 0 cannot move up.
			if (lstBx_service.SelectedIndex > 0 )
			{
				int oIndex = lstBx_service.SelectedIndex;
                ServiceItem item = lstBx_service.Items[oIndex];

                this.lstBx_service.Items.RemoveAt(lstBx_service.SelectedIndex);
                // Remove, then insert one place earlier: an item at 3 ends at 2.
                this.lstBx_service.Items.Insert(--oIndex, item);

                // Redraw before selecting so the list box shows the new order when the index is
                // set.
                UpdateDisplay();
                lstBx_service.SelectedIndex = oIndex;
			}
		}

		/// <summary>
		/// A move needs a selection that is not on the last row.
		/// </summary>
		private void tlStrp_moveSongDown_Click(object sender, System.EventArgs e)
		{
			if (lstBx_service.SelectedIndex != -1)
			{
				// The last row cannot move down.
				if (lstBx_service.SelectedIndex < lstBx_service.Items.Count - 1)
				{
					int oIndex = lstBx_service.SelectedIndex;
					ServiceItem item = lstBx_service.Items[oIndex];

					this.lstBx_service.Items.RemoveAt(lstBx_service.SelectedIndex);
                    // After RemoveAt the list is one shorter, so inserting at oIndex + 1 moves the
                    // item one place down. With 5 items, the item at 3 is removed and inserted at
                    // 4, which is the end of the list.
                    this.lstBx_service.Items.Insert(++oIndex, item);

                    UpdateDisplay();
                    lstBx_service.SelectedIndex = oIndex;
				}
			}
		}

        /// <summary>
        /// Shares StartEditItemText with note editing; only the first argument differs from the
        /// note entry.
        /// </summary>
        private void cntxtMnu1_renameItem_Click(object sender, EventArgs e)
        {
            lstBx_service.StartEditItemText(true, false);
        }
		
		/// <summary>
		/// Indexes ServiceItems with SelectedIndex, so the list must be linked and a row must be
		/// selected.
		/// </summary>
		public void SetMissingItem()
		{
			// Expects a valid selection. Once ItemExists is false, the edit, delete and rename
			// image set commands stay disabled for this item.
			lstBx_service.Items.ServiceItems[lstBx_service.SelectedIndex].ItemExists = false;
		}

        /// <summary>
        /// The target row is expanded before the selection moves, so the row already has its
        /// expanded height when the handler announces it.
        /// </summary>
        public void SelectNext()
        {
            if (lstBx_service.SelectedIndex < lstBx_service.Items.Count - 1)
            {
                // With no selection, -1 is below Count - 1, so this expands and selects row 0.
                lstBx_service.MakeItemExpanded(lstBx_service.SelectedIndex + 1);
                lstBx_service.SelectedIndex++;
            }
            else
            {
                // At the last item the selection stays put, but listeners get selectItem again.
                forceReselect = true;
                lstBx_service_SelectedIndexChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Unlike SelectNext at the end of the list, staying on row 0 raises no event again.
        /// </summary>
        public void SelectPrevious()
        {
            if (lstBx_service.SelectedIndex > 0)
            {
                lstBx_service.MakeItemExpanded(lstBx_service.SelectedIndex - 1);
                lstBx_service.SelectedIndex--;
            }
            else
            {
                // From no selection, jump to the last item. At row 0 nothing changes. On an empty
                // list this sets -1.
                if (lstBx_service.SelectedIndex == -1)
                {
                    lstBx_service.SelectedIndex = lstBx_service.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Checks the index against Count before reading ServiceItems, then passes a Song to the
        /// edit handler with its own checks.
        /// </summary>
        public void EditSelectedItem()
        {
            if (lstBx_service.SelectedIndex != -1)
            {
                if (lstBx_service.SelectedIndex < lstBx_service.Items.Count)
                {
                    switch (lstBx_service.Items.ServiceItems[lstBx_service.SelectedIndex].Type )
                    {
                        case ServiceItemTypes.Song:

                            // Only songs can be edited here; other item types are ignored.
                            tlStrp_editSong_Click(this, new EventArgs());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The right-click handler has already selected the clicked row, so SelectedItem is the row
        /// under the menu.
        /// </summary>
        private void cntxtMnu1_renameImageSet_Click(object sender, EventArgs e)
        {
            ServiceItem item = (ServiceItem)lstBx_service.SelectedItem;

            if (editImageSet != null)
            {
                editImageSet(this, new ServiceItemEventArgs(item));
            }
        }

        /// <summary>
        /// Passes false as the first argument, where rename passes true, so the editor opens on the
        /// note rather than the name.
        /// </summary>
        private void cntxtMnu1_editNote_Click(object sender, EventArgs e)
        {
            lstBx_service.StartEditItemText(false, false);
        }

        public void ReselectItem()
        {
            // Raise selectItem or selectNone for the current selection even if it has not changed.
            forceReselect = true;
            lstBx_service_SelectedIndexChanged(this, new EventArgs());
        }

        /// <summary>
        /// A clock item is appended with the localized clock text as its title, and AddServiceItem
        /// selects it.
        /// </summary>
        private void tlStrp_AddTimer_Click(object sender, EventArgs e)
        {
            ServiceItem newItem = new ServiceItem(ServiceItemTypes.Time, new ServiceItemTitle(BasicView.AltText_Item_Clock), "");
            AddServiceItem(newItem);
        }

        private void tlStrp_addHeader_Click(object sender, EventArgs e)
        {
            ServiceItem newItem = new ServiceItem(ServiceItemTypes.Header, new ServiceItemTitle(BasicView.AltText_Item_Header), "");
            AddServiceItem(newItem);
            // AddServiceItem has just selected the new header, so text editing opens on it.
            lstBx_service.StartEditItemText(true, true);
        }

        /// <summary>
        /// Reads the item through SelectedIndex. The menu only opens over a row, and that row is
        /// selected before the menu is shown.
        /// </summary>
        private void cntxtMnu1_copy_Click(object sender, EventArgs e)
        {
            ServiceItem item = (ServiceItem)(lstBx_service.Items[this.SelectedIndex]);
            // Items that cannot be serialized are not copied, and nothing tells the user.
            if (Copying.IsSerializable(item))
            {
                Copying.CopyToClipboard(item);
            }
        }

        /// <summary>
        /// Anything on the clipboard that is not a ServiceItem gives null and is ignored.
        /// </summary>
        private void cntxtMnu1_paste_Click(object sender, EventArgs e)
        {
            ServiceItem item = Copying.GetFromClipboard(typeof(ServiceItem)) as ServiceItem;

            if (item != null)
            {
                // Paste goes below the selected row. With no selection, -1 + 1 puts it at the top.
                this.InsertServiceItem(this.SelectedIndex + 1, item);
            }
        }

        /// <summary>
        /// Removal goes through the remove button's handler, so an exported list gets the copy
        /// without the removal.
        /// </summary>
        private void cntxtMnu1_cut_Click(object sender, EventArgs e)
        {
            // Copy must run before removal, because removal moves the selection to another item.
            cntxtMnu1_copy_Click(sender, e);
            tlStrp_removeFromService_Click(sender, e);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the context menu, because the menu was created with this container;
			// base.Dispose then disposes the child controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cntxtMnu1_editNote = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_removeFromService = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cntxtMnu1_editSong = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_deleteSong = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_renameItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMnu1_renameImageSet = new System.Windows.Forms.ToolStripMenuItem();
            this.Panel_ServiceListBoxContainer = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tlStrp_newSong = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_editSong = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrp_addHeader = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_AddTimer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tlStrp_moveSongUp = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_moveSongDown = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_removeFromService = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lstBx_service = new DrareRa.FormControls.ServiceListBox();
            this.cntxtMnu1_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cntxtMnu1_editNote,
            this.cntxtMnu1_editSong,
            this.cntxtMnu1_deleteSong,
            this.cntxtMnu1_renameItem,
            this.cntxtMnu1_renameImageSet,
            this.toolStripSeparator7,
            this.cntxtMnu1_cut,
            this.cntxtMnu1_copy,
            this.cntxtMnu1_paste,
            this.cntxtMnu1_removeFromService});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(220, 230);
            // 
            // cntxtMnu1_editNote
            // 
            this.cntxtMnu1_editNote.Name = "cntxtMnu1_editNote";
            this.cntxtMnu1_editNote.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_editNote.Text = "Edit Note";
            this.cntxtMnu1_editNote.Click += new System.EventHandler(this.cntxtMnu1_editNote_Click);
            // 
            // cntxtMnu1_removeFromService
            // 
            this.cntxtMnu1_removeFromService.Image = ((System.Drawing.Image)(ResourcesManager.RemovePlayListIcon));
            this.cntxtMnu1_removeFromService.Name = "cntxtMnu1_removeFromService";
            this.cntxtMnu1_removeFromService.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_removeFromService.Text = "Remove From Service";
            this.cntxtMnu1_removeFromService.Click += new System.EventHandler(this.tlStrp_removeFromService_Click);
            // 
            // cntxtMnu1_copy
            // 
            this.cntxtMnu1_copy.Name = "cntxtMnu1_copy";
            this.cntxtMnu1_copy.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_copy.Text = "Copy";
            this.cntxtMnu1_copy.Click += new System.EventHandler(this.cntxtMnu1_copy_Click);
            // 
            // cntxtMnu1_paste
            // 
            this.cntxtMnu1_paste.Name = "cntxtMnu1_paste";
            this.cntxtMnu1_paste.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_paste.Text = "Paste";
            this.cntxtMnu1_paste.Click += new System.EventHandler(this.cntxtMnu1_paste_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(216, 6);
            // 
            // cntxtMnu1_editSong
            // 
            this.cntxtMnu1_editSong.Image = ((System.Drawing.Image)(ResourcesManager.EditSongIcon));
            this.cntxtMnu1_editSong.Name = "cntxtMnu1_editSong";
            this.cntxtMnu1_editSong.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_editSong.Text = "Edit Song";
            this.cntxtMnu1_editSong.Click += new System.EventHandler(this.tlStrp_editSong_Click);
            // 
            // cntxtMnu1_deleteSong
            // 
            this.cntxtMnu1_deleteSong.Image = ((System.Drawing.Image)(ResourcesManager.DeleteSongIcon));
            this.cntxtMnu1_deleteSong.Name = "cntxtMnu1_deleteSong";
            this.cntxtMnu1_deleteSong.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_deleteSong.Text = "Delete Song From Database";
            this.cntxtMnu1_deleteSong.Click += new System.EventHandler(this.tlStrp_deleteSong_Click);
            // 
            // cntxtMnu1_renameItem
            // 
            this.cntxtMnu1_renameItem.Name = "cntxtMnu1_renameItem";
            this.cntxtMnu1_renameItem.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_renameItem.Text = "Rename Note";
            this.cntxtMnu1_renameItem.Click += new System.EventHandler(this.cntxtMnu1_renameItem_Click);
            // 
            // cntxtMnu1_renameImageSet
            // 
            this.cntxtMnu1_renameImageSet.Name = "cntxtMnu1_renameImageSet";
            this.cntxtMnu1_renameImageSet.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_renameImageSet.Text = "Rename Image Set";
            this.cntxtMnu1_renameImageSet.Click += new System.EventHandler(this.cntxtMnu1_renameImageSet_Click);
            // 
            // Panel_ServiceListBoxContainer
            // 
            this.Panel_ServiceListBoxContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_ServiceListBoxContainer.Location = new System.Drawing.Point(0, 23);
            this.Panel_ServiceListBoxContainer.Name = "Panel_ServiceListBoxContainer";
            this.Panel_ServiceListBoxContainer.Size = new System.Drawing.Size(315, 391);
            this.Panel_ServiceListBoxContainer.TabIndex = 4;
            // 
            // toolStrip2
            // 
            this.toolStrip2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrp_newSong,
            this.tlStrp_editSong,
            this.toolStripSeparator1,
            this.tlStrp_addHeader,
            this.tlStrp_AddTimer,
            this.toolStripSeparator5,
            this.tlStrp_moveSongUp,
            this.tlStrp_moveSongDown,
            this.tlStrp_removeFromService});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(315, 23);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tlStrp_newSong
            // 
            this.tlStrp_newSong.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_newSong.Image = ((System.Drawing.Image)(ResourcesManager.AddSongIcon));
            this.tlStrp_newSong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_newSong.Name = "tlStrp_newSong";
            this.tlStrp_newSong.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_newSong.Text = "Add Song";
            this.tlStrp_newSong.Click += new System.EventHandler(this.tlStrp_newSong_Click);
            // 
            // tlStrp_editSong
            // 
            this.tlStrp_editSong.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_editSong.Enabled = false;
            this.tlStrp_editSong.Image = ((System.Drawing.Image)(ResourcesManager.EditSongIcon));
            this.tlStrp_editSong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_editSong.Name = "tlStrp_editSong";
            this.tlStrp_editSong.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_editSong.Text = "Edit Song";
            this.tlStrp_editSong.Click += new System.EventHandler(this.tlStrp_editSong_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // tlStrp_addHeader
            // 
            this.tlStrp_addHeader.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_addHeader.Image = ((System.Drawing.Image)(ResourcesManager.HeaderIcon));
            this.tlStrp_addHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_addHeader.Name = "tlStrp_addHeader";
            this.tlStrp_addHeader.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_addHeader.Text = "Add section header";
            this.tlStrp_addHeader.Click += new System.EventHandler(this.tlStrp_addHeader_Click);
            // 
            // tlStrp_AddTimer
            // 
            this.tlStrp_AddTimer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_AddTimer.Image = ((System.Drawing.Image)(ResourcesManager.ClockIcon));
            this.tlStrp_AddTimer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_AddTimer.Name = "tlStrp_AddTimer";
            this.tlStrp_AddTimer.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_AddTimer.Text = "toolStripButton1";
            this.tlStrp_AddTimer.ToolTipText = "Clock / Timer";
            this.tlStrp_AddTimer.Click += new System.EventHandler(this.tlStrp_AddTimer_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 23);
            // 
            // tlStrp_moveSongUp
            // 
            this.tlStrp_moveSongUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_moveSongUp.Image = ((System.Drawing.Image)(ResourcesManager.moveUpIcon));
            this.tlStrp_moveSongUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_moveSongUp.Name = "tlStrp_moveSongUp";
            this.tlStrp_moveSongUp.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_moveSongUp.Text = "Move Up";
            this.tlStrp_moveSongUp.Click += new System.EventHandler(this.tlStrp_moveSongUp_Click);
            // 
            // tlStrp_moveSongDown
            // 
            this.tlStrp_moveSongDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_moveSongDown.Image = ((System.Drawing.Image)(ResourcesManager.moveDownIcon));
            this.tlStrp_moveSongDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_moveSongDown.Name = "tlStrp_moveSongDown";
            this.tlStrp_moveSongDown.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_moveSongDown.Text = "Move Down";
            this.tlStrp_moveSongDown.Click += new System.EventHandler(this.tlStrp_moveSongDown_Click);
            // 
            // tlStrp_removeFromService
            // 
            this.tlStrp_removeFromService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_removeFromService.Image = ((System.Drawing.Image)(ResourcesManager.RemovePlayListIcon));
            this.tlStrp_removeFromService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_removeFromService.Name = "tlStrp_removeFromService";
            this.tlStrp_removeFromService.Size = new System.Drawing.Size(23, 20);
            this.tlStrp_removeFromService.Text = "Remove From Service";
            this.tlStrp_removeFromService.Click += new System.EventHandler(this.tlStrp_removeFromService_Click);
            // 
            // lstBx_service
            // 
            this.lstBx_service.BibleIcon = null;
            this.lstBx_service.DisplayMember = "Name";
            this.lstBx_service.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBx_service.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstBx_service.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBx_service.ImageIcon = null;
            this.lstBx_service.ItemHeight = 15;
            this.lstBx_service.Location = new System.Drawing.Point(0, 23);
            this.lstBx_service.Name = "lstBx_service";
            this.lstBx_service.NoteIcon = null;
            this.lstBx_service.Size = new System.Drawing.Size(315, 391);
            this.lstBx_service.SlideIcon = null;
            this.lstBx_service.SongIcon = null;
            this.lstBx_service.StreamIcon = null;
            this.lstBx_service.TabIndex = 1;
            this.lstBx_service.TimeIcon = null;
            this.lstBx_service.ValueMember = "Index";
            this.lstBx_service.VideoIcon = null;
            this.lstBx_service.SelectedIndexChanged += new System.EventHandler(this.lstBx_service_SelectedIndexChanged);
            this.lstBx_service.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstBx_service_KeyDown);
            this.lstBx_service.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstBx_service_MouseDown);
            // 
            // cntxtMnu1_cut
            // 
            this.cntxtMnu1_cut.Name = "cntxtMnu1_cut";
            this.cntxtMnu1_cut.Size = new System.Drawing.Size(219, 22);
            this.cntxtMnu1_cut.Text = "Cut";
            this.cntxtMnu1_cut.Click += new System.EventHandler(this.cntxtMnu1_cut_Click);
            // 
            // ServiceListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstBx_service);
            this.Controls.Add(this.Panel_ServiceListBoxContainer);
            this.Controls.Add(this.toolStrip2);
            this.Name = "ServiceListControl";
            this.Size = new System.Drawing.Size(315, 414);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    }
}
