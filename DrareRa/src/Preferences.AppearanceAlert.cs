/*
 * Sets the alert module's back and fore colours on the display preview control from the chosen
 * alert colour option. A dark or blue background gets white text, and a white background gets
 * black text.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.FormControls;
using DrareRa.Resources;
using DrareRa.ScreenController.DataStructures;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void SetAlertModuleColour(AlertModuleColour colour)
		{
			switch (colour)
			{
				case AlertModuleColour.Backdrop:
					this.displayStream1.AlertModuleColour.BackColor = Color.FromArgb(0, 25, 50);
					this.displayStream1.AlertModuleColour.ForeColor = Color.White;
					break;
				case AlertModuleColour.FWBlue:
					this.displayStream1.AlertModuleColour.BackColor = Color.FromArgb(0, 130, 180);
					this.displayStream1.AlertModuleColour.ForeColor = Color.White;
					break;
				case AlertModuleColour.White:
					this.displayStream1.AlertModuleColour.BackColor = Color.White;
					this.displayStream1.AlertModuleColour.ForeColor = Color.Black;
					break;
				// Any other value leaves both colours as they were.
				default:
					break;
			}
		}
		#endregion
	}
}
