namespace DrareRa.Dialogs
{
  /// <summary>
  /// Interface that defines a common file dialog.
  /// </summary>
  public interface IFileDialog
  {
    #region Properties
    /// <summary>
    /// Gets or sets a value indicating  whether the dialog box automatically adds an extension to a file name if the user omits the extension.
    /// </summary>
    bool AddExtension { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the dialog box displays
    /// a warning if the user specifies a file name that does not exist.
    /// </summary>
    bool CheckFileExists { get; set; }


    /// <summary>
    /// Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist.
    /// </summary>
    bool CheckPathExists { get; set; }

    /// <summary>
    /// Gets or sets a string containing the default file extension.
    /// </summary>
    string DefaultExt { get; set; }

    /// <summary>
    /// Gets or sets a string containing the full path of the file selected in a file dialog.
    /// </summary>
    string FileName { get; set; }

    /// <summary>
    /// Gets the file names of all selected files
    /// </summary>
    string[] FileNames { get; set; }

    /// <summary>
    /// Gets or sets the current file name filter string, which determines the 
    /// choice of file types displayed in the dialog box.
    /// </summary>
    string Filter { get; set; }

    /// <summary>
    /// Gets or sets the index of the filter currently selected in the file dialog box.
    /// </summary>
    int FilterIndex { get; set; }

    /// <summary>
    /// Gets or sets the initial directory that is displayed by a file dialog box.
    /// </summary>
    string InitialDirectory { get; set; }

    /// <summary>
    /// Gets or sets the file dialog box title.
    /// </summary>
    string Title { get; set; }

    #endregion
  }
}
