/*
 * Identifies a video by file path and purpose; as a record struct its equality compares both, so
 * one path with two purposes gives distinct keys.
 */
namespace DrareRa.Managers.Videos {
    public record struct VideoKey : IEquatable<VideoKey> {
        public VideoKey(string VideoPath, VideoPurpose Purpose) {
            this.VideoPath = VideoPath;
            this.Purpose = Purpose;
        }

        public string VideoPath { get; set; }
        public VideoPurpose Purpose { get; set; }

        public readonly void Deconstruct(out string VideoPath, out VideoPurpose Purpose) {
            VideoPath = this.VideoPath;
            Purpose = this.Purpose;
        }
    }
}
