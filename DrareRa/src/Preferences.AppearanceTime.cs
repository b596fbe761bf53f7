/*
 * Builds the clock text style from the time margin, background, alignment and foreground editors.
 * On save it becomes the default time style, and the time margins become the screen margins.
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
		private Style getTimeStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_time.Margin,
				Background = backgroundEditor_time.Settings,
				Horizontal = this.advancedTimeOptions1.HorizontalAlignment,
				Vertical = this.advancedTimeOptions1.VerticalAlignment,
				MaxFontSize = Settings.DefaultTimeStyle.MaxFontSize
			};

			current_style.Theme.Name = "DrareRaClockTest";
			// Only a Title entry is added, whereas the song, Bible and note styles add three.
			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Title",
				Font = this.textForegroundEditor_time.Settings
			});

			return current_style;
		}

		private void fireTimeSettingsChanged()
		{
			this.Settings.ScreenMargins = this.marginSettings_time.Margin;
			this.Settings.DefaultTimeStyle = this.getTimeStyle();
		}
		#endregion
	}
}
