/*
 * Adds a multiple-selection option to the shared file-dialog view model.
 */
namespace DrareRa.Dialogs.OpenFile;

public class OpenFileDialogViewModel : FileDialogViewModel, IOpenFileDialog
{
    public bool Multiselect { get; set; }
}
