/*
 * Roles a video can serve; None is the zero default.
 */
namespace DrareRa.Managers.Videos {
    public enum VideoPurpose {
        None, Thumbnail, Background, Preview, Presentation
    }
}
