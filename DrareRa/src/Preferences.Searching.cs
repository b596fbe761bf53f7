/*
 * Copies each search check box into its matching search flag in the settings. Every handler does
 * nothing until doneLoading is true. As a result, the constructor's initial Checked assignments,
 * which raise these events, do not write back.
 */
#region Using Directives

using DrareRa.DataStructures;
using System;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Events
		private void ckBx_enableWebSearch_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				// Web search is its own flag, separate from the five song field flags below.
				this.Settings.Search.Web = this.ckBx_enableWebSearch.Checked;
			}
		}

		private void ckBx_songSearchTitles_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				this.Settings.Search.Titles = this.ckBx_songSearchTitles.Checked;
			}
		}

		private void ckBx_songSearchLyrics_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				this.Settings.Search.Lyrics = this.ckBx_songSearchLyrics.Checked;
			}
		}

		private void ckBx_songSearchAuthors_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				this.Settings.Search.Authors = this.ckBx_songSearchAuthors.Checked;
			}
		}

		private void ckBx_songSearchThemes_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				this.Settings.Search.Themes = this.ckBx_songSearchThemes.Checked;
			}
		}

		private void ckBx_songSearchSongbooks_CheckedChanged(object sender, EventArgs e)
		{
			if (this.doneLoading)
			{
				this.Settings.Search.Songbooks = this.ckBx_songSearchSongbooks.Checked;
			}
		}
		#endregion
	}
}
