using System.Windows.Media.Imaging;

namespace DrareRa.Managers.Images {
    /// <summary>
    /// Thumbnails load asynchronously, so callers await the bitmap rather than block the UI thread.
    /// </summary>
    public interface IThumbnailManager {
        /// <summary>
        /// Gets the thumbnail for the specified <paramref name="path"/>.
        /// </summary>
        /// <param name="path">The absolute path of the media file (video or image).</param>
        Task<BitmapSource> GetThumbnail(string path);
    }
}
