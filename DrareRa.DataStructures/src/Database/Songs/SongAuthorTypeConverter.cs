/*
 * Binds SongAuthorType to the Enums resource manager through the ResourceEnumConverter base.
 */
namespace DrareRa.DataStructures.Database.Songs
{
    using DrareRa.Languages;

    public class SongAuthorTypeConverter : ResourceEnumConverter
    {
        public SongAuthorTypeConverter() : base(typeof(SongAuthorType), Enums.ResourceManager) { }
    }
}
