/*
 * Builds the image style from the image margin and background editors, with both alignments fixed
 * to stretched. When saved, it becomes the default image style and the image margins become the
 * screen margins.
 */
#region Using Directives

using DrareRa.DataStructures;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private Style getImageStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_image.Margin,
				Background = backgroundEditor_image.Settings,
				Horizontal = HorizontalAlignment.Stretched,
				Vertical = VerticalAlignment.Stretched,
				MaxFontSize = Settings.DefaultImageStyle.MaxFontSize
			};

			// The style is handed to the media foreground editor's ApplyStyle before it is
			// returned.
			this.mediaForegroundEditor1.ApplyStyle(current_style);

			return current_style;
		}

		private void fireImageSettingsChanged()
		{
			this.Settings.ScreenMargins = this.marginSettings_image.Margin;
			this.Settings.DefaultImageStyle = this.getImageStyle();
		}
		#endregion
	}
}
