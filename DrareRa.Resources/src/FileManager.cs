/*
 * Wraps moving, copying and deleting a file in retry loops. Each method tries the operation and
 * returns true on success. On an IOException it shows a Retry/Cancel error dialog with the file
 * name and the exception message. Retry runs the attempt again, and Cancel returns false. The
 * methods share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DrareRa.Resources
{
    public class FileManager
    {
        public static bool MoveTo(FileInfo file, String filename)
        {
            Form retryDlgParent;
            // The loop ends only through a return, so a lasting failure keeps prompting until the
            // user cancels.
            while (true)
            {
                try
                {
                    file.MoveTo(filename);
                    return true;
                }
                catch (IOException exc)
                {
                    // A new top-most form owns each dialog so the prompt shows above other
                    // windows.
                    retryDlgParent = new Form();
                    retryDlgParent.TopMost = true;

                    // Button2 is Cancel here, so pressing Enter gives up rather than retrying.
                    if (MessageBox.Show(retryDlgParent, String.Format("Rename image '{0}' failed. {1} Would you like to try again?", file.Name, exc.Message), "Rename Image", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
            }
        }

        public static bool CopyTo(FileInfo file, String filename, bool overwrite = false)
        {
            Form retryDlgParent;
            while (true)
            {
                try
                {
                    // With overwrite false, an existing destination makes CopyTo throw
                    // IOException, so the user gets the retry prompt instead of a replaced file.
                    file.CopyTo(filename, overwrite);
                    return true;
                }
                catch (IOException exc)
                {
                    retryDlgParent = new Form();
                    retryDlgParent.TopMost = true;

                    if (MessageBox.Show(retryDlgParent, String.Format("Copy image '{0}' failed. {1} Would you like to try again?", file.Name, exc.Message), "Copy Image", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
            }
        }

        public static bool Delete(FileInfo file)
        {
            Form retryDlgParent;
            while (true)
            {
                try
                {
                    // Only IOException is caught, and other exceptions from Delete reach the
                    // caller.
                    file.Delete();
                    return true;
                }
                catch (IOException exc)
                {
                    retryDlgParent = new Form();
                    retryDlgParent.TopMost = true;

                    if (MessageBox.Show(retryDlgParent, String.Format("Delete image '{0}' failed. {1} Would you like to try again?", file.Name, exc.Message), "Delete Image", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }
            }
        }
    }
}
