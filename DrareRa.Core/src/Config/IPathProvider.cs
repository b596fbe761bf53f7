namespace DrareRa.Core.Config
{
    /// <summary>
    /// Where the program keeps its settings, its temporary files and its default database.
    /// </summary>
    public interface IPathProvider
    {
        string StorageFolder { get; }
        string TempFolder { get; }
        string DefaultDatabaseLocation { get; }
    }
}
