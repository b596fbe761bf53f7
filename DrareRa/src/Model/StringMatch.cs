namespace DrareRa.Model
{
    /// <summary>
    /// A piece of a search result's text; Match marks the pieces that matched the search.
    /// </summary>
    public class StringMatch
    {
        public string Content { get; set; }
        public bool Match { get; set; }
    }
}
