// Stand-in for the DrareRa plug-in API assembly (not in the repository), written from its callers.

namespace DrareRa.PluginAPI
{
    /// <summary>
    /// A bible as a plug-in hands it over: books of chapters of numbered verses.
    /// </summary>
    public class PluginBible
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Copyright { get; set; }
        public string Description { get; set; }
        public bool EnforceCopyright { get; set; }
        public List<Book> Books { get; set; } = new List<Book>();

        public class Book
        {
            public int Num { get; set; }
            public string Name { get; set; }
            public string Index { get; set; }
            public List<Chapter> Chapters { get; set; } = new List<Chapter>();
        }

        public class Chapter
        {
            public int Num { get; set; }
            public List<Verse> Verses { get; set; } = new List<Verse>();
        }

        public class Verse
        {
            public int Num { get; set; }
            public string Text { get; set; }
        }
    }
}
