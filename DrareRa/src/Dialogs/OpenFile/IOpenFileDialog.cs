namespace DrareRa.Dialogs.OpenFile
{
    /// <summary>
    /// The interface for a OpenFileDialog as used by the <see cref="DialogService"/>.
    /// </summary>
    public interface IOpenFileDialog : IFileDialog
    {
        /// <summary>
        /// Gets or sets a value indicating whether users can select
        /// multiple files.
        /// </summary>
        bool Multiselect { get; set; }
    }
}
