/*
 * Builds the note text style from the note margin, background, foreground and alignment editors.
 * On save it becomes the default note style, and the note margins replace the screen margins. The
 * live note output is then reconfigured with the same editor values.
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
		private Style getNoteStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_note.Margin,
				Background = backgroundEditor_note.Settings,
				Horizontal = this.advancedNoteOptions1.HorizontalAlignment,
				Vertical = this.advancedNoteOptions1.VerticalAlignment,
				MaxFontSize = Settings.DefaultNoteStyle.MaxFontSize
			};

			current_style.Theme.Name = "DrareRaNoteTest";
			// Title, SubTitle and Body all share the one font from the note foreground editor.
			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Title",
				Font = this.textForegroundEditor_note.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "SubTitle",
				Font = this.textForegroundEditor_note.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Body",
				Font = this.textForegroundEditor_note.Settings
			});

			return current_style;
		}

		private void fireNoteSettingsChanged()
		{
			this.Settings.ScreenMargins = this.marginSettings_note.Margin;
			this.Settings.DefaultNoteStyle = this.getNoteStyle();

			// Passes the editor values directly instead of the stored style. The font-size cap
			// equals the one the new style just copied.
			LiveManager.ReconfigureNoteStyle(
				this.marginSettings_note.Margin,
				this.textForegroundEditor_note.Settings,
				this.advancedNoteOptions1.HorizontalAlignment,
				this.advancedNoteOptions1.VerticalAlignment,
				Settings.DefaultNoteStyle.MaxFontSize
			);
		}
		#endregion
	}
}
