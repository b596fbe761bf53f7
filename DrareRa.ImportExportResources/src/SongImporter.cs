/*
 * A wizard dialog that lets the user pick a song format, choose files and import them into a
 * SongDatabase. Its pages sit in a HiddenTabControl, and the Back and Next handlers move between
 * them by setting SelectedTab. The format picked on the first page sets the file dialog filter and
 * decides the next page. At Start it also decides how each file is converted. OpenSong and Words
 * of Worship files are converted into a temporary directory and the resulting path is handed to
 * ImportSong, while OpenLyrics paths are handed over unchanged; one result line per file is added
 * to listBox1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DrareRa.DataStructures;
using DrareRa.FormControls;
using DrareRa.Resources;

namespace DrareRa.ImportExportResources {
    /// <summary>Contains methods and properties for the Song Importer form.</summary>
    public class SongImporter : Form {
        /// <summary>
        /// Target of every import; btn_start_Click calls ImportSong on it and reads its songList
        /// for the success message.
        /// </summary>
        SongDatabase songDatabase;
        private IContainer components;
        private HiddenTabControl tabPages;
        private TabPage tab_selectFormat;
        private TabPage tab_selectFiles;
        private Button btn_next1;
        private Button btn_cancel1;
        private ListBox lstBx_importType;
        private Button btn_back2;
        private Button btn_next2;
        private Button btn_cancel2;
        private Button btn_addFiles;
        private ListBox lstBx_filesList;
        private OpenFileDialog openFileDialog1;
        private Button btn_deleteFile;
        private TabPage tab_importFiles;
        private Button btn_finish;
        private ListBox listBox1;
        private Button btn_start;
        private Button btn_back3;
        private Label lbl_selectImport;
        private Label lbl_selectFiles;
        private TabPage tab_singleFile;
        private Button btn_back2_1;
        private Button btn_next2_1;
        private Button btn_cancel2_1;
        private Label lbl_startImport;

        /// <summary>
        /// The right-to-left choice is made from the current UI culture before the controls are
        /// built. The designer captions set in InitializeComponent are then overwritten with
        /// localized resource strings, so changing a caption in the designer has no visible effect.
        /// </summary>
        public SongImporter(SongDatabase songDatabase) {
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft) {
                this.RightToLeft = RightToLeft.Yes;
            }
            InitializeComponent();
            this.songDatabase = songDatabase;
            
            this.Height -= 18;

            lbl_selectFiles.Text = ImportWizard.Import_SelectFiles;
            lbl_selectImport.Text = ImportWizard.Import_SelectFormat;
            lbl_startImport.Text = ImportWizard.Import_StartImport;

            btn_back2.Text = MessageBoxes.MsgBx_Option_Back;
            btn_back2_1.Text = MessageBoxes.MsgBx_Option_Back;
            btn_back3.Text = MessageBoxes.MsgBx_Option_Back;
            btn_cancel1.Text = MessageBoxes.MsgBx_Option_Cancel;
            btn_cancel2.Text = MessageBoxes.MsgBx_Option_Cancel;
            btn_cancel2_1.Text = MessageBoxes.MsgBx_Option_Cancel;
            btn_addFiles.Text = ImportWizard.Import_AddFiles;
            btn_deleteFile.Text = ImportWizard.Import_DeleteFiles;
            btn_finish.Text = MessageBoxes.MsgBx_Option_Finish;
            btn_next1.Text = MessageBoxes.MsgBx_Option_Next;
            btn_next2.Text = MessageBoxes.MsgBx_Option_Next;
            btn_next2_1.Text = MessageBoxes.MsgBx_Option_Next;
            btn_start.Text = MessageBoxes.MsgBx_Option_Start;
        }

        /// <summary>
        /// Shared by all three Cancel buttons. btn_cancel1 is also the form's CancelButton, so
        /// pressing Escape on any page runs this too.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The file list is cleared on every format change, because btn_start_Click applies the
        /// format selected at that moment to every listed file. A format with no case below keeps
        /// whatever filter was set before.
        /// </summary>
        private void lstBx_importType_SelectedIndexChanged(object sender, EventArgs e) {
            lstBx_filesList.Items.Clear();

            if (lstBx_importType.SelectedIndex != -1) {
                btn_next1.Enabled = true;
                switch (lstBx_importType.SelectedItem.ToString()) {
                    case "OpenLyrics":
                        openFileDialog1.Filter = "Xml files (*.xml)|*.xml|All Files|*.*";
                        break;
                    case "OpenSong":
                        openFileDialog1.Filter = "All Files|*.*";
                        break;
                    case "Zionworx 2.6":
                        openFileDialog1.Filter = "All Files|*.*";
                        break;
                    case "Words of Worship":
                        openFileDialog1.Filter = "Words of Worship Songs|*.wsg;*.wow-song|All Files|*.*";
                        break;
                }
            } else {
                btn_next1.Enabled = false;

            }
        }

        /// <summary>
        /// Zionworx 2.6 goes to the single-file page and the other named formats go to the
        /// multi-file page. An unmatched label leaves the current page showing.
        /// </summary>
        private void btn_next1_Click(object sender, EventArgs e) {
            switch (lstBx_importType.SelectedItem.ToString()) {
                case "OpenLyrics": case "OpenSong": case "Words of Worship":
                    tabPages.SelectedTab = tab_selectFiles;
                    break;
                case "Zionworx 2.6":
                    tabPages.SelectedTab = tab_singleFile;
                    break;
            }
            
        }

        private void btn_back2_Click(object sender, EventArgs e) {
            tabPages.SelectedTab = tab_selectFormat;
        }

        /// <summary>
        /// Wired to both btn_next2 and btn_next2_1.
        /// </summary>
        private void btn_next2_Click(object sender, EventArgs e) {
            tabPages.SelectedTab = tab_importFiles;
        }

        /// <summary>
        /// openFileDialog1 allows multiple selection. Only paths that exist on disk are added, and
        /// a path already in the list is added again. Next is enabled only while at least one file
        /// is listed.
        /// </summary>
        private void btn_addFiles_Click(object sender, EventArgs e) {
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                foreach (string file in openFileDialog1.FileNames) {
                    if (File.Exists(file)) {
                        lstBx_filesList.Items.Add(file);
                    }
                }
            }
            btn_next2.Enabled = lstBx_filesList.Items.Count > 0;
        }

        /// <summary>
        /// Always removes the first selected index. Each removal shifts later items down and
        /// updates SelectedIndices, so with items 1 and 3 selected, removing 1 leaves the old item
        /// 3 selected at index 2, and the loop ends once nothing remains selected.
        /// </summary>
        private void btn_deleteFile_Click(object sender, EventArgs e) {
            while (lstBx_filesList.SelectedIndices.Count > 0) {
                lstBx_filesList.Items.RemoveAt(lstBx_filesList.SelectedIndices[0]);
            }
        }

        private void btn_back3_Click(object sender, EventArgs e) {
            tabPages.SelectedTab = tab_selectFiles;
        }

        private void btn_finish_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Back and Start are disabled so the run cannot be repeated or left halfway. A unique
        /// temporary directory is made by taking a fresh temp file name, deleting that file and
        /// creating a directory with the same path.
        /// </summary>
        private void btn_start_Click(object sender, EventArgs e) {
            btn_back3.Enabled = false;
            btn_start.Enabled = false;
            string tempFile = Path.GetTempFileName();
            File.Delete(tempFile);
            Directory.CreateDirectory(tempFile);
            string tempFileZW;
            string tempFileOS;
            string tempFileWOW;
            foreach (string filePath in lstBx_filesList.Items) {
                // Reset for each file; an empty value means no importable path, because a
                // conversion threw or the format had no case here.
                tempFileZW = "";
                switch (lstBx_importType.SelectedItem.ToString()) {
                    case "OpenLyrics":
                        tempFileZW = filePath;
                        break;
                    case "OpenSong":
                        try {
                            // The reader writes into the temp directory and returns a name
                            // relative to it, which is then joined with a backslash.
                            tempFileOS = ReadOpenSong.ReadFile(filePath, tempFile);
                            tempFileZW = tempFile + "\\" + tempFileOS;
                        }
                        catch {
                        }
                        break;
                    case "Words of Worship":
                        try {
                            tempFileWOW = ReadWoW.ReadFile(filePath, tempFile);
                            tempFileZW = tempFile + "\\" + tempFileWOW;
                        }
                        catch {
                        }
                        break;
                }
                // Short-circuit evaluation means ImportSong is not called when there is no path.
                if (tempFileZW == "" || songDatabase.ImportSong(tempFileZW) == false) {
                    listBox1.Items.Add(String.Format(MessageBoxes.MsgBx_SongImportFail, filePath));
                } else {
                    // The title comes from the last entry of songList.Values, not from the file
                    // just processed.
                    listBox1.Items.Add("Added song '" + songDatabase.songList.Values.Last().Titles[0].Content + "' to database.");
                }
            }
            // Finish becomes available only after every listed file has been attempted.
            btn_finish.Enabled = true;
        }

        /// <summary>
        /// Items are owner-drawn 50 pixels high. A 40x40 icon sits at offset 5,5 and the text
        /// starts 50 pixels in. The index check skips drawing when DrawItem arrives with -1 or an
        /// index past the item count; the background is still painted.
        /// </summary>
        private void lstBx_importType_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();
            Brush textBrush = Brushes.Black;
            if (lstBx_importType.Items.Count > e.Index && e.Index > -1) {
                string label = lstBx_importType.Items[e.Index].ToString();
                Rectangle r = new Rectangle(e.Bounds.X + 50, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height).RectangleRTL(e.Bounds.Width);
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                e.Graphics.DrawString(label, lstBx_importType.Font, textBrush, r, new StringFormat(StringFormat.GenericDefault) { LineAlignment = StringAlignment.Center });
                Image img = null;
                switch (label) {
                    case "OpenLyrics":
                        img = Images.openlyrics;
                        break;
                    case "OpenSong":
                        img = Images.opensong;
                        break;
                    case "Zionworx 2.6":
                        img = Images.zionworx;
                        break;
                    case "Words of Worship":
                        img = Images.wordsofworship;
                        break;
                }

                if (img != null) {
                    e.Graphics.DrawImage(img, new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 5, 40, 40));
                }
            }

        }

        private void tabPages_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Disposes the designer components container, when one exists, along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four pages and their buttons. The format list is filled with three labels,
        /// and btn_cancel1 is made the form's CancelButton; the wizard starts on tab_selectFormat.
        /// </summary>
        private void InitializeComponent() {
            this.openFileDialog1 = new OpenFileDialog();
            this.btn_cancel1 = new Button();
            this.tabPages = new HiddenTabControl();
            this.tab_selectFormat = new TabPage();
            this.lbl_selectImport = new Label();
            this.btn_next1 = new Button();
            this.lstBx_importType = new ListBox();
            this.tab_selectFiles = new TabPage();
            this.lbl_selectFiles = new Label();
            this.btn_deleteFile = new Button();
            this.btn_addFiles = new Button();
            this.lstBx_filesList = new ListBox();
            this.btn_back2 = new Button();
            this.btn_next2 = new Button();
            this.btn_cancel2 = new Button();
            this.tab_singleFile = new TabPage();
            this.btn_back2_1 = new Button();
            this.btn_next2_1 = new Button();
            this.btn_cancel2_1 = new Button();
            this.tab_importFiles = new TabPage();
            this.lbl_startImport = new Label();
            this.btn_back3 = new Button();
            this.btn_start = new Button();
            this.btn_finish = new Button();
            this.listBox1 = new ListBox();
            this.tabPages.SuspendLayout();
            this.tab_selectFormat.SuspendLayout();
            this.tab_selectFiles.SuspendLayout();
            this.tab_singleFile.SuspendLayout();
            this.tab_importFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // btn_cancel1
            // 
            this.btn_cancel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_cancel1.DialogResult = DialogResult.Cancel;
            this.btn_cancel1.Location = new Point(381, 287);
            this.btn_cancel1.Name = "btn_cancel1";
            this.btn_cancel1.Size = new Size(75, 23);
            this.btn_cancel1.TabIndex = 1;
            this.btn_cancel1.Text = "Cancel";
            this.btn_cancel1.UseVisualStyleBackColor = true;
            this.btn_cancel1.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // tabPages
            // 
            this.tabPages.Controls.Add(this.tab_selectFormat);
            this.tabPages.Controls.Add(this.tab_selectFiles);
            this.tabPages.Controls.Add(this.tab_singleFile);
            this.tabPages.Controls.Add(this.tab_importFiles);
            this.tabPages.Dock = DockStyle.Fill;
            this.tabPages.Location = new Point(0, 0);
            this.tabPages.Name = "tabPages";
            this.tabPages.SelectedIndex = 0;
            this.tabPages.Size = new Size(472, 344);
            this.tabPages.TabIndex = 0;
            this.tabPages.SelectedIndexChanged += new EventHandler(this.tabPages_SelectedIndexChanged);
            // 
            // tab_selectFormat
            // 
            this.tab_selectFormat.Controls.Add(this.lbl_selectImport);
            this.tab_selectFormat.Controls.Add(this.btn_next1);
            this.tab_selectFormat.Controls.Add(this.btn_cancel1);
            this.tab_selectFormat.Controls.Add(this.lstBx_importType);
            this.tab_selectFormat.Location = new Point(4, 22);
            this.tab_selectFormat.Name = "tab_selectFormat";
            this.tab_selectFormat.Padding = new Padding(3);
            this.tab_selectFormat.Size = new Size(464, 318);
            this.tab_selectFormat.TabIndex = 0;
            this.tab_selectFormat.Text = "Format";
            this.tab_selectFormat.UseVisualStyleBackColor = true;
            // 
            // lbl_selectImport
            // 
            this.lbl_selectImport.AutoSize = true;
            this.lbl_selectImport.Location = new Point(8, 9);
            this.lbl_selectImport.Name = "lbl_selectImport";
            this.lbl_selectImport.Size = new Size(121, 13);
            this.lbl_selectImport.TabIndex = 3;
            this.lbl_selectImport.Text = "Select a format to import";
            // 
            // btn_next1
            // 
            this.btn_next1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_next1.Enabled = false;
            this.btn_next1.Location = new Point(300, 287);
            this.btn_next1.Name = "btn_next1";
            this.btn_next1.Size = new Size(75, 23);
            this.btn_next1.TabIndex = 2;
            this.btn_next1.Text = "Next";
            this.btn_next1.UseVisualStyleBackColor = true;
            this.btn_next1.Click += new EventHandler(this.btn_next1_Click);
            // 
            // lstBx_importType
            // 
            this.lstBx_importType.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstBx_importType.DrawMode = DrawMode.OwnerDrawFixed;
            this.lstBx_importType.FormattingEnabled = true;
            this.lstBx_importType.ItemHeight = 50;
            this.lstBx_importType.Items.AddRange(new object[] {
                "OpenSong",
                "OpenLyrics",
                "Words of Worship"});
            this.lstBx_importType.Location = new Point(8, 25);
            this.lstBx_importType.Name = "lstBx_importType";
            this.lstBx_importType.Size = new Size(448, 254);
            this.lstBx_importType.TabIndex = 0;
            this.lstBx_importType.DrawItem += new DrawItemEventHandler(this.lstBx_importType_DrawItem);
            this.lstBx_importType.SelectedIndexChanged += new EventHandler(this.lstBx_importType_SelectedIndexChanged);
            // 
            // tab_selectFiles
            // 
            this.tab_selectFiles.Controls.Add(this.lbl_selectFiles);
            this.tab_selectFiles.Controls.Add(this.btn_deleteFile);
            this.tab_selectFiles.Controls.Add(this.btn_addFiles);
            this.tab_selectFiles.Controls.Add(this.lstBx_filesList);
            this.tab_selectFiles.Controls.Add(this.btn_back2);
            this.tab_selectFiles.Controls.Add(this.btn_next2);
            this.tab_selectFiles.Controls.Add(this.btn_cancel2);
            this.tab_selectFiles.Location = new Point(4, 22);
            this.tab_selectFiles.Name = "tab_selectFiles";
            this.tab_selectFiles.Padding = new Padding(3);
            this.tab_selectFiles.Size = new Size(464, 318);
            this.tab_selectFiles.TabIndex = 1;
            this.tab_selectFiles.Text = "Files";
            this.tab_selectFiles.UseVisualStyleBackColor = true;
            // 
            // lbl_selectFiles
            // 
            this.lbl_selectFiles.AutoSize = true;
            this.lbl_selectFiles.Location = new Point(8, 9);
            this.lbl_selectFiles.Name = "lbl_selectFiles";
            this.lbl_selectFiles.Size = new Size(110, 13);
            this.lbl_selectFiles.TabIndex = 9;
            this.lbl_selectFiles.Text = "Select a files to import";
            // 
            // btn_deleteFile
            // 
            this.btn_deleteFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_deleteFile.Location = new Point(381, 243);
            this.btn_deleteFile.Name = "btn_deleteFile";
            this.btn_deleteFile.Size = new Size(75, 23);
            this.btn_deleteFile.TabIndex = 8;
            this.btn_deleteFile.Text = "Delete";
            this.btn_deleteFile.UseVisualStyleBackColor = true;
            this.btn_deleteFile.Click += new EventHandler(this.btn_deleteFile_Click);
            // 
            // btn_addFiles
            // 
            this.btn_addFiles.Anchor = AnchorStyles.Top;
            this.btn_addFiles.Location = new Point(195, 243);
            this.btn_addFiles.Name = "btn_addFiles";
            this.btn_addFiles.Size = new Size(75, 23);
            this.btn_addFiles.TabIndex = 7;
            this.btn_addFiles.Text = "Add Files";
            this.btn_addFiles.UseVisualStyleBackColor = true;
            this.btn_addFiles.Click += new EventHandler(this.btn_addFiles_Click);
            // 
            // lstBx_filesList
            // 
            this.lstBx_filesList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lstBx_filesList.FormattingEnabled = true;
            this.lstBx_filesList.Location = new Point(8, 25);
            this.lstBx_filesList.Name = "lstBx_filesList";
            this.lstBx_filesList.SelectionMode = SelectionMode.MultiExtended;
            this.lstBx_filesList.Size = new Size(448, 212);
            this.lstBx_filesList.TabIndex = 6;
            // 
            // btn_back2
            // 
            this.btn_back2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_back2.Location = new Point(219, 287);
            this.btn_back2.Name = "btn_back2";
            this.btn_back2.Size = new Size(75, 23);
            this.btn_back2.TabIndex = 5;
            this.btn_back2.Text = "Back";
            this.btn_back2.UseVisualStyleBackColor = true;
            this.btn_back2.Click += new EventHandler(this.btn_back2_Click);
            // 
            // btn_next2
            // 
            this.btn_next2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_next2.Enabled = false;
            this.btn_next2.Location = new Point(300, 287);
            this.btn_next2.Name = "btn_next2";
            this.btn_next2.Size = new Size(75, 23);
            this.btn_next2.TabIndex = 4;
            this.btn_next2.Text = "Next";
            this.btn_next2.UseVisualStyleBackColor = true;
            this.btn_next2.Click += new EventHandler(this.btn_next2_Click);
            // 
            // btn_cancel2
            // 
            this.btn_cancel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_cancel2.Location = new Point(381, 287);
            this.btn_cancel2.Name = "btn_cancel2";
            this.btn_cancel2.Size = new Size(75, 23);
            this.btn_cancel2.TabIndex = 3;
            this.btn_cancel2.Text = "Cancel";
            this.btn_cancel2.UseVisualStyleBackColor = true;
            this.btn_cancel2.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // tab_singleFile
            // 
            this.tab_singleFile.Controls.Add(this.btn_back2_1);
            this.tab_singleFile.Controls.Add(this.btn_next2_1);
            this.tab_singleFile.Controls.Add(this.btn_cancel2_1);
            this.tab_singleFile.Location = new Point(4, 22);
            this.tab_singleFile.Name = "tab_singleFile";
            this.tab_singleFile.Padding = new Padding(3);
            this.tab_singleFile.Size = new Size(464, 318);
            this.tab_singleFile.TabIndex = 3;
            this.tab_singleFile.Text = "File";
            this.tab_singleFile.UseVisualStyleBackColor = true;
            // 
            // btn_back2_1
            // 
            this.btn_back2_1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_back2_1.Location = new Point(219, 287);
            this.btn_back2_1.Name = "btn_back2_1";
            this.btn_back2_1.Size = new Size(75, 23);
            this.btn_back2_1.TabIndex = 8;
            this.btn_back2_1.Text = "Back";
            this.btn_back2_1.UseVisualStyleBackColor = true;
            this.btn_back2_1.Click += new EventHandler(this.btn_back2_Click);
            // 
            // btn_next2_1
            // 
            this.btn_next2_1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_next2_1.Enabled = false;
            this.btn_next2_1.Location = new Point(300, 287);
            this.btn_next2_1.Name = "btn_next2_1";
            this.btn_next2_1.Size = new Size(75, 23);
            this.btn_next2_1.TabIndex = 7;
            this.btn_next2_1.Text = "Next";
            this.btn_next2_1.UseVisualStyleBackColor = true;
            this.btn_next2_1.Click += new EventHandler(this.btn_next2_Click);
            // 
            // btn_cancel2_1
            // 
            this.btn_cancel2_1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_cancel2_1.Location = new Point(381, 287);
            this.btn_cancel2_1.Name = "btn_cancel2_1";
            this.btn_cancel2_1.Size = new Size(75, 23);
            this.btn_cancel2_1.TabIndex = 6;
            this.btn_cancel2_1.Text = "Cancel";
            this.btn_cancel2_1.UseVisualStyleBackColor = true;
            this.btn_cancel2_1.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // tab_importFiles
            // 
            this.tab_importFiles.Controls.Add(this.lbl_startImport);
            this.tab_importFiles.Controls.Add(this.btn_back3);
            this.tab_importFiles.Controls.Add(this.btn_start);
            this.tab_importFiles.Controls.Add(this.btn_finish);
            this.tab_importFiles.Controls.Add(this.listBox1);
            this.tab_importFiles.Location = new Point(4, 22);
            this.tab_importFiles.Name = "tab_importFiles";
            this.tab_importFiles.Size = new Size(464, 318);
            this.tab_importFiles.TabIndex = 2;
            this.tab_importFiles.Text = "Import";
            this.tab_importFiles.UseVisualStyleBackColor = true;
            // 
            // lbl_startImport
            // 
            this.lbl_startImport.AutoSize = true;
            this.lbl_startImport.Location = new Point(8, 9);
            this.lbl_startImport.Name = "lbl_startImport";
            this.lbl_startImport.Size = new Size(172, 13);
            this.lbl_startImport.TabIndex = 12;
            this.lbl_startImport.Text = "Click Start to begin importing songs";
            // 
            // btn_back3
            // 
            this.btn_back3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_back3.Location = new Point(219, 287);
            this.btn_back3.Name = "btn_back3";
            this.btn_back3.Size = new Size(75, 23);
            this.btn_back3.TabIndex = 11;
            this.btn_back3.Text = "Back";
            this.btn_back3.UseVisualStyleBackColor = true;
            this.btn_back3.Click += new EventHandler(this.btn_back3_Click);
            // 
            // btn_start
            // 
            this.btn_start.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_start.Location = new Point(300, 287);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new Size(75, 23);
            this.btn_start.TabIndex = 10;
            this.btn_start.Text = "Start";
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new EventHandler(this.btn_start_Click);
            // 
            // btn_finish
            // 
            this.btn_finish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_finish.Enabled = false;
            this.btn_finish.Location = new Point(381, 287);
            this.btn_finish.Name = "btn_finish";
            this.btn_finish.Size = new Size(75, 23);
            this.btn_finish.TabIndex = 9;
            this.btn_finish.Text = "Finish";
            this.btn_finish.UseVisualStyleBackColor = true;
            this.btn_finish.Click += new EventHandler(this.btn_finish_Click);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new Point(8, 25);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = SelectionMode.MultiExtended;
            this.listBox1.Size = new Size(448, 186);
            this.listBox1.TabIndex = 7;
            // 
            // SongImporter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel1;
            this.ClientSize = new Size(472, 344);
            this.ControlBox = false;
            this.Controls.Add(this.tabPages);
            this.Name = "SongImporter";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Song Importer";
            this.tabPages.ResumeLayout(false);
            this.tab_selectFormat.ResumeLayout(false);
            this.tab_selectFormat.PerformLayout();
            this.tab_selectFiles.ResumeLayout(false);
            this.tab_selectFiles.PerformLayout();
            this.tab_singleFile.ResumeLayout(false);
            this.tab_importFiles.ResumeLayout(false);
            this.tab_importFiles.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
