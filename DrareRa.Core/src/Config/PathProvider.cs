namespace DrareRa.Core.Config
{
    /// <summary>
    /// The default locations: settings under the user's application data, temporary files under
    /// the system temp folder, and the database in the Data folder of the settings folder.
    /// </summary>
    public class PathProvider : IPathProvider
    {
        public virtual string StorageFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DrareRa");

        public virtual string TempFolder => Path.Combine(Path.GetTempPath(), "DrareRa");

        public virtual string DefaultDatabaseLocation => Path.Combine(StorageFolder, "Data");
    }
}
