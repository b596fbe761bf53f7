using DrareRa.Core.Utilities;
using DrareRa.Managers.Videos;
using NLog;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace DrareRa.Managers.Images
{
	/// <summary>
	/// Class containing method to manipulate images.
	/// </summary>
	public static class ImageHelper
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
		/// Loads an image.
		/// </summary>
		/// <param name="filename">Image to load.</param>
		/// <returns><see cref="BitmapSource"/> created from the image or even a thumbnail. <c>null</c> if the tumbnail could not be loaded or the file is broken.</returns>
		private static BitmapSource loadImage(string filename)
		{
			// Load shortcuts
			if (FileSystemUtilities.PathIsShortcut(filename))
				filename = FileSystemUtilities.GetPathFromShortcut(filename);

			// Use thumbnail for videos
			if (VideoManager.IsVideo(filename, false))
			{
				try
				{
					var thumbnailHelper = new ShellThumbnail();
					// Any failure while making or converting the thumbnail is logged, and the
					// method returns null.
					var source = ConvertBitmapToBitmapSource(thumbnailHelper.GetThumbnail(filename));
					thumbnailHelper.Dispose();
					return source;
				}
				catch (Exception ex)
				{
					logger.Warn("Exception loading image", ex);
					return null;
				}
			}

			// Check whether the file is an image
			if (!IsImage(filename, false))
				return null;

			// Try loading the image
			try
			{
				var bitmapImage = new BitmapImage();
				using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					bitmapImage.BeginInit();
					// OnLoad reads the whole file while the stream is still open, which leaves the
					// file unlocked after the using block.
					bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
					bitmapImage.StreamSource = stream;
					bitmapImage.EndInit();
				}

				// Freezing makes the image read-only so it can be used from other threads.
				bitmapImage.Freeze();
				return bitmapImage;
			}
			catch (Exception ex)
			{
				logger.Warn("Could not generate bitmap image", filename, ex);
				// Only an ArgumentException gets a second attempt, this time ignoring the embedded
				// colour profile.
				if (ex is ArgumentException)
				{
					// Try fallback load
					try
					{
						var bitmapImage = new BitmapImage();
						using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
						{
							bitmapImage.BeginInit();
							bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
							bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
							bitmapImage.StreamSource = stream;
							bitmapImage.EndInit();
						}

						bitmapImage.Freeze();
						return bitmapImage;
					}
					catch (Exception ex2)
					{
						logger.Warn("Could not generate bitmap image without colour profile", "filename", filename, ex2);
						// The retry's exception replaces the first one, so the type check below
						// classifies the later failure.
						ex = ex2;
					}
				}

				// These exception types mean the file is unreadable and give null. Any other
				// exception is rethrown.
				if (ex is OutOfMemoryException or FileNotFoundException or NotSupportedException or DirectoryNotFoundException or AccessViolationException or IOException)
				{
					logger.Warn("Could not generate bitmap image", filename, ex);
					return null;
				}

				throw;
			}
		}

		/// <summary>
		/// Checks whether a <paramref name="fileName"/> is an image.
		/// </summary>
		/// <param name="fileName">File to check.</param>
		/// <param name="allowShortcuts">Specifies whether file changes (such as shortcut to real file) are allowed.</param>
		/// <param name="ignoreExists">Specifies whether <see cref="File.Exists"/> check will be ignored.</param>
		/// <param name="strict">Specifies whether the whole extension must be in the list, rather than a part of it (".tif" is part of "*.tiff").</param>
		/// <returns><c>true</c> if <paramref name="fileName"/> is an image; otherwise <c>false</c>.</returns>
		public static bool IsImage(string fileName, bool allowShortcuts = true, bool ignoreExists = false, bool strict = false)
		{
			if (!fileName.IsValidPath())
				return false;

			// Check and update image, if file is a shortcut
			if (allowShortcuts && fileName.PathIsShortcut())
				fileName = fileName.GetPathFromShortcut();

			// The match is a substring search in the filter list. For example, "photo.JPG" becomes
			// ".jpg", which is found.
			string extension = Path.GetExtension(fileName).ToLower();
			// Without this check, Contains would accept an empty extension.
			if (extension == "")
				return false;
			if (strict && !ImageFilterExtentsions.Split(';').Contains("*" + extension))
				return false;
			// ignoreExists lets callers test a name that has no file behind it.
			return ImageFilterExtentsions.Contains(extension) && (File.Exists(fileName) || ignoreExists);
		}

		/// <summary>
		/// Checks whether a given website is an image by checking it's mime-type.
		/// </summary>
		/// <param name="fileName">Website URL to check.</param>
		/// <returns><c>true</c> if <paramref name="fileName"/> is an image; otherwise <c>false</c>.</returns>
		public static bool IsImageURL(string fileName)
		{
			// Get mime type
			string mimeType = "";
			// The type is cached per URL so the lookup runs once for each URL.
			if (mimeTypes.ContainsKey(fileName))
				mimeType = mimeTypes[fileName];
			else
			{
				mimeType = fileName.GetMimeType();
				// An empty result is not cached, so the lookup runs again on the next call.
				if (string.IsNullOrEmpty(mimeType))
					return false;
				// The type is then turned into an extension on a placeholder name. IsImage tests
				// only that extension, with the existence check off.
				mimeTypes.Add(fileName, mimeType);
			}

			// Check if mime-type matches an image
			return IsImage("testExtenstion" + mimeType.GetExtensionByContentType(), false, true);
		}

		/// <summary>
		/// Converts a <see cref="Bitmap"/> to a <see cref="BitmapSource"/>.
		/// </summary>
		/// <param name="bitmap"><see cref="Bitmap"/> to convert.</param>
		/// <returns>Converted <see cref="Bitmap"/> to a <see cref="BitmapSource"/>.</returns>
		public static BitmapSource ConvertBitmapToBitmapSource(Bitmap bitmap)
		{
			// The same ownership rule applies here: the handle must go to DeleteObject, which the
			// finally block does.
			var hBitmap = bitmap.GetHbitmap();

			try
			{
				return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					hBitmap,
					IntPtr.Zero,
					System.Windows.Int32Rect.Empty,
					BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				DrareRa.Core.Win32.DeleteObject(hBitmap);
			}
		}

		private static Dictionary<string, string> mimeTypes = new Dictionary<string, string>();
	}
}
