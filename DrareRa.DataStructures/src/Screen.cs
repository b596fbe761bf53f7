using System.Diagnostics;
using System.Windows;
using WinFormsScreen = System.Windows.Forms.Screen;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// A display the program can show on, as Windows Forms reports it.
    /// </summary>
    public class Screen
    {
        public string DeviceName { get; }
        public Rect MonitorArea { get; }
        public bool Primary { get; }

        public Screen(string deviceName, Rect monitorArea, bool primary)
        {
            DeviceName = deviceName;
            MonitorArea = monitorArea;
            Primary = primary;
        }

        /// <summary>
        /// The displays the desktop currently extends over, in the order Windows lists them.
        /// </summary>
        public static List<Screen> EnabledScreens()
        {
            return WinFormsScreen.AllScreens
                .Select(s => new Screen(s.DeviceName, new Rect(s.Bounds.X, s.Bounds.Y, s.Bounds.Width, s.Bounds.Height), s.Primary))
                .ToList();
        }

        public static bool MultipleScreensAreSetup => WinFormsScreen.AllScreens.Length > 1;

        /// <summary>
        /// Asks Windows to extend the desktop over a second display, if one is connected.
        /// </summary>
        public static void EnsureTwoScreens()
        {
            Process.Start("DisplaySwitch.exe", "/extend")?.WaitForExit();
        }
    }
}
