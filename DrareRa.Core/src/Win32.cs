/*
 * Wraps native Windows calls for window placement, styles, enumeration, monitor data and shell
 * file icons. The enums and sequential structs mirror the native constants and layouts so they
 * marshal directly, and RECT and POINT convert to and from WPF geometry. Pointer-sized window-long
 * access picks the 64-bit or 32-bit entry point by IntPtr.Size. The enumeration helpers fill a
 * dictionary from a callback that returns true so Windows keeps enumerating, and GetFileIcon
 * copies the shell icon before releasing the native handle.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace DrareRa.Core
{
    /// <summary>
    /// The Windows API calls the program makes on its windows, monitors and files.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Passed as hWndInsertAfter to SetWindowPos: zero puts the window at the top of the Z
        /// order, minus one places it above all non-topmost windows.
        /// </summary>
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        /// <summary>
        /// Negative indices for GetWindowLongPtr and SetWindowLongPtr; GWL_EXSTYLE selects the
        /// extended style bits that RemoveWindowIcon changes.
        /// </summary>
        public enum WindowLongFlags : int
        {
            GWL_EXSTYLE = -20,
            GWL_HINSTANCE = -6,
            GWL_HWNDPARENT = -8,
            GWL_ID = -12,
            GWL_STYLE = -16,
            GWL_USERDATA = -21,
            GWL_WNDPROC = -4,
        }

        /// <summary>
        /// Flags, so members combine with bitwise OR into one style value.
        /// </summary>
        [Flags]
        public enum WindowStyles : uint
        {
            WS_CHILD = 0x40000000,
            WS_VISIBLE = 0x10000000,
            WS_CAPTION = 0x00C00000,
            WS_THICKFRAME = 0x00040000,
        }

        /// <summary>
        /// Extended style bits read and written through GWL_EXSTYLE; the values are defined by
        /// Windows.
        /// </summary>
        [Flags]
        public enum ExtendedWindowStyles : int
        {
            WS_EX_DLGMODALFRAME = 0x00000001,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_NOACTIVATE = 0x08000000,
        }

        /// <summary>
        /// Holds the same bit values as the matching members of ExtendedWindowStyles under a
        /// separate type.
        /// </summary>
        [Flags]
        public enum WindowStyleFlags : int
        {
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_NOACTIVATE = 0x08000000,
        }

        /// <summary>
        /// Combined flags for SetWindowPos; SWP_NOMOVE and SWP_NOSIZE make it ignore the position
        /// and size arguments, and SWP_FRAMECHANGED makes Windows recompute the frame after a style
        /// change.
        /// </summary>
        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOACTIVATE = 0x0010,
            SWP_FRAMECHANGED = 0x0020,
            SWP_SHOWWINDOW = 0x0040,
            SHOWWINDOW = 0x0040,
            SWP_NOREPOSITION = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
        }

        /// <summary>
        /// Commands for ShowWindow; some members share a value, such as NoActivate and
        /// SW_SHOWNOACTIVATE, which both show the window without activating it.
        /// </summary>
        public enum ShowWindowCommands : int
        {
            Hide = 0,
            Normal = 1,
            Minimize = 6,
            SW_SHOWNOACTIVATE = 4,
            NoActivate = 4,
            Show = 5,
            Restore = 9,
        }

        /// <summary>
        /// Sequential layout matches the native POINT so it can be passed by ref to ClientToScreen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Explicit because the cast truncates toward zero, e.g. WPF point (10.7, -3.2) becomes
            /// (10, -3).
            /// </summary>
            public static explicit operator POINT(System.Windows.Point p) => new POINT((int)p.X, (int)p.Y);
        }

        /// <summary>
        /// Native rectangle given by its edges; X, Y, Width and Height are derived, e.g. Left 100
        /// and Right 400 give Width 300.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int X => Left;
            public int Y => Top;
            public int Width => Right - Left;
            public int Height => Bottom - Top;

            /// <summary>
            /// Implicit conversion to a WPF Rect with the same origin and size; the numbers are
            /// taken over without any scaling.
            /// </summary>
            public static implicit operator System.Windows.Rect(RECT r) => new System.Windows.Rect(r.Left, r.Top, r.Width, r.Height);
        }

        /// <summary>
        /// Field order must match the native MINMAXINFO layout, since marshalling reads the fields
        /// by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        /// <summary>
        /// Size must be set to Marshal.SizeOf of this struct before calling GetMonitorInfo, or
        /// Windows rejects the call; with that size it also fills DeviceName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MONITORINFOEX
        {
            public int Size;
            public RECT Monitor;
            public RECT WorkArea;
            public uint Flags;
            /// <summary>
            /// Fixed inline buffer matching the native device-name array; CharSet.Auto here and on
            /// GetMonitorInfo must agree so the characters are read at the same width.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        /// <summary>
        /// flags selects what is returned when the window lies on no monitor, for example the
        /// nearest one.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX info);

        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr child, IntPtr newParent);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommands command);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// On 32-bit Windows user32 exports no GetWindowLongPtr, so both entry points are declared
        /// and the public wrappers choose between them.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr getWindowLong32(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr getWindowLongPtr64(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int setWindowLong32(HandleRef hWnd, int index, int newLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr setWindowLongPtr64(HandleRef hWnd, int index, IntPtr newLong);

        /// <summary>
        /// IntPtr.Size is 8 in a 64-bit process, which picks the pointer-sized entry point;
        /// otherwise the 32-bit call is used.
        /// </summary>
        public static IntPtr GetWindowLongPtr(IntPtr hWnd, WindowLongFlags index) =>
            IntPtr.Size == 8 ? getWindowLongPtr64(hWnd, (int)index) : getWindowLong32(hWnd, (int)index);

        /// <summary>
        /// In a 32-bit process newLong is narrowed with ToInt32, which fits there, and the returned
        /// previous value is widened back to IntPtr.
        /// </summary>
        public static IntPtr SetWindowLongPtr(HandleRef hWnd, WindowLongFlags index, IntPtr newLong) =>
            IntPtr.Size == 8 ? setWindowLongPtr64(hWnd, (int)index, newLong) : new IntPtr(setWindowLong32(hWnd, (int)index, newLong.ToInt32()));

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        public static string GetClassName(IntPtr hWnd)
        {
            // A 256-character buffer; longer class names are cut to fit.
            var name = new StringBuilder(256);
            GetClassName(hWnd, name, name.Capacity);
            return name.ToString();
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc enumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc enumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetShellWindow();

        /// <summary>
        /// Asks for the length first and allows one extra character for the terminating null that
        /// GetWindowText writes, e.g. length 5 gives a 6-character buffer.
        /// </summary>
        private static string getWindowTitle(IntPtr hWnd)
        {
            int length = GetWindowTextLength(hWnd);
            var title = new StringBuilder(length + 1);
            GetWindowText(hWnd, title, length + 1);
            return title.ToString();
        }

        /// <summary>
        /// The visible top-level windows that have a title, by handle, without the desktop shell.
        /// </summary>
        public static IDictionary<IntPtr, string> GetOpenWindows()
        {
            IntPtr shellWindow = GetShellWindow();
            var windows = new Dictionary<IntPtr, string>();
            // EnumWindows runs the callback synchronously for each top-level window, so the
            // dictionary is complete when it returns; returning true continues the enumeration.
            EnumWindows((hWnd, lParam) =>
            {
                // Skips the desktop shell window, hidden windows and windows without a title.
                if (hWnd != shellWindow && IsWindowVisible(hWnd) && GetWindowTextLength(hWnd) > 0)
                    windows[hWnd] = getWindowTitle(hWnd);
                return true;
            }, IntPtr.Zero);
            return windows;
        }

        /// <summary> The child windows of a window with their class names. </summary>
        public static IDictionary<IntPtr, string> GetChildWindowClasses(IntPtr parent)
        {
            var windows = new Dictionary<IntPtr, string>();
            // EnumChildWindows also visits descendants of the children, not only direct children.
            EnumChildWindows(parent, (hWnd, lParam) => { windows[hWnd] = GetClassName(hWnd); return true; }, IntPtr.Zero);
            return windows;
        }

        /// <summary> The child windows of a window with their titles. </summary>
        public static IDictionary<IntPtr, string> GetChildWindowTitles(IntPtr parent)
        {
            var windows = new Dictionary<IntPtr, string>();
            EnumChildWindows(parent, (hWnd, lParam) => { windows[hWnd] = getWindowTitle(hWnd); return true; }, IntPtr.Zero);
            return windows;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);

        /// <summary> Keeps the window visible when the user peeks at the desktop. </summary>
        public static void RemoveFromAeroPeek(IntPtr hwnd)
        {
            // DWM attribute index for exclusion from peek; the value 1 turns it on and sizeof(int)
            // gives DWM the width of that value.
            const int DWMWA_EXCLUDED_FROM_PEEK = 12;
            int exclude = 1;
            DwmSetWindowAttribute(hwnd, DWMWA_EXCLUDED_FROM_PEEK, ref exclude, sizeof(int));
        }

        /// <summary> Removes the icon from a window's title bar. </summary>
        public static void RemoveWindowIcon(HandleRef hwnd)
        {
            // Adds the modal-frame bit to the existing extended style instead of replacing it.
            int extendedStyle = GetWindowLongPtr(hwnd.Handle, WindowLongFlags.GWL_EXSTYLE).ToInt32();
            SetWindowLongPtr(hwnd, WindowLongFlags.GWL_EXSTYLE, new IntPtr(extendedStyle | (int)ExtendedWindowStyles.WS_EX_DLGMODALFRAME));
            // The style change reaches the frame only after SetWindowPos with SWP_FRAMECHANGED;
            // the other flags keep position, size and Z order unchanged.
            SetWindowPos(hwnd.Handle, IntPtr.Zero, 0, 0, 0, 0,
                SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_FRAMECHANGED);
        }

        /// <summary>
        /// Layout must match the native SHFILEINFO; the fixed string sizes reserve its inline
        /// buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string path, uint attributes, ref SHFILEINFO info, uint size, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary> The icon the shell shows for a file, folder or drive. </summary>
        public static System.Drawing.Icon GetFileIcon(string path)
        {
            const uint SHGFI_ICON = 0x100;
            var info = new SHFILEINFO();
            // SHGFI_ICON makes the shell create an icon handle in hIcon, which the caller has to
            // free.
            SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON);
            // For a path the shell does not know there is no icon, and FromHandle throws ArgumentException.
            var icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
            // Only the clone is returned, so the shell's handle is released here rather than kept
            // open.
            DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
