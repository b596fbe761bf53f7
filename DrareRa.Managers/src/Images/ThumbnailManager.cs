using DrareRa.Core;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using NLog;
using System.Windows.Media.Imaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

namespace DrareRa.Managers.Images
{
	public class ThumbnailManager : IThumbnailManager
	{
		/// <summary>
		/// The logger
		/// </summary>
		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The unchecked casts let these HRESULTs, which exceed int.MaxValue, be stored as the
		/// signed values ShellException.ErrorCode reports.
		/// </summary>
		private const int E_PENDING = unchecked((int)0x8000000A);
		private const int WINCODEC_ERR_COMPONENTNOTFOUND = unchecked((int)0x88982F50);
		private const int E_FAIL = unchecked((int)0x80004005);
		private const int HRESULT_ERROR_INVALID_DRIVE = unchecked((int)0x8007000F);

		private IThumbnailCache thumbnailCache;

		/// <summary>
		/// Combination concurrent and exclusive <see cref="TaskScheduler"/> for generation of thumbnails. 
		/// This limits the amount of concurrent thumbnail generation to one less than the number of processors 
		/// we have available on this machine. This means that thumbnail generation will never hang the UI 
		/// given the number available to Windows.
		/// </summary>
		private TaskScheduler thumbnailGenerationScheduler = new ConcurrentExclusiveSchedulerPair(TaskScheduler.Default, Math.Max(1, Environment.ProcessorCount - 1)).ConcurrentScheduler;

		public ThumbnailManager(IThumbnailCache thumbnailCache)
		{
			this.thumbnailCache = thumbnailCache;
		}

		public void Init()
		{
		}

		/// <summary>
		/// Returns null when the drive is invalid, on an access violation, or when the Win32
		/// fallback also fails. Other exceptions reach the caller.
		/// </summary>
		private BitmapSource loadThumbnail(string path)
		{
			BitmapSource thumbnail = null;

			try
			{
				thumbnail = getThumbnailOrIconUsingWinAPICodePack(path);
			}
			catch(Exception e) when(e is IOException ||
								   e is InvalidOperationException)
			{
				logger.Info("Had to load default icon for {path}", path, e);
				thumbnail = getIconUsingWin32(path);
			}
			catch (NotSupportedException e)
			{
				logger.Warn("ShellObject does not have a valid thumbnail handler for {path}", path, e);
				thumbnail = getIconUsingWin32(path);
			}
			catch (ShellException e) when (e.ErrorCode == E_PENDING)
			{
				logger.Warn("Had to load default icon as the thumbnail isn't ready yet. We'll try again the next time the thumbnail is requested for {path}", path, e);
				thumbnail = getIconUsingWin32(path);
			}
			catch (ShellException e) when (e.ErrorCode == WINCODEC_ERR_COMPONENTNOTFOUND)
			{
				logger.Warn("Had to load default icon as the file is either corrupt of it's an unrecognised format for {path}", path, e);
				thumbnail = getIconUsingWin32(path);
			}
			catch (ShellException e) when (e.ErrorCode == E_FAIL)
			{
				logger.Warn("Could not load icon (unknown shell exception) for {path}", path);
				thumbnail = getIconUsingWin32(path);
			}
			catch (ShellException e) when (e.ErrorCode == HRESULT_ERROR_INVALID_DRIVE)
			{
				// This case has no fallback, so the result stays null.
				logger.Warn("Could not load icon as the the system cannot find the drive specified for {path}", path, e);
			}
			catch (AccessViolationException e)
			{
				//This seems to occur from: WindowsAPICodePack.Shell.Interop.ShellFileGetThumbnail.GetHBitmap(ShellNativeMethods.SIZE size, ShellNativeMethods.ShellGetImageOptions sigdnName, out IntPtr phBitmap).
				logger.Error("Access violation getting thumbnail for {path}", path, e);
			}

			// Freezing makes the bitmap immutable, so the UI thread can use it even though it was
			// built on a scheduler thread.
			thumbnail?.Freeze();

			return thumbnail;
		}

		private BitmapSource getIconUsingWin32(string path)
		{
			try
			{
				// Only ArgumentException is handled here. Any other failure propagates out of the
				// catch block in loadThumbnail.
				return Win32.GetFileIcon(path).ToBitmap().AsBitmapSource();
			}
			catch (ArgumentException e)
			{
				//An example exception message:
				//	"Parameter is not valid.   at System.Drawing.Icon.ExtractIconEx[T](String fileName, Int32 iconIndex, Boolean isLargeIcon)   
				//   at System.Drawing.Icon.ExtractIconFromStreamContent(Stream stream)   at System.Drawing.Icon..ctor(Stream stream)"
				logger.Warn("Icon could not be loaded using Win32", path, e);
				return null;
			}
		}

		/// <summary>
		/// This method takes a File Path, and loads it's thumbnail or icon from the Windows Shell.
		/// </summary>
		/// <param name="path">The file or folder from which to retrieve the Thumnail.</param>
		/// <returns>A <see cref="BitmapSource"/> object representing the thumbnail/icon or <c>null</c> if the thumbnail/icon wasn't found.</returns>
		private BitmapSource getThumbnailOrIconUsingWinAPICodePack(string path)
		{
			return getIconUsingWindowsAPICodePack(path);
		}

		/// <summary>
		/// This method takes a File Path, and loads it's thumbnail or icon from the Windows Shell.
		/// </summary>
		/// <param name="fileName">The file or folder from which to retrieve the Thumnail.</param>
		/// <returns>A <see cref="BitmapSource"/> object representing the thumbnail/icon or <c>null</c> if the thumbnail/icon wasn't found.</returns>
		private BitmapSource getIconUsingWindowsAPICodePack(string fileName)
		{
			// Any exception thrown here or by the thumbnail lookup is sorted by the catch filters
			// in loadThumbnail.
			var shellItem = ShellObject.FromParsingName(fileName);

			//Note on this; "ShellThumbnailFormatOption.IconOnly" won't return the actual thumbnails on Windows Vista or above, it only returns icons.
			shellItem.Thumbnail.FormatOption = ShellThumbnailFormatOption.Default;

			return shellItem.Thumbnail.LargeBitmapSource;
		}

		/// <summary>
		/// Asynchonously gets the thumbnail/icon for the file/folder at the specified path with the help of the
		/// thumbnail cache where possible. If attempting to extract a new thumbnail, the operation runs
		/// using the thumbnail generation scheduler.
		/// </summary>
		/// <param name="path">The path of the file/folder.</param>
		/// <returns>The thumbnail/icon associated with the path as a <see cref="BitmapSource"/>, or <c>null</c> if
		/// thumbnail/icon is not available.</returns>
		public async Task<BitmapSource> GetThumbnail(string path)
		{
			// The cache lookup runs synchronously on the calling thread before any await.
			var thumbnail = this.thumbnailCache.GetThumbnail(path);
			if(thumbnail == null)
			{
				// Generation is queued on the bounded scheduler. ConfigureAwait(false) lets the
				// cache write and the return continue off the caller's context.
				var thumbnailBitmap =
					await
					Task.Factory.StartNew(() => this.loadThumbnail(path),
										  CancellationToken.None,
										  TaskCreationOptions.None,
										  thumbnailGenerationScheduler).ConfigureAwait(false);
				// Two concurrent misses for one path both generate a thumbnail, and
				// InsertOrReplace keeps whichever write lands last.
				this.thumbnailCache.UpdateThumbnail(new ThumbnailCacheItem() { Path = path, Data = thumbnailBitmap.AsArray() });

				return thumbnailBitmap;
			}
			else
			{
				// Cached bytes are decoded into a new bitmap on every hit.
				return thumbnail.Data.AsBitmapSource();
			}
		}
	}
}
