/*
 * Builds a regex matching optional whitespace and slash, then an asterisk or one of the tags b, i
 * or f, captured as string.
 */
#region Using Directives

using System.Text.RegularExpressions;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		private Regex getMarkupNoteOptionString()
		{
			string options = @"b|i|f";

			string regexp = @"\s*(?<slash>\/)?\s*(?<string>\*|" + options + ")";

			return new Regex(regexp, RegexOptions.None);
		}
		#endregion
	}
}
