/*
 * Abstract contract for a player that loads a video file and releases itself.
 */
using System.Windows;

namespace DrareRa.Video
{
    public abstract class VideoPlayer
    {
        public abstract void SetVideo(string filename);
        public abstract void Dispose();
    }
}
