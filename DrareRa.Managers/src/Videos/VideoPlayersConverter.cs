/*
 * Lets ResourceEnumConverter convert VideoPlayers enum values using the localised Enums resource
 * strings.
 */
using DrareRa.Languages;

namespace DrareRa.Managers.Videos
{
    public class VideoPlayersConverter : ResourceEnumConverter
    {
        public VideoPlayersConverter() : base(typeof(VideoPlayers), Languages.Enums.ResourceManager)
        {
        }
    }
}
