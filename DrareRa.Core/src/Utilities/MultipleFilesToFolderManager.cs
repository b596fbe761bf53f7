namespace DrareRa.Core.Utilities
{
    /// <summary>
    /// Copies files from many places into one folder, renaming a file whose name is already
    /// taken there by a different file.
    /// </summary>
    public class MultipleFilesToFolderManager
    {
        /// <summary> Source path of each file already copied, by its name in the folder. </summary>
        private readonly Dictionary<string, string> added = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary> The target folder, ending with a directory separator. </summary>
        public string Folder { get; }

        public MultipleFilesToFolderManager(string folder)
        {
            Folder = folder.EndsWith("\\") || folder.EndsWith("/") ? folder : folder + "\\";
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Copies the file into the folder and returns its name there. Adding the same source
        /// twice copies it once.
        /// </summary>
        /// <exception cref="ArgumentException">The file does not exist.</exception>
        public string AddFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new ArgumentException("File not found: " + path, nameof(path));

            string fullPath = Path.GetFullPath(path);
            foreach (var entry in added)
                if (string.Equals(entry.Value, fullPath, StringComparison.OrdinalIgnoreCase))
                    return entry.Key;

            string name = Path.GetFileName(fullPath);
            if (added.ContainsKey(name) || File.Exists(Folder + name))
                name = Path.GetFileName(FileSystemUtilities.GenerateUniqueFileName(Folder, Path.GetFileNameWithoutExtension(name), Path.GetExtension(name)));

            File.Copy(fullPath, Folder + name);
            added[name] = fullPath;
            return name;
        }
    }
}
