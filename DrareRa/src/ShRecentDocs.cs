/*
 * Wraps the shell32 SHAddToRecentDocs function so that a file path can be added to the Windows
 * recent documents list.
 */
using System;
using System.Runtime.InteropServices;

namespace DrareRa
{
	public static class ShRecentDocs
	{
        public enum ShellAddToRecentDocsFlags
        {
            Pidl = 0x001,
            Path = 0x002
        }

        /// <summary>
        /// Ansi marshalling matches the Path flag, which tells the shell to read the argument as a
        /// narrow character string.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = false, CharSet = CharSet.Ansi)]
        public static extern void SHAddToRecentDocs(ShRecentDocs.ShellAddToRecentDocsFlags flag, string path);

        [DllImport("shell32.dll", SetLastError = false)]
        public static extern void SHAddToRecentDocs(ShRecentDocs.ShellAddToRecentDocsFlags flag, IntPtr pidl);

        public static void AddToRecentDocs(string path)
        {
            SHAddToRecentDocs(ShellAddToRecentDocsFlags.Path, path);
        }
    }
}
