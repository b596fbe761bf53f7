/*
 * Abstract base for the older item styles, holding a background and margins. XmlInclude lets
 * XmlSerializer write and read derived styles through fields declared with a base type. Each
 * subclass supplies ToFW3.
 */
using System;
using System.Xml.Serialization;
using windows = System.Windows;

namespace DrareRa.DataStructures.FW2
{
    [Serializable()]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.TextStyle))]
	[XmlInclude(typeof(DrareRa.DataStructures.FW2.MediaStyle))]
    public abstract class Style
	{
        // Properties
		public BackgroundSettings Background;
		public MarginsPercentage Margins;

		#region Constructors

		public abstract DrareRa.DataStructures.Settings.Style ToFW3();

        public Style()
        {
			this.Background = new SolidBackgroundSettings();
			this.Margins = new MarginsPercentage();
        }

        /// <summary>
        /// Copies the margin values into a new MarginsPercentage, so later edits to the copy leave
        /// the base style unchanged.
        /// </summary>
        public Style(Style baseStyle)
        {
			this.Margins = new MarginsPercentage(
                baseStyle.Margins.Left, 
                baseStyle.Margins.Top, 
                baseStyle.Margins.Right, 
                baseStyle.Margins.Bottom);

			this.Background = new SolidBackgroundSettings();
        }
		#endregion
	}
}
