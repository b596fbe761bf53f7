using NLog;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace DrareRa.Managers.Images
{
	/// <summary>
	/// Class containing method to manipulate images.
	/// </summary>
	public static class ImageExtensions
	{
		/// <summary>
		/// Image filter definition.
		/// </summary>
		public const string ImageFilterExtentsions = "*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff";

		/// <summary>
		/// Image filter definition.
		/// </summary>
		public const string ImageFilter = "Image files|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff";

		/// <summary>
		/// Gets the logger to use.
		/// </summary>
		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Converts a <see cref="Bitmap"/> to <see cref="BitmapSource"/> that can be used in XAML code.
		/// </summary>
		/// <param name="bitmap">Input <see cref="Bitmap"/>.</param>
		/// <returns><see cref="Bitmap"/> converted to <see cref="BitmapSource"/>.</returns>
		public static BitmapSource AsBitmapSource(this Bitmap bitmap)
		{
			// GetHbitmap creates a GDI bitmap handle that the caller owns. The finally block
			// passes it to DeleteObject whether or not the conversion succeeds, so a failed
			// conversion does not leave the handle behind.
			var handle = bitmap.GetHbitmap();
			try
			{
				// Int32Rect.Empty takes the whole bitmap, and IntPtr.Zero means no palette is
				// supplied.
				return Imaging.CreateBitmapSourceFromHBitmap(
						handle,
						IntPtr.Zero,
						Int32Rect.Empty,
						BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				DrareRa.Core.Win32.DeleteObject(handle);
			}
		}

		/// <summary>
		/// Converts a <see cref="BitmapSource"/> to a <see cref="Bitmap"/>.
		/// </summary>
		/// <param name="source">Input <see cref="BitmapSource"/>.</param>
		/// <returns>Converted <see cref="BitmapSource"/> to <see cref="Bitmap"/>.</returns>
		public static Bitmap? AsBitmap(this BitmapSource source)
		{
			if (source == null)
				return null;
			// The target is 32 bits per pixel, premultiplied alpha. CopyPixels writes the source
			// bytes as they are, so a source with another layout is converted first.
			if (source.Format != System.Windows.Media.PixelFormats.Pbgra32)
				source = new FormatConvertedBitmap(source, System.Windows.Media.PixelFormats.Pbgra32, null, 0);
			Bitmap bmp = new Bitmap(
				source.PixelWidth,
				source.PixelHeight,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			BitmapData data = bmp.LockBits(
				new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
				ImageLockMode.WriteOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			// The buffer size is rows times stride. For example, 50 rows with a stride of 400
			// bytes need 20000 bytes. Int32Rect.Empty copies the whole source.
			source.CopyPixels(
			  Int32Rect.Empty,
			  data.Scan0,
			  data.Height * data.Stride,
			  data.Stride);
			bmp.UnlockBits(data);
			return bmp;
		}

		/// <summary>
		/// Gets a <see cref="BitmapSource"/> from a <see cref="WriteableBitmap"/>.
		/// </summary>
		/// <param name="input"><see cref="WriteableBitmap"/> to convert.</param>
		/// <returns><see cref="WriteableBitmap"/> converted to <see cref="BitmapSource"/>.</returns>
		public static BitmapSource AsBitmapSource(this WriteableBitmap input)
		{
			// The copy goes into a fresh array so the result does not share the writeable back
			// buffer. For example, a stride of 1600 and 300 rows give 480000 bytes.
			byte[] pixels = new byte[input.BackBufferStride * input.PixelHeight];
			input.CopyPixels(pixels, input.BackBufferStride, 0);
			return BitmapSource.Create(
				input.PixelWidth,
				input.PixelHeight,
				input.DpiX,
				input.DpiY,
				input.Format,
				input.Palette,
				pixels,
				input.BackBufferStride);
		}

		/// <summary>
		/// Gets <see cref="byte"/> array from <see cref="BitmapSource"/>.
		/// </summary>
		/// <param name="bitmapSource"><see cref="BitmapSource"/> to convert.</param>
		/// <returns><see cref="BitmapSource"/> converted to <see cref="byte"/>[].</returns>
		public static byte[] AsArray(this BitmapSource bitmapSource)
		{
			// PNG keeps the pixels lossless, and only this single frame is encoded.
			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
			using (var memoryStream = new MemoryStream())
			{
				encoder.Save(memoryStream);
				// ToArray returns a copy, so the bytes stay valid after the stream is disposed.
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Creates a <see cref="BitmapSource"/> from a byte array.
		/// </summary>
		/// <param name="buffer">The buffer to convert.</param>
		/// <returns>A new <see cref="BitmapSource"/>.</returns>
		public static BitmapSource AsBitmapSource(this byte[] buffer)
		{
			using (var stream = new MemoryStream(buffer))
			{
				// OnLoad decodes everything before the using block closes the stream. Without it,
				// decoding would try to read a closed stream later.
				return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
			}
		}

		private static Dictionary<string, string> mimeTypes = new Dictionary<string, string>();
	}
}
