/*
 * Bundles the song, bible and slide set stores passed to the constructor and exposes them through
 * IDatabase.
 */
namespace DrareRa.DataStructures.Database;

public class Database : IDatabase
{
    public Database(SongDatabase songs, BibleDatabase bibles, SlideSetDatabase slideSets)
    {
        Songs = songs;
        Bibles = bibles;
        SlideSets = slideSets;
    }

    /// <summary>
    /// The private setter lets only this class replace a store.
    /// </summary>
    public SongDatabase Songs { get; private set; }

    public BibleDatabase Bibles { get; private set; }

    public SlideSetDatabase SlideSets { get; private set; }
}
