#region Using Directives

using System.Text.RegularExpressions;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		/// <summary>
		/// Matches only a literal "*". There is no closing-slash form.
		/// </summary>
		private Regex getMarkupTimeOptionString()
		{
			string options = @"\*";

			string regexp = @"\s*(?<string>" + options + ")";

			return new Regex(regexp, RegexOptions.None);
		}
		#endregion
	}
}
