/*
 * Writes margin and custom monitor values back into the settings. Margins are displayed as
 * two-digit whole percentages. Custom rectangles are clamped so position is never negative and
 * size is at least 1, then truncated to integers. Any exception, such as non-numeric text, is
 * swallowed, so the steps before it stay applied and the rest are skipped.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void trackDisplayMargins()
		{
			try
			{
				// The song margin editor is the source for the screen margins here.
				this.Settings.ScreenMargins = this.marginSettings_song.Margin;

				PreviewDisplay.Margins = (RectangleD)this.Settings.ScreenMargins;

				// Margins are fractions: a top of 0.05 shows as 05, and 0.125 shows as 13.
				this.lbl_marginTopValue.Text = (this.Settings.ScreenMargins.Top * 100).ToString("00");
				this.lbl_marginBottomValue.Text = (this.Settings.ScreenMargins.Bottom * 100).ToString("00");
				this.lbl_marginLeftValue.Text = (this.Settings.ScreenMargins.Left * 100).ToString("00");
				this.lbl_marginRightValue.Text = (this.Settings.ScreenMargins.Right * 100).ToString("00");

				displayInterface_song.Invalidate();
			}
			catch
			{
			}
		}

		private void getCustomDisplay()
		{
			try
			{
				Double left = Convert.ToDouble(this.txtBx_monitorLeft.Text),
					top = Convert.ToDouble(this.txtBx_monitorTop.Text),
					width = Convert.ToDouble(this.txtBx_monitorWidth.Text),
					height = Convert.ToDouble(this.txtBx_monitorHeight.Text);

				// Example: -3 becomes 0, and a width of 0.4 becomes 1. A value such as 12.7 is
				// later truncated to 12 by the int cast.
				left = (left >= 0 ? left : 0);
				top = (top >= 0 ? top : 0);
				width = (width >= 1 ? width : 1);
				height = (height >= 1 ? height : 1);

				this.Settings.CustomDisplay = new Rectangle(
					(int)left,
					(int)top,
					(int)width,
					(int)height
				);

				this.Settings.DisplayMonitor = DrareRa.Resources.Preferences.Preferences_CustomMonitor;

				this.Settings.LoadPreferenceDisplayMonitor();

				// If loading did not leave a custom display in use, the combo box moves to the
				// monitor index that loading chose.
				if (!this.Settings.UsesCustomDisplay())
				{
					this.cmboBx_monitor.SelectedIndex = this.Settings.DisplayMonitorIndex;
				}
			}
			catch
			{
			}
		}

		private void getCustomStageDisplay()
		{
			try
			{
				Double left = Convert.ToDouble(this.txtBx_monitorLeftStage.Text),
					top = Convert.ToDouble(this.txtBx_monitorTopStage.Text),
					width = Convert.ToDouble(this.txtBx_monitorWidthStage.Text),
					height = Convert.ToDouble(this.txtBx_monitorHeightStage.Text);

				left = (left >= 0 ? left : 0);
				top = (top >= 0 ? top : 0);
				width = (width >= 1 ? width : 1);
				height = (height >= 1 ? height : 1);

				this.Settings.CustomStageDisplay = new Rectangle(
					(int)left,
					(int)top,
					(int)width,
					(int)height
				);

				// Unlike the presentation display, no reload or combo box update follows.
				this.Settings.StageDisplayMonitor = DrareRa.Resources.Preferences.Preferences_CustomMonitor;
			}
			catch
			{
			}
		}
		#endregion
	}
}
