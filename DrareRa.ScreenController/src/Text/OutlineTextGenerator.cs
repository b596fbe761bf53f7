/*
 * Turns one text string with its font, colour, outline and alignment settings into a frozen bitmap
 * and pushes it to OutlineTextControls held by weak reference. The constructor sets every property
 * with SuspendLayout on, so nothing is generated until the caller starts the first run with
 * GenerateTextAsync; after that, most property setters start a new run themselves. A run builds a
 * GraphicsPath in CreateText, shrinks it by raising autosizeRatio while autosizing is on and the
 * text overflows maxWidth by maxHeight, and then DrawText strokes and fills the path into a bitmap
 * that is posted to each live control on that control's dispatcher. pathLock guards the path and
 * the drawing, the controls list is locked whenever it is read or changed, and each new run
 * cancels and waits for the previous one.
 */
using DrareRa.Managers.Utilities;
using DrareRa.DataStructures.DisplaySettings;
using NLog.Fluent;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Task = System.Threading.Tasks.Task;
using Color = System.Drawing.Color;
using FontFamily = System.Drawing.FontFamily;
using FontStyle = System.Drawing.FontStyle;
using Pen = System.Drawing.Pen;
using Size = System.Windows.Size;
using Imaging = System.Windows.Interop.Imaging;

namespace DrareRa.ScreenController.Text
{
	public class OutlineTextGenerator
	{
		private const float MINIMUM_FONT_SIZE = 0.05f;
		private const float MAXIMUM_FONT_SIZE = 35790;
		private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		private GraphicsPath textPath;
		/// <summary>
		/// Bounds of textPath from the last CreateText, read by TextSize, AutoSizeRatio and control
		/// sizing.
		/// </summary>
		private RectangleF textBounds;
		/// <summary>
		/// Frozen in DrawText so the UI thread can use it although a worker thread created it.
		/// </summary>
		private BitmapSource bitmapSource;
		private object pathLock = new();

		/// <summary>
		/// Weak references keep a control that has been dropped elsewhere from being held alive
		/// here; dead entries are removed whenever the list is walked.
		/// </summary>
		private List<WeakReference<OutlineTextControl>> controls = new();

		/// <summary>
		/// maxWidth and maxHeight are the target size minus percentage margins; targetWidth also
		/// scales the font and stroke by targetWidth / 1280.
		/// </summary>
		private double maxWidth, maxHeight, targetWidth, targetHeight;
		/// <summary>
		/// Divisor applied to FontSize: 1 is nominal size and 2 halves it.
		/// </summary>
		private double autosizeRatio = 1;

		private Task generateTask;
		private CancellationTokenSource generateCancelToken;

		/// <summary>
		/// Frees the GDI bitmap handle from GetHbitmap after its pixels are copied into
		/// bitmapSource.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		public CachePersistance CachePersistance { get; set; }

		/// <summary>
		/// Set when the font family cannot be created and never cleared in this class.
		/// </summary>
		public bool ErrorOccured { get; private set; }

		#region General Properties
		private bool bold = false;
		public bool Bold
		{
			get { return bold; }
			set { if (bold == value) return;
				bold = value;
				onOutlineTextInvalidated(); }
		}

		private bool italic = false;
		public bool Italic
		{
			get { return italic; }
			set { if (italic == value) return;
				italic = value;
				onOutlineTextInvalidated(); }
		}

		private FontStyle fontStyle
		{
			get
			{
				if (bold && italic)
					return FontStyle.Bold | FontStyle.Italic;
				if (bold)
					return FontStyle.Bold;
				if (italic)
					return FontStyle.Italic;

				return FontStyle.Regular;
			}
		}

		private bool autoSize;
		public bool AutoSize
		{
			get { return autoSize; }
			set { if (autoSize == value) return;
				autoSize = value;
				onOutlineTextInvalidated(); }
		}

		private Color fontColour = System.Drawing.Color.Black;
		public System.Drawing.Color FontColour
		{
			get { return fontColour; }
			set
			{
				if (fontColour == value) return;
				fontColour = value;
				onOutlineTextInvalidated();
			}
		}

		private string font = "Arial";
		public string Font
		{
			get { return font; }
			set { if (font == value) return;
				font = value;
				onOutlineTextInvalidated();
			}
		}

		private double fontSize = 48;
		public double FontSize
		{
			get { return fontSize; }
			set
			{
				if (fontSize == value) return;
				fontSize = value;
				onOutlineTextInvalidated();
			}
		}

		private TextAlignment textAlignment;
		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set { if (textAlignment == value) return;
				textAlignment = value;
				onOutlineTextInvalidated();
			}
		}

		private StringAlignment stringAlignment
		{
			get
			{
				switch(TextAlignment)
				{
					case TextAlignment.Left:
						return StringAlignment.Near;
					case TextAlignment.Right:
						return StringAlignment.Far;
					case TextAlignment.Center:
					default:
						return StringAlignment.Center;
				}
			}
		}

		private bool textWrapping;
		public bool TextWrapping
		{
			get { return textWrapping; }
			set { if (textWrapping == value) return;
				textWrapping = value;
				onOutlineTextInvalidated(); }
		}

		private bool highlight;
		public bool Highlight
		{
			get { return highlight; }
			set { if (highlight == value) return;
				highlight = value;
				onOutlineTextInvalidated(); }
		}

		/// <summary>
		/// Unlike most setters, the stroke setters start no new run, so a change shows only at the
		/// next generation.
		/// </summary>
		private Color strokeColour;
		public Color StrokeColour
		{
			get { return strokeColour; }
			set { if (strokeColour == value) return;
				strokeColour = value;  }
		}

		private double strokeThickness;
		public double StrokeThickness
		{
			get { return strokeThickness; }
			set
			{
				if (strokeThickness == value) return;
				strokeThickness = value;
			}
		}

		private string text;
		public string Text
		{
			get { return text; }
			set { if (text == value) return;
				text = value;
				onOutlineTextInvalidated(); }
		}
		#endregion

		#region Safeguard Properties
		/// <summary>
		/// While true, setters store their values without starting a run.
		/// </summary>
		public bool SuspendLayout { get; set; }

		private void onOutlineTextInvalidated()
		{
			if (!SuspendLayout)
				GenerateTextAsync();
		}
		#endregion

		public OutlineTextGenerator(TextLayerSettings settings, double targetWidth, double targetHeight, CachePersistance cachePersistance)
		{
			if (settings.TextContents == null)
				throw new ArgumentException("Text cannot be null");

			this.CachePersistance = cachePersistance;
			this.SuspendLayout = true;
			this.targetWidth = targetWidth;
			this.targetHeight = targetHeight;

			// With a target of 1920 and left and right margins of 5, maxWidth is 1920 × 90 / 100 =
			// 1728.
			maxWidth = targetWidth * (100 - settings.Margin.Left - settings.Margin.Right) / 100;
			maxHeight = targetHeight * (100 - settings.Margin.Top - settings.Margin.Bottom) / 100;

			Text = settings.TextContents;
			TextWrapping = settings.Wrap;

			Font = settings.TextFont.FontFamily;

			FontColour = settings.TextFont.FontColour.ToDrawingColor();
			// With the outline off, StrokeThickness stays 0 and DrawText draws no border.
			if (settings.TextFont.Outline.Enabled)
			{
				StrokeColour = settings.TextFont.Outline.Colour.ToDrawingColor();
				StrokeThickness = settings.TextFont.Outline.Size;
			}

			Bold = settings.TextFont.Bold;
			Italic = settings.TextFont.Italic;
			TextAlignment = settings.TextFont.FontAlignment;

			AutoSize = settings.AutoSize;
			FontSize = settings.TextFont.FontSize;

			SuspendLayout = false;
		}

		public void GenerateTextAsync(OutlineTextControl targetControl = null)
		{
			// Cancels and waits for a running or scheduled generation, so only one task ever
			// writes the path and bitmap.
			while (generateTask != null && !generateTask.IsCompleted)
			{
				generateCancelToken.Cancel();
				try { generateTask.Wait(); } catch (AggregateException) { }
			}

			// After the wait, any earlier task has completed, so AddControl immediately shows the
			// last bitmap until this run replaces it.
			AddControl(targetControl);

			generateCancelToken = new CancellationTokenSource();
			var ct = generateCancelToken.Token;
			generateTask = Task.Factory.StartNew(() =>
			{
				ct.ThrowIfCancellationRequested();

				// Each run starts from the nominal size, so a shrink from an earlier run does not
				// stay once autosizing is off or the text fits again.
				autosizeRatio = 1;
				CreateText();
				ct.ThrowIfCancellationRequested();

				//Perform autosizing
				if (AutoSize)
				{
					if (TextWrapping)
					{
						// Shrinks by 5% per step while the text overflows, stopping when the
						// scaled size would fall below MINIMUM_FONT_SIZE. Only the field
						// autosizeRatio changes here, so property changes made meanwhile still
						// start a new generation.
						while (AutoSizeRatio() > 1 && (FontSize / autosizeRatio) * (targetWidth / 1280) * 2 > MINIMUM_FONT_SIZE)
						{
							// Each step multiplies the size by 0.95: the ratio goes from 1 to
							// about 1.053, then about 1.108, and so on.
							autosizeRatio /= 0.95f; //Decrease font size by 5%
							CreateText();
						}
					}
					else
					{
						NoWrapAutoSize();
					}
				}

				ct.ThrowIfCancellationRequested();
				DrawText(ct);
			}, generateCancelToken.Token);
		}

		/// <summary>
		/// Shrinks in one step to the overflow ratio: text 2000 wide in a maxWidth of 1000 gives a
		/// ratio of 2 and half the font size. A ratio of 1 or less leaves the text at nominal size.
		/// </summary>
		public void NoWrapAutoSize()
		{
			// The run has just built the text at ratio 1, so the ratio measures it at its nominal
			// size.
			autosizeRatio = 1;

			var enlargeRatio = AutoSizeRatio();
			if (enlargeRatio > 1)
			{
				autosizeRatio = enlargeRatio;
				CreateText();
			}
		}

		/// <summary>
		/// Returns the larger of the width and height overflow, so a value above 1 means the text
		/// does not fit; text 1500 by 400 in 1000 by 800 gives 1.5. Empty text returns 1.
		/// </summary>
		public double AutoSizeRatio()
		{
			if (TextSize.Width <= 0)
				return 1;

			var widthRatio = TextSize.Width / maxWidth;
			var heightRatio = TextSize.Height / maxHeight;

			return widthRatio > heightRatio ? widthRatio : heightRatio;
		}

		public void CreateText()
		{
			FontFamily fontFamily;
			try
			{
				fontFamily = new FontFamily(Font);
			}
			catch(ArgumentException)
			{
				// An unknown family name falls back to the generic serif font for this path.
				fontFamily = FontFamily.GenericSerif;
				ErrorOccured = true;
				logger.Warn("Creating FontFamily '" + Font + "' failed. Using default font instead");
			}

			StringFormat stringFormat = new StringFormat
			{
				Alignment = stringAlignment
			};

			RectangleF boundingRect = getBoundingRectangle();

			// A size of 48 at a target width of 1920 and ratio 1 gives 48 × 1.5 × 2 = 144; results
			// are clamped to 1–500 and truncated.
			var emSize = (int)MathsUtilities.Clamp((FontSize / autosizeRatio) * (targetWidth / 1280) * 2, 1, 500);

			lock (pathLock)
			{
				textPath?.Dispose();
				textPath = new GraphicsPath();

				var formattedString = formatTextForWrapping(Text);

				textPath.AddString(formattedString, fontFamily, (int)fontStyle, emSize, boundingRect, stringFormat);

				textBounds = textPath.GetBounds();
			}

			fontFamily.Dispose();
		}

		/// <summary>
		/// When wrapping, the box is maxWidth wide at x = 0 so AddString wraps inside it. Without
		/// wrapping, the box is 50000 wide so lines never wrap: left text starts at 0, centred text
		/// centres on maxWidth / 2, and right text ends at maxWidth. For a maxWidth of 1000, the
		/// right-aligned box runs from -24500 to 1000.
		/// </summary>
		private RectangleF getBoundingRectangle()
		{
			float x = TextWrapping || TextAlignment == TextAlignment.Left ? 0 : (float)(-25000 + maxWidth / 2);
			float y = 0;
			float width = TextWrapping ? (float)maxWidth : (TextAlignment == TextAlignment.Right) ? (float)(25000 + maxWidth / 2) : 50000;
			float height = 50000;

			return new RectangleF(x, y, width, height);
		}

		/// <summary>
		/// Replaces the last space of every newline with a non-breaking equivalent to allow for word wrapping when containing a newline while Alignment is set to centered
		/// </summary>
		private string formatTextForWrapping(string text)
		{
			var lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

			var result = new string[lines.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				result[i] = Helper.ReplaceLastOccurrence(lines[i], " ", '\u00A0'.ToString());
			}

			return string.Join(Environment.NewLine, result);
		}

		/// <summary>
		/// The bitmap is maxWidth wide, clamped to 10–5000, and TextSize.Height tall. With no width
		/// or no text height it returns early and controls keep their previous image.
		/// </summary>
		public void DrawText(CancellationToken ct)
		{
			if (Math.Ceiling(maxWidth) == 0 || TextSize.Height == 0)
				return;

			int numChars = (int)TextSize.Height;
			int maxHorizontalPixels = MathsUtilities.Clamp((int)Math.Ceiling(maxWidth), 10, 5000);

			// The stroke scales with the target width, so a thickness of 4 at 1920 is 6 pixels;
			// the fill is drawn over it afterwards, so only the outer half of the stroke stays
			// visible.
			var onBorder = StrokeThickness * (targetWidth / 1280);

			lock (pathLock)
			{
				using (var bmp = new Bitmap(maxHorizontalPixels, numChars))
				{
					using (Graphics charGraphics = Graphics.FromImage(bmp))
					{
						charGraphics.SmoothingMode = SmoothingMode.HighQuality;
						charGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

						#region Draw Border
						if (onBorder > 0)
						{
							using (Pen drawPen = new Pen(StrokeColour, (float)onBorder))
							{
								drawPen.LineJoin = LineJoin.Round;
								charGraphics.DrawPath(drawPen, textPath);
							}
						}
						#endregion

						if (ct.IsCancellationRequested)
						{
							charGraphics.Dispose();
							ct.ThrowIfCancellationRequested();
						}

						#region Draw Text
						using (SolidBrush fillBrush = new SolidBrush(FontColour))
							charGraphics.FillPath(fillBrush, textPath);
						#endregion

						charGraphics.Dispose();

						var hBitmap = bmp.GetHbitmap();

						bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
							Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

						bitmapSource.Freeze();

						DeleteObject(hBitmap);
					}
				};
			}

			// A run cancelled during drawing stops here before any control is updated.
			ct.ThrowIfCancellationRequested();

			// The UI thread adds and removes controls, so the list is walked under its lock.
			lock (controls)
			{
				for(int i = 0; i < controls.Count; i++)
				{
					//Try to get the target
					if (controls[i].TryGetTarget(out var control))
					{
						// Queued on each control's own dispatcher without waiting; the lambda
						// reads bitmapSource and textBounds when it runs, not when it is queued.
						control.Dispatcher.BeginInvoke(() =>
						{
							control.Stretch = Stretch.None;
							control.Source = bitmapSource;

							if (control.ResizeToText)
							{
								// Adding the left and top offsets twice mirrors the path's leading
								// space on the far side.
								control.Width = textBounds.Width + textBounds.Left * 2;
								control.Height = textBounds.Height + textBounds.Top * 2;
							}
							else
							{
								control.Width = Double.NaN;
								control.Height = Double.NaN;
							}
						});
					}
					else
					{
						// Stepping i back keeps the next entry from being skipped after the
						// removal.
						controls.RemoveAt(i);
						i--;
					}
				}
			}
		}

		/// <summary>
		/// Removes every entry for the control and any dead references; the control's current
		/// Source is left as it is.
		/// </summary>
		public void RemoveControl(OutlineTextControl control)
		{
			lock (controls)
			{
				for (int i = 0; i < controls.Count; i++)
				{
					//Try to get the target
					if (controls[i].TryGetTarget(out var c))
					{
						if (control == c)
						{
							controls.RemoveAt(i);
							i--;
						}
					}
					else
					{
						controls.RemoveAt(i);
						i--;
					}
				}
			}
		}

		#region Public Utility Methods
		/// <summary>
		/// The height counts the top offset twice, matching the bitmap height used in DrawText.
		/// </summary>
		public Size TextSize
		{
			get { return new Size(textBounds.Width, textBounds.Y * 2 + textBounds.Height); }
		}
		#endregion

		#region Utility Methods
		/// <summary>
		/// Null is ignored and a control already in the list is not added twice. If a run has
		/// finished, the current bitmap is applied synchronously with Dispatcher.Invoke, which
		/// blocks the caller until the control's thread runs it.
		/// </summary>
		public void AddControl(OutlineTextControl control)
		{
			if (control == null) return;

			lock (controls)
			{
				var contained = false;
				for(int i = 0; i < controls.Count; i++)
				{
					if (controls[i].TryGetTarget(out var c))
					{
						if (c != control)
							continue;

						//If it was the control, break to stop the remaining code from triggering
						contained = true;
						break;
					}
					//Cleanup dead weak references
					else
					{
						controls.RemoveAt(i);
						i--;
					}
				}

				if(!contained)
					controls.Add(new(control));
			}

			if (generateTask != null && generateTask.IsCompleted)
			{
				control.Dispatcher.Invoke(() =>
				{
					control.Stretch = Stretch.None;
					control.Source = bitmapSource;

					if (control.ResizeToText)
					{
						control.Width = textBounds.Width + textBounds.Left * 2;
						control.Height = textBounds.Height + textBounds.Top * 2;
					}
					else
					{
						control.Width = Double.NaN;
						control.Height = Double.NaN;
					}
				});
			}
		}
		#endregion

		#region Task Utility
		/// <summary>
		/// Also true for cancelled or faulted tasks, since IsCompleted covers both.
		/// </summary>
		public bool IsFinished
		{
			get { return generateTask != null && generateTask.IsCompleted; }
		}

		public bool IsCancelled
		{
			get { return generateTask != null && generateTask.IsCanceled; }
		}
		#endregion
	}
}
