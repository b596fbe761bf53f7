/*
 * Builds a Bible text style from the Bible margin, background, foreground and alignment editors.
 * That style feeds the Bible preview and is stored as the default Bible style. The same editor
 * values are also pushed to LiveManager. Separately, the default-Bible combo box is filled from
 * the Bible database in the configured location. getBibleStyle is the one builder shared by the
 * preview path and the save path.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System.Collections.Generic;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void updateBiblePreview()
		{
			this.displayInterface_bible.SetDisplay(this.getBibleStyle());
		}

		private Style getBibleStyle()
		{
			// The font-size cap is copied from the stored default style, because no control read
			// here supplies it.
			Style current_style = new Style
			{
				Margins = this.marginSettings_bible.Margin,
				Background = this.backgroundEditor_bible.Settings,
				Horizontal = this.advancedBibleOptions1.HorizontalAlignment,
				Vertical = this.advancedBibleOptions1.VerticalAlignment,
				MaxFontSize = Settings.DefaultBibleStyle.MaxFontSize
			};

			current_style.Theme.Name = "DrareRaBibleTest";
			
			// Title, SubTitle and Body all take the same foreground editor font, so all three
			// share one font.
			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Title",
				Font = this.textForegroundEditor_bible.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "SubTitle",
				Font = this.textForegroundEditor_bible.Settings
			});

			current_style.Theme.Titles.Add(new TextStyle
			{
				Name = "Body",
				Font = this.textForegroundEditor_bible.Settings
			});

			return current_style;
		}

		private void fireBibleSettingsChanged()
		{
			// Screen margins are overwritten with the Bible margins, as each content type's save
			// method does with its own margins.
			this.Settings.ScreenMargins = this.marginSettings_bible.Margin;
			this.Settings.DefaultBibleStyle = this.getBibleStyle();

			// Gets the raw editor values rather than the stored style. The cap passed is the same
			// one the new style copied.
			LiveManager.ReconfigureBibleStyle(
				this.marginSettings_bible.Margin,
				this.textForegroundEditor_bible.Settings,
				this.advancedBibleOptions1.HorizontalAlignment,
				this.advancedBibleOptions1.VerticalAlignment,
				Settings.DefaultBibleStyle.MaxFontSize
			);
		}

		private void initBibles()
		{
			List<string> items = DrareRa.Theming.BibleDatabase.GetBibles(Settings.DatabaseLocation);

			// An empty list leaves one placeholder entry and disables the box, so no Bible can be
			// chosen.
			if (items.Count <= 0)
			{
				this.cmboBx_defaultBible.Items.Add(DrareRa.Resources.Preferences.Preferences_NoBiblesAvail);
				this.cmboBx_defaultBible.Enabled = false;
			}
			else
			{
				foreach (string q in items)
				{
					this.cmboBx_defaultBible.Items.Add(q);
				}

				// The selection is matched against the stored default Bible name.
				this.cmboBx_defaultBible.SelectedItem = this.Settings.DefaultBible;

				this.cmboBx_defaultBible.Enabled = true;
			}
		}
		#endregion
	}
}
