namespace DrareRa
{
    partial class ManageSongDatabase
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageSongDatabase));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tlStrp_addSong = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_editSong = new System.Windows.Forms.ToolStripButton();
            this.tlStrp_deleteSong = new System.Windows.Forms.ToolStripButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrp_addSong,
            this.tlStrp_editSong,
            this.tlStrp_deleteSong});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(825, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tlStrp_addSong
            // 
            this.tlStrp_addSong.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_addSong.Image = ResourcesManager.AddSongIcon;
            this.tlStrp_addSong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_addSong.Name = "tlStrp_addSong";
            this.tlStrp_addSong.Size = new System.Drawing.Size(23, 22);
            this.tlStrp_addSong.Text = "Add Song";
            this.tlStrp_addSong.Click += new System.EventHandler(this.tlStrp_addSong_Click);
            // 
            // tlStrp_editSong
            // 
            this.tlStrp_editSong.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_editSong.Image = ResourcesManager.EditSongIcon;
            this.tlStrp_editSong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_editSong.Name = "tlStrp_editSong";
            this.tlStrp_editSong.Size = new System.Drawing.Size(23, 22);
            this.tlStrp_editSong.Text = "Edit Song";
            this.tlStrp_editSong.Click += new System.EventHandler(this.tlStrp_editSong_Click);
            // 
            // tlStrp_deleteSong
            // 
            this.tlStrp_deleteSong.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrp_deleteSong.Image = ResourcesManager.DeleteSongIcon;
            this.tlStrp_deleteSong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStrp_deleteSong.Name = "tlStrp_deleteSong";
            this.tlStrp_deleteSong.Size = new System.Drawing.Size(23, 22);
            this.tlStrp_deleteSong.Text = "Delete Song From Database";
            this.tlStrp_deleteSong.Click += new System.EventHandler(this.tlStrp_deleteSong_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 25);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(825, 476);
            this.dataGridView1.TabIndex = 1;
            // 
            // ManageSongDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 501);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManageSongDatabase";
            this.Text = "Manage Song Database";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tlStrp_addSong;
        private System.Windows.Forms.ToolStripButton tlStrp_editSong;
        private System.Windows.Forms.ToolStripButton tlStrp_deleteSong;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
