using System.Text.RegularExpressions;
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Database.Songs;

namespace DrareRa.DataStructures
{
    /// <summary>
    /// Fills text templates such as "\"[song-name]\"[, Words by song-authors-words]". Each part in
    /// square brackets is optional: its token names are replaced by their values and the brackets
    /// dropped, or the whole part is dropped when one of its tokens is empty. A part with none of
    /// the given tokens is left for a later pass. Each token stands for the member of the song,
    /// verse or passage named beside it (the TokenHelp resources describe it under that name).
    /// </summary>
    public static class TokenManager
    {
        public static readonly Dictionary<string, string> SongTokens = new Dictionary<string, string>
        {
            { "song-name", "Name" },
            { "song-authors-general", "AuthorsGeneral" },
            { "song-authors-words", "AuthorsWords" },
            { "song-authors-music", "AuthorsMusic" },
            { "song-authors-translation", "AuthorsTranslation" },
            { "song-copyright", "Copyright" },
            { "song-ccli-no", "CcliNo" },
            { "song-filename", "Filename" },
            { "song-key", "Key" },
            { "song-keywords", "Keywords" },
            { "song-max-verse-number", "MaxVerseNumber" },
            { "song-primary-songbook-name", "PrimarySongbookName" },
            { "song-primary-songbook-entry", "PrimarySongbookEntry" },
            { "song-publisher", "Publisher" },
            { "song-released", "Released" },
            { "song-transposition", "Transposition" },
            { "song-variant", "Variant" },
            { "song-version", "Version" },
        };

        public static readonly Dictionary<string, string> VerseTokens = new Dictionary<string, string>
        {
            { "verse-name", "Name" },
            { "verse-number", "Number" },
            { "verse-part", "Part" },
            { "verse-type", "Type" },
        };

        public static readonly Dictionary<string, string> BiblePassageTokens = new Dictionary<string, string>
        {
            { "bible-name", "BibleName" },
            { "bible-shortname", "BibleShortName" },
            { "bible-book", "BookName" },
            { "bible-passage", "PassageName" },
            { "bible-passage-verses", "PassageVerses" },
            { "bible-wholepassage", "WholePassageName" },
            { "bible-wholepassage-verses", "WholePassageVerses" },
        };

        public static string FormatForSong(string token, Song song) => format(token, valuesOf(SongTokens, song));

        public static string FormatForVerse(string token, Verse verse) => format(token, valuesOf(VerseTokens, verse));

        public static string FormatForBiblePassage(string token, Bible.LegacyBiblePassage passage) => format(token, valuesOf(BiblePassageTokens, passage));

        public static string FormatCustom(string token, Dictionary<string, string> customTokens) => format(token, customTokens);

        private static Dictionary<string, string> valuesOf(Dictionary<string, string> tokens, object source)
        {
            return tokens.ToDictionary(pair => pair.Key,
                pair => source?.GetType().GetProperty(pair.Value)?.GetValue(source)?.ToString() ?? "");
        }

        private static string format(string token, Dictionary<string, string> values)
        {
            if (values.Count == 0)
                return token;
            // Longer names first, so "bible-passage-verses" is not taken for "bible-passage".
            var names = new Regex(string.Join("|", values.Keys.OrderByDescending(name => name.Length).Select(Regex.Escape)));
            return Regex.Replace(token, @"\[([^\[\]]*)\]", part =>
            {
                string text = part.Groups[1].Value;
                var found = names.Matches(text).Cast<Match>().Select(match => match.Value).ToList();
                if (found.Count == 0)
                    return part.Value;
                if (found.Any(name => string.IsNullOrEmpty(values[name])))
                    return "";
                return names.Replace(text, match => values[match.Value]);
            });
        }
    }
}
