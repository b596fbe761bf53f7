/*
 * Extends the WinForms text box with its own localized edit context menu for undo, cut, copy,
 * paste, delete and select all, and each item can be hidden separately. The constructor builds the
 * menu once from GetStandardCommands. Each time the menu opens, the Opening handler applies the
 * visibility flags and enables items from the box's current state, finding them by the names given
 * when they were built. Each click forwards to the matching text box operation, and turning
 * ShortcutsEnabled off detaches the menu altogether.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DrareRa.Resources;
using LangStrings = DrareRa.Languages.LangStrings;

namespace DrareRa.FormControls
{
    public class FWTextBox : TextBox
    {
        /// <summary>
        /// One menu instance is kept for the life of the control so that ShortcutsEnabled can
        /// detach it and later reattach the same one.
        /// </summary>
        ContextMenuStrip contextMenuStrip;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each flag is read only when the menu opens, so changing one takes effect at the next
        /// right-click; the DefaultValue attributes match the constructor's true, so the designer
        /// leaves unchanged flags out of generated code.
        /// </summary>
        [DefaultValue(true)]
        public bool UndoVisible { get; set; }
        [DefaultValue(true)]
        public bool CutVisible { get; set; }
        [DefaultValue(true)]
        public bool CopyVisible { get; set; }
        [DefaultValue(true)]
        public bool PasteVisible { get; set; }
        [DefaultValue(true)]
        public bool DeleteVisible { get; set; }
        [DefaultValue(true)]
        public bool SelectAllVisible { get; set; }

        /// <summary>
        /// Hides the base property so that disabling shortcuts also removes the custom menu, and
        /// enabling them puts the same menu instance back.
        /// </summary>
        [DefaultValue(true)]
        public new bool ShortcutsEnabled
        {
            get
            {
                return base.ShortcutsEnabled;
            }
            set
            {
                base.ShortcutsEnabled = value;

                if (value == true)
                {
                    this.ContextMenuStrip = this.contextMenuStrip;
                }
                else
                {
                    this.ContextMenuStrip = null;
                }
            }
        }

        public FWTextBox()
            : base()
        {
            this.InitializeComponent();

            this.contextMenuStrip = new ContextMenuStrip();

            UndoVisible = true;
            CutVisible = true;
            CopyVisible = true;
            PasteVisible = true;
            DeleteVisible = true;
            SelectAllVisible = true;

            // Items must be in the menu before the Opening handler runs, since it looks up each
            // one by name and indexes the result directly.
            this.contextMenuStrip.Items.AddRange(GetStandardCommands().ToArray());
            contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStrip1_Opening);
            this.ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Registers the box with a designer-supplied container so that it is disposed along with
        /// that container.
        /// </summary>
        public FWTextBox(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// Builds the seven items in display order. The Name strings are the keys the Opening
        /// handler uses, so renaming one here requires the same change there. Select all has no
        /// icon.
        /// </summary>
        IList<ToolStripItem> GetStandardCommands()
        {
            List<ToolStripItem> standardCommands = new List<ToolStripItem>();

            ToolStripItem item = new ToolStripMenuItem();
            item.Name = "edit_Undo";
            item.Text = LangStrings.TextContextMenu_Undo;
            item.Click += new EventHandler(Undo_Click);
            item.Image = Images.UndoIcon;
            standardCommands.Add(item);

            item = new ToolStripSeparator();
            item.Name = "sep_Undo";
            standardCommands.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "edit_Cut";
            item.Text = LangStrings.TextContextMenu_Cut;
            item.Click += new EventHandler(Cut_Click);
            item.Image = Images.CutIcon;
            standardCommands.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "edit_Copy";
            item.Text = LangStrings.TextContextMenu_Copy;
            item.Click += new EventHandler(Copy_Click);
            item.Image = Images.CopyIcon;
            standardCommands.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "edit_Paste";
            item.Text = LangStrings.TextContextMenu_Paste;
            item.Click += new EventHandler(Paste_Click);
            item.Image = Images.PasteIcon;
            standardCommands.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "edit_Delete";
            item.Text = LangStrings.TextContextMenu_Delete;
            item.Click += new EventHandler(Delete_Click);
            item.Image = Images.DeleteIcon;
            standardCommands.Add(item);

            item = new ToolStripSeparator();
            item.Name = "sep_SelectAll";
            standardCommands.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "edit_SelectAll";
            item.Text = LangStrings.TextContextMenu_SelectAll;
            item.Click += new EventHandler(SelectAll_Click);
            standardCommands.Add(item);

            return standardCommands;
        }

        void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.contextMenuStrip.Items["edit_Undo"].Visible = this.UndoVisible;
            // Each separator follows the flag of the item it sits next to, so hiding undo or
            // select all does not leave a stray divider.
            this.contextMenuStrip.Items["sep_Undo"].Visible = this.UndoVisible;
            this.contextMenuStrip.Items["edit_Cut"].Visible = this.CutVisible;
            this.contextMenuStrip.Items["edit_Copy"].Visible = this.CopyVisible;
            this.contextMenuStrip.Items["edit_Delete"].Visible = this.DeleteVisible;
            this.contextMenuStrip.Items["edit_Paste"].Visible = this.PasteVisible;
            this.contextMenuStrip.Items["sep_SelectAll"].Visible = this.SelectAllVisible;
            this.contextMenuStrip.Items["edit_SelectAll"].Visible = this.SelectAllVisible;

            // Enabled states are recomputed on every opening: undo follows CanUndo, cut, copy and
            // delete need a non-empty selection, paste needs text on the clipboard, and select all
            // needs some text in the box.
            if (this.CanUndo)
            {
                this.contextMenuStrip.Items["edit_Undo"].Enabled = true;
            }
            else
            {
                this.contextMenuStrip.Items["edit_Undo"].Enabled = false;
            }

            if (this.SelectedText.Length == 0)
            {
                this.contextMenuStrip.Items["edit_Cut"].Enabled = false;
                this.contextMenuStrip.Items["edit_Copy"].Enabled = false;
                this.contextMenuStrip.Items["edit_Delete"].Enabled = false;
            }
            else
            {
                this.contextMenuStrip.Items["edit_Cut"].Enabled = true;
                this.contextMenuStrip.Items["edit_Copy"].Enabled = true;
                this.contextMenuStrip.Items["edit_Delete"].Enabled = true;
            }

            if (Clipboard.ContainsText() == true)
            {
                this.contextMenuStrip.Items["edit_Paste"].Enabled = true;
            }
            else
            {
                this.contextMenuStrip.Items["edit_Paste"].Enabled = false;
            }

            if (this.Text.Length == 0)
            {
                this.contextMenuStrip.Items["edit_SelectAll"].Enabled = false;
            }
            else
            {
                this.contextMenuStrip.Items["edit_SelectAll"].Enabled = true;
            }

        }

        private void Undo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void Cut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void Paste_Click(object sender, EventArgs e)
        {
            base.Paste();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // Removes the selected range by rebuilding Text, then puts the caret where the
            // selection began. With Text "abcdef", start 2 and length 3, the result is "abf" with
            // the caret at 2. An empty selection leaves the text as it is.
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;

            Text = Text.Remove(selectionStart, selectionLength);
            SelectionStart = selectionStart;
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
             SelectAll();
        }

        /// <summary>
        /// Disposes the container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
