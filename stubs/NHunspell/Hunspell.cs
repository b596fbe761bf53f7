// Stand-in for NHunspell's Hunspell class (NHunspell is not served on NuGet), written from its
// callers: it hands the spelling work on to WeCantSpell.Hunspell, which needs no native library.
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        private WordList wordList;

        /// <summary> Where NHunspell finds its native library; WeCantSpell needs none. </summary>
        public static string NativeDllPath { get; set; }

        /// <exception cref="FileNotFoundException">An affix or dictionary file is missing.</exception>
        public Hunspell(string affFile, string dictFile)
        {
            if (!File.Exists(affFile)) throw new FileNotFoundException("Affix file not found", affFile);
            if (!File.Exists(dictFile)) throw new FileNotFoundException("Dictionary file not found", dictFile);
            wordList = WordList.CreateFromFiles(dictFile, affFile);
        }

        public bool Spell(string word) => wordList.Check(word);

        public List<string> Suggest(string word) => wordList.Suggest(word).ToList();

        public void Dispose() => wordList = null;
    }
}
