/*
 * A single slide: text, text style, background and display duration, each raising PropertyChanged
 * when set, which lets SlideSet save on every edit. BuildSlideLayers turns the slide into layer
 * settings for display.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

using DrareRa.DataStructures.Settings;
using DrareRa.DataStructures.DisplaySettings;

namespace DrareRa.DataStructures.Database
{
	[Serializable]
	public class Slide : INotifyPropertyChanged
	{
		#region Fields
		private BackgroundSettings background;
		private TextStyle style;
		private string text;
		private long timeTicks;

		/// <summary>
		/// Excluded from binary serialization so subscribers are not serialized along with the
		/// slide.
		/// </summary>
		[field: NonSerialized]
		private PropertyChangedEventHandler propertyChanged;
		#endregion

		#region Properties
		public BackgroundSettings Background
		{
			get { return background; }
			set
			{
				if (background == value)
					return;

				background = value;
				RaisePropertyChanged("Background");
			}
		}

		public TextStyle Style
		{
			get { return style; }
			// Unlike the other setters there is no equality check, so assigning the same TextStyle
			// still raises PropertyChanged.
			set
			{
				style = value;
				RaisePropertyChanged("Style");
			}
		}

		public string Text
		{
			get { return text; }
			set
			{
				if (text == value)
					return;
				text = value;
				RaisePropertyChanged("Text");
			}
		}

		public long TimeTicks
		{
			get { return timeTicks; }
			set
			{
				if (timeTicks == value)
					return;
				timeTicks = value;
				RaisePropertyChanged("TimeTicks");
				// Time is derived from TimeTicks, so both names are announced.
				RaisePropertyChanged("Time");
			}
		}

		/// <summary>
		/// Not written to XML; the duration persists only as TimeTicks.
		/// </summary>
		[XmlIgnore]
		public TimeSpan Time
		{
			get { return new TimeSpan(TimeTicks); }
			set { TimeTicks = value.Ticks; }
		}
		#endregion

		#region Constructors
		public Slide()
		{
			Text = "";
			Background = new GradientBackgroundSettings() { TypeOfGradient = GradientType.Solid };
			Style = new TextStyle();
			// The default duration is twelve seconds.
			Time = new TimeSpan(0, 0, 12);
		}
		#endregion

		#region Methods
		public List<LayerSettings> BuildSlideLayers(string databaseLocation)
		{
			List<LayerSettings> layers = new List<LayerSettings>();

			// The text layer always comes first; the background layer is appended only when
			// Background returns one for this database location.
			layers.Add(DisplaySettings.DisplaySettings.BuildTextLayer(this.Text, this.Style));
			LayerSettings backgroundLayer = Background.GetLayerSettings(databaseLocation);
			if (backgroundLayer != null)
			{
				layers.Add(backgroundLayer);
			}

			return layers;
		}
		#endregion

		#region EventRaising
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}

		public void RaisePropertyChanged(string propertyName)
		{
			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
