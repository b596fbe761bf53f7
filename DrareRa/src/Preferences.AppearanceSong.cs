/*
 * Builds the song text style from the song editors. When song settings change, it saves that
 * style, the screen margins, the two licence link flags and the stored licence style.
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
		private Style getSongStyle()
		{
			Style current_style = new Style
			{
				Margins = marginSettings_song.Margin,
				Background = backgroundEditor_song.Settings,
				Horizontal = this.advancedSongOptions1.HorizontalAlignment,
				Vertical = this.advancedSongOptions1.VerticalAlignment,
				MaxFontSize = Settings.DefaultSongStyle.MaxFontSize
			};

			current_style.Theme.Name = "DrareRaSongTest";

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Title",
				Font = this.textForegroundEditor_song.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "SubTitle",
				Font = this.textForegroundEditor_song.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Body",
				Font = this.textForegroundEditor_song.Settings
			});

			return current_style;
		}

		private void fireSongSettingsChanged()
		{
			// Runs first and updates the stored licence style object in place from the current
			// link check boxes. When a box is ticked, the licence style takes the song margin or
			// font.
			this.configureLicenseSongStyle(this.Settings.DefaultSongLicenceStyle);

			this.Settings.ScreenMargins = this.marginSettings_song.Margin;
			this.Settings.DefaultSongStyle = this.getSongStyle();

			// The link flags are stored so the constructor can restore both check boxes next time.
			this.Settings.LinkSongTextStyleToLicence = this.ckBx_linkSongLicenceText.Checked;
			this.Settings.LinkSongMarginStyleToLicence = this.ckBx_LinkSongLicenceMargin.Checked;
		}
		#endregion
	}
}
