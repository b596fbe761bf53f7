/*
 * Binds SongVerseTypes to the Enums resource manager through the ResourceEnumConverter base.
 */
namespace DrareRa.DataStructures.Database.Songs
{
    using DrareRa.Languages;

    public class SongVerseTypesConverter : ResourceEnumConverter
    {
        public SongVerseTypesConverter() : base(typeof(SongVerseTypes), Enums.ResourceManager) { }
    }
}
