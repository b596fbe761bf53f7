namespace DrareRa.Controls;

/// <summary>
/// One entry of a search box's sections list: a song field or a bible, with its checked state.
/// </summary>
public class CheckedListItem
{
    public int Id { get; set; }

    public string Value { get; set; }

    public string Name { get; set; }

    public bool IsChecked { get; set; }
}
