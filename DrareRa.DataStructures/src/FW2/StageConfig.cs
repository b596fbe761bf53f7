/*
 * Holds the stage display's top and right margins, defaulting to 0.2 and 0.3.
 * DuplicatePresentationDisplay builds a new config with both margins at zero on every call.
 */
using System.Xml.Serialization;

namespace DrareRa.DataStructures.FW2
{
	public class StageConfig
	{
		public double TopMargin;
		public double RightMargin;

		public StageConfig()
		{
			TopMargin = 0.2;
			RightMargin = 0.3;
		}

		public static StageConfig DuplicatePresentationDisplay
		{
			get
			{
				return new StageConfig()
				{
					TopMargin = 0,
					RightMargin = 0
				};
			}
		}
		public DrareRa.DataStructures.Settings.StageConfig ToFW3()
		{
			return new DrareRa.DataStructures.Settings.StageConfig()
			{
				RightMargin = this.RightMargin,
				TopMargin = this.TopMargin
			};
		}
	}
}
