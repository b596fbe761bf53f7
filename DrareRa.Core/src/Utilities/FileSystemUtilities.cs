using System.Text;
using NLog;

namespace DrareRa.Core.Utilities
{
    /// <summary>
    /// Path helpers. A database-relative path starts with "...\", which stands for the database
    /// folder; a path relative to a service list starts with ".\".
    /// </summary>
    public static class FileSystemUtilities
    {
        static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        private const string DatabasePrefix = "...\\";

        /// <summary>
        /// Turns a database-relative path into a full path in the database folder; other paths
        /// are returned unchanged.
        /// </summary>
        public static string PathFromDatabaseRelative(this string path, string databaseFolder)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            if (path == "...")
                return withSeparator(databaseFolder);
            if (path.StartsWith(DatabasePrefix) || path.StartsWith(".../"))
                return PathCombine(databaseFolder, path.Substring(DatabasePrefix.Length));
            return path;
        }

        /// <summary>
        /// Turns a path inside the database folder into a database-relative path; a path outside
        /// it is returned unchanged. The database folder itself becomes "...\".
        /// </summary>
        public static string PathToDatabaseRelative(this string path, string databaseFolder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(databaseFolder) || path.StartsWith(DatabasePrefix))
                return path;
            string database = withSeparator(normalise(databaseFolder));
            string full = normalise(path);
            if (string.Equals(withSeparator(full), database, StringComparison.OrdinalIgnoreCase))
                return DatabasePrefix;
            if (full.StartsWith(database, StringComparison.OrdinalIgnoreCase))
                return DatabasePrefix + full.Substring(database.Length);
            return path;
        }

        /// <summary>
        /// Turns a path relative to baseFolder (starting with ".\") into a full path; other paths
        /// are returned unchanged.
        /// </summary>
        public static string RelativePathToAbsolutePath(string path, string baseFolder)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith(DatabasePrefix))
                return path;
            if (path.StartsWith(".\\") || path.StartsWith("./"))
                return PathCombine(baseFolder, path.Substring(2));
            return path;
        }

        /// <summary>
        /// Turns a full path inside baseFolder into one relative to it (starting with ".\"), the
        /// reverse of RelativePathToAbsolutePath; other paths are returned unchanged.
        /// </summary>
        public static string AbsolutePathToRelativePath(string path, string baseFolder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(baseFolder))
                return path;
            string folder = withSeparator(normalise(baseFolder));
            string full = path.Replace('/', '\\');
            if (full.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                return ".\\" + full.Substring(folder.Length);
            return path;
        }

        /// <summary>
        /// Shortens a path to at most length characters as "parent...dir...\file...", keeping
        /// the start of each part. Shorter paths are returned unchanged.
        /// </summary>
        public static string TrimPath(string path, int length = 50)
        {
            try
            {
                if (path.Length <= length)
                    return path;

                DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(path));
                DirectoryInfo parentDir = info.Parent;
                string fileName = Path.GetFileName(path);
                // The leading backslash counts in dirName's length when space is shared out.
                string dirName = "\\" + info.Name;
                string format = "{0}...{1}\\{2}";

                int parentDirLength = Math.Max(length - fileName.Length - dirName.Length - 4, 0);
                int dirLength = Math.Max(length - parentDirLength - fileName.Length - 4, 0);
                // A shortened directory keeps at least 6 characters, room for "..." and some text.
                if (dirLength != dirName.Length && dirLength > 0)
                    dirLength = Math.Max(dirLength, 6);

                int fileLength = length - parentDirLength - dirLength - 4;
                if (fileLength != fileName.Length)
                {
                    fileLength -= 3;
                    format += "...";
                }

                if (dirLength != dirName.Length)
                    dirName = dirLength > 0 ? dirName.Substring(0, dirLength - 3) + "..." : "";

                return string.Format(format, parentDir.FullName.Substring(0, parentDirLength), dirName, fileName.Substring(0, fileLength));
            }
            catch (ArgumentException error)
            {
                logger.Warn(error, "Could not trim path " + path);
                return path;
            }
        }

        /// <summary>
        /// Joins two parts with exactly one backslash between them.
        /// </summary>
        public static string PathCombine(string first, string second)
        {
            if (string.IsNullOrEmpty(first)) return second;
            if (string.IsNullOrEmpty(second)) return first;
            return first.TrimEnd('\\', '/') + "\\" + second.TrimStart('\\', '/');
        }

        public static bool PathIsShortcut(this string path)
        {
            return !string.IsNullOrEmpty(path) && path.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase) && File.Exists(path);
        }

        /// <summary>
        /// Reads the target of a Windows shortcut (.lnk) from its link info; returns the path
        /// unchanged if it is no shortcut or has no local target.
        /// </summary>
        public static string GetPathFromShortcut(this string path)
        {
            if (!PathIsShortcut(path))
                return path;
            try
            {
                byte[] data = File.ReadAllBytes(path);
                // Shell link header: 0x4C bytes; flags at 0x14.
                int flags = BitConverter.ToInt32(data, 0x14);
                int offset = 0x4C;
                if ((flags & 0x1) != 0) // HasLinkTargetIDList
                    offset += 2 + BitConverter.ToUInt16(data, offset);
                if ((flags & 0x2) == 0) // no LinkInfo
                    return path;
                int localBasePathOffset = BitConverter.ToInt32(data, offset + 0x10);
                if (localBasePathOffset == 0)
                    return path;
                int start = offset + localBasePathOffset;
                int end = Array.IndexOf(data, (byte)0, start);
                return Encoding.Default.GetString(data, start, end - start);
            }
            catch (Exception e)
            {
                logger.Warn(e, "Could not read shortcut " + path);
                return path;
            }
        }

        public static bool IsValidPath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                Path.GetFullPath(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The file extension (with its dot) for a MIME content type, or "" if unknown.
        /// </summary>
        public static string GetExtensionByContentType(this string contentType)
        {
            if (string.IsNullOrEmpty(contentType))
                return "";
            switch (contentType.Split(';')[0].Trim().ToLowerInvariant())
            {
                case "image/jpeg": case "image/jpg": case "image/pjpeg": return ".jpg";
                case "image/png": return ".png";
                case "image/gif": return ".gif";
                case "image/bmp": case "image/x-ms-bmp": return ".bmp";
                case "image/tiff": return ".tiff";
                case "image/x-icon": case "image/vnd.microsoft.icon": return ".ico";
                case "video/mp4": return ".mp4";
                case "video/mpeg": return ".mpg";
                case "video/quicktime": return ".mov";
                case "video/x-msvideo": return ".avi";
                case "video/x-ms-wmv": return ".wmv";
                case "video/webm": return ".webm";
                case "text/html": return ".html";
                case "text/plain": return ".txt";
                case "application/pdf": return ".pdf";
                default: return "";
            }
        }

        /// <summary>
        /// Removes the characters that a file name may not hold.
        /// </summary>
        public static string StripIllegalPathChars(string name)
        {
            var illegal = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });
            return new string(name.Where(c => !illegal.Contains(c)).ToArray());
        }

        /// <summary>
        /// A file name (name plus extension) that no file in the folder has yet: "name.ext",
        /// else "name (2).ext", "name (3).ext" ...
        /// </summary>
        public static string GenerateUniqueFileName(string folder, string name, string extension)
        {
            if (!string.IsNullOrEmpty(extension) && name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - extension.Length);
            string candidate = name + extension;
            for (int i = 2; File.Exists(PathCombine(folder, candidate)); i++)
                candidate = name + " (" + i + ")" + extension;
            return candidate;
        }

        /// <summary>
        /// A folder name that no folder in the parent has yet: "name", else "name (2)" ...
        /// </summary>
        public static string GenerateUniqueDirectoryName(string folder, string name)
        {
            string candidate = name;
            for (int i = 2; Directory.Exists(PathCombine(folder, candidate)); i++)
                candidate = name + " (" + i + ")";
            return candidate;
        }

        /// <summary>
        /// Whether the file's extension is one of the patterns of a dialog-style filter such as
        /// "Images|*.jpg;*.png" (or "*.jpg;*.png"). An empty filter matches every file.
        /// </summary>
        public static bool DoesFileMatchFilter(string path, string filter)
        {
            var patterns = filterPatterns(filter);
            if (patterns.Count == 0)
                return true;
            string fileName = Path.GetFileName(path);
            return patterns.Any(p => wildcardMatch(fileName, p));
        }

        /// <summary>
        /// The files of a folder that match a dialog-style filter. The patterns are matched
        /// against whole names, so with enforceMinLengthForFilter "*.htm" does not take ".html"
        /// as Windows' own search would. Shortcuts are included when their target matches.
        /// </summary>
        public static IEnumerable<FileInfo> GetFilesMatchingFilter(string folder, string filter, bool enforceMinLengthForFilter = false, bool includeValidFileShortcuts = false)
        {
            var directory = new DirectoryInfo(folder);
            var patterns = filterPatterns(filter);
            foreach (var file in directory.EnumerateFiles())
            {
                // Without enforcement a three-letter extension also takes longer ones, as on Windows.
                if (patterns.Count == 0 || patterns.Any(p => wildcardMatch(file.Name, p)
                        || !enforceMinLengthForFilter && p.StartsWith("*.") && p.Length == 5 && file.Extension.StartsWith(p.Substring(1), StringComparison.OrdinalIgnoreCase)))
                    yield return file;
                else if (includeValidFileShortcuts && file.FullName.PathIsShortcut())
                {
                    string target = file.FullName.GetPathFromShortcut();
                    if (target != file.FullName && File.Exists(target) && DoesFileMatchFilter(target, filter))
                        yield return file;
                }
            }
        }

        /// <summary>
        /// Deletes the temporary folder and what it holds, logging instead of throwing when a
        /// file is in use.
        /// </summary>
        public static void DeleteTempFolderSafe(string folder)
        {
            try
            {
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            catch (Exception e)
            {
                logger.Warn(e, "Could not delete the temporary folder " + folder);
            }
        }

        /// <summary>
        /// Copies a folder with all its files and subfolders to a new folder.
        /// </summary>
        public static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (string directory in Directory.GetDirectories(source))
                CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
        }

        /// <summary>
        /// Turns stored line breaks into the platform newline, e.g. "a\r\nb" and "a\nb" both into
        /// "a" + NewLine + "b".
        /// </summary>
        public static string ReloadLineFeeds(string input)
        {
            return input.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private static List<string> filterPatterns(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
                return new List<string>();
            var parts = filter.Split('|');
            // "Description|patterns|Description|patterns": the patterns are every second part.
            var patternParts = parts.Length > 1 ? parts.Where((p, i) => i % 2 == 1) : parts;
            return patternParts.SelectMany(p => p.Split(';'))
                .Select(p => p.Trim())
                .Where(p => p.Length > 0)
                .ToList();
        }

        private static bool wildcardMatch(string name, string pattern)
        {
            // As on Windows: "*.*" takes every name, "*." the names without an extension.
            if (pattern == "*.*")
                return true;
            if (pattern == "*.")
                return Path.GetExtension(name) == "";
            string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(name, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        private static string normalise(string path) => path.Replace('/', '\\').TrimEnd('\\');

        private static string withSeparator(string path) => path.EndsWith("\\") || path.EndsWith("/") ? path : path + "\\";
    }
}
