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
		/// Shows the standard location. The background editors are given Settings.DatabaseLocation,
		/// which this handler does not change.
		/// </summary>
		private void btn_dbLocationDefault_Click(object sender, EventArgs e)
		{
			this.txtBx_dbLocation.Text = ApplicationSettings.StandardDBLocation();

			this.backgroundEditor_song.DatabaseFolder = this.Settings.DatabaseLocation;
			this.backgroundEditor_bible.DatabaseFolder = this.Settings.DatabaseLocation;
			this.backgroundEditor_note.DatabaseFolder = this.Settings.DatabaseLocation;
			this.backgroundEditor_image.DatabaseFolder = this.Settings.DatabaseLocation;
			this.backgroundEditor_time.DatabaseFolder = this.Settings.DatabaseLocation;
			backgroundEditor_streams.DatabaseFolder = this.Settings.DatabaseLocation;
		}

		/// <summary>
		/// Opens the picker at the current folder when one is set. On Cancel nothing changes.
		/// </summary>
		private void btn_changeDbLocation_Click(object sender, EventArgs e)
		{
			FolderBrowserAdvanced dlgExplorer = new FolderBrowserAdvanced();

			if (this.txtBx_dbLocation.Text.Length > 0)
			{
				dlgExplorer.DirectoryPath = this.txtBx_dbLocation.Text;
			}

			if (dlgExplorer.ShowDialog(this) == DialogResult.OK)
			{
				// Only the text box takes the chosen path. The editors still read
				// Settings.DatabaseLocation, which is not updated here.
				this.txtBx_dbLocation.Text = dlgExplorer.DirectoryPath;

				this.backgroundEditor_song.DatabaseFolder = this.Settings.DatabaseLocation;
				this.backgroundEditor_bible.DatabaseFolder = this.Settings.DatabaseLocation;
				this.backgroundEditor_note.DatabaseFolder = this.Settings.DatabaseLocation;
				this.backgroundEditor_image.DatabaseFolder = this.Settings.DatabaseLocation;
				this.backgroundEditor_time.DatabaseFolder = this.Settings.DatabaseLocation;
				backgroundEditor_streams.DatabaseFolder = this.Settings.DatabaseLocation;
			}
		}
		#endregion
	}
}
