/*
 * Save-file view model that adds nothing to the shared file-dialog view model.
 */
namespace DrareRa.Dialogs.SaveFile;

public class SaveFileDialogViewModel : FileDialogViewModel, ISaveFileDialog
{
}
