// Stand-in for Microsoft.WindowsAPICodePack.Shell: shell items and their thumbnails, with only the
// members DrareRa calls. There is no Windows shell here, so a lookup fails with ShellException (E_FAIL),
// which callers already handle.
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public enum ShellThumbnailFormatOption { Default, ThumbnailOnly, IconOnly }

    public class ShellException : ExternalException
    {
        public ShellException(string message, int errorCode) : base(message, errorCode) { }
    }

    public class ShellThumbnail
    {
        public ShellThumbnailFormatOption FormatOption { get; set; }
        public BitmapSource LargeBitmapSource => null;
    }

    public class ShellObject : IDisposable
    {
        public ShellThumbnail Thumbnail { get; } = new ShellThumbnail();

        public static ShellObject FromParsingName(string parsingName)
        {
            throw new ShellException("The Windows shell is not available.", unchecked((int)0x80004005));
        }

        public void Dispose() { }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    // Imported by callers; no member of it is used.
    internal static class PropertySystemNamespace { }
}
