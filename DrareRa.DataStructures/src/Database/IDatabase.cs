/*
 * Read access to the bible, slide set and song stores.
 */
namespace DrareRa.DataStructures.Database
{
    public interface IDatabase
    {
        BibleDatabase Bibles { get; }

        SlideSetDatabase SlideSets { get; }

        SongDatabase Songs { get; }
    }
}
