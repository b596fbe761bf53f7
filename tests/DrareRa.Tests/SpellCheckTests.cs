/*
 * Checks the spell checker's static load cycle: once initialised, dictionary words pass,
 * misspellings fail with suggestions, and correct words get null suggestions; after unloading, a
 * new checker accepts any word.
 */
using DrareRa.SpellCheck;
using Xunit;

namespace DrareRa.Tests
{
    public class SpellCheckTests
    {
        [Fact]
        public void WordsOutsideTheDictionaryAreFlaggedWithSuggestionsAndAnUnloadedCheckerPassesAll()
        {
            SpellChecker.Initialise();
            try
            {
                var checker = new SpellChecker();
                Assert.True(checker.Test("grace"));
                // The affix file's S suffix makes "songs" a word too.
                Assert.True(checker.Test("songs"));
                Assert.False(checker.Test("graec"));
                Assert.Contains("grace", checker.GetSuggestions("graec"));
                Assert.Null(checker.GetSuggestions("grace"));
            }
            finally
            {
                // Unloading in finally clears the static state even when an assertion above fails.
                SpellChecker.Unload();
            }
            // The misspelling that failed above now passes, because nothing is loaded.
            Assert.True(new SpellChecker().Test("graec"));
        }
    }
}
