using System;
using System.Collections.Generic;
using NHunspell;
using DrareRa.Languages;
using DrareRa.Logging;

namespace DrareRa.SpellCheck
{
    public class SpellChecker
    {
        private static Hunspell hunspell;

        /// <summary>
        /// Initialises the spell-check enviroment
        /// </summary>
        public static void Initialise()
        {
            try
            {
                // The native path is set before the Hunspell instance is constructed, because
                // construction loads the native library.
                Hunspell.NativeDllPath = @".\Lib\NHunspell";
                hunspell = new Hunspell(@".\Lang\" + Languages.SpellChecker.SpellCheck_Dictionary + ".aff",
                                        @".\Lang\" + Languages.SpellChecker.SpellCheck_Dictionary + ".dic");
            }
            catch (System.IO.FileNotFoundException e)
            {
                // Only a missing file is caught; the instance stays null, which leaves spell
                // checking switched off.
                Logger.WriteLog(Logger.LogLevel.Error, "Could not find spell check file\n" + e.Message);
            }
        }

        /// <summary>
        /// Tests if a word is a valid word in the selected language
        /// </summary>
        public bool Test(string word)
        {
            // A null instance means loading failed or Unload ran, so every word counts as correct
            // and nothing gets flagged when no dictionary is loaded.
            if (hunspell == null)
                return true;
            return hunspell.Spell(word);
        }
        
        /// <summary>
        /// Gets a list of suggestions if the word is misspelled
        /// </summary>
        public List<string> GetSuggestions(string word)
        {
            if (hunspell != null)
            {
                var correct = hunspell.Spell(word);
                if (!correct)
                {
                    return hunspell.Suggest(word);
                }
                // Null covers both a correctly spelled word and no dictionary, so callers cannot
                // tell those cases apart.
                return null;
            }
            return null;
        }

        /// <summary>
        /// Unloads the spell-check enviroment
        /// </summary>
        public static void Unload()
        {
            if (hunspell != null)
                hunspell.Dispose();
            // Nulling after Dispose keeps later calls from using a disposed instance.
            hunspell = null;
        }
    }
}
