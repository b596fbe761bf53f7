namespace DrareRa.Dialogs.SaveFile
{
    /// <summary>
    /// The interface for a SaveFileDialog as used by the <see cref="DialogService"/>.
    /// </summary>
    public interface ISaveFileDialog : IFileDialog
    {
    }
}
