/*
 * Builds the video style from the video margin and background editors, with both alignments
 * stretched. On save it becomes the default video style, and the video margins become the screen
 * margins.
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
		private Style getVideoStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_video.Margin,
				Background = backgroundEditor_video.Settings,
				Horizontal = HorizontalAlignment.Stretched,
				Vertical = VerticalAlignment.Stretched,
				MaxFontSize = Settings.DefaultVideoStyle.MaxFontSize
			};

			// The second media foreground editor applies to this style before it is returned.
			this.mediaForegroundEditor2.ApplyStyle(current_style);

			return current_style;
		}

		private void fireVideoSettingsChanged()
		{
			this.Settings.ScreenMargins = this.marginSettings_video.Margin;
			this.Settings.DefaultVideoStyle = this.getVideoStyle();
		}
		#endregion
	}
}
