using System;
using System.Windows.Controls;

namespace DrareRa.Model
{
    /// <summary>
    /// Interface for the settings handling the spelling of bible versions and foreign language items like songs
    /// </summary>
    public interface ISpellCheckHandler
    {
        /// <summary>
        /// Full file path of the file that contains the dictionary of non-english
        /// words collected from the songs.
        /// </summary>
        string DictionaryFile { get; }

        /// <summary>
        /// Handler for when the dictionaries are updated at all. This does not
        /// have a recipient in this assembly.
        /// </summary>
        event EventHandler<EventArgs> DictionariesUpdated;

        /// <summary>
        /// Add a word to the non-english supported dictionary
        /// </summary>
        /// <param name="word">The string text to be added to the dictionary</param>
        void AddToDictionary(string word);

        /// <summary>
        /// Initialise the instance of the class
        /// </summary>
        void Initialise();

        /// <summary>
        /// Set the dictionaries that each SpellCheck instance should be using
        /// </summary>
        /// <param name="spellCheck">
        /// The <see cref="SpellCheck" /> intance to use for customised dictionaries
        /// </param>
        public void SetCustomDictionaries(SpellCheck spellCheck);
    }
}
