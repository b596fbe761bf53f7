/*
 * Wraps user32 calls for sending window messages between windows. A static constructor registers
 * one named message id at first use. Messages go either to a top-level window found by its exact
 * title or to all top-level windows through the broadcast handle.
 */
using System;
using System.Runtime.InteropServices;

namespace DrareRa
{
    class WindowsMessageHelper
    {
        //Custom window message
        public static int HidePresentationWindowArg;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern System.Int32 SendMessage(System.IntPtr hWnd, System.Int32 wMsg, System.IntPtr wParam,
            IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow( string lpClassName, string lpWindowName );
        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage( string msgName );
        
        static WindowsMessageHelper()
        {
            // RegisterWindowMessage returns the same id in every process for the same string, and
            // 0 if registration fails.
            HidePresentationWindowArg = RegisterWindowMessage("DrareRa.HidePresentationWindowArg");
        }

        public static int RegisterMessage(string msgName)
        {
            return RegisterWindowMessage(msgName);
        }

        public static void SendMessage(string windowTitle, int msgId)
        {
            SendMessage(windowTitle, msgId, System.IntPtr.Zero, System.IntPtr.Zero);
        }
        public static void SendBroadcastMessage(int msgId)
        {
            SendMessage(new IntPtr(0xFFFF), msgId, IntPtr.Zero, IntPtr.Zero);//send message to all windows
        }

        /// <summary>
        /// SendMessage blocks until the target window has processed the message.
        /// </summary>
        public static bool SendMessage(string windowTitle, int msgId, IntPtr wParam, IntPtr lParam)
        {
            IntPtr winHandle = FindWindow(null, windowTitle);

            if (winHandle == IntPtr.Zero)
            {
                return false;
            }

            long returnVal = SendMessage(winHandle, msgId, wParam, lParam);
            // Returns false when no window has that title; otherwise returns true only when the
            // window's handler returned 0.
            return returnVal == 0;
        }
    }
};
