/*
 * Lets the user reset the database folder to the standard location or browse for a new one. The
 * chosen path goes into the location text box and is then handed to all seven background editors,
 * so their folder matches what the box shows. A cancelled browse dialog changes nothing.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Events
		/// <summary>
		/// Shows the standard location. The background editors are given the same location,
		/// while Settings.DatabaseLocation is not changed by this handler.
		/// </summary>
		private void btn_dbLocationDefault_Click(object sender, EventArgs e)
		{
			this.txtBx_dbLocation.Text = ApplicationSettings.StandardDBLocation();

			// Every editor reads the text box just set, so all seven get the same string.
			this.backgroundEditor_song.DatabaseFolder = this.txtBx_dbLocation.Text;
			this.backgroundEditor_bible.DatabaseFolder = this.txtBx_dbLocation.Text;
			this.backgroundEditor_note.DatabaseFolder = this.txtBx_dbLocation.Text;
			this.backgroundEditor_image.DatabaseFolder = this.txtBx_dbLocation.Text;
			this.backgroundEditor_video.DatabaseFolder = this.txtBx_dbLocation.Text;
			this.backgroundEditor_time.DatabaseFolder = this.txtBx_dbLocation.Text;
			backgroundEditor_streams.DatabaseFolder = this.txtBx_dbLocation.Text;
		}

		private void btn_changeDbLocation_Click(object sender, EventArgs e)
		{
			FolderBrowserAdvanced dlgExplorer = new FolderBrowserAdvanced();

			// With an empty box, the dialog keeps its own starting folder.
			if (this.txtBx_dbLocation.Text.Length > 0)
			{
				dlgExplorer.DirectoryPath = this.txtBx_dbLocation.Text;
			}

			// This handler is also called directly from OnShown when the form opens on the
			// database section.
			if (dlgExplorer.ShowDialog(this) == DialogResult.OK)
			{
				// The text box and the editors take the chosen path.
				// Settings.DatabaseLocation is not updated here.
				this.txtBx_dbLocation.Text = dlgExplorer.DirectoryPath;

				this.backgroundEditor_song.DatabaseFolder = this.txtBx_dbLocation.Text;
				this.backgroundEditor_bible.DatabaseFolder = this.txtBx_dbLocation.Text;
				this.backgroundEditor_note.DatabaseFolder = this.txtBx_dbLocation.Text;
				this.backgroundEditor_image.DatabaseFolder = this.txtBx_dbLocation.Text;
				this.backgroundEditor_video.DatabaseFolder = this.txtBx_dbLocation.Text;
				this.backgroundEditor_time.DatabaseFolder = this.txtBx_dbLocation.Text;
				backgroundEditor_streams.DatabaseFolder = this.txtBx_dbLocation.Text;
			}
		}
		#endregion
	}
}
