/*
 * Shows the configured logo in the preferences picture box. It falls back to the default logo when
 * the path is empty or a local file does not exist. Paths that are not local are looked up by file
 * name inside the local media folder. Falling back rewrites the logo path, its text box and the
 * stretch type to the defaults. Any exception leaves the picture box with no image.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void updateLogoImage()
		{
			try
			{
				if (this.Settings.LogoPath.Length > 0)
				{
					if (this.Settings.IsLogoPathLocal())
					{
						string final_logo_path = Path.GetFullPath(this.Settings.LogoPath);

						if (File.Exists(final_logo_path))
						{
							this.pctBx_logo.SizeMode = this.Settings.logoFillType.ToPictureBoxSizeMode();
							this.pctBx_logo.ImageLocation = final_logo_path;
						}
						else if (Settings.IsLogoPathLocal())
						{
							this.fetchDefaultLogo();
						}
					}
					else
					{
						// Only the file name is kept: a stored path ending in logo.png is looked
						// for as logo.png in the local media folder.
						string logo_path = Path.Combine(Program.LocalMediaLocation, Path.GetFileName(this.Settings.LogoPath));

						if (File.Exists(logo_path))
						{
							this.pctBx_logo.SizeMode = this.Settings.logoFillType.ToPictureBoxSizeMode();
							this.pctBx_logo.ImageLocation = logo_path;
						}
						else if (Settings.IsLogoPathLocal())
						{
							this.fetchDefaultLogo();
						}
					}
				}
				else
				{
					this.fetchDefaultLogo();
				}
			}
			catch (Exception)
			{
				this.pctBx_logo.Image = null;
			}
		}

		private void fetchDefaultLogo()
		{
			try
			{
				if (File.Exists(ApplicationSettings.DefaultLogoLocation))
				{
					this.pctBx_logo.SizeMode = PictureBoxSizeMode.Zoom;
					this.pctBx_logo.ImageLocation = ApplicationSettings.DefaultLogoLocation;
					// The settings path is replaced too, so the default becomes the saved logo.
					this.Settings.LogoPath = ApplicationSettings.DefaultLogoLocation;
					this.txtBx_logoImage.Text = this.Settings.LogoPath;
					this.cmboBx_logoStretchType.SelectedItem = StringEnum.GetStringValue(ApplicationSettings.DEF_LOGO_FILL_TYPE);
				}
				else
				{
					// Thrown so the catch below clears the picture box.
					throw new Exception("Default Logo image not found.");
				}
			}
			catch (Exception)
			{
				this.pctBx_logo.Image = null;
			}
		}
		#endregion
	}
}
