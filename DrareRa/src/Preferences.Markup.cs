/*
 * Builds a regex matching optional whitespace, an optional slash captured as slash, then the word
 * license captured as string. The option list is joined with bars and the leading bar dropped.
 */
#region Using Directives

using System.Text.RegularExpressions;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private Regex getMarkupOptionString()
		{
			string[] options = new string[]
			{
				"license",
			};

			string option_string = "";

			foreach (string option in options)
			{
				option_string += "|" + option;
			}

			string regexp = @"\s*(?<slash>\/)?\s*(?<string>" + option_string.Remove(0, 1) + ")";

			return new Regex(regexp, RegexOptions.None);
		}
		#endregion
	}
}
