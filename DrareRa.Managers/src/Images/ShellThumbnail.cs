/*
 * Asks the Windows shell for a file's image through IShellItemImageFactory and copies it into a
 * managed Bitmap. GetThumbnail makes a shell item for the path, requests a bitmap handle fitted to
 * a DesiredSize square, then converts it. The GDI handle and the COM object are freed in finally
 * blocks, even when conversion throws.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace DrareRa.Managers.Images
{
    /// <summary>
    /// Gets the Windows shell's thumbnail of a file (e.g. a video's first frame) as a Bitmap.
    /// </summary>
    public class ShellThumbnail : IDisposable
    {
        /// <summary>
        /// Size of the thumbnail asked of the shell.
        /// </summary>
        public int DesiredSize { get; set; } = 256;

        public Bitmap GetThumbnail(string fileName)
        {
            // PreserveSig is false on this import, so a failing HRESULT throws here, before the
            // try that would release factory.
            SHCreateItemFromParsingName(fileName, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out IShellItemImageFactory factory);
            try
            {
                // GetImage keeps its HRESULT, so failure is turned into an exception by hand; flag
                // 0 fits the image within the square.
                Marshal.ThrowExceptionForHR(factory.GetImage(new SIZE { cx = DesiredSize, cy = DesiredSize }, SIIGBF_RESIZETOFIT, out IntPtr hBitmap));
                try
                {
                    // FromHbitmap copies the pixels, so deleting the handle afterwards leaves the
                    // returned Bitmap intact.
                    return Image.FromHbitmap(hBitmap);
                }
                finally
                {
                    DrareRa.Core.Win32.DeleteObject(hBitmap);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(factory);
            }
        }

        /// <summary>
        /// Nothing to release, since each call frees its own handle and COM object.
        /// </summary>
        public void Dispose()
        {
        }

        private const int SIIGBF_RESIZETOFIT = 0;

        [StructLayout(LayoutKind.Sequential)]
        private struct SIZE
        {
            public int cx;
            public int cy;
        }

        [ComImport, Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            [PreserveSig]
            int GetImage(SIZE size, int flags, out IntPtr phbm);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateItemFromParsingName(string pszPath, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItemImageFactory ppv);
    }
}
