namespace DrareRa.FormControls
{
    partial class LyricsGUIEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LyricsGUIEditor));
            this.lyricsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_addEnding = new System.Windows.Forms.Button();
            this.btn_addBridge = new System.Windows.Forms.Button();
            this.btn_addPreChorus = new System.Windows.Forms.Button();
            this.btn_addChorus = new System.Windows.Forms.Button();
            this.btn_addVerse = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.addVerseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addChorusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addPreChorusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addBridgeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addEnfingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrp_addRepeated = new System.Windows.Forms.ToolStripButton();
            this.timerScroll = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lyricsPanel
            // 
            this.lyricsPanel.AllowDrop = true;
            this.lyricsPanel.AutoScroll = true;
            this.lyricsPanel.AutoSize = true;
            this.lyricsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lyricsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.lyricsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyricsPanel.Location = new System.Drawing.Point(0, 54);
            this.lyricsPanel.Name = "lyricsPanel";
            this.lyricsPanel.Size = new System.Drawing.Size(528, 352);
            this.lyricsPanel.TabIndex = 3;
            this.lyricsPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.onDragDrop);
            this.lyricsPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.onDragEnter);
            this.lyricsPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.onDragOver);
            this.lyricsPanel.Resize += new System.EventHandler(this.flowLayoutPanel1_Resize);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_addEnding);
            this.panel1.Controls.Add(this.btn_addBridge);
            this.panel1.Controls.Add(this.btn_addPreChorus);
            this.panel1.Controls.Add(this.btn_addChorus);
            this.panel1.Controls.Add(this.btn_addVerse);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 29);
            this.panel1.TabIndex = 2;
            this.panel1.Visible = false;
            // 
            // btn_addEnding
            // 
            this.btn_addEnding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(125)))), ((int)(((byte)(147)))));
            this.btn_addEnding.Location = new System.Drawing.Point(343, 3);
            this.btn_addEnding.Name = "btn_addEnding";
            this.btn_addEnding.Size = new System.Drawing.Size(75, 23);
            this.btn_addEnding.TabIndex = 4;
            this.btn_addEnding.Text = "Add Ending";
            this.btn_addEnding.UseVisualStyleBackColor = false;
            this.btn_addEnding.Click += new System.EventHandler(this.btn_addEnding_Click);
            // 
            // btn_addBridge
            // 
            this.btn_addBridge.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(165)))), ((int)(((byte)(100)))));
            this.btn_addBridge.Location = new System.Drawing.Point(262, 3);
            this.btn_addBridge.Name = "btn_addBridge";
            this.btn_addBridge.Size = new System.Drawing.Size(75, 23);
            this.btn_addBridge.TabIndex = 3;
            this.btn_addBridge.Text = "Add Bridge";
            this.btn_addBridge.UseVisualStyleBackColor = false;
            this.btn_addBridge.Click += new System.EventHandler(this.btn_addBridge_Click);
            // 
            // btn_addPreChorus
            // 
            this.btn_addPreChorus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(222)))), ((int)(((byte)(106)))));
            this.btn_addPreChorus.Location = new System.Drawing.Point(165, 3);
            this.btn_addPreChorus.Name = "btn_addPreChorus";
            this.btn_addPreChorus.Size = new System.Drawing.Size(91, 23);
            this.btn_addPreChorus.TabIndex = 2;
            this.btn_addPreChorus.Text = "Add PreChorus";
            this.btn_addPreChorus.UseVisualStyleBackColor = false;
            this.btn_addPreChorus.Click += new System.EventHandler(this.btn_addPreChorus_Click);
            // 
            // btn_addChorus
            // 
            this.btn_addChorus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btn_addChorus.Location = new System.Drawing.Point(84, 3);
            this.btn_addChorus.Name = "btn_addChorus";
            this.btn_addChorus.Size = new System.Drawing.Size(75, 23);
            this.btn_addChorus.TabIndex = 1;
            this.btn_addChorus.Text = "Add Chorus";
            this.btn_addChorus.UseVisualStyleBackColor = false;
            this.btn_addChorus.Click += new System.EventHandler(this.btn_addChorus_Click);
            // 
            // btn_addVerse
            // 
            this.btn_addVerse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(140)))), ((int)(((byte)(178)))));
            this.btn_addVerse.Location = new System.Drawing.Point(3, 3);
            this.btn_addVerse.Name = "btn_addVerse";
            this.btn_addVerse.Size = new System.Drawing.Size(75, 23);
            this.btn_addVerse.TabIndex = 0;
            this.btn_addVerse.Text = "Add Verse";
            this.btn_addVerse.UseVisualStyleBackColor = false;
            this.btn_addVerse.Click += new System.EventHandler(this.btn_addVerse_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.tlStrp_addRepeated});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(528, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addVerseToolStripMenuItem1,
            this.addChorusToolStripMenuItem1,
            this.addPreChorusToolStripMenuItem1,
            this.addBridgeToolStripMenuItem1,
            this.addEnfingToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(96, 22);
            this.toolStripDropDownButton1.Text = "Add New Item";
            // 
            // addVerseToolStripMenuItem1
            // 
            this.addVerseToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(140)))), ((int)(((byte)(178)))));
            this.addVerseToolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addVerseToolStripMenuItem1.Name = "addVerseToolStripMenuItem1";
            this.addVerseToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.addVerseToolStripMenuItem1.Text = "Add Verse";
            this.addVerseToolStripMenuItem1.Click += new System.EventHandler(this.btn_addVerse_Click);
            // 
            // addChorusToolStripMenuItem1
            // 
            this.addChorusToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.addChorusToolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addChorusToolStripMenuItem1.Name = "addChorusToolStripMenuItem1";
            this.addChorusToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.addChorusToolStripMenuItem1.Text = "Add Chorus";
            this.addChorusToolStripMenuItem1.Click += new System.EventHandler(this.btn_addChorus_Click);
            // 
            // addPreChorusToolStripMenuItem1
            // 
            this.addPreChorusToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(222)))), ((int)(((byte)(106)))));
            this.addPreChorusToolStripMenuItem1.Name = "addPreChorusToolStripMenuItem1";
            this.addPreChorusToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.addPreChorusToolStripMenuItem1.Text = "Add PreChorus";
            this.addPreChorusToolStripMenuItem1.Click += new System.EventHandler(this.btn_addPreChorus_Click);
            // 
            // addBridgeToolStripMenuItem1
            // 
            this.addBridgeToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(165)))), ((int)(((byte)(100)))));
            this.addBridgeToolStripMenuItem1.Name = "addBridgeToolStripMenuItem1";
            this.addBridgeToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.addBridgeToolStripMenuItem1.Text = "Add Bridge";
            this.addBridgeToolStripMenuItem1.Click += new System.EventHandler(this.btn_addBridge_Click);
            // 
            // addEnfingToolStripMenuItem
            // 
            this.addEnfingToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(125)))), ((int)(((byte)(147)))));
            this.addEnfingToolStripMenuItem.Name = "addEnfingToolStripMenuItem";
            this.addEnfingToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.addEnfingToolStripMenuItem.Text = "Add Ending";
            this.addEnfingToolStripMenuItem.Click += new System.EventHandler(this.btn_addEnding_Click);
            // 
            // tlStrp_addRepeated
            // 
            this.tlStrp_addRepeated.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlStrp_addRepeated.Image = ((System.Drawing.Image)(resources.GetObject("tlStrp_addRepeated.Image")));
            this.tlStrp_addRepeated.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_addRepeated.Name = "tlStrp_addRepeated";
            this.tlStrp_addRepeated.Size = new System.Drawing.Size(112, 22);
            this.tlStrp_addRepeated.Text = "Add Repeated Item";
            this.tlStrp_addRepeated.Click += new System.EventHandler(this.tlStrp_addRepeated_Click);
            // 
            // timerScroll
            // 
            this.timerScroll.Interval = 10;
            this.timerScroll.Tick += new System.EventHandler(this.timerScroll_Tick);
            // 
            // LyricsGUIEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lyricsPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "LyricsGUIEditor";
            this.Size = new System.Drawing.Size(528, 406);
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel lyricsPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_addEnding;
        private System.Windows.Forms.Button btn_addBridge;
        private System.Windows.Forms.Button btn_addPreChorus;
        private System.Windows.Forms.Button btn_addChorus;
        private System.Windows.Forms.Button btn_addVerse;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem addVerseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addChorusToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addPreChorusToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addBridgeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addEnfingToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tlStrp_addRepeated;
        private System.Windows.Forms.Timer timerScroll;
    }
}
