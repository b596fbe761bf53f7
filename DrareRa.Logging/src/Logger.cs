using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;
using log4net.Core;
using System.Threading;
using DrareRa.Languages;

namespace DrareRa.Logging
{
    /// <summary>
    /// Static logging facade over the log4net logger "Log". It tracks the newest log path and
    /// raises ReportErrorStatusChanged, with a log path as sender, when an error is written or a
    /// report is accepted.
    /// </summary>
    public static class Logger
    {
        //Variables
        public static ILog Log = LogManager.GetLogger("Log");
        /// <summary>
        /// Empty means no log file was found. CheckForErrors then returns false, and ReportLastLog
        /// passes the empty path on, so the upload carries no log.
        /// </summary>
        private static string lastLogFile = "";
        /// <summary>
        /// The date is read once, when the class first loads, so the path stays on that day for the
        /// whole run. The yyyy-MM-dd form makes the names sort in date order.
        /// </summary>
        private static readonly string logLocation = "./Logs/" + DateTime.Now.Date.ToString("yyyy-MM-dd") + ".log";
        /// <summary>
        /// Backing field for the event. It is only replaced through Interlocked in add and remove.
        /// </summary>
        private static EventHandler reportReadyHandler;

        //Events

        public static event EventHandler ReportErrorStatusChanged
        {
            // Lock-free add: combine with a snapshot and publish only if no other thread changed
            // the field in the meantime. Otherwise retry with the value CompareExchange returned.
            add
            {
                EventHandler handler = reportReadyHandler;
                EventHandler snapshot;
                do
                {
                    snapshot = handler;
                    EventHandler combined = (EventHandler)Delegate.Combine(snapshot, value);
                    handler = Interlocked.CompareExchange(ref reportReadyHandler, combined, snapshot);
                } while (!ReferenceEquals(handler, snapshot));
            }
            // Same retry loop for removal. Removing a handler that is not in the list leaves the
            // list unchanged.
            remove
            {
                EventHandler handler = reportReadyHandler;
                EventHandler snapshot;
                do
                {
                    snapshot = handler;
                    EventHandler combined = (EventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange(ref reportReadyHandler, combined, snapshot);
                } while (!ReferenceEquals(handler, snapshot));
            }
        }

        /// <summary>
        /// Gets the path to the previous log file
        /// </summary>
        public static string LastLog
        {
            get
            {
                return lastLogFile;
            }
        }

        /// <summary>
        /// Gets the path to the currnet log file
        /// </summary>
        public static string CurrentLog
        {
            get
            {
                return logLocation;
            }
        }

        /// <summary>
        /// Initialize the logger
        /// </summary>
        static Logger()
        {
            // The static constructor runs on first use of any member, so log4net is configured
            // before the first entry is written. Paths here are relative to the working directory.
            ActivateLogging();
            //Check if there there are previous log files
            if (Directory.EnumerateFiles("./Logs/", "*.log").Count() > 0)
            {
                // Takes the last file the enumeration returns. With yyyy-MM-dd names that is the
                // newest log whenever files come back in name order.
                lastLogFile = Directory.EnumerateFiles("./Logs/", "*.log").Last();
            }
        }

        /// <summary>
        /// Initializes and activates logging for DrareRa
        /// </summary>
        public static void ActivateLogging()
        {
            // With no arguments, log4net reads its section of the application config file. This is
            // called again after every ResetConfiguration to reopen the appenders.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Deactivates logging
        /// </summary>
        public static void DeactivateLogging()
        {
            // Closes and removes all appenders, which releases the lock on the log file. Entries
            // written before the next ActivateLogging go nowhere.
            LogManager.GetRepository().ResetConfiguration();
        }

        /// <summary>
        /// Writes a log entry
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="data">Log entry details</param>
        public static void WriteLog(LogLevel level, object data)
        {
            // Any failure is swallowed, so logging never throws into the caller.
            try
            {
                //Write to log file
                switch (level)
                {
                    case LogLevel.Fatal:
                        Log.Fatal(data);
                        break;
                    case LogLevel.Error:
                        Log.Error(data);
                        break;
                    case LogLevel.Warning:
                        Log.Warn(data);
                        break;
                    case LogLevel.Info:
                        Log.Info(data);
                        break;
                    case LogLevel.Debug:
                        Log.Debug(data);
                        break;
                    // An unknown level writes nothing and, not being Error or Fatal, raises no
                    // event.
                    default:
                        break;
                }

                // Only Error and Fatal move LastLog to today's file and raise the event, with the
                // current path as sender.
                if (level == LogLevel.Error || level == LogLevel.Fatal)
                {
                    //Update links in case log file has changed
                    lastLogFile = logLocation;

                    //Notify if error thrown
                    if (reportReadyHandler != null) { reportReadyHandler(logLocation, new EventArgs()); }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes a log entry
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="data">Log entry details</param>
        /// <param name="ex">Exception to log</param>
        public static void WriteLog(LogLevel level, object data, Exception ex)
        {
            // Same as the overload above, with the exception handed to log4net alongside data.
            try
            {
                //Write to log file
                switch (level)
                {
                    case LogLevel.Fatal:
                        Log.Fatal(data, ex);
                        break;
                    case LogLevel.Error:
                        Log.Error(data, ex);
                        break;
                    case LogLevel.Warning:
                        Log.Warn(data, ex);
                        break;
                    case LogLevel.Info:
                        Log.Info(data, ex);
                        break;
                    case LogLevel.Debug:
                        Log.Debug(data, ex);
                        break;
                    default:
                        break;
                }

                if (level == LogLevel.Error || level == LogLevel.Fatal)
                {
                    //Update links in case log file has changed
                    lastLogFile = logLocation;

                    //Notify if error thrown
                    if (reportReadyHandler != null) { reportReadyHandler(logLocation, new EventArgs()); }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Check if there are any errors to report
        /// </summary>
        /// <returns>True if there are errors to report, False otherwise</returns>
        public static bool CheckForErrors()
        {
            //If there is no log file the return false
            if (lastLogFile == "")
            {
                return false;
            }

            bool errorsPresent = false;

            try
            {
                // Frees the file while it is read. The finally block turns logging back on for
                // every exit path.
                DeactivateLogging();

                //File not empty, read last log file
                string file = File.ReadAllText(lastLogFile);
                // Each chunk between blank lines (CRLF CRLF) counts as one entry. The "Reported"
                // marker written after an upload ends with an empty line, so it forms its own
                // chunk.
                string[] lines = file.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                //Read in reverse to find last entries
                lines = lines.Reverse().ToArray();
                // The newest chunk that starts with ERROR, FATAL or Reported decides. Example:
                // INFO, ERROR, Reported, INFO gives false; INFO, Reported, ERROR gives true. Only
                // the start of each chunk is checked.
                foreach (string line in lines)
                {
                    if (line.StartsWith("ERROR") || line.StartsWith("FATAL"))
                    {
                        errorsPresent = true;
                        break;
                    }
                    else if (line.StartsWith("Reported"))
                    {
                        //Log has already been reported
                        errorsPresent = false;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                WriteLog(LogLevel.Warning, "Could not check for error logs" + Environment.NewLine + ex.Message);
            }
            finally
            {
                ActivateLogging();
            }

            if (errorsPresent)
            {
                // Written after the finally block has reactivated logging, so it reaches the file.
                WriteLog(LogLevel.Info, "There are errors to report");
            }
            else {
                WriteLog(LogLevel.Info, "No errors to report");
            }

            return errorsPresent;
        }


        /// <summary>
        /// Sends the last log file to DrareRa
        /// </summary>
        /// <param name="language">Language code of current language</param>
        /// <param name="message">User supplied message to give extra information</param>
        /// <param name="replyAddress">Email to give user feedback</param>
        /// <param name="includeScreenshot">True if screenshot should be included, if one is available</param>
        /// <returns>True if eport was successful</returns>
        public static bool ReportLastLog(string language, string message, string replyAddress, bool includeScreenshot)
        {
            return ReportFile(lastLogFile, language, message, replyAddress, includeScreenshot);
        }

        /// <summary>
        /// Sends the current log file to DrareRa
        /// </summary>
        /// <param name="language">Language code of current language</param>
        /// <param name="message">User supplied message to give extra information</param>
        /// <param name="replyAddress">Email to give user feedback</param>
        /// <param name="includeScreenshot">True if screenshot shoul be included, if on is available</param>
        /// <returns>True if report was successful</returns>
        public static bool ReportCurrentLog(string language, string message, string replyAddress, bool includeScreenshot)
        {
            return ReportFile(logLocation, language, message, replyAddress, includeScreenshot);
        }

        /// <summary>
        /// Shows the upload dialog for filename, where "" means no log is attached. Returns true
        /// only when the dialog ends with Yes, and then raises the event with filename as sender.
        /// </summary>
        public static bool ReportFile(string filename, string language, string message, string replyAddress, bool includeScreenshot)
        {
            //If this log file is the current one, deactivate to allow file lock to be released if required
            bool currentLog = filename == CurrentLog;
            // Compared as plain strings, so the same file written in another path form is not
            // treated as the current log.
            if (currentLog)
            {
                DeactivateLogging();
            }

            // The dialog starts uploading as soon as it loads.
            LogUpload send = new LogUpload(filename, language, message, replyAddress, includeScreenshot);

            if (send.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                // Yes is only set once the upload completed without error and the server did not
                // reject it.
                if (reportReadyHandler != null) { reportReadyHandler(filename, new EventArgs()); }

                //Activate logging if required
                if (currentLog)
                {
                    ActivateLogging();
                }

                return true;
            }

            //Activate logging if required
            if (currentLog)
            {
                ActivateLogging();
            }

            return false;
        }

        /// <summary>
        /// Records a Log level
        /// </summary>
        public enum LogLevel
        {
            Fatal,
            Error,
            Warning,
            Info,
            Debug
        }

        /// <summary>
        /// Takes a photo of the last known error, saved to the Logs folder
        /// </summary>
        public static void TakeScreenshot()
        {
            // Captures all monitors into one bitmap, stamps the time and circles the cursor, then
            // replaces .\Logs\error_screenshot.jpg. Failures are only logged as a Warning.
            try
            {
                // VirtualScreen spans every monitor. Left and Top can be negative when a monitor
                // sits left of or above the primary one, and copying from there to 0,0 shifts the
                // whole desktop into the bitmap.
                int screenLeft = SystemInformation.VirtualScreen.Left;
                int screenTop = SystemInformation.VirtualScreen.Top;
                int screenWidth = SystemInformation.VirtualScreen.Width;
                int screenHeight = SystemInformation.VirtualScreen.Height;

                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(screenWidth, screenHeight);

                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(screenLeft, screenTop, 0, 0, bmp.Size, System.Drawing.CopyPixelOperation.SourceCopy);
                    g.DrawString(DateTime.Now.ToString("F"), new System.Drawing.Font("Ariel", 16, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Blue), new System.Drawing.PointF(10.0f, 10.0f));
                    // Ring 20 px across, with its box moved back by 10 so its centre falls on
                    // Cursor.Position.
                    g.DrawEllipse(new System.Drawing.Pen(System.Drawing.Color.Blue), Cursor.Position.X - 10, Cursor.Position.Y - 10, 20, 20);
                }

                // Only one screenshot is kept, and the previous one is removed before saving.
                if (File.Exists(".\\Logs\\error_screenshot.jpg"))
                {
                    File.Delete(".\\Logs\\error_screenshot.jpg");
                }

                bmp.Save(".\\Logs\\error_screenshot.jpg");
            }
            catch (Exception ex) { 
                Logger.WriteLog(Logger.LogLevel.Warning, "Could not save screenshot - " + ex.GetType() + ": " + ex.Message);
            }
        }
    }
}
