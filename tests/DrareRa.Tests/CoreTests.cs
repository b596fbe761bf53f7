/*
 * These tests check the FileSystemUtilities path, filter, naming and temp-folder helpers, along
 * with MultipleFilesToFolderManager and Win32.GetFileIcon for a folder. Database-relative paths
 * are traced both ways, and list-relative paths are resolved against a list folder. Each test that
 * touches the disk makes its own temp folder with a fresh Guid in the name and removes it in a
 * finally block. That keeps the runs independent and the temp directory clear.
 */
using DrareRa.Core.Utilities;
using Xunit;

namespace DrareRa.Tests
{
    public class FileSystemUtilitiesTests
    {
        [Fact]
        public void DatabaseRelativePathsRoundTrip()
        {
            string database = Path.Combine(Path.GetTempPath(), "fsu-db");
            string inside = database + "\\Media\\a.jpg";

            // A path under the database folder has that folder replaced by "...". The folder
            // itself becomes "...\" with nothing after it.
            Assert.Equal("...\\Media\\a.jpg", inside.PathToDatabaseRelative(database));
            Assert.Equal("...\\", database.PathToDatabaseRelative(database));
            // PathFromDatabaseRelative turns the "..." prefix back into the database folder, so
            // "...\Media\a.jpg" gives exactly the inside path again.
            Assert.Equal(inside, FileSystemUtilities.PathFromDatabaseRelative("...\\Media\\a.jpg", database));
            // A path outside the database stays as it is both ways.
            Assert.Equal("/elsewhere/b.png", "/elsewhere/b.png".PathToDatabaseRelative(database));
            Assert.Equal("/elsewhere/b.png", FileSystemUtilities.PathFromDatabaseRelative("/elsewhere/b.png", database));
        }

        [Fact]
        public void ListRelativePathsResolveAgainstTheListFolder()
        {
            // A ".\" path is joined onto the list folder with a backslash, giving "/lists" +
            // "\Data\Media\a.jpg".
            Assert.Equal("/lists\\Data\\Media\\a.jpg", FileSystemUtilities.RelativePathToAbsolutePath(".\\Data\\Media\\a.jpg", "/lists"));
            // A "...\" path is database-relative, not list-relative, so it is passed through
            // unchanged.
            Assert.Equal("...\\Media\\a.jpg", FileSystemUtilities.RelativePathToAbsolutePath("...\\Media\\a.jpg", "/lists"));
        }

        [Fact]
        public void FiltersMatchWholeExtensionsWhenEnforced()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fsu-filter-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (var name in new[] { "a.htm", "b.html", "c.txt" })
                    File.WriteAllText(Path.Combine(folder, name), "");
                // Only the part after the "|" is a pattern; "Pages" is the label the filter shows.
                const string filter = "Pages|*.htm";

                // With the minimum length enforced, "*.htm" needs the whole extension to be htm,
                // so b.html is left out. By default b.html matches as well, as the next assertion
                // expects.
                Assert.Equal(new[] { "a.htm" }, FileSystemUtilities.GetFilesMatchingFilter(folder, filter, enforceMinLengthForFilter: true).Select(f => f.Name).OrderBy(n => n));
                Assert.Equal(new[] { "a.htm", "b.html" }, FileSystemUtilities.GetFilesMatchingFilter(folder, filter).Select(f => f.Name).OrderBy(n => n));
                // Matching ignores case, so x.HTM passes the *.htm pattern.
                Assert.True(FileSystemUtilities.DoesFileMatchFilter("x.HTM", filter));
                Assert.False(FileSystemUtilities.DoesFileMatchFilter("x.txt", filter));
            }
            finally
            {
                FileSystemUtilities.DeleteTempFolderSafe(folder);
            }
            // DeleteTempFolderSafe has removed the whole folder, files included, by the time the
            // finally block ends.
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void FolderIconsComeFromTheShell()
        {
            // The shell (shell32) gives folders an icon; Mono has no shell32, so there the call
            // only shows that it goes to the shell and not to the file-only icon reader.
            Exception error = Record.Exception(() => DrareRa.Core.Win32.GetFileIcon(Path.GetTempPath()).Dispose());
            // Mono is detected by the presence of its Mono.Runtime type.
            if (Type.GetType("Mono.Runtime") != null)
                Assert.IsType<DllNotFoundException>(error);
            else
                Assert.Null(error);
        }

        [Fact]
        public void StarDotTakesNamesWithoutExtensionAndStarDotStarTakesEveryName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fsu-nodot-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (var name in new[] { "Amazing Grace", "song.xml", "notes.txt" })
                    File.WriteAllText(Path.Combine(folder, name), "");
                IEnumerable<string> listed(string filter) => FileSystemUtilities.GetFilesMatchingFilter(folder, filter, enforceMinLengthForFilter: true).Select(f => f.Name).OrderBy(n => n);

                // "*." matches only names with no dot, so the two files with an extension are left
                // out.
                Assert.Equal(new[] { "Amazing Grace" }, listed("Files Without Extension|*."));
                // The OpenSong reader's filter.
                Assert.Equal(new[] { "Amazing Grace", "notes.txt", "song.xml" }, listed("XML Files (*.xml)|*.xml|Files Without Extension|*.|All Files (*.*)|*.*"));
            }
            finally
            {
                FileSystemUtilities.DeleteTempFolderSafe(folder);
            }
        }

        [Fact]
        public void UniqueNamesSkipTakenFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fsu-unique-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                // When no file has the name yet, the base name and extension are used as given.
                Assert.Equal("Song.xml", FileSystemUtilities.GenerateUniqueFileName(folder, "Song", ".xml"));
                File.WriteAllText(Path.Combine(folder, "Song.xml"), "");
                // The ".xml" already on the base name is not doubled. Numbering of a taken name
                // starts at 2.
                Assert.Equal("Song (2).xml", FileSystemUtilities.GenerateUniqueFileName(folder, "Song.xml", ".xml"));

                // The manager gathers files under the out folder. AddFile returns the name each
                // file has there.
                var manager = new MultipleFilesToFolderManager(Path.Combine(folder, "out"));
                string first = manager.AddFile(Path.Combine(folder, "Song.xml"));
                Assert.Equal("Song.xml", first);
                // Adding the same source file again gives back the name it already has, not a new
                // numbered one.
                Assert.Equal(first, manager.AddFile(Path.Combine(folder, "Song.xml")));
                // A source file that does not exist is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => manager.AddFile(Path.Combine(folder, "missing.xml")));
            }
            finally
            {
                FileSystemUtilities.DeleteTempFolderSafe(folder);
            }
        }
    }
}
