/*
 * Wraps the framework's Win32 save-file dialog for an ISaveFileDialog. Its options are copied in
 * at construction, and the chosen file name, names and filter index are copied back after the
 * dialog closes.
 */
using System.Windows;

namespace DrareRa.Dialogs.SaveFile;

public class SaveFileDialog
{
    private readonly ISaveFileDialog saveFileDialog;

    private Microsoft.Win32.SaveFileDialog concreteSaveFileDialog;

    /// <summary>
    /// No Multiselect is copied here. Later changes to the ISaveFileDialog do not reach the shown
    /// dialog.
    /// </summary>
    public SaveFileDialog(ISaveFileDialog saveFileDialog)
    {
        this.saveFileDialog = saveFileDialog;

        concreteSaveFileDialog = new Microsoft.Win32.SaveFileDialog()
        {
            AddExtension = saveFileDialog.AddExtension,
            CheckFileExists = saveFileDialog.CheckFileExists,
            CheckPathExists = saveFileDialog.CheckPathExists,
            DefaultExt = saveFileDialog.DefaultExt,
            FileName = saveFileDialog.FileName,
            Filter = saveFileDialog.Filter,
            FilterIndex = saveFileDialog.FilterIndex,
            InitialDirectory = saveFileDialog.InitialDirectory,
            Title = saveFileDialog.Title,
        };
    }

    public bool? ShowDialog(Window owner)
    {
        // Returns true when the user confirms and false on cancel; the write-back below runs in
        // either case.
        var result = concreteSaveFileDialog.ShowDialog(owner);
        saveFileDialog.FileName = concreteSaveFileDialog.FileName;
        saveFileDialog.FileNames = concreteSaveFileDialog.FileNames;
        saveFileDialog.FilterIndex = concreteSaveFileDialog.FilterIndex;
        return result;
    }
}
