using DrareRa.Core.Utilities;
using DrareRa.Languages;
using System;
using System.Xml.Serialization;

namespace DrareRa.DataStructures.Settings
{
    public class SongSettings
    {
        public bool IncludeTitleSlide { get; set; }
        public TextStyle? DefaultSongLicenceStyle { get; set; }

        /// <summary>
        /// By default the lyric text is centred both horizontally and vertically.
        /// </summary>
        public SongStyle DefaultStyle { get; set; } = new SongStyle() { Margins = new MarginsPercentage(2), Font = { FontAlignment = System.Windows.TextAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center } };
        /// <summary>
        /// The default background is a vertical gradient from a lighter blue at Point1 to a darker
        /// blue at Point2.
        /// </summary>
        public BackgroundSettings DefaultBackground { get; set; } = new GradientBackgroundSettings() { Colour1 = Colour.FromRgb(0, 83, 231), Colour2 = Colour.FromRgb(0, 29, 81), Point1 = new System.Windows.Point(0.5, 0), Point2 = new System.Windows.Point(0.5, 1)};

        public bool SaveSongOnQuickEdit { get; set; } = true;
        public SongSearchSettings Search { get; set; } = new SongSearchSettings();
        public LicenceSettings Licence { get; set; } = new LicenceSettings();

        public LicenseDisplay CopyrightDisplay { get; set; } = LicenseDisplay.All;
        public string SongCopyrightToken { get; set; } = "";
        public float CopyrightFontSize { get; set; } = 24;
        public bool UseVerseOrderForLyricsList { get; set; } = true;

        public bool LinkSongTextStyleToLicence { get; set; } = true;
        public bool LinkSongMarginStyleToLicence { get; set; } = true;

        public SongSettings()
        {
            PopulateNullsWithDefaultValues();
        }

        public void PopulateNullsWithDefaultValues()
        {
            // The licence style is filled only when it is null. Filling it also forces both link
            // flags back to true.
            if (DefaultSongLicenceStyle == null)
            {
                LinkSongTextStyleToLicence = true;
                LinkSongMarginStyleToLicence = true;
                // Cloning keeps the font changes below away from DefaultStyle. The cast is needed
                // because Clone returns object.
                DefaultSongLicenceStyle = (SongStyle)DefaultStyle.Clone();
                DefaultSongLicenceStyle.Font.FontAlignment = System.Windows.TextAlignment.Right;
                DefaultSongLicenceStyle.Font.FontSize = 12;
                DefaultSongLicenceStyle.Font.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            }
        }

        /// <summary>
        /// The result depends on the current LangStrings values, which is why it is rebuilt on
        /// every call rather than stored.
        /// </summary>
        public static string DefaultSongCopyrightToken()
        {
            return "\"[song-name]\"" +
                   "[, " + string.Format(LangStrings.Copyright_By, "song-authors-general") + "]" +
                   "[, " + string.Format(LangStrings.Copyright_WordsBy, "song-authors-words") + "]" +
                   "[, " + string.Format(LangStrings.Copyright_MusicBy, "song-authors-music") + "]" +
                   Environment.NewLine +
                   "[© song-copyright]" +
                   "[ settings-licence]";
        }

        public string BuildSongCopyrightToken()
        {
            // An empty stored token means "use the default".
            if (SongCopyrightToken == "")
                return DefaultSongCopyrightToken();

            return SongCopyrightToken;
        }

        /// <summary>
        /// Storing an empty string when the token matches the default keeps BuildSongCopyrightToken
        /// following the default instead of holding a frozen copy.
        /// </summary>
        public void SaveSongCopyrightToken(string token)
        {
            var defaultSongCopyrightToken = DefaultSongCopyrightToken();
            if (token == defaultSongCopyrightToken)
                SongCopyrightToken = "";
            else
                SongCopyrightToken = token;
        }
    }
}
