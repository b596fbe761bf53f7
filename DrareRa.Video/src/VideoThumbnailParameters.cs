/*
 * Carries the video path to the thumbnail thread's single object parameter.
 */
namespace DrareRa.Video
{
    public struct VideoThumbnailParameters
    {
        public string videoPath;

        public VideoThumbnailParameters(string videoPath)
        {
            this.videoPath = videoPath;
        }
    }
}
