/*
 * Wraps the framework's Win32 open-file dialog for an IOpenFileDialog. Options are copied in at
 * construction, and the chosen names and filter index are copied back after the dialog closes.
 */
using System.Windows;

namespace DrareRa.Dialogs.OpenFile;

public class OpenFileDialog
{
    private readonly IOpenFileDialog openFileDialog;

    private Microsoft.Win32.OpenFileDialog concreteOpenFileDialog;

    /// <summary>
    /// Options are copied only once here, so later changes to the IOpenFileDialog do not reach the
    /// shown dialog.
    /// </summary>
    public OpenFileDialog(IOpenFileDialog openFileDialog)
    {
        this.openFileDialog = openFileDialog;

        concreteOpenFileDialog = new Microsoft.Win32.OpenFileDialog()
        {
            AddExtension = openFileDialog.AddExtension,
            CheckFileExists = openFileDialog.CheckFileExists,
            CheckPathExists = openFileDialog.CheckPathExists,
            DefaultExt = openFileDialog.DefaultExt,
            FileName = openFileDialog.FileName,
            Filter = openFileDialog.Filter,
            FilterIndex = openFileDialog.FilterIndex,
            InitialDirectory = openFileDialog.InitialDirectory,
            Multiselect = openFileDialog.Multiselect,
            Title = openFileDialog.Title,
        };
    }

    public bool? ShowDialog(Window owner)
    {
        var result = concreteOpenFileDialog.ShowDialog(owner);
        // These values are copied back whatever the result, including after a cancel.
        openFileDialog.FileName = concreteOpenFileDialog.FileName;
        openFileDialog.FileNames = concreteOpenFileDialog.FileNames;
        openFileDialog.FilterIndex = concreteOpenFileDialog.FilterIndex;
        return result;
    }
}
