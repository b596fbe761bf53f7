/*
 * Adds flags for showing verse and chorus names and numbers to TextStyle. The copy constructor
 * chains through TextStyle and Style, so Clone carries over margins, font, AutoSize, Wrap and
 * these flags. ToFW3 maps the same values onto Settings.SongStyle.
 */
using System.Xml.Serialization;
using windows = System.Windows;
using System;

namespace DrareRa.DataStructures.FW2
{
	[Serializable()]
	public class SongStyle : TextStyle
	{
		#region Properties
		/// <summary>
		/// These are public fields so that XmlSerializer writes and reads them directly; all four
		/// default to false.
		/// </summary>
		public bool ShowVerseNumber;

		public bool ShowChorusName;
		public bool ShowVerseName;
		public bool ShowVerseChorusNamesInCaps;
		#endregion

		#region Constructors
		public SongStyle() : base()
		{
			// Defaults
			this.ShowVerseName = false;
			this.ShowChorusName = false;
			this.ShowVerseNumber = false;
			this.ShowVerseChorusNamesInCaps = false;
		}

		public SongStyle(SongStyle baseStyle) : base(baseStyle)
		{
			this.ShowVerseName = baseStyle.ShowVerseName;
			this.ShowChorusName = baseStyle.ShowChorusName;
			this.ShowVerseNumber = baseStyle.ShowVerseNumber;
			this.ShowVerseChorusNamesInCaps = baseStyle.ShowVerseChorusNamesInCaps;
		}
		#endregion

		#region Methods
		public SongStyle Clone()
		{
			return new SongStyle(this);
		}
		/// <summary>
		/// Background is not part of this result. ApplicationSettings.ToFW3 converts it separately
		/// through DefaultBackground.
		/// </summary>
		public override Settings.Style ToFW3()
		{
			return new Settings.SongStyle()
			{
				Margins = this.Margins.ToFW3(),
				AutoSize = this.AutoSize,
				Font = this.Font.ToFW3(),
				Wrap = this.Wrap,
				ShowChorusName = this.ShowChorusName,
				ShowVerseChorusNamesInCaps = this.ShowVerseChorusNamesInCaps,
				ShowVerseName = this.ShowVerseName,
				ShowVerseNumber = this.ShowVerseNumber
			};
		}
		#endregion
	}
}
