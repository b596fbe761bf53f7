using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace DrareRa.Model
{
    /// <summary>
    /// All handlers share one plain-text word list under SettingsPath, with one word per line.
    /// </summary>
    public abstract class SpellCheckHandler
    {
        public string DictionaryFile
        {
            // This is a plain concatenation, so SettingsPath must end with a separator.
            get { return DrareRaApp.Model.SettingsPath + "custom_dictionary.lex"; }
        }

        public abstract void Initialise();

        public event EventHandler<EventArgs> DictionariesUpdated = (object sender, EventArgs e) => { };

        public abstract void SetCustomDictionaries(SpellCheck spellCheck);

        /// <summary>
        /// Appends without checking for duplicates, then notifies listeners so they can reload
        /// their dictionaries.
        /// </summary>
        public void AddToDictionary(string word)
        {
            using (StreamWriter streamWriter = new StreamWriter(DictionaryFile, append: true))
            {
                streamWriter.WriteLine(word);
            }

            DictionariesUpdated(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// .NET 4.5 no longer sets the SpellCheck.CustomDictionaries ResourceURI, so this class is no longer required for .NET 4.5
    /// </summary>
    public class SpellCheckHandlerVistaWin7Win8 : SpellCheckHandler
    {
        public override void Initialise()
        {
 
        }

        public override void SetCustomDictionaries(SpellCheck spellCheck)
        {
            // Clears and re-adds on every call, so each call picks up the file's current state.
            spellCheck.CustomDictionaries.Clear();
            if (!string.IsNullOrEmpty(DictionaryFile) && File.Exists(DictionaryFile))
            {
                spellCheck.CustomDictionaries.Add(new Uri(DictionaryFile, UriKind.RelativeOrAbsolute));
            }
        }
    }

    /// <summary>
    /// In Windows 8.1 or later, custom dictionaries are implemented differently to be more secure.
    /// You can access your custom dictionaries from the following path from an administrator command prompt:
    /// %USERPROFILE%\appdata\locallow\Microsoft\Spelling
    /// The file stored at this location contains the Uniform Resource Identifier (URI)s of the open custom dictionaries. 
    /// If the registry setting is turned off, then resource access is denied regardless of the contents of this file. 
    /// In addition, the registry contains a list of all spelling resources, since you often specify multiple resources to include multiple language dictionaries.
    /// There is a registry setting that is on by default that allows the API user to specify additional resource files. 
    /// For increased security, you can turn this protection off by using the following registry setting:
    /// HKEY_CURRENT_USER\SOFTWARE\Microsoft\Spelling\Dictionaries
    /// TurnOffDNSOverridesFlag = 1.
    /// If this flag is present, then the dictionaries contained in the following HKCU registry setting are used:
    /// HKEY_CURRENT_USER\SOFTWARE\Microsoft\Spelling\Dictionaries
    /// “_GLOBAL_”=hex(7):
    /// The above registry key contains a list of dictionary URIs that overrides the dictionary URIs that were previously set by calling the
    /// CreateSpellingChecker method. If the registry key is not present, then all dictionaries must be registered during the initialization phase of the API.
    /// </summary>
    public class SpellCheckHandlerWin81Win10 : SpellCheckHandler
    {
        private bool alreadyRegisteredCustomDictioanries = false;
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initialise handler to clear already used dictionaries
        /// You can modify the registry value for resource URIs to remove stale dictionaries
        /// If you have deleted files for resources and using the multiple user model, you should remove the stale paths from the registry; otherwise the spell checker spends time searching for the resource for each user.
        /// Any dictionaries set earlier application chages will cause an exception to be thrown.
        /// So we need to clear them here
        /// </summary>
        public override void Initialise()
        {
            tryClearUnusedSpellingDictionariesFromRegistry();
        }

        /// <summary>
        /// Keeps only the "_GLOBAL_" entries whose files still exist, because stale paths make
        /// dictionary registration fail. Any failure is logged and ignored.
        /// </summary>
        private static void tryClearUnusedSpellingDictionariesFromRegistry()
        {
            try
            {
                using var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Spelling\Dictionaries", true);

                if (registryKey == null) { return; }

                // Casting to string[] expects a REG_MULTI_SZ value; a value of any other type
                // throws, and that is caught below.
                var dictionaryPaths = (string[])registryKey.GetValue("_GLOBAL_")!;
                if (dictionaryPaths == null)
                {
                    logger.Warn("No spelling dictionaries found in registry");
                    return;
                }

                List<string> usableDictionaries = new List<string>();
                foreach (string dictionaryPath in dictionaryPaths)
                {
                    if (File.Exists(dictionaryPath))
                    {
                        usableDictionaries.Add(dictionaryPath);
                    }
                }
                registryKey.SetValue("_GLOBAL_", usableDictionaries.ToArray());
                registryKey.Close();
                logger.Info("Cleared unused spelling dictionaries from registry");
            }
            catch (Exception ex)
            {
                logger.Warn("Failed to clear unused spelling dictionaries from registry " + ex);
            }

        }

        /// <summary>
        /// Registers only once for the life of this handler. Later calls, including those after
        /// AddToDictionary, leave the control's dictionaries as they were.
        /// </summary>
        public override void SetCustomDictionaries(SpellCheck spellCheck)
        {
            if (alreadyRegisteredCustomDictioanries) { return; }

            spellCheck.CustomDictionaries.Clear();
            if (!string.IsNullOrEmpty(DictionaryFile) && File.Exists(DictionaryFile))
            {
                spellCheck.CustomDictionaries.Add(new Uri(DictionaryFile, UriKind.RelativeOrAbsolute));
            }

            alreadyRegisteredCustomDictioanries = true;
        }
    }
}
