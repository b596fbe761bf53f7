using DrareRa.Languages;
using System.Windows.Data;

namespace DrareRa.Managers.Images
{
	/// <summary>
	/// Convert <see cref="ImageFillType"/> to localised value and back.
	/// </summary>
	[ValueConversion(typeof(ImageFillType), typeof(String))]
	public class ImageFillTypeConverter : ResourceEnumConverter
	{
		/// <summary>
		/// Initialises the <see cref="ImageFillTypeConverter"/>.
		/// </summary>
		public ImageFillTypeConverter()
		: base(typeof(ImageFillType), Enums.ResourceManager)
		{
		}
	}
}
