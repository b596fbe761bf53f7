/*
 * Builds a two-level list of TokenInfo for the token help window: each top-level entry is a
 * category whose Tokens hold key and description pairs. Settings has one fixed token. The song,
 * Bible passage and verse categories are filled from TokenManager's dictionaries, and each
 * description is looked up in the TokenHelp resources by a prefix plus the pair's value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DrareRa.DataStructures;
using DrareRa.ViewModel;
using DrareRa.Languages;

namespace DrareRa.ViewModel
{
    /// <summary>
    /// Contains a token and a description for use with the TokenHelpWindow
    /// </summary>
    public class TokenInfo
    {
        /// <summary>
        /// A category entry uses Key as its heading and Tokens as its children; a leaf entry uses
        /// Key and Description.
        /// </summary>
        public string Key { get; set; }
        public string Description { get; set; }
        public List<TokenInfo> Tokens { get; set; }
    }

    public class TokenWindowViewModel : BaseViewModel
    {
        public List<TokenInfo> Tokens { get; set; }
        public TokenWindowViewModel()
        {
            DisplayName = "Token Help";
            Tokens = new List<TokenInfo>();


            #region Settings Tokens
            var settings = new List<TokenInfo>();
            settings.Add(new TokenInfo() { Key = "settings-licence", Description = TokenHelp.SettingsLicence});
            Tokens.Add(new TokenInfo() { Key = TokenHelp.Settings, Tokens = settings});
            #endregion


            #region Song Tokens
            var songTokens = new List<TokenInfo>();
            foreach (var pair in TokenManager.SongTokens)
            {
                // The resource name is "Song" plus the dictionary value, so a value "Title" looks
                // up "SongTitle". GetString returns null when no such resource exists.
                songTokens.Add(new TokenInfo { Key = pair.Key, Description = TokenHelp.ResourceManager.GetString("Song" + pair.Value) });
            }
            Tokens.Add(new TokenInfo() { Key = TokenHelp.Songs, Tokens = songTokens });
            #endregion

            #region Bible Tokens
            var bibleTokens = new List<TokenInfo>();
            foreach (var pair in TokenManager.BiblePassageTokens)
            {
                // Same lookup with the "Bible" prefix.
                bibleTokens.Add(new TokenInfo { Key = pair.Key, Description = TokenHelp.ResourceManager.GetString("Bible" + pair.Value) });
            }
            Tokens.Add(new TokenInfo() { Key = TokenHelp.Bibles, Tokens = bibleTokens });
            #endregion


            #region Verse Tokens
            var verseTokens = new List<TokenInfo>();
            foreach (var pair in TokenManager.VerseTokens)
            {
                // Same lookup with the "Verse" prefix.
                verseTokens.Add(new TokenInfo { Key = pair.Key, Description = TokenHelp.ResourceManager.GetString("Verse" + pair.Value) });
            }
            Tokens.Add(new TokenInfo() { Key = TokenHelp.Verses, Tokens = verseTokens });
            #endregion


        }
    }
}
