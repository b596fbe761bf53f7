/*
 * Passes the SlideSetOrder enum type and the Languages.Enums resource manager to
 * ResourceEnumConverter, adding nothing else.
 */
using DrareRa.Languages;
using DrareRa.DataStructures.Database;

namespace DrareRa.DataStructures
{
	public class SlideSetOrderConverter : ResourceEnumConverter
	{
		#region Constructors

		public SlideSetOrderConverter() : base(typeof(SlideSetOrder), Languages.Enums.ResourceManager) { }

		#endregion Constructors
	}
}
