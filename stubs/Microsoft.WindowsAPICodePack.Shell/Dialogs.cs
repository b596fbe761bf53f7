// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: the common open dialog, handed on to the WinForms
// folder and file dialogs.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None, Ok, Cancel }

    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }
        public string InitialDirectory { get; set; }
        public string DefaultDirectory { get; set; }
        public bool AddToMostRecentlyUsedList { get; set; }
        public bool AllowNonFileSystemItems { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureReadOnly { get; set; }
        public bool EnsureValidNames { get; set; }
        public bool Multiselect { get; set; }
        public bool ShowPlacesList { get; set; }
        public string FileName { get; private set; }

        /// <summary>
        /// Only IsFolderPicker, the two directories, Multiselect and the two existence checks reach
        /// the WinForms dialog. The other flags are ignored here, while the real common dialog
        /// applies them.
        /// </summary>
        public CommonFileDialogResult ShowDialog()
        {
            DialogResult result;
            if (IsFolderPicker)
            {
                using var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? DefaultDirectory ?? "" };
                result = dialog.ShowDialog();
                FileName = dialog.SelectedPath;
            }
            else
            {
                using var dialog = new OpenFileDialog
                {
                    InitialDirectory = InitialDirectory ?? DefaultDirectory ?? "",
                    Multiselect = Multiselect,
                    CheckFileExists = EnsureFileExists,
                    CheckPathExists = EnsurePathExists,
                };
                result = dialog.ShowDialog();
                FileName = dialog.FileName;
            }
            return result == DialogResult.OK ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        public void Dispose() { }
    }
}
