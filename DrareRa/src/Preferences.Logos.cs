/*
 * Lets the user pick a logo image, starting in the Pictures folder with an empty file name. On OK
 * the path is saved to the settings and the text box, and the picture box is refreshed.
 */
#region Using Directives

using DrareRa.DataStructures;
using System;
using System.IO;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Events
		private void btn_logoPathChange_Click(object sender, EventArgs e)
		{
			KnownFolder mypics = new KnownFolder(KnownFolderType.Pictures);

			DlgOpenImage.InitialDirectory = mypics.Path;

			DlgOpenImage.FileName = "";

			DialogResult result = DlgOpenImage.ShowDialog();

			if (result == DialogResult.OK)
			{
				this.Settings.LogoPath = DlgOpenImage.FileName;

				this.txtBx_logoImage.Text = DlgOpenImage.FileName;

				// Runs after LogoPath is set, because updateLogoImage reads the path from the
				// settings.
				this.updateLogoImage();
			}
		}
		#endregion
	}
}
