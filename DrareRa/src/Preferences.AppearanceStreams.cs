/*
 * Builds the stream style from the stream margin and background editors, with both alignments
 * stretched. On save it becomes the default stream style and its margins become the screen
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
		private Style getStreamStyle()
		{
			Style current_style = new Style
			{
				Margins = this.marginSettings_streams.Margin,
				Background = backgroundEditor_streams.Settings,
				Horizontal = HorizontalAlignment.Stretched,
				Vertical = VerticalAlignment.Stretched,
				MaxFontSize = Settings.DefaultStreamStyle.MaxFontSize
			};

			// ApplyStyle of the stream media foreground editor gets the style before it is
			// returned.
			this.mediaForegroundEditor_streams.ApplyStyle(current_style);

			return current_style;
		}

		private void fireStreamSettingsChanged()
		{
			this.Settings.ScreenMargins = this.marginSettings_streams.Margin;
			this.Settings.DefaultStreamStyle = this.getStreamStyle();
		}
		#endregion
	}
}
