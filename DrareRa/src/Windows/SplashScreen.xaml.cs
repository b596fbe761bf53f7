/*
 * Startup splash window showing the app version and a progress message. Its methods run their work
 * on the window's own dispatcher, so other threads can call them. A stopwatch started in the
 * constructor times each message: SetMessage logs how long the previous message was shown, then
 * restarts the stopwatch. LoadComplete shuts down that dispatcher, which ends the window's message
 * loop.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using NLog;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using DrareRa.Languages;

namespace DrareRa.Windows
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SplashScreen : Window
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public SplashScreen()
        {
            InitializeComponent();
            VersionText.Text = $"{LangStrings.Word_Version} {DrareRaApp.CurrentVersion}";
            sw.Start();
        }

        public void LoadComplete()
        {
            Dispatcher.InvokeShutdown();
        }

        private System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        public void SetMessage(string message)
        {
            Dispatcher.Invoke(() =>
            {
                // Logged before the text changes, so each time is charged to the task named by the
                // old message. The first call reports the time since construction against the
                // initial XAML text.
                logger.Info("Startup task {task} took {time}ms", MessageText.Text, sw.ElapsedMilliseconds);
                MessageText.Text = message + "...";
                logger.Info($"Updated splash screen message to \"{MessageText.Text}\"");
                sw.Restart();
            });
        }
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Compares this window's Win32 handle with the current foreground window. The local
        /// variable can be read safely afterwards because Dispatcher.Invoke waits for the delegate
        /// to finish.
        /// </summary>
        public bool IsForeground()
        {
            bool match = false;
            this.Dispatcher.Invoke(() =>
            {
                IntPtr windowHandle = new WindowInteropHelper(this).Handle;
                IntPtr foregroundWindowHandle = GetForegroundWindow();

                match = windowHandle == foregroundWindowHandle;
            });

            return match;
        }
    }
}
