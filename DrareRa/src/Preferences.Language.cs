/*
 * Fills the language combo box with six entries. Each wraps a display name and a language code as
 * a key–value pair inside a LanguageComboBoxItem.
 */
#region Using Directives

using DrareRa.DataStructures;
using DrareRa.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private void initLanguages()
		{
			// The order here is the order shown: English, Deutsch, Korean, French, Polish,
			// Nederlands. Adding a language needs its name and code constants and one more line
			// like these.
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.ENGLISH, ApplicationSettings.ENGLISH_CODE)));
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.DEUTSCH, ApplicationSettings.DEUTSCH_CODE)));
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.KOREAN, ApplicationSettings.KOREAN_CODE)));
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.FRENCH, ApplicationSettings.FRENCH_CODE))); 
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.POLISH, ApplicationSettings.POLISH_CODE)));
			this.cmboBx_Language.Items.Add(new LanguageComboBoxItem(new KeyValuePair<String, String>(ApplicationSettings.NEDERLANDS, ApplicationSettings.NEDERLANDS_CODE)));
		}
		#endregion
	}
}
