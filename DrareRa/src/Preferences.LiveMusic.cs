/*
 * Shows an information box explaining the live music real-time mode, with the mode name as caption
 * and a single OK button.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Events
		private void btn_aboutLiveMusicRealTimeMode_Click(object sender, EventArgs e)
		{
			MessageBox.Show(Resources.Preferences.Preferences_AboutLiveMusicRealTimeMode, Resources.Preferences.Preferences_LiveMusicRealTimeMode, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion
	}
}
