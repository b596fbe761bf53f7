namespace DrareRa.DataStructures.Settings
{
    /// <summary>
    /// Marks the settings a search is run with; each searcher checks for its own kind.
    /// </summary>
    public interface ISearchSettings
    {
    }
}
