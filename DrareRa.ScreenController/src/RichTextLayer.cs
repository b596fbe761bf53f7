/*
 * Splits the layer's text into lines and each line into space-separated words, tracking the inline
 * tags sup, sub, b and em so each word gets a RichTextInfo with its own font copy and its own
 * OutlineTextControl. Each line's word controls go into a wrap panel, and the panels are stacked
 * vertically in ContentGrid. SetMainTextFont then sets or clears each word's drop shadow and asks
 * OutlineTextManager to render the word into its control. On a real size change, shadow depth and
 * blur are rescaled by SizeRatio and every word is rendered again at the new grid size, with
 * textList as the shared state linking these steps.
 */
using DrareRa.DataStructures.DisplaySettings;
using DrareRa.DataStructures.Settings;
using DrareRa.ScreenController.Text;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace DrareRa.ScreenController
{
	/// <summary>
	/// Per-word record holding the word, the control that shows it, the index of its non-empty
	/// source line, the layer font with tag formatting applied, and the flags that were active.
	/// </summary>
	public class RichTextInfo
	{
		/// <summary>
		/// Flags combine, so bold superscript text is Bold | Superscript = 0x05.
		/// </summary>
		[Flags]
		public enum SpecialFormatting
		{
			None = 0x00,
			Bold = 0x01,
			Italic = 0x02,
			Superscript = 0x04,
			Subscript = 0x08
		}

		public string Text { get; set; }
		public OutlineTextControl Control { get; set; }
		public int Line { get; set; }

		public FontSettings Font { get; set; }
		public SpecialFormatting SpecialFormat { get; set; }
	}

	class RichTextLayer : Layer
	{
		private const float MINIMUM_FONT_SIZE = 0.05f;
		private const float MAXIMUM_FONT_SIZE = 35790;
		private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// One entry per word in reading order across all lines, filled once by the constructor and
		/// walked by SetMainTextFont, setSizeDependentProperties and Layer_SizeChanged.
		/// </summary>
		protected List<RichTextInfo> textList;

		/// <summary>
		/// When true, SetMainTextFont leaves every shadow off; it is set only by the two-argument
		/// constructor, after the main constructor has already run SetMainTextFont once.
		/// </summary>
		private bool speedDraw;
		/// <summary>
		/// Size at which words were last rendered without an exception, so a SizeChanged at the
		/// same size is skipped.
		/// </summary>
		private double renderedWidth;
		private double renderedHeight;

		public RichTextLayer(RichTextLayerSettings settings) : base(settings)
		{
			// Used for the stack panel and every word control; alignments other than Left, Center
			// and Right give Stretch.
			var alignment = settings.TextFont.FontAlignment switch
			{
				TextAlignment.Left => HorizontalAlignment.Left,
				TextAlignment.Center => HorizontalAlignment.Center,
				TextAlignment.Right => HorizontalAlignment.Right,
				_ => HorizontalAlignment.Stretch,
			};

			StackPanel stackPanel = new StackPanel
			{
				Orientation = System.Windows.Controls.Orientation.Vertical,
				VerticalAlignment = settings.TextFont.VerticalAlignment,
				HorizontalAlignment = alignment
			};
			textList = new();

			// Splitting on both characters with RemoveEmptyEntries means "\r\n" yields no empty
			// line and blank lines vanish, so the line index counts only non-empty lines.
			var lines = settings.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

			// Declared outside the line loop, so a tag left open on one line stays in effect on
			// the lines after it.
			var specialFormat = RichTextInfo.SpecialFormatting.None;
			for (int i = 0; i < lines.Length; i++)
			{
				AlignableWrapPanel textWrapPanel = new();

				// Each match is either a whole tag or a run of text up to the next '<' or line
				// end, and Regex.Split returns the captured text; the empty pieces between matches
				// reach the word branch and yield no words. For "H<sub>2</sub>O" this gives H, the
				// sub tags, 2 and O.
				var texts = Regex.Split(lines[i], @"(<.*?>)|(.+?(?=<|$))");
				foreach (var text in texts)
				{
					if (text.StartsWith("<") && text.EndsWith(">"))
					{
						//Check start or end
						var tag = text[1..^1];
						var endTag = false;
						if (tag.StartsWith("/"))
						{
							tag = tag[1..];
							endTag = true;
						}

						//Update the current special format
						switch(tag)
						{
							case "sup":
								specialFormat = endTag ? (specialFormat & ~RichTextInfo.SpecialFormatting.Superscript) : (specialFormat | RichTextInfo.SpecialFormatting.Superscript);
								break;
							case "sub":
								specialFormat = endTag ? (specialFormat & ~RichTextInfo.SpecialFormatting.Subscript) : (specialFormat | RichTextInfo.SpecialFormatting.Subscript);
								break;
							case "b":
								specialFormat = endTag ? (specialFormat & ~RichTextInfo.SpecialFormatting.Bold) : (specialFormat | RichTextInfo.SpecialFormatting.Bold);
								break;
							case "em":
								specialFormat = endTag ? (specialFormat & ~RichTextInfo.SpecialFormatting.Italic) : (specialFormat | RichTextInfo.SpecialFormatting.Italic);
								break;
						}
					}
					else
					{
						// Each word gets its own control so the wrap panel can break between
						// words; the spaces themselves are never rendered.
						var words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
						{
							var wordControl = new OutlineTextControl()
							{
								ResizeToText = true,
								HorizontalAlignment = alignment,
							};

							// The with expression copies TextFont and changes the copy only: bold
							// and italic are OR'd with the layer font, alignment is Left because a
							// control holds one word, and sub or superscript halves the size, e.g.
							// 48 to 24.
							var richTextInfo = new RichTextInfo()
							{
								Text = words[wordIndex],
								Control = wordControl,
								Line = i,
								Font = settings.TextFont with
								{
									Bold = settings.TextFont.Bold || specialFormat.HasFlag(RichTextInfo.SpecialFormatting.Bold),
									Italic = settings.TextFont.Italic || specialFormat.HasFlag(RichTextInfo.SpecialFormatting.Italic),
									FontAlignment = TextAlignment.Left,
									FontSize = specialFormat.HasFlag(RichTextInfo.SpecialFormatting.Subscript) || specialFormat.HasFlag(RichTextInfo.SpecialFormatting.Superscript) ?
									settings.TextFont.FontSize * 0.5f : settings.TextFont.FontSize,
								},
								SpecialFormat = specialFormat
							};

							textList.Add(richTextInfo);
							textWrapPanel.Children.Add(wordControl);
						}
					}
				}

				stackPanel.Children.Add(textWrapPanel);
			}

			// If ContentGrid has no width yet, OutlineTextManager.GenerateText returns without
			// rendering and the words are first rendered by Layer_SizeChanged.
			ContentGrid.Children.Add(stackPanel);

			SetMainTextFont();
		}

		public RichTextLayer(RichTextLayerSettings settings, bool speed) : this(settings)
		{
			speedDraw = speed;
		}

		public void SetMainTextFont()
		{
			// Whether a shadow is drawn depends on the layer font, but its colour and direction
			// come from the word's font copy; depth and blur are set later by
			// setSizeDependentProperties.
			var settings = (RichTextLayerSettings)Settings;
			int lineCount = 0;

			foreach (var word in textList)
			{
				lineCount++;

				if (settings.TextFont.Shadow.Enabled && !speedDraw)
				{
					var dropShadow = new DropShadowEffect()
					{
						Color = word.Font.Shadow.Colour.ToColor(),
						Opacity = word.Font.Shadow.Colour.A / 255d,
						RenderingBias = RenderingBias.Performance,
						Direction = word.Font.Shadow.Direction
					};

					word.Control.Effect = dropShadow;
				}
				else
				{
					word.Control.Effect = null;
				}

				// The manager detaches this control from any other cached generator and attaches
				// it to the generator for this text, font and grid size.
				OutlineTextManager.GenerateText(new TextLayerSettings(word.Text, word.Font), ContentGrid.ActualWidth, ContentGrid.ActualHeight, CachePersistance.SingleUse, word.Control);

				// Subscript words sit at the bottom of their wrap row; superscript and plain words
				// sit at the top.
				word.Control.VerticalAlignment = word.SpecialFormat.HasFlag(RichTextInfo.SpecialFormatting.Subscript) ? VerticalAlignment.Bottom : VerticalAlignment.Top;
			}
		}

		/// <summary>
		/// Only controls that already carry an effect are changed, and that effect is always the
		/// DropShadowEffect set by SetMainTextFont. With shadow Size 4 and SizeRatio 0.5,
		/// ShadowDepth becomes 2.
		/// </summary>
		private void setSizeDependentProperties()
		{
			var settings = (RichTextLayerSettings)Settings;
			int lineCount = 0;

			foreach (var word in textList)
			{
				lineCount++;

				if (word.Font.Shadow.Enabled && !speedDraw && word.Control.Effect != null)
				{
					((DropShadowEffect)word.Control.Effect).ShadowDepth = word.Font.Shadow.Size * SizeRatio;
					((DropShadowEffect)word.Control.Effect).BlurRadius = word.Font.Shadow.Blur * SizeRatio;
				}
			}
		}

		/// <summary>
		/// The clone uses the one-argument constructor, so its speedDraw is false.
		/// </summary>
		public override Layer Clone()
		{
			// The clone builds its own controls in the constructor, so each layer updates
			// only its own controls.
			return new RichTextLayer((RichTextLayerSettings)Settings.Clone());
		}

		protected override void Layer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (ActualHeight <= 1 || ActualWidth <= 1 || (renderedWidth == ActualWidth && renderedHeight == ActualHeight)) return; //This shouldn't happen, but if it really messes things up, so fail here instead

			try
			{
				// UpdateLayout comes before rendering so that ContentGrid.ActualWidth and
				// ActualHeight already hold the new size when words are generated.
				base.Layer_SizeChanged(sender, e);

				UpdateLayout();

				var settings = (RichTextLayerSettings)Settings;

				setSizeDependentProperties();

				foreach (var word in textList)
				{
					OutlineTextManager.GenerateText(new TextLayerSettings(word.Text, word.Font), ContentGrid.ActualWidth, ContentGrid.ActualHeight, CachePersistance.SingleUse, word.Control);
				}

				// Recorded only after success, so after a logged exception the next event at the
				// same size tries again.
				renderedWidth = ActualWidth;
				renderedHeight = ActualHeight;
			}
			catch (Exception ex)
			{
				logger.Warn(ex, "Could not change layer display size");
			}
		}
	}
}
