/*
 * Lists the top-level windows that are visible, have a non-empty title and are not the shell's
 * desktop window, mapping each window handle to its title. EnumWindows calls the anonymous
 * callback once per top-level window, and returning true from it keeps the enumeration going, so
 * skipped windows still let the scan continue.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace DrareRa.PowerPoint
{
    public static class OpenWindowGetter
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, int lParam);

        [DllImport("USER32.DLL")]
        private static extern bool EnumWindows(EnumWindowsProc enumFunc, int lParam);

        [DllImport("USER32.DLL")]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("USER32.DLL")]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("USER32.DLL")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("USER32.DLL")]
        private static extern IntPtr GetShellWindow();

        public static IDictionary<IntPtr, string> GetOpenWindows()
        {
            IntPtr shellWindow = GetShellWindow();
            Dictionary<IntPtr, string> windows = new Dictionary<IntPtr, string>();

            EnumWindows(delegate (IntPtr hWnd, int lParam)
            {
                if (hWnd == shellWindow) return true;

                if (!IsWindowVisible(hWnd)) return true;

                int length = GetWindowTextLength(hWnd);
                if (length == 0) return true;

                StringBuilder sb = new StringBuilder(length);
                // nMaxCount includes the terminating null, so length + 1 is passed to receive the
                // whole title; a 5-character title needs a count of 6.
                GetWindowText(hWnd, sb, length + 1);
                windows[hWnd] = sb.ToString();

                return true;

            }, 0);

            return windows;
        }
    }
}
