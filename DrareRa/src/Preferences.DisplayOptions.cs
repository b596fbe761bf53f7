/*
 * Converts the two fade track bars into fade times in quarter steps, so a bar value of 6 gives
 * 1.5. The times are stored in the settings and copied to the preview display.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void trackFadeTimes()
		{
			this.Settings.FadeToBlack = (this.trkBr_fadeToBlack.Value / 4.0F);
			this.Settings.FadeScreen = (this.trkBr_fadeWindow.Value / 4.0F);

			PreviewDisplay.TransitionBlackOut = this.Settings.FadeToBlack;
			PreviewDisplay.TransitionWindow = this.Settings.FadeScreen;
		}
		#endregion
	}
}
