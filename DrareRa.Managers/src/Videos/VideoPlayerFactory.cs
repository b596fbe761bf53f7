/*
 * Creates every player as an FFMPEGVideoPlayer centred in its parent, passing the path and display
 * arguments unchanged to its constructor.
 */
using System.Windows;

namespace DrareRa.Managers.Videos
{
    public class VideoPlayerFactory : IVideoPlayerFactory
    {
        public IVideoPlayer CreateVideoPlayer(string videoPath, VideoDisplayArgs videoArgs)
        {
            return new FFMPEGVideoPlayer(videoPath, videoArgs) 
            { 
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
            };
        }
    }
}
