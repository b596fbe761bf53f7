#region Using Directives

using System.Text.RegularExpressions;

#endregion

namespace DrareRa
{
	public partial class Preferences
	{
		#region Private Methods
		/// <summary>
		/// The v\d entry matches v followed by one digit. Because options are tried in order, "b2"
		/// comes before "b", so that "b" does not win whenever both could match at the same point.
		/// </summary>
		private Regex getMarkupOptionStr()
		{
			string[] options = new string[]
			{
				"c",
				"md",
				"v\\d",
				"ve",
				"f",
				"r",
				"t",
				"d",
				"a",
				"b2",
				"b",
				"i",
				"sec"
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
