/*
 * Fills a song licence style, pinned to the bottom right, from the song editors or the licence
 * editors. Two link check boxes choose the source. When a link is ticked, the song margin or font
 * is also written back into the matching licence editor, so that editor shows the values in use.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void configureLicenseSongStyle(Style style)
		{
			if (this.ckBx_LinkSongLicenceMargin.Checked)
			{
				style.Margins = this.marginSettings_song.Margin;

				this.marginSettings_songLicence.SetMarginNoEvents(style.Margins);
			}
			else
			{
				style.Margins = this.marginSettings_songLicence.Margin;
			}

			if (this.ckBx_linkSongLicenceText.Checked)
			{
				style.Font = this.textForegroundEditor_song.Settings;

				this.textForegroundEditor_songLicence.ApplySettings(style.Font, false);
			}
			else
			{
				style.Font = this.textForegroundEditor_songLicence.Settings;
			}
		}

		private Style getSongLicenceStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_songLicence.Margin,
				Horizontal = HorizontalAlignment.Right,
				Vertical = VerticalAlignment.Bottom,
				MaxFontSize = Settings.DefaultSongLicenceStyle.MaxFontSize
			};

			// Changes current_style in place; the link check boxes decide its margin and font.
			this.configureLicenseSongStyle(current_style);

			return current_style;
		}
		#endregion
	}
}
