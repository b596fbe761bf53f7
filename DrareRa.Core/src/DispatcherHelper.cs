using System.Windows.Threading;

namespace DrareRa.Core
{
    /// <summary>
    /// Holds the dispatcher of the UI thread so that code on worker threads can marshal calls
    /// back to it.
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// The dispatcher of the thread that called Initialise (the UI thread).
        /// </summary>
        public static Dispatcher UIDispatcher { get; private set; }

        /// <summary>
        /// Must be called once from the UI thread before UIDispatcher is used.
        /// </summary>
        public static void Initialise()
        {
            if (UIDispatcher != null && UIDispatcher.Thread.IsAlive)
                return;

            UIDispatcher = Dispatcher.CurrentDispatcher;
        }
    }
}
