/*
 * Wraps moving, copying and deleting a file, and recursively deleting a directory, in loops that
 * ask the user to retry on failure. Each method repeats the operation until it succeeds and
 * returns true, or the user picks Cancel and it returns false. Each failure is logged as a warning
 * and shown in a topmost error box with the item name and exception message. Move and copy catch
 * IOException and its subclasses. The delete methods handle only the exact types IOException and
 * UnauthorizedAccessException, and rethrow anything else.
 */
using DrareRa.DataStructures;
using NLog;
using System;
using System.IO;
using System.Windows.Forms;

namespace DrareRa.DataStructures
{
    public class FileManager
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static bool MoveTo(FileInfo file, string filename)
        {
            // Exceptions other than IOException, such as UnauthorizedAccessException, escape the
            // loop to the caller.
            while (true)
                try {
                    file.MoveTo(filename);
                    return true;
                }
                catch (IOException err)
                {
                    logger.Warn("Error moving file", file.Name, err);
                    // A new TopMost form as owner keeps the box in front of other windows. Cancel
                    // is the default button, so pressing Enter stops retrying.
                    if (MessageBox.Show(new Form() { TopMost = true }, string.Format(Languages.MessageBoxes.MsgBx_ErrorMovingFile, file.Name, err.Message), Languages.MessageBoxes.MsgBx_ErrorMovingFileTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
        }
        /// <summary>
        /// With overwrite false, an existing target raises IOException and so leads to the retry
        /// prompt.
        /// </summary>
        public static bool CopyTo(FileInfo file, string filename, bool overwrite = false)
        {
            while (true)
                try {
                    file.CopyTo(filename, overwrite);
                    return true;
                }
                catch (IOException err)
                {
                    logger.Warn("Error copying file", file.Name, err);
                    if (MessageBox.Show(new Form() { TopMost = true }, string.Format(Languages.MessageBoxes.MsgBx_ErrorCopyingFile, file.Name, err.Message), Languages.MessageBoxes.MsgBx_ErrorCopyingFileTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
        }
        public static bool Delete(FileInfo file)
        {
            while (true)
                try
                {
                    file.Delete();
                    return true;
                }
                catch (Exception err)
                {
                    // Compares exact types, so subclasses such as DirectoryNotFoundException are
                    // rethrown rather than prompted; "throw;" keeps the original stack trace.
                    if (err.GetType() != typeof(UnauthorizedAccessException) && err.GetType() != typeof(IOException))
                        throw;
                    logger.Warn("Error deleting file", file.Name, err);
                    if (MessageBox.Show(new Form() { TopMost = true }, string.Format(Languages.MessageBoxes.MsgBx_ErrorDeletingFile, file.Name, err.Message), Languages.MessageBoxes.MsgBx_ErrorDeletingFileTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
        }
        public static bool DeleteDirectory(DirectoryInfo directory)
        {
            while (true)
                try
                {
                    // Passing true deletes all contained files and subdirectories as well.
                    directory.Delete(true);
                    return true;
                }
                catch (Exception err)
                {
                    if (err.GetType() != typeof(UnauthorizedAccessException) && err.GetType() != typeof(IOException))
                        throw;
                    logger.Warn("Error deleting file", directory.Name, err);
                    if (MessageBox.Show(new Form() { TopMost = true }, string.Format(Languages.MessageBoxes.MsgBx_ErrorDeletingDirectory, directory.Name, err.Message), Languages.MessageBoxes.MsgBx_ErrorDeletingDirectoryTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
        }
    }
}
