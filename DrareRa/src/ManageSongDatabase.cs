/*
 * Shows the songs of a SongDatabase in a read-only grid and turns the toolbar buttons into
 * NewSong, EditSong and DeleteSong events carrying a song filename. Each handler runs
 * synchronously, and the grid is then rebound to a fresh list of the database's songList values so
 * changes made by the handlers appear.
 */
using DrareRa.DataStructures;

namespace DrareRa
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using DrareRa.Resources;

    public partial class ManageSongDatabase : Form
    {
        private SongDatabase songDatabase;
        public SongEventHandler NewSong;
        public SongEventHandler EditSong;
        public SongEventHandler DeleteSong;

        public ManageSongDatabase(SongDatabase database)
        {
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }

            // Must be set before SetDataGridView, which reads songList; InitializeComponent must
            // also run first so dataGridView1 exists.
            songDatabase = database;

            InitializeComponent();

            SetDataGridView();

            // Replaces the designer's fixed button texts with localized strings.
            tlStrp_addSong.Text = string.Format(BasicView.AltText_CreateObject, LangStrings.Word_Song);
            tlStrp_editSong.Text = BasicView.AltText_EditSong;
            tlStrp_deleteSong.Text = BasicView.AltText_DeleteSong;

            Text = SongEdit.SongEdit_ManageSongDB;
        }

        /// <summary>
        /// With AutoGenerateColumns off, only these four columns appear, each bound by
        /// DataPropertyName to a property of the bound Song objects.
        /// </summary>
        public void SetDataGridView()
        {
            dataGridView1.AutoGenerateColumns = false;

            // ToList takes a snapshot, so the grid shows later database changes only when
            // DataSource is reassigned.
            dataGridView1.DataSource = songDatabase.songList.Values.ToList();

            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            
            dataGridView1.Columns.Add("name", LangStrings.Word_SongTitle);
            dataGridView1.Columns["name"].DataPropertyName = "Name";

            dataGridView1.Columns.Add("author", SongEdit.SongEdit_Authors);
            dataGridView1.Columns["author"].DataPropertyName = "AllAuthorsAsString";

            dataGridView1.Columns.Add("version", LangStrings.Word_Version);
            dataGridView1.Columns["version"].DataPropertyName = "Version";

            dataGridView1.Columns.Add("Filename", SongEdit.SongEdit_Filename);
            dataGridView1.Columns["Filename"].DataPropertyName = "Filename";
        }

        private void tlStrp_addSong_Click(object sender, EventArgs e)
        {
            if (NewSong != null)
            {
                // An empty filename signals that no existing song is being edited.
                NewSong(this, new SongEventArgs(string.Empty));
            }

            dataGridView1.DataSource = songDatabase.songList.Values.ToList();
        }

        private void tlStrp_editSong_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                if (EditSong != null)
                {
                    // Only the first selected row is edited, even when several are selected.
                    EditSong(this,
                        new SongEventArgs(
                            ((Song)dataGridView1.SelectedRows[0].DataBoundItem)
                                         .Filename
                    ));
                }
            }

            dataGridView1.DataSource = songDatabase.songList.Values.ToList();
        }

        private void tlStrp_deleteSong_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                if (DeleteSong != null)
                {
                    // DeleteSong is raised once per selected row.
                    foreach (DataGridViewRow selectedRow in dataGridView1.SelectedRows)
                    {
                        DeleteSong(this, new SongEventArgs(((Song)selectedRow.DataBoundItem).Filename));
                    }
                }
            }

            // Unlike the other rebinds, this list is sorted by Name.
            dataGridView1.DataSource = songDatabase.songList.Values.OrderBy(x => x.Name).ToList(); ;
        }
    }
}
