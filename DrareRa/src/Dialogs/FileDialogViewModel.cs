/*
 * Abstract base that implements the IFileDialog settings as plain auto-properties. Its constructor
 * gives them starting values: adding the extension and both existence checks on, empty strings for
 * text, and FilterIndex 1.
 */
namespace DrareRa.Dialogs
{
    public abstract class FileDialogViewModel : IFileDialog
    {
        /// <summary>
        /// FileNames starts as a one-element array holding an empty string, not an empty array.
        /// FilterIndex 1 selects the first filter, because file-dialog filter indices count from
        /// one.
        /// </summary>
        public FileDialogViewModel()
        {
            AddExtension = true;
            CheckFileExists = true;
            CheckPathExists = true;
            DefaultExt = string.Empty;
            FileName = string.Empty;
            FileNames = new[] {string.Empty};
            Filter = string.Empty;
            FilterIndex = 1;
            InitialDirectory = string.Empty;
            Title = string.Empty;
        }
        public bool AddExtension { get; set; }
        public bool CheckFileExists { get; set; }
        public bool CheckPathExists { get; set; }
        public string DefaultExt { get; set; }
        public string FileName { get; set; }
        public string[] FileNames { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public string InitialDirectory { get; set; }
        public string Title { get; set; }
    }
}
